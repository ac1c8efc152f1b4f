using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts monsters on the main room map: the monster of a started kill_mob quest, else one at random.
/// ReleaseMonsters takes them away and stops it until onGenerate. The main room of a player past the tutorial starts with one.
/// </summary>
public class MonsterGenerator : MonoBehaviour
{
	public GameObject[] linePrefabs;

	private List<GameObject> monsters = new List<GameObject>();
	private List<GameObject> lines = new List<GameObject>();
	private bool generatorEnabled = true;

	private static MonsterGenerator _inst;

	public static MonsterGenerator Instance
	{
		get
		{
			if (!_inst)
				_inst = GS.FindObj<MonsterGenerator>();
			return _inst;
		}
	}

	void Start()
	{
		if (Singleton<GS>.GetSingleton().PlayerStarted())
			GenerateMonsters();
	}

	public void onGenerate()
	{
		generatorEnabled = true;
	}

	public void ReleaseMonsters()
	{
		generatorEnabled = false;
		foreach (GameObject monster in monsters)
		{
			if (monster)
				Destroy(monster);
		}
		foreach (GameObject line in lines)
		{
			if (line)
				Destroy(line);
		}
		monsters.Clear();
		lines.Clear();
	}

	public void GenerateMonsters()
	{
		if (!generatorEnabled || GS.resourceParser == null || GS.resourceParser.NPCs.Count == 0 || linePrefabs.Length == 0)
			return;
		InventoryObjectInfo info;
		if (PlayerQuestAPI.hasStartedKillMobQuest())
			info = GS.resourceParser.GetNPC(PlayerQuestAPI.getStartedKillMobQuest().getQuestData().getIconName());
		else
			info = GS.resourceParser.NPCs[Random.Range(0, GS.resourceParser.NPCs.Count)];

		GameObject monster = (GameObject)Instantiate(Resources.Load("NPC/" + info.PrefabId, typeof(GameObject)));
		GameObject line = (GameObject)Instantiate(linePrefabs[Random.Range(0, linePrefabs.Length)]);
		monster.transform.parent = MoveMap.Instance.transform;
		line.transform.parent = MoveMap.Instance.transform;
		line.transform.localPosition = Vector3.zero;
		monster.transform.localPosition = Vector3.zero;
		monsters.Add(monster);
		lines.Add(line);
		monster.GetComponent<NPCCharacter>().Setup(info, line.GetComponent<Line>(), monsters.Count - 1);
	}
}
