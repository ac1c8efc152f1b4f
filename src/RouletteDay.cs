/*
 * Runs the daily roulette window: the first spin is free and each later spin costs one gold. The
 * wheel stops on a lot whose reward id is shown in a dialog and passed to
 * RouletteButton.Addreward. RewardsList holds one reward id per lot, and TextReward and
 * TwistCircle both look it up through getNumberLot, which numbers 45-degree sectors from 1.
 * tempReward is a reusable array whose first slot carries the won id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RouletteDay:MonoBehaviour 
{
	public UIButton startbutton;
	public UIButton closeButton;
	
	public SpriteText buyText;
	public GameObject circle;
	
	private GameObject darkTexture;
	
	/// <summary>
	/// False until the first press, which spins for free and relabels the button with the one-gold
	/// price.
	/// </summary>
	private bool BuyRullet = false;
	
	public string[] RewardsList;
	public string[] tempReward;
	
	public GameObject GoldIcon;
	
	/// <summary>
	/// Builds the win text from the lot's id: Gold500 becomes "500" plus the localized Golds word.
	/// For ids starting with "ch", the last four characters are dropped and the seventh character
	/// is appended before "_name". Any other id drops its two-digit count before "_name" is added.
	/// </summary>
	private string TextReward
	{
		get{
			if(RewardsList[getNumberLot()].Substring(0,4) == "Gold")
			{
				return RewardsList[getNumberLot()].Substring(4,RewardsList[getNumberLot()].Length - 4) + "   "+ Localizator.getText("Golds");
			}
			else if(RewardsList[getNumberLot()].Substring(0,6) == "Silver")
			{
				return RewardsList[getNumberLot()].Substring(6,RewardsList[getNumberLot()].Length - 6)+"   "+Localizator.getText("Silvers");
			}
			else if(RewardsList[getNumberLot()].Substring(0,2) == "ch")
			{
				return Localizator.getText(RewardsList[getNumberLot()].Substring(0, RewardsList[getNumberLot()].Length - 4)+RewardsList[getNumberLot()].Substring(6, 1)+"_name");
			}
			else
			{
				return Localizator.getText(RewardsList[getNumberLot()].Substring(0, RewardsList[getNumberLot()].Length - 2)+"_name");
			}
		}
	}
	
	void Start () 
	{
		if(!DeviceManager.isScreenHD())
		{
			this.gameObject.transform.localScale = new Vector3(0.54f,0.54f, 1);
		}
		
		startbutton.SetValueChangedDelegate(this.OnStartButton);
		closeButton.SetValueChangedDelegate(this.OnCloseWindow);
			
		createDarkTexture();
		circle.rigidbody.maxAngularVelocity = 15f;
	}
	
	void OnStartButton(IUIObject btn)
	{
		BuyRulets();
	}
	
	/// <summary>
	/// Unlike the paid roulette, this window is destroyed at once, with no transition.
	/// </summary>
	void OnCloseWindow(IUIObject btn)
	{
		Destroy(gameObject);
		
		Singleton<RouletteButton>.GetSingleton().CreatItems();
	}
	
   void ShowRewardText(string message)
	{
		Utility.ShowUniversalDialog("0", message, null,
                                   () => { }, () => {return;});
	}
	
	IEnumerator TwistCircle()
	{
		HideButton(true);
		
		// A torque of 500 to 799 and a free spin of 2 to 3 seconds come before drag 1 brings the
		// wheel to a full stop.
		float forces = UnityEngine.Random.Range (500, 800);
		circle.rigidbody.AddTorque(Vector3.back * forces);
		
		float timeWait = UnityEngine.Random.Range(0.0f, 1.0f);
		yield return new WaitForSeconds (2.0f + timeWait);
		
		circle.rigidbody.angularDrag = 1f;
		while (circle.rigidbody.angularVelocity != Vector3.zero)
			yield return new WaitForFixedUpdate();
		
		circle.rigidbody.angularDrag = 0f;
		
		HideButton(false);
		
		ShowRewardText("\n"+Localizator.getText("won_lot")+":  "+TextReward);
		// The won id goes into the first slot, and the whole array is handed to Addreward, which
		// credits every entry in it.
		tempReward[0] = RewardsList[getNumberLot()];
		Singleton<RouletteButton>.GetSingleton().Addreward(tempReward);
	}

	void HideButton(bool hide)
	{
		startbutton.gameObject.SetActive(!hide);
		closeButton.gameObject.SetActive(!hide);
		
		startbutton.SetValueChangedDelegate(this.OnStartButton);
		closeButton.SetValueChangedDelegate(this.OnCloseWindow);
	}

	void createDarkTexture()
	{
		GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
		if(darkTexturePrefab)
		{
			darkTexture = (GameObject)Instantiate(darkTexturePrefab);
			darkTexture.transform.parent = transform; 
			darkTexture.transform.localPosition = new Vector3(0f, 0f, 0.2f);
		}
	}
	
	void BuyRulets()
	{
		// The server call comes before the free-or-paid check, so it runs on every press.
		Singleton<GS>.GetSingleton().SendServerDayRullet ();
		if(!BuyRullet)
		{
			BuyRullet = true;
			buyText.SetCharacterSize(80);
			buyText.Text = "1  ";
			GoldIcon.SetActive(true);
			StartCoroutine(TwistCircle());
		}
		else
		{
			if(Game.getMonetaryManager().TotalGold > 0)
			{
				StartCoroutine(TwistCircle());
				Game.getMonetaryManager().RemoveGold(1);
			}
			else
			{
				Singleton<BankController>.GetSingleton(false).ShowBank();
			}
		}
	}
	
		int getNumberLot()
	{
		float tempAngel = circle.transform.localEulerAngles.z/45.0f;
		
		int tempNumberLot = (int)tempAngel;
		tempNumberLot++;
		
		return tempNumberLot;
	}
	
	void Update()
	{	
	}
}
