/*
 * Shows the current monster chest once GS.Player exists. It instantiates the chest prefab indexed
 * by the saved CHEST_LVL and copies that prefab's ChestInfo name, kill target, rewards and npc id
 * into public fields. It also lights the particle effect when the saved KILL_MOB count has reached
 * the target. ProgresChestWindow reads these fields from the object named MonsterChestController
 * and calls LoadChest again after it closes. The object removes itself for players below level 3,
 * or once CHEST_LVL reaches the length of the Chest array.
 */
using UnityEngine;
using System.Collections;

public class ChestController : MonoBehaviour {
	public GameObject[] Chest;
	public GameObject WindowInfo;
	public GameObject WindowInfoHD;
	public int loadxhest;
	public string inpcId;
	public string inName;
	public int inAmountKillMob;
	public string[] inReward;
	private GameObject chestModel;
	public GameObject ParticaleChest;
		
	// Use this for initialization
	void Start () {
		StartCoroutine(cor_Init());
	}
	
	/// <summary>
	/// Restarts itself every 0.5 s until GS.Player is set, so Init never runs before the player
	/// exists.
	/// </summary>
	IEnumerator cor_Init()
	{
		if (GS.Player!=null)
		{
			Init();
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(cor_Init());
		}
	}
	
	void Init()
	{
		if (GS.Player.GetLevel()<3)
		{
			Destroy(gameObject);
		}
		LoadChest(); 
	}
	
	public void LoadChest()
	{
		if (PlayerPrefs.GetInt("CHEST_LVL")>=Chest.Length)
		{
			Destroy(gameObject);
		}
		else		
		{		
			// Removing the previous model keeps a reload after an opening from stacking two chest
			// models under this transform.
			if (chestModel) Destroy(chestModel); 
			 
			GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
			Singleton<GS>.GetSingleton().GetLvlChest();
			
			// Example: CHEST_LVL 2 instantiates Chest[2]; a missing key reads as 0 and picks the
			// first prefab.
			chestModel = GameObject.Instantiate(Chest[PlayerPrefs.GetInt("CHEST_LVL")], 
					transform.position, transform.rotation) as GameObject;
			chestModel.transform.parent = transform;
			chestModel.transform.localScale = new Vector3(1, 1, chestModel.transform.localScale.z);
			inName = chestModel.GetComponent<ChestInfo>().Name;
			inAmountKillMob = chestModel.GetComponent<ChestInfo>().AmountKillMob;
			inReward = chestModel.GetComponent<ChestInfo>().reward; 
			inpcId = chestModel.GetComponent<ChestInfo>().npcId;
			
			if (PlayerPrefs.GetInt("KILL_MOB")>=inAmountKillMob)
			{
				ParticaleChest.SetActive(true);
			}
			else
			{
				ParticaleChest.SetActive(false);	
			}		
		}
	}
	
	void OnClick(IUIObject btn)
	{
		ShowWindowInfo();
	}
	
	void ShowWindowInfo()
	{
		// WP8 always gets the HD window, placed 100 units higher. Other platforms choose the
		// window by screen HD.
		if (DeviceManager.getCurrentPlatform() == "WP8")
		{
			GameObject.Instantiate(WindowInfoHD, new Vector3(0 ,100, -30), transform.rotation);
		}
		
		else if(!DeviceManager.isScreenHD()){
			GameObject.Instantiate(WindowInfo, new Vector3(0 ,0, -30), transform.rotation);
		}
		else
		{
			GameObject.Instantiate(WindowInfoHD, new Vector3(0 ,0, -30), transform.rotation);
		}		
	}
	
// Update is called once per frame
	void Update () {
	}
}
