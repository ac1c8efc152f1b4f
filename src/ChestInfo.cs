using UnityEngine;

/// <summary>
/// Prefab data read by ChestController: display name key, kills needed, reward codes and the quest
/// item id.
/// </summary>
public class ChestInfo : MonoBehaviour {
	public string Name;
	public int AmountKillMob;
	public string[] reward;
	public string npcId;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
