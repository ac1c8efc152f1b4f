/*
 * Spins a decorative wheel button, opens the roulette window when the button is pressed, and turns
 * reward ids won in that window into currency, inventory entries and a list of items to display.
 * Addreward credits each id and also queues display names in items through AddItemList.
 * CreatItems, called when a roulette window closes, emits one chest effect per queued name at a
 * random offset and then empties the list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

public class RouletteButton:Singleton<RouletteButton>
{
	private UIButton circleButton;
	public GameObject RolleteWindowHd;

	public float forces;
	public List<string> items;

	void Start()
	{
		circleButton = this.gameObject.GetComponent<UIButton>();
		circleButton.SetValueChangedDelegate(this.OnStartButton);
		circleButton.gameObject.rigidbody.maxAngularVelocity = 15f;
		StartCoroutine(TwistCircle());
		RolleteWindowHd = PrefabsHolder.GetRouletteWindowPrefab();
	}

	void OnStartButton(IUIObject btn)
	{
		
		Instantiate (RolleteWindowHd);	
	}

	/// <summary>
	/// Ids are coded by prefix: "Gold" or "Silver" followed by an amount, or else a name whose last
	/// two characters are a count. Gold250 gives 250/10 = 25 GOLD4 entries, Silver9000 gives
	/// 9000/3000 = 3 entries, and Boots05 gives five "Boots". An amount below the divisor adds
	/// nothing.
	/// </summary>
	void AddItemList (string tId)
	{
		if (tId.Substring(0,4) == "Gold") {

			int Count = int.Parse(tId.Substring(4,tId.Length - 4));
			Count = Count / 10;

			for (int i = 0; i < Count; i++) {
				items.Add("GOLD4");
			}	
		} else if (tId.Substring(0,6) == "Silver") {
			int Count = int.Parse(tId.Substring(6,tId.Length - 6));
			Count = Count / 3000;
			for (int i = 0; i < Count; i++) {
				items.Add("SILVERUNIVERSAL");
			}	
		} else {
			int Count = int.Parse (tId.Substring (tId.Length - 2, 2));
			for (int i = 0; i < Count; i++) {
				items.Add(tId.Substring(0, tId.Length - 2));
			}
		}
	}

	public void Addreward(string[] rewards)
	{
		foreach (var product in rewards) 
		{
			AddItemList(product);

			// Gold and silver are credited in full here, not divided as they are for the display
			// list.
			if (product.Substring (0, 4) == "Gold") 
			{
				int Count = int.Parse (product.Substring (4));
				Game.getMonetaryManager().AddGold(Count);
			} else if (product.Substring (0, 6) == "Silver") {
				int Count = int.Parse (product.Substring(6));
				Game.getMonetaryManager().AddSilver(Count);
			} else {
				int Count = int.Parse (product.Substring (product.Length - 2, 2));

				if(product.Substring(0, 1) != "W")
				{

					// Routing is by prefix. A leading "C" goes to the inventory, except "CR" and
					// "CH" ids, which go to PlayerStuffAPI.
					if(product.Substring(0, 1) == "T" || product.Substring(0, 1) == "B" || product.Substring(0, 1) == "C" && !"RH".Contains(product[1]))
					{
						for(int i = 0; i < Count; i++)
						{
							GS.Player.AddInventoryItem(product.Substring (0, product.Length - 2));
						}
					}
					
					if (product.Substring(0, 1) == "S" || product.Substring(0, 2) == "CR" || product.Substring(0, 2) == "CH") 
					{
						PlayerStuffAPI.addItem(product.Substring (0, product.Length - 2), Count);
					}
					
					// Lowercase "ch" ids fail the uppercase checks above and go to the chest
					// store.
					if (product.Substring(0, 2) == "ch") 
					{
						PlayerChestAPI.addItem(product.Substring (0, product.Length - 2), Count);
					}
				}
				else
				{
					// A leading W marks a weapon, added with its full count in one call rather
					// than item by item.
					GS.Player.AddInventoryWeaponsItem(product.Substring (0, product.Length - 2),  Count);
				}
			}
		}
	}
	
	public void CreatItems()
	{
		foreach (var item in items) 
		{
			Vector3 tempPos = new Vector3(0.0f, 0.0f, -4.0f);
			Singleton<EffectsController>.GetSingleton().EmitObjectChest(item,
			                                                            new Vector3(tempPos.x + UnityEngine.Random.Range(-500, 500), tempPos.y + UnityEngine.Random.Range(-500, 500), -10.0f));
		}
		items.Clear();
	}

	IEnumerator TwistCircle()
	{
		// One torque push of 10 starts the idle spin, capped by the maxAngularVelocity set in
		// Start; nothing runs after the 15-second wait.
		forces = 10.0f;
		circleButton.gameObject.rigidbody.AddTorque(Vector3.back * forces);
		yield return new WaitForSeconds (15.0f);
	}	
}
