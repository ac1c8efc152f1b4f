/*
 * Holds one player's profile and currency values in fields read through getters; only the wish
 * list can change after construction. The default constructor builds a fresh local player on this
 * device, and the full constructor takes every value at once. Silver and gold totals are stored
 * next to their real and false parts, and nothing here keeps them in step.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerData
{
    private string db_id;
    private string fb_id;
    private string small_id;
    private string avatar;
    private string name;
    private int level;
    private int exp;
    private int silver;
    private int gold;
    private long time;

    private int realSilver;
    private int falseSilver;
    private int realGold;
    private int falseGold;

    /// <summary>
    /// Stays null until setWishList is called, since neither constructor sets it.
    /// </summary>
    private List<string> wish_list;

    public PlayerData()
    {
        // A new player is keyed by the device's unique identifier and starts at level 1 with no
        // currency and no social or small id. The time is the current Unix timestamp cast to long.
        db_id = SystemInfo.deviceUniqueIdentifier;
        fb_id = "";
        small_id = "";
        avatar = "AVA01";
        name = "Player";
        level = 1;
        exp = 0;
        silver = 0;
        gold = 0;
        time = (long)HelperWWW.ConvertToUnixTimestamp();
        realSilver = 0;
        falseSilver = 0;
        realGold = 0;
        falseGold = 0;
    }

    public PlayerData(string pDbId, string pFbId, string pSmallId, string pAvatar, string pName
        , int pLevel, int pExp, int pSilver, int pGold, long pTime, int real_silver
        , int false_silver, int real_gold, int false_gold)
    {
        db_id = pDbId;
        fb_id = pFbId;
        small_id = pSmallId;
        avatar = pAvatar;
        name = pName;
        level = pLevel;
        exp = pExp;
        silver = pSilver;
        gold = pGold;
        time = pTime;
        realSilver = real_silver;
        falseSilver = false_silver;
        realGold = real_gold;
        falseGold = false_gold;
    }

    public string getDbId()
    {
        return db_id;
    }

    public string getFbId()
    {
        return fb_id;
    }

    public string getSmallId()
    {
        return small_id;
    }

    public string getAvatar()
    {
        return avatar;
    }

    public string getName()
    {
        return name;
    }

    public int getLevel()
    {
        return level;
    }

    public int getExp()
    {
        return exp;
    }

    public int getTotalSilver()
    {
        return silver;
    }

    public int getTotalGold()
    {
        return gold;
    }

    public int getRealSilver()
    {
        return realSilver;
    }

    public int getFalseSilver()
    {
        return falseSilver;
    }

    public int getRealGold()
    {
        return realGold;
    }

    public int getFalseGold()
    {
        return falseGold;
    }

    public long getTime()
    {
        return time;
    }

    public void setWishList(List<string> wishes)
    {
        // Keeps the caller's list object, so later changes to that list show through getWishList.
        wish_list = wishes;
    }

    public List<string> getWishList()
    {
        return wish_list;
    }

    /// <summary>
    /// Leaves out the real and false currency parts and the wish list.
    /// </summary>
    public override string ToString()
    {
        return string.Format("db_id: {0}  fb_id: {1} small_id: {2} avatar: {3} name: {4}  level: {5} exp: {6} silver: {7} gold: {8} time: {9}", this.db_id, this.fb_id, this.small_id, this.avatar, this.name, this.level, this.exp, this.silver, this.gold, this.time);
    }
}
