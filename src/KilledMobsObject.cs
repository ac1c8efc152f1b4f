/*
 * Keeps a kill counter for each monster id as a list of KilledMonster entries, searched by a
 * linear scan. killMob either adds an entry at count 1 or raises the existing count. It then asks
 * PlayerQuestAPI to mark mob quests and saves through LocalSaver, so quests see the new count
 * before the save. getMobsString packs the whole list into one id=count text.
 */
using UnityEngine;
using System.Collections.Generic;

public class KilledMobsObject {
	
	private List<KilledMonster> killedMobs = new List<KilledMonster> ();
	
	public void setKilledMobs(List<KilledMonster> killedMobs)
	{
		// The list object itself is kept, not copied, so the caller and this object share it.
		this.killedMobs = killedMobs;
	}
	
	public void resetKilledMobs()
	{
		killedMobs = new List<KilledMonster> ();
		LocalSaver.save ();
	}
	
	public List<KilledMonster> getKilledMobs()
	{
		return killedMobs;
	}
	
	public bool hasMob(string mobId)
	{
		foreach(KilledMonster m in killedMobs)
		{
			if(m.MonsterId == mobId)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// If the list holds the same id twice, every matching entry is raised, while getMobCount
	/// returns only the first match.
	/// </summary>
	public void killMob(string mobId)
	{
		if(hasMob(mobId))
		{
			foreach (KilledMonster m in killedMobs) 
			{
				if(m.MonsterId == mobId)
				{
					m.incrementCount();
				}
			}
		}else
		{
			KilledMonster monster = new KilledMonster();
			
			monster.MonsterId = mobId;
			monster.Count = 1;
			killedMobs.Add(monster);
		}
		PlayerQuestAPI.setMobsQuestsToComplete();
		LocalSaver.save();
	}
	
	public int getMobCount(string mobId)
	{
		foreach(KilledMonster m in killedMobs)
		{
			if(m.MonsterId == mobId)
			{
				return m.Count;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// The entry stays in the list at count 0, so hasMob still returns true. Unlike
	/// resetKilledMobs, this does not save.
	/// </summary>
	public void resetMobCount(string mobId)
	{
		foreach(KilledMonster m in killedMobs)
		{
			if(m.MonsterId == mobId)
			{
				m.reset();
			}
		}
		
	}
	
	/// <summary>
	/// Entries are joined as id=count with | between them. For example, wolf 2 and bear 1 give
	/// "wolf=2|bear=1", and an empty list gives an empty string.
	/// </summary>
	public string getMobsString()
	{
		string res = string.Empty;
		
		foreach(KilledMonster m in killedMobs)
		{
			res += m.MonsterId + "=" + m.Count.ToString() + "|";
		}
		
		if(res.Length > 0)
		{
			// Drops the trailing separator left by the loop.
			res = res.Substring(0, res.Length - 1);
		}
		
		return res;
	}
	
	public string getDebugString()
	{
		string ret = string.Empty;
		
		foreach(KilledMonster m in killedMobs)
		{
			ret += m.ToString() + System.Environment.NewLine;
		}
		
		ret += "********************************************";
		
		return ret;
	}
}

public class KilledMonster {
	public string MonsterId { get; set; }
	public int Count { get; set; }
	
	public void incrementCount()
	{
		Count ++;
	}
	
	public void reset()
	{
		Count = 0;
	}
	
	public override string ToString ()
	{
		return string.Format ("[KilledMonster: MonsterId={0}, Count={1}]", MonsterId, Count);
	}
	
}
