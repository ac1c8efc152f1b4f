/*
 * A chest progress window that reads the chest name, npc id, rewards and kill target from the
 * MonsterChestController object on Start. It shows the quest item image and one icon with an xN
 * label per reward. If the current kill count has reached the target, it grants every reward at
 * once, advances CHEST_LVL, resets KILL_MOB and saves. Otherwise it fills the status bar with the
 * kill fraction and writes a progress line. OK or the small close button emits reward effects only
 * after an opening, then closes the window and has the controller reload its chest.
 */
using UnityEngine;

public class ProgresChestWindow : MonoBehaviour {
	public UIButton okButton;
	public UIButton closeSmallButton;
   	public GameObject ChestName;
	public SpriteText curentAmountMob;
	private GameObject ChestController;
	private string[] items;
	private int CurentKillMob;
	private GameObject darkTexture;
	public UIProgressBar statusbar;
	// Use this for initialization
	void Start () {
		GameObject blackTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
        // The backdrop is placed in world space and not parented, so OkButtonClickHandler destroys
        // it on its own.
        Vector3 pos = transform.position + Vector3.forward * 0.2f;
        darkTexture = Utility.CreateObject(blackTexturePrefab);
        darkTexture.transform.position = pos;
		okButton.SetValueChangedDelegate(OkButtonClickHandler);
		closeSmallButton.SetValueChangedDelegate(OkButtonClickHandler);
		
		// Needs a GameObject named MonsterChestController carrying ChestController. Without one,
		// Find returns null and the next line throws.
		ChestController = GameObject.Find("MonsterChestController");
		
		ChestName.GetComponent<LocalizedText>().localizationId = ChestController.GetComponent<ChestController>().inName;
		ChestName.GetComponent<LocalizedText>().localize();
		
		if (DeviceManager.getCurrentPlatform() == "WP8")
		{
			// The image path is Items/QuestItems/ plus the npc id. Position and size (220 or 110)
			// depend on platform and HD, as in ChestController.
			GameObject go = GameObject.Instantiate(Resources.Load("Items/QuestItems/"+ChestController.GetComponent<ChestController>().inpcId), 
							new Vector3(299 ,357, -32), transform.rotation) as GameObject;
			go.transform.parent = transform;
			go.GetComponent<PackedSprite>().width = 220;
			go.GetComponent<PackedSprite>().height = 220;
		}
		else if(!DeviceManager.isScreenHD()){
			GameObject go = GameObject.Instantiate(Resources.Load("Items/QuestItems/"+ChestController.GetComponent<ChestController>().inpcId), 
							new Vector3(150 ,130, -32), transform.rotation) as GameObject;
			go.transform.parent = transform;
			go.GetComponent<PackedSprite>().width = 110;
			go.GetComponent<PackedSprite>().height = 110;
		}
		else{
			GameObject go = GameObject.Instantiate(Resources.Load("Items/QuestItems/"+ChestController.GetComponent<ChestController>().inpcId), 
							new Vector3(299 ,257, -32), transform.rotation) as GameObject;
			go.transform.parent = transform;
		go.GetComponent<PackedSprite>().width = 220;
		go.GetComponent<PackedSprite>().height = 220;
		}
		
		
		// Each reward string is an item id followed by a two-character count. The id is everything
		// except the last two characters, so a string shorter than two characters throws in
		// Substring.
		items = ChestController.GetComponent<ChestController>().inReward;
		int iconX;
		// Icons start at x -200 (HD -400) and step by 100 (HD 200). Three rewards therefore sit at
		// -200, -100 and 0, or at -400, -200 and 0.
		if (!DeviceManager.isScreenHD()){iconX = -200;}else{iconX = -400;}
		foreach(string s in items)
		{
			GameObject icon;
			if (DeviceManager.getCurrentPlatform() == "WP8")
			{
				icon = GameObject.Instantiate(Resources.Load("Items/"+s.Substring(0,s.Length-2)), new Vector3(iconX, -120, -34), transform.rotation) as GameObject;
			}
			else if(!DeviceManager.isScreenHD()){
				icon = GameObject.Instantiate(Resources.Load("Items/"+s.Substring(0,s.Length-2)), new Vector3(iconX, -100, -34), transform.rotation) as GameObject;
			}
			else{
				icon = GameObject.Instantiate(Resources.Load("Items/"+s.Substring(0,s.Length-2)), new Vector3(iconX, -220, -34), transform.rotation) as GameObject;
			}
			
			 
			// Instantiated names keep the prefab's first letter, so icons for ids starting with B
			// lose all their child objects.
			if (icon.name.Substring(0,1)=="B")
			foreach(Transform t in icon.transform)
			{
				Destroy(t.gameObject);
			}
			if (!DeviceManager.isScreenHD()){
			icon.GetComponent<PackedSprite>().width = 60;
			icon.GetComponent<PackedSprite>().height = 60;
			iconX += 100;
			}
			else
			{
				icon.GetComponent<PackedSprite>().width = 130;
				icon.GetComponent<PackedSprite>().height = 130;
				iconX += 200;
			}
			icon.transform.parent = transform;
			// The last two characters parse as the amount: 07 gives 7.
			int amount = int.Parse(s.Substring(s.Length-2, 2));
			GameObject countLabel;
			if (!DeviceManager.isScreenHD()){
				countLabel = GameObject.Instantiate(Resources.Load("Count"), (new Vector3(icon.transform.position.x+15,icon.transform.position.y-30,-35)), transform.rotation) as GameObject;
			countLabel.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			}
			else
			{
				countLabel = GameObject.Instantiate(Resources.Load("Count"), (new Vector3(icon.transform.position.x+40,icon.transform.position.y-50,-35)), transform.rotation) as GameObject;
			}
			countLabel.transform.parent = icon.transform;
			countLabel.GetComponent<SpriteText>().text = "x"+amount;
			
			// Rewards are granted as soon as this window opens, not when OK is pressed. The first
			// letter picks the store: W goes to weapons; T, B and C to inventory one at a time; S,
			// CR and CH to stuff; ch to chests.
			if (Singleton<GS>.GetSingleton().CurrentKillMob() >= ChestController.GetComponent<ChestController>().inAmountKillMob)
			{ 
				if (s.Substring(0,1)!="W"){
					// && binds tighter than ||, so T and B always qualify, while C qualifies only
					// when its second character is not R or H. That sends CR and CH to stuff
					// below.
					if (s.Substring(0,1)=="T" ||	s.Substring(0,1)=="B" || s.Substring(0,1)=="C" && !"RH".Contains(s[1]))
					{
						for(int i=0;i<amount;i++){
						GS.Player.AddInventoryItem(s.Substring(0,s.Length-2));
						}
					}
					if (s.Substring(0,1)=="S" || s.Substring(0,2)=="CR" || s.Substring(0,2)=="CH")
					{
						PlayerStuffAPI.addItem(s.Substring(0,s.Length-2), amount);
					}
					// Comparisons are case-sensitive, so ch goes to chests while CH goes to stuff.
					if (s.Substring(0,2)=="ch")
					{
						PlayerChestAPI.addItem(s.Substring(0,s.Length-2), amount);
					}
				}
				else{
					GS.Player.AddInventoryWeaponsItem(s.Substring(0,s.Length-2), amount);
				}
			}
			
		}
		// Example: CHEST_LVL 30 becomes 31 and then wraps to 1, and KILL_MOB returns to 0.
		// LoadChest later removes the controller if the new level reaches its prefab count.
		if (Singleton<GS>.GetSingleton().CurrentKillMob() >= ChestController.GetComponent<ChestController>().inAmountKillMob)
		{
			PlayerPrefs.SetInt("CHEST_LVL",PlayerPrefs.GetInt("CHEST_LVL")+1);
			PlayerPrefs.SetInt("KILL_MOB",0);
			if (PlayerPrefs.GetInt("CHEST_LVL")>30){PlayerPrefs.SetInt("CHEST_LVL", 1);}
			curentAmountMob.gameObject.GetComponent<LocalizedText>().localizationId = "chest_open";
			curentAmountMob.gameObject.GetComponent<LocalizedText>().localize();
			Singleton<GS>.GetSingleton().SendStatisticInfo("get_"+ChestController.GetComponent<ChestController>().inName);
			LocalSaver.save();
			Destroy(GameObject.Find("TextPrise"));
			// A destroyed status bar marks an opening. Unity's null equality then makes statusbar
			// == null true in OkButtonClickHandler.
			Destroy(statusbar.gameObject);
		}
		else
		{
			float val = Singleton<GS>.GetSingleton().CurrentKillMob();
			// Float division: 7 kills of a 20 target fill the bar to 0.35.
			val/=ChestController.GetComponent<ChestController>().inAmountKillMob;
			statusbar.Value = val;
			
			string lang = LangSelector.getSystemLang();
			// Only en and ru write the progress text; other languages keep the label's existing
			// text.
			if (lang=="en")
			{
				curentAmountMob.text = "You have killed  "  + 
								Singleton<GS>.GetSingleton().CurrentKillMob() + "/"+ 
								ChestController.GetComponent<ChestController>().inAmountKillMob.ToString() + 
								" of Monsters"; 
			}
			else if (lang=="ru")
			{
				curentAmountMob.text = "Вы убили "  + 
								Singleton<GS>.GetSingleton().CurrentKillMob() + "/"+ 
								ChestController.GetComponent<ChestController>().inAmountKillMob.ToString() + 
								" монстров"; 
			}
		}		
	}
	
	private void OkButtonClickHandler(IUIObject obj)
	{
		
		Vector3 posChest = ChestController.transform.position;

		if (statusbar==null)
		{
			foreach(string s in items)
			{
				// One effect is emitted per reward entry, not per unit of amount. Each is
				// scattered up to 200 units from the controller at z -10.
				Singleton<EffectsController>.GetSingleton().EmitObjectChest(s.Substring(0,s.Length-2), new Vector3(posChest.x+Random.Range(-200,200), posChest.y+Random.Range(-200,200), -10));
			}	
		}
		if (darkTexture) Destroy(darkTexture);
		Destroy(gameObject);
		// The controller instantiates the next chest model for the updated CHEST_LVL, or removes
		// itself when that level runs past its prefabs.
		GameObject.Find("MonsterChestController").GetComponent<ChestController>().LoadChest();
	}

// Update is called once per frame
	void Update () {
	
	}
}
