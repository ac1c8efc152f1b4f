/*
 * Runs the energy tree scene for a single tree, FarmTree1, which wraps the Tree1 object. Start may
 * first run a one-time migration that sets the tree level and raises the player's maximum energy
 * from the saved player level. It then moves the tutorial to its tree stage when needed and starts
 * a per-tree coroutine that adds 0.01 energy at an interval chosen by active bonuses. Finally it
 * shows or hides the tree by player level, shows the sprite for its level and adds the energy
 * earned while away. Trees are matched by object name, and every displayed or transferred amount
 * is the whole part of the float energy.
 */
using UnityEngine;
using System.Collections;

public class EnergyWoodController : Singleton<EnergyWoodController>
{
	
	int numberOfTree;
	
	public Transform map;
	public GameObject Tree1;
	EnTree FarmTree1;
	
	void Start ()
	{
		// Non-HD layouts shift the map root to a fixed offset; HD keeps the scene position.
		if (!DeviceManager.isScreenHD())
			map.position = new Vector3(-120, -230, 0);
		
		FarmTree1 = new EnTree(Tree1);
		// The migration may fill only the trees listed here, so numberOfTree is capped at one.
		EnTree[] oldTrees = new EnTree[1]{FarmTree1};
		
		// Runs only when TreeUpdateController.updTree is set and MC_UPDATE_TREE is still 0. It
		// ends by clearing the flag and writing 1 to the key, so it runs at most once.
		if ((TreeUpdateController.updTree)&&(PlayerPrefs.GetInt("MC_UPDATE_TREE")==0)){
			int playerLVL = PlayerPrefs.GetInt("MC_PLAYER_LEVEL");
			// Worked example: level 10 gives all = 120, allTree = 24, numberOfTree = 1 (the one
			// tree), remainder = 0, newEnergy = 120.
			int all = 60+playerLVL*6;
			int allTree = all/5;
			// Only as many trees as oldTrees holds are filled; with every tree full no partly built
			// one is left.
			numberOfTree = Mathf.Min(allTree/4, oldTrees.Length);
			// With one tree, numberOfTree is 1 whenever allTree is at least 4, which holds for
			// every level from 0 up. In that case remainder is 0.
			int remainder = numberOfTree < oldTrees.Length ? allTree%4 : 0;
			int newEnergy = allTree*5;
			
			PlayerPrefs.SetInt("PLAYER_MAX_ENERGY",0);
			
			for(int i=0; i<numberOfTree; i++)
			{
				// Each filled tree goes straight to level 3 at full energy, and the player gets
				// max-energy steps 1, 2 and 3 for it.
				oldTrees[i].TreeLevel=3;
				oldTrees[i].TreeEnergy = oldTrees[i].MaxEnergy;
				
				GS.Player.MaxEnergyLevelUP(1);
				GS.Player.MaxEnergyLevelUP(2);
				GS.Player.MaxEnergyLevelUP(3);
				// Lowering and then raising energy by one leaves the value as it was, but passes
				// it through SetEnergy twice.
				GS.Player.SetEnergy(GS.Player.GetEnergy()-1);
				GS.Player.SetEnergy(GS.Player.GetEnergy()+1);
			}
			
			// A remainder of 1, 2 or 3 partly builds the tree after the filled ones at full
			// energy. A remainder of 3 also builds the tree after that one.
			if (remainder==1){
				oldTrees[numberOfTree].TreeLevel=1;
				oldTrees[numberOfTree].TreeEnergy = oldTrees[numberOfTree].MaxEnergy;
				GS.Player.MaxEnergyLevelUP(1);
				GS.Player.SetEnergy(GS.Player.GetEnergy()-1);
				GS.Player.SetEnergy(GS.Player.GetEnergy()+1);
			}
			if (remainder==2){
				oldTrees[numberOfTree].TreeLevel=2;
				oldTrees[numberOfTree].TreeEnergy = oldTrees[numberOfTree].MaxEnergy;
				GS.Player.MaxEnergyLevelUP(3);
				GS.Player.SetEnergy(GS.Player.GetEnergy()-1);
				GS.Player.SetEnergy(GS.Player.GetEnergy()+1);
			}
			if (remainder==3){
				oldTrees[numberOfTree].TreeLevel=1;
				oldTrees[numberOfTree].TreeEnergy = oldTrees[numberOfTree].MaxEnergy;
				GS.Player.MaxEnergyLevelUP(1);
				oldTrees[numberOfTree+1].TreeLevel=2;
				oldTrees[numberOfTree+1].TreeEnergy = oldTrees[numberOfTree+1].MaxEnergy;
				GS.Player.MaxEnergyLevelUP(3);
				GS.Player.SetEnergy(GS.Player.GetEnergy()-1);
				GS.Player.SetEnergy(GS.Player.GetEnergy()+1);
			}
			
			// Progress is saved before the flag and key change, so later loads skip the migration.
			LocalSaver.save();
			TreeUpdateController.updTree = false;
			PlayerPrefs.SetInt("MC_UPDATE_TREE", 1);
		}
		
		// In the tutorial the tree is forced to level 1 and the lesson moves to CLICK_ON_TREE.
		// Setting MC_UPDATE_TREE to 1 keeps the migration from running on later loads.
		if (TutorialController.TutorialEnabled())
		{
			FarmTree1.TreeLevel = 1;
			Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.CLICK_ON_TREE);
			StartCoroutine(cor_WaitForUpdate());
			PlayerPrefs.SetInt("MC_UPDATE_TREE", 1);
		}
		
		
		// One counter coroutine starts per tree. Each restarts itself, so it keeps ticking for the
		// life of this object.
		foreach(EnTree et in oldTrees)
		{
			Debug.LogError("ololo");
			StartCoroutine(cor_EnergyCounter(et));	
		}
		
		SetActiveTrees();
		TreeInit();
		// Runs last, after any migration or tutorial change, so offline energy is added on top of
		// the level set above.
		SetupEnergy();
	}
	
		/// <summary>
        /// Инициализация параметров дерева.
        /// </summary>
        public void TreeInit() {
            EnTree[] trees = new EnTree[1]{FarmTree1};
            foreach (EnTree et in trees) {
                // Child 0 stays on at every level, and exactly one of 1, 2 or 3 matches the level.
                // The counter icon and text show from level 1 up. Levels outside 0 to 3 leave the
                // children as they were.
                switch (et.TreeLevel) {
                    case 0: {
                        et.TreeObj.transform.Find("0").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("1").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("2").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("3").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("counterIcon").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("counterText").gameObject.SetActive(false);
                    } break;
                    case 1: {
                        et.TreeObj.transform.Find("0").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("1").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("2").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("3").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("counterIcon").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("counterText").gameObject.SetActive(true);
                    } break;
                    case 2: {
                        et.TreeObj.transform.Find("0").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("1").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("2").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("3").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("counterIcon").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("counterText").gameObject.SetActive(true);
                    } break;
                    case 3: {
                        et.TreeObj.transform.Find("0").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("1").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("2").gameObject.SetActive(false);
                        et.TreeObj.transform.Find("3").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("counterIcon").gameObject.SetActive(true);
                        et.TreeObj.transform.Find("counterText").gameObject.SetActive(true);
                    } break;
                }
            }
        }
		
	#region TreeMethods
    /// <summary>
    /// Получить информацию по дереву.<br>
    /// Уровень, энергия, и максимальная энергия.<br>
    /// Параметры из сохранений.
    /// </summary>
    /// <param name="name">Название объекта.</param>
    /// <param name="level">Уровень.</param>
    /// <param name="energy">Энергия.</param>
    /// <param name="maxEnergy">Максимальная энергия.</param>
    public void GetTreeInfo(string name, out int level, out int energy, out int maxEnergy) {
        // The outputs stay 0 when no tree has the given name.
        level = 0;
        energy = 0;
        maxEnergy = 0;

        EnTree[] trees = new EnTree[1] { FarmTree1};
        foreach (EnTree et in trees) {
            if (et.TreeObjname == name) {
            // Energy % 1 is the fractional part, and subtracting it truncates toward zero: 12.37
            // gives 12.
            float fractionpart = et.TreeEnergy % 1;
            int intpart = (int)(et.TreeEnergy - fractionpart);
			
                level = et.TreeLevel;
                energy = intpart;
                maxEnergy = et.MaxEnergy;
            }
        }
    }

    /// <summary>
    /// Повышение уровня дерева.
    /// </summary>
    /// <param name="name">Имя объекта.</param>
    public void UpgradeTree(string name) {
        EnTree[] trees = new EnTree[1] {FarmTree1};
        foreach (EnTree et in trees) {
            if (et.TreeObjname == name) {
                // There is no cap, so the level rises by one per call even past 3, where TreeInit
                // has no case.
                et.TreeLevel += 1;
            }
        }
    }

    /// <summary>
    /// Забрать энергию.
    /// </summary>
    /// <param name="name">Имя объекта.</param>
    public void TakeAwayEnergy(string name) {
        EnTree[] trees = new EnTree[1] {FarmTree1};
        foreach (EnTree et in trees) {
            if (et.TreeObjname == name) {
                float fractionpart = et.TreeEnergy % 1;
                int intpart = (int)(et.TreeEnergy - fractionpart);
                // Only whole energy moves, limited by the player's free room, and delta is clamped
                // at 0 when the player is over maximum. Example: a tree at 12.4 with the player at
                // 45 of 50 gives 5 and keeps 7.4. With the player at 30 of 50 it gives 12 and
                // keeps 0.4.
                int delta = Mathf.Max(0, GS.Player.GetMaxEnergy() - GS.Player.GetEnergy());
                if (intpart > delta) {
                    GS.Player.AddEnergy(delta);
                    et.TreeEnergy -= delta;
                } else {
                    GS.Player.AddEnergy(intpart);
                    et.TreeEnergy -= intpart;
                }
                UpdateEnergyCounter();
            }
        }
		// Saves once after the loop, even when no tree matched.
		LocalSaver.save();
    }
    #endregion
	
	
	/// <summary>
	/// The interval is 2.91 s with bonus B00008, otherwise 2.7 s with B00009, otherwise 5.4 s.
	/// Bonuses are rechecked every tick. At 0.01 per tick, one whole unit takes 540 s without a
	/// bonus and 270 s with B00009.
	/// </summary>
	IEnumerator cor_EnergyCounter(EnTree tree)
	{
		Debug.LogError(tree.TreeEnergy);
        if (PlayerBonusAPI.hasActiveBonus("B00008")){
			Debug.Log("energy "+tree.TreeObjname+" "+tree.TreeEnergy);
            yield return new WaitForSeconds(2.91f);
            tree.TreeEnergy += 0.01f;
        }
		else if (PlayerBonusAPI.hasActiveBonus("B00009")){
			Debug.Log("energy "+tree.TreeObjname+" "+tree.TreeEnergy);
            yield return new WaitForSeconds(2.7f);
            tree.TreeEnergy += 0.01f;
        }
        else
        {
            yield return new WaitForSeconds(5.4f);
            tree.TreeEnergy += 0.01f;
        }
		UpdateEnergyCounter();
        // A new coroutine starts instead of looping, so the chain ends only when this object's
        // coroutines stop.
        StartCoroutine(cor_EnergyCounter(tree));
	}


    /// <summary>
    /// Между входами в сборщик энергии, определяем сколько времени прошло и начисляем энергию.
    /// </summary>
    void SetupEnergy() {
        // The int cast drops any fraction, so a DeltaEnergy of 3.9 adds 3.
        int energySec = (int)Singleton<EnergyCounter>.GetSingleton().DeltaEnergy;

        EnTree[] trees = new EnTree[1] {FarmTree1 };

        foreach (EnTree et in trees) {
            et.TreeEnergy += energySec;
        }
		UpdateEnergyCounter();
    }
	
	/// <summary>
    /// Активация деревьев от уровня игрока.
    /// </summary>
    void SetActiveTrees() {
        EnTree[] farmTree = new EnTree[1] {FarmTree1};
        int count = 0;
        // The count-th tree shows while count is at most the player level plus 2, so the single
        // tree is visible at every level from -1 up.
        int playerLevel = GS.Player.GetLevel() + 2;
        foreach (EnTree et in farmTree) {
            count += 1;
            if (count <= playerLevel)
                et.TreeObj.SetActive(true);
            else
                et.TreeObj.SetActive(false);
        }
    }
	
	/// <summary>
	/// Polls every 0.05 s until the tree reaches level 3, then fills it to maximum once and the lesson goes on to
	/// SHOW_TUTORIAL15_WINDOW.
	/// </summary>
	IEnumerator cor_WaitForUpdate()
    {
        yield return new WaitForSeconds(0.05f);
        if (FarmTree1.TreeLevel==3)
        {
            FarmTree1.TreeEnergy = FarmTree1.MaxEnergy;
            Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_TUTORIAL15_WINDOW);
        }
        else
        {
            StartCoroutine(cor_WaitForUpdate());
        }
    }
	
	private void UpdateEnergyCounter() {
        EnTree[] trees = new EnTree[1] {FarmTree1};
        foreach (EnTree et in trees) {
            // Transform.Find also returns inactive children, so the text updates even at level 0
            // while hidden.
            SpriteText counterText = et.TreeObj.transform.Find("counterText").gameObject.GetComponent<SpriteText>();
            float fractionpart = et.TreeEnergy % 1;
            int intpart = (int)(et.TreeEnergy - fractionpart);
            counterText.Text = intpart.ToString();
        }
    }

}
