/*
 * Spawns the tutorial's monster. GenerateMonsters clears earlier ones and starts a coroutine that
 * waits for game data and the player, then creates a single NPC01 under MoveMap with a random line
 * prefab. Spawned objects are tracked in monsterList, and each NPCCharacter is given its own index
 * in that list. RemoveMonster drops one entry and destroys the given object, and ReleaseMonsters
 * turns the generator off and destroys every tracked monster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialMonsterGenerator : Singleton<TutorialMonsterGenerator>
{

	public GameObject[] linePrefabs;

	List<GameObject> monsterList = new List<GameObject>();

	bool generatorEnabled = true;

	static TutorialMonsterGenerator _inst;

	private static System.Random rnd = new System.Random();

	/// <summary>
	/// Destroys every monster spawned so far, stops a spawn still waiting and starts with an empty
	/// list, so calling this again replaces the set instead of adding to it.
	/// </summary>
	public void GenerateMonsters()
	{
		StopAllCoroutines();
		if(monsterList != null)
		{
			foreach(GameObject monsterElement in monsterList)
			{
				Destroy(monsterElement);
			}
			monsterList = new List<GameObject>();
		}
		
		StartCoroutine(_generate());
	}
	
	IEnumerator _generate()
	{
		if(generatorEnabled)
		{
			// Блокируем создание монстров, до получения их информации
			while(GS.resourceParser == null) yield return new WaitForSeconds(0.1f);
			while(GS.resourceParser.NPCs == null) yield return new WaitForSeconds(0.1f);
			while(GS.Player == null) yield return new WaitForSeconds(0.1f);
			while(!GS.userInitialized) yield return new WaitForSeconds(0.1f);

			// Checked again because ReleaseMonsters may switch the generator off while the waits
			// above are running.
			if(generatorEnabled)
			{
				int count = 0;
				while(count < 1)
				{
					CreateMonster("NPC01");
					count++;
				}
			}
		}
	}

	public static TutorialMonsterGenerator Instance
	{
		get
		{
			// Looked up once with GS.FindObj and cached; the search only runs again while the
			// cache tests false.
			if(!_inst)
				_inst = GS.FindObj<TutorialMonsterGenerator>();
			return _inst;
		}
	}

	public void RemoveMonster(GameObject monster)
	{
		if(monster)
		{
			print ("Remove monster: " + monster.GetComponent<NPCCharacter>().id);
			int index = -1;
			// Removes the first entry that is either destroyed or has the same NPCCharacter id as
			// monster, whichever comes first; the passed object is destroyed either way.
			for(int i = 0; i < monsterList.Count; i ++)
			{
				if(monsterList[i])
				{
					if(monsterList[i].GetComponent<NPCCharacter>().id == monster.GetComponent<NPCCharacter>().id)
					{
						index = i;
						break;
					}
				}
				else
				{
					index = i;
					break;
				}
			}

			if(index >= 0)
			{
				monsterList.RemoveAt(index);
			}
			if(monster)
			{
				Destroy(monster);
				monster = null;
			}
		}
	}

	private void CreateMonster(string pMonsterId)
	{
		if(generatorEnabled)
		{
			InventoryObjectInfo monsterInfo = GS.resourceParser.GetNPC(pMonsterId);

			// The prefab is loaded from Resources at NPC/ plus the NPC's PrefabId; if nothing is
			// found there, Instantiate gets null and throws.
			string monsterPrefabPath = "NPC/" + monsterInfo.PrefabId;
			
			GameObject monsterPrefab = Resources.Load(monsterPrefabPath, typeof(GameObject)) as GameObject;
			GameObject monster = Instantiate(monsterPrefab) as GameObject;

			// Added before Setup, so Count - 1 below is this monster's index in the list.
			monsterList.Add(monster);

			GameObject lineInstance = GetLineInstance();
			
			monster.transform.parent = MoveMap.Instance.transform;
			// WP8 uses scale 2 at (-420, 50). Other platforms use (-20, -130) at the prefab's own
			// scale, or scale 2 at (-20, -150) on HD screens.
			if(DeviceManager.getCurrentPlatform() == "WP8")
			{
				monster.transform.localScale = Vector3.one * 2;
				monster.transform.localPosition = new Vector3(-420f, 50f, 0f);
			}
			else
			{
				if (!DeviceManager.isScreenHD())
				{
					monster.transform.localPosition = new Vector3(-20f, -130f, 0f);
				}
				else
				{
					monster.transform.localScale = Vector3.one * 2;
					monster.transform.localPosition = new Vector3(-20f, -150f, 0f);
				}
			}
			
			monster.GetComponent<NPCCharacter>().Setup(monsterInfo, lineInstance.GetComponent<Line>(), monsterList.Count - 1);
		}
	}
	
	private GameObject GetLineInstance()
	{
		// Next() is never negative, so the modulo gives a valid index; an empty linePrefabs makes
		// it divide by zero.
		int index = rnd.Next() % linePrefabs.Length;
		GameObject lineInstance = Instantiate(linePrefabs[index]) as GameObject;
		lineInstance.transform.parent = MoveMap.Instance.transform;
		lineInstance.transform.localPosition = Vector3.zero;
		
		return lineInstance;
	}
	
	private bool CreateQuestMonster()
	{
		if(PlayerQuestAPI.hasStartedKillMobQuest())
		{
			Framework.PlayerQuests.PlayerQuestInfo questInfo = PlayerQuestAPI.getStartedKillMobQuest();
			if(questInfo == null)
			{
				return false;
			}
			
			if(GetNumberNPCOfType(questInfo.getQuestData().getIconName()) < 5)
			{
				CreateMonster(questInfo.getQuestData().getIconName());
				return true;
			}
		}
		
		return false;
	}
	
	private int GetNumberNPCOfType(string pMonsterId)
	{
		int cnt = 0;
		foreach(GameObject npc in monsterList)
		{
			if(npc.GetComponent<NPCCharacter>().Info.PrefabId == pMonsterId)
			{
				cnt++;
			}
		}
		
		return cnt;
	}
	
	private void CreateMonster()
	{
		if(generatorEnabled)
		{
			if(!CreateQuestMonster())
			{
				
				int index = rnd.Next() % GS.resourceParser.NPCs.Count;
				InventoryObjectInfo monsterInfo = GS.resourceParser.NPCs[index];
				
				string monsterPrefabPath = "NPC/" + monsterInfo.PrefabId;
				
				GameObject monsterPrefab = Resources.Load(monsterPrefabPath, typeof(GameObject)) as GameObject;
				GameObject monster = Instantiate(monsterPrefab) as GameObject;
				
				monsterList.Add(monster);
				
				int indexLine = rnd.Next() % linePrefabs.Length;
				GameObject lineInstance = Instantiate(linePrefabs[indexLine]) as GameObject;
				
				monster.transform.parent = MoveMap.Instance.transform;
				monster.transform.localPosition = Vector3.zero;
				
				
				monster.GetComponent<NPCCharacter>().Setup(monsterInfo, lineInstance.GetComponent<Line>(), monsterList.Count - 1);
			}
		}
	}
	
	private void RecreateMonsters()
	{
		int npcCount = monsterList.Count;
		
		for(int i = npcCount; i < 1; i ++)
		{
		}
	}
	
	private void OnDisable()
	{
		// Drops the references without destroying the monsters.
		monsterList = new List<GameObject>();
	}
	
	public void ReleaseMonsters()
	{
		// Nothing in this class sets generatorEnabled back to true, so later GenerateMonsters
		// calls spawn nothing.
		generatorEnabled = false;
		for(int i = 0; i < monsterList.Count; i ++)
		{
			if(monsterList[i])
			{
				Destroy(monsterList[i]);
			}
		}
		
		monsterList = new List<GameObject>();
	}
}
