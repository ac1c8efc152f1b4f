/*
 * Wraps one tree scene object and mirrors its level and stored energy in PlayerPrefs, under keys
 * derived from the object's name. The constructor resolves both keys first, then reads the level,
 * derives the maximum energy from it, and finally reads the energy, because each step needs the
 * result of the one before. The level and energy getters reread PlayerPrefs on each read, while
 * the setters write through to PlayerPrefs and update the cached fields. Missing entries are
 * created with zero on first read.
 */
using UnityEngine;

public class EnTree
{
    /// <summary>
    /// PlayerPrefs key holding this tree's energy; set only by GetEnKey.
    /// </summary>
    private string enkey;

    private GameObject treeObj;

    /// <summary>
    /// PlayerPrefs key holding this tree's level (0 to 3); set by GetKey.
    /// </summary>
    private string key;

    private float treeEnergy;

    private int treeLevel;

    private int maxEnergy;

    public EnTree(GameObject gmObj)
    {
     treeObj = gmObj;
     // Keys must be resolved before InitLevel and InitEnergy, which read them; GetMaxEnergy must
     // follow InitLevel because it switches on treeLevel.
     GetKey();
     GetEnKey();
     treeLevel = InitLevel();
     GetMaxEnergy();
     treeEnergy = InitEnergy();
    }

    public GameObject TreeObj
    {
        get 
        {
            return this.treeObj;
        }
    }

    public string TreeObjname
    {
        get
        {
            return this.treeObj.name;
        }
    }

    public string Key
    {
        get
        {
            // Recomputed from the object's current name on each read, so a renamed object yields
            // its new key.
            GetKey();
            return this.key;
        }
    }

    public float TreeEnergy
    {
        get
        {
            // Rereads PlayerPrefs on every get, so writes made through another EnTree for the same
            // tree are seen here.
            treeEnergy = InitEnergy();
            return this.treeEnergy;
        }
        set
        {
            // For levels 1-3 the value is clamped to maxEnergy: at level 2 (max 10), assigning 12
            // stores 10. At level 0 the stored energy is forced to 0 whatever is assigned.
            if (treeLevel > 0)
	        {
                if (value <= maxEnergy)
                {
                    SetEnergy(value);
                    this.treeEnergy = value;
                }
                else
                {
                    this.treeEnergy = this.maxEnergy;
                    SetEnergy(maxEnergy);
                }
	        }
          else
          {
              SetEnergy(0);
          }
        }
    }

    public int TreeLevel
    {
        get 
        {
          return treeLevel = InitLevel();
        }
        set
        {
            // Values outside 0-3 are logged and ignored; valid values go through SetLevel, which
            // also refreshes maxEnergy.
            if (value >= 0 && value <= 3)
            {
                SetLevel(value);
            }
            else
            {
                Debug.LogError("The TreeLevel property cannot be less then zero and more then three");
            }
        }
    }

    public int MaxEnergy
    {
        get 
        {
            // Recomputed from the cached treeLevel, not from PlayerPrefs; the TreeLevel getter is
            // what refreshes that cache.
            GetMaxEnergy();
            return this.maxEnergy;
        }
    }

    private void GetKey()
    {
        // Only the names Tree1 to Tree16 map to a key; any other name logs an error and leaves key
        // unchanged, which is null on a fresh instance.
        if (treeObj.name == "Tree1")
        {
            key = "TREEKEY1";
        }
        else if (treeObj.name == "Tree2")
        {
            key = "TREEKEY2";
        }
        else if (treeObj.name == "Tree3")
        {
            key = "TREEKEY3";
        }
        else if (treeObj.name == "Tree4")
        {
            key = "TREEKEY4";
        }
        else if (treeObj.name == "Tree5")
        {
            key = "TREEKEY5";
        }
        else if (treeObj.name == "Tree6")
        {
            key = "TREEKEY6";
        }
        else if (treeObj.name == "Tree7")
        {
            key = "TREEKEY7";
        }
        else if (treeObj.name == "Tree8")
        {
            key = "TREEKEY8";
        }
        else if (treeObj.name == "Tree9")
        {
            key = "TREEKEY9";
        }
        else if (treeObj.name == "Tree10")
        {
            key = "TREEKEY10";
        }
        else if (treeObj.name == "Tree11")
        {
            key = "TREEKEY11";
        }
        else if (treeObj.name == "Tree12")
        {
            key = "TREEKEY12";
        }
        else if (treeObj.name == "Tree13")
        {
            key = "TREEKEY13";
        }
        else if (treeObj.name == "Tree14")
        {
            key = "TREEKEY14";
        }
        else if (treeObj.name == "Tree15")
        {
            key = "TREEKEY15";
        }
        else if (treeObj.name == "Tree16")
        {
            key = "TREEKEY16";
        }
        else
        {
            Debug.LogError("It can be only 16 trees");
        }
    }

    private void GetEnKey()
    {
        if (treeObj.name == "Tree1")
        {
            enkey = "EN_TREEKEY1";
        }
        else if (treeObj.name == "Tree2")
        {
            enkey = "EN_TREEKEY2";
        }
        else if (treeObj.name == "Tree3")
        {
            enkey = "EN_TREEKEY3";
        }
        else if (treeObj.name == "Tree4")
        {
            enkey = "EN_TREEKEY4";
        }
        else if (treeObj.name == "Tree5")
        {
            enkey = "EN_TREEKEY5";
        }
        else if (treeObj.name == "Tree6")
        {
            enkey = "EN_TREEKEY6";
        }
        else if (treeObj.name == "Tree7")
        {
            enkey = "EN_TREEKEY7";
        }
        else if (treeObj.name == "Tree8")
        {
            enkey = "EN_TREEKEY8";
        }
        else if (treeObj.name == "Tree9")
        {
            enkey = "EN_TREEKEY9";
        }
        else if (treeObj.name == "Tree10")
        {
            enkey = "EN_TREEKEY10";
        }
        else if (treeObj.name == "Tree11")
        {
            enkey = "EN_TREEKEY11";
        }
        else if (treeObj.name == "Tree12")
        {
            enkey = "EN_TREEKEY12";
        }
        else if (treeObj.name == "Tree13")
        {
            enkey = "EN_TREEKEY13";
        }
        else if (treeObj.name == "Tree14")
        {
            enkey = "EN_TREEKEY14";
        }
        else if (treeObj.name == "Tree15")
        {
            enkey = "EN_TREEKEY15";
        }
        else if (treeObj.name == "Tree16")
        {
            enkey = "EN_TREEKEY16";
        }
        else
        {
            Debug.LogError("It can be only 16 trees");
        }
    }

    private void GetMaxEnergy()
    {
        // Levels other than 0-3 fall through and leave maxEnergy as it was.
        switch (treeLevel)
        {
            case 0: maxEnergy = 0;
                break;
            case 1: maxEnergy = 5;
                break;
            case 2: maxEnergy = 10;
                break;
            case 3: maxEnergy = 20;
                break;
        }
    }

    private int InitLevel()
    {
        if (PlayerPrefs.HasKey(key))
        { 
            int level = PlayerPrefs.GetInt(key);
            return level;
        }else
        {
            // Writing the default here means a first read both returns 0 and creates the entry.
            PlayerPrefs.SetInt(key, 0);
            return 0;
        }
    }

    private float InitEnergy()
    {
        if (PlayerPrefs.HasKey(enkey))
        {
            float energy = PlayerPrefs.GetFloat(enkey);
            return energy;
        }else
        {
            PlayerPrefs.SetFloat(enkey,0);
            return 0;
        }
    }
    
    private void SetEnergy(float enrg)
    {
        PlayerPrefs.SetFloat(enkey,enrg);
        treeEnergy = enrg;
    }

    private void SetLevel(int lvl)
    {
        PlayerPrefs.SetInt(key, lvl);
        // maxEnergy is refreshed right after the level changes, so the TreeEnergy setter clamps
        // against the new level.
        treeLevel = lvl; GetMaxEnergy();
    }
}
