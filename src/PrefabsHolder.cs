/*
 * Resolves Unity prefabs from Resources paths for dialogs, quest-giver windows, add-on views and
 * panel transition templates. It picks an HD or standard variant from DeviceManager.isScreenHD.
 * Public getters name a prefab and a transition type, and getDialogPrefab, getQuestPrefab or
 * getAddonPrefab turn that into a path through the getPath helpers, then load it through
 * getPrefab. For nonzero dialog types and for each quest window it loads, createTranz copies a
 * template panel's transitions into the loaded prefab's UIPanel. Some getters instead pass a
 * static field by ref to Utility.LoadPrefabIfNeeded, and preLoadAllPrefabs runs a fixed list of
 * getters up front.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PrefabsHolder
{
    /// <summary>
    /// Template panels that createTranz consults first: scale for type 1, move for type 2, quest
    /// for type 3 and collection for type 4. When the matching field is null, the template is
    /// loaded from its path instead.
    /// </summary>
    private static GameObject mPanelTranzMove;
    private static GameObject mPanelTranzScale;
    
    private static GameObject mQuestTranz;
    private static GameObject mCollectionTranz;
    
    /// <summary>
    /// Slots handed by value to the getters below. getDialogPrefab loads from disk only when the
    /// value it receives is null or a destroyed object.
    /// </summary>
    private static GameObject mWaitTexturePrefab;
    private static GameObject mBankPanelPrefab;
    private static GameObject mEntryRoomWindowPrefab;
    private static GameObject mFriendsPanelPrefab;
    private static GameObject mLevelUpWindowPrefab;
    private static GameObject mNotifyGiftDialogPrefab;
    private static GameObject mResultRoomWindowPrefab;
    private static GameObject mSettingsWindowPrefab;
    private static GameObject mSocialPanelPrefab;
    private static GameObject mSocialWindowPrefab;
    private static GameObject mStockInfoViewDialogPrefab;
    private static GameObject mStockMapViewPrefab;
    private static GameObject mSyncWindowPrefab;
    private static GameObject mMonsterWindowPrefab;
    private static GameObject mUniversalDialogPrefab;
    private static GameObject mStoreSearchToolPanelPrefab;
    private static GameObject mTutorialWindowPrefab;
    private static GameObject mPortalPanelPrefab;
    private static GameObject mCriptPanelPrefab;
    private static GameObject mEnterPortalRoomPanelPrefab;
    private static GameObject mEnterCriptPanelPrefab;
    private static GameObject mEnterSnowballPanelPrefab;
    private static GameObject mActionDialogPrefab;
    private static GameObject mMsgBoxPrefab;
    private static GameObject mOpenPortalCongratulationWindowPrefab;
    private static GameObject mOpenCriptCongratulationWindowPrefab;
    private static GameObject mSaleWindowPrefab;
    
    private static GameObject mEmmaPrefab;
    private static GameObject mHacklberryPrefab;
    private static GameObject mLHildegardPrefab;
    private static GameObject mAHildegardPrefab;
    private static GameObject mLibrarianPrefab;
    private static GameObject mRichardPrefab;
    private static GameObject mJamesPrefab;
    private static GameObject mSheilaPrefab;
    private static GameObject mEndyPrefab;
    private static GameObject mDMasterPrefab;
    private static GameObject mAgarrPrefab;
    private static GameObject mLoriPrefab;
    
    private static GameObject mEmmaPrefabTaken;
    private static GameObject mHacklberryPrefabTaken;
    private static GameObject mLHildegardPrefabTaken;
    private static GameObject mAHildegardPrefabTaken;
    private static GameObject mLibrarianPrefabTaken;
    private static GameObject mRichardPrefabTaken;
    private static GameObject mJamesPrefabTaken;
    private static GameObject mSheilaPrefabTaken;
    private static GameObject mEndyPrefabTaken;
    private static GameObject mDMasterPrefabTaken;
    private static GameObject mAgarrPrefabTaken;
    private static GameObject mLoriPrefabTaken;
    
    private static GameObject mSearchSpriteTextPrefab;
    private static GameObject mMovingFirePrefab;
    
    private static GameObject offer_1Prefab;
    private static GameObject offer_2Prefab;
    private static GameObject offer_3Prefab;

    private static GameObject textInfoWindowPrefab;
    private static GameObject text1Prefab;
    private static GameObject darkTexturePrefab;
    

    /// <summary>
    /// Returns prefab unchanged when it is a live object; otherwise it loads the path that
    /// getPathDialog builds from namePrefab and type. Unity's bool conversion treats a destroyed
    /// object as false, so a destroyed prefab is loaded again. Type 0 dialogs keep their own
    /// transitions. Any other type gets the createTranz template for that type, and this step is
    /// skipped when the load returned null.
    /// </summary>
    private static GameObject getDialogPrefab(GameObject prefab, string namePrefab, int type)
    {
        if(!prefab)
        {
            prefab = getPrefab(getPathDialog(namePrefab, type));
            if(type != 0 && prefab)
            {
                createTranz(prefab.GetComponent<UIPanel>().transitions, type);
            }
        }
        return prefab;
    }
    
    /// <summary>
    /// When prefab is not live, loads the given-quest or taken-quest window and sets its
    /// AddOwner.owner to the resource Owners/&lt;namePrefab&gt;. It also copies the quest
    /// transition template (type 3) into it. For example, namePrefab "2" loads Owners/2. The owner
    /// is set before the object is returned, so callers receive it already wired.
    /// </summary>
    private static GameObject getQuestPrefab(GameObject prefab, string namePrefab, bool isTaken = false)
    {
        if(!prefab)
        {
            prefab =getPrefab(getPathQuest(isTaken));
            GameObject owner = Resources.Load("Owners/" + namePrefab,typeof(GameObject)) as GameObject;
            prefab.GetComponent<AddOwner>().owner = owner;
            createTranz(prefab.GetComponent<UIPanel>().transitions, 3);
        }
        
        return prefab;
    }
    
    private static GameObject getAddonPrefab(GameObject prefab, string namePrefab)
    {
        // Add-on paths live under Addons/, with HD appended to the name on HD screens, so
        // Stock/StockMapView becomes Addons/Stock/StockMapViewHD. A live prefab is returned as is,
        // and no transitions are applied here.
        string path = "Addons/";
        if(!prefab)
        {
            if(!DeviceManager.isScreenHD())
            {
                path += namePrefab;
            }
            else
            {
                path += namePrefab + "HD";
            }
            return getPrefab(path);
        }
        
        return prefab;
    }

    
    /// <summary>
    /// Starts from a null local, so Utility.LoadPrefabIfNeeded is always asked to fill it from
    /// path. A null result is logged as an error and still returned, which is why callers test the
    /// result before using it.
    /// </summary>
    private static GameObject getPrefab(string path)
    {
        GameObject newPrefab = null;
        Utility.LoadPrefabIfNeeded(ref newPrefab, path);
        
        if (newPrefab == null)
        {
            Debug.LogError("prefab " + path + " is not exist");
        }
        
        
        
        return newPrefab;
    }
    
    /// <summary>
    /// Maps type to a template (1 scale, 2 move, 3 quest, 4 collection) and then copies that
    /// template panel's Transitions into tranz. Only types 1 to 4 name a template, and
    /// getDialogPrefab never calls this with type 0.
    /// </summary>
    public static void createTranz(EZTransitionList tranz, int type)
    {
        GameObject trans = null;
        switch(type)
        {
            case 1:
                trans = mPanelTranzScale;
                break;
            case 2:
                trans = mPanelTranzMove;
                break;
            case 3:
                trans = mQuestTranz;
                break;
            case 4:
                trans = mCollectionTranz;
                break;
        }
        
        // A template field that is null or destroyed leads to a fresh load of the template from
        // getPathTranz on this call.
        if(!trans)
        {
            trans = getPrefab(getPathTranz(type));
        }
        trans.GetComponent<UIPanel>().Transitions.CopyTo(tranz);
    }
    
    /// <summary>
    /// Calls each getter in this list once and ignores the returned objects. Their loads, and any
    /// errors getPrefab logs, therefore happen here rather than on first use.
    /// </summary>
    public static void preLoadAllPrefabs()
    {
        GetEntryRoomWindowPrefab();
        GetResultRoomWindowPrefab();
        GetLevelUpWindowPrefab();
        GetMonsterWindowPrefab();
        GetBankPanelPrefab();
        GetSettingsWindowPrefab();
        GetSocialPanelPrefab();
        GetUniversalDialogPrefab();
        getMsgBoxPrefab();
        getActionDialogPrefab();
        getOpenPortalCongratulationsPrefab();
        getEnterPortalRoomPanel();
        getPortalPanelPrefab();
        getOpenCriptCongratulationsPrefab();
        getEnterCriptPanel();
        getCriptPanelPrefab();
        getEnterSnowballPanel();
        getSaleWindowPrefab();
    }
    
    /// <summary>
    /// Passing null as the slot makes every call load the prefab again. Type 0 resolves under
    /// Static/ and gets no copied transitions.
    /// </summary>
    public static GameObject getMainWindow()
    {
        return getDialogPrefab(null, "MainWindow", 0);
    }
    
    public static GameObject getPauseWindowPrefab()
    {
        return getDialogPrefab(null, "PauseWindow", 0);
    }
    
    /// <summary>
    /// Type 2 resolves under Translate/ and copies the move transitions.
    /// </summary>
    public static GameObject GetEntryRoomWindowPrefab()
    {
        return getDialogPrefab(mEntryRoomWindowPrefab, "EntryRoomWindow", 2);
    }
    
    public static GameObject GetResultRoomWindowPrefab()
    {
        return getDialogPrefab(mResultRoomWindowPrefab, "ResultRoomWindow", 2);
    }
    
    public static GameObject GetLevelUpWindowPrefab()
    {
        return getDialogPrefab(mLevelUpWindowPrefab, "LevelUpWindow", 0);
    }
    
    public static GameObject GetCollectionInfoWindowPrefab()
    {
        return getDialogPrefab(null, "CollectionInfoWindow", 2);
    }
    
    public static GameObject GetAssembledCollectionWindowPrefab()
    {
        return getDialogPrefab(null, "AssembledCollectionWindow", 2);
    }
    
    public static GameObject GetMonsterWindowPrefab()
    {
        return getDialogPrefab(mMonsterWindowPrefab, "MonsterWindow", 0);
    }

    /// <summary>
    /// Type 1 resolves under Scale/ and copies the scale transitions.
    /// </summary>
    public static GameObject getOpenPortalCongratulationsPrefab()
    {
        return getDialogPrefab(mOpenPortalCongratulationWindowPrefab, "OpenPortalCongratulationWindow", 1);
    }
    
    public static GameObject getEnterPortalRoomPanel()
    {
        return getDialogPrefab(mEnterPortalRoomPanelPrefab, "EnterPortalRoomPanel", 2);
    }
    
    public static GameObject getPortalPanelPrefab()
    {
        return getDialogPrefab(mPortalPanelPrefab, "PortalPanel", 1);
    }
    
    public static GameObject getOpenCriptCongratulationsPrefab()
    {
        return getDialogPrefab(mOpenCriptCongratulationWindowPrefab, "OpenCriptCongratulationWindow", 1);
    }
    
    public static GameObject getEnterCriptPanel()
    {
        return getDialogPrefab(mEnterCriptPanelPrefab, "EnterCriptPanel", 2);
    }
    
    public static GameObject getCriptPanelPrefab()
    {
        return getDialogPrefab(mCriptPanelPrefab, "CriptPanel", 1);
    }
    
    public static GameObject getEnterSnowballPanel()
    {
        return getDialogPrefab(mEnterSnowballPanelPrefab, "EnterSnowballPanel", 2);
    }

    /// <summary>
    /// The condition selects BankPanelOld for the two store values and the one platform value it
    /// lists; every other device gets BankPanel. Both variants share the same slot and translate
    /// transitions.
    /// </summary>
    public static GameObject GetBankPanelPrefab()
    {
        if(DeviceManager.getCurrentStore() == "AMAZON" || DeviceManager.getCurrentStore() == "NOOK" || DeviceManager.getCurrentPlatform() == "WIN8")
        {
            return getDialogPrefab(mBankPanelPrefab, "BankPanelOld", 2);
        }
        return getDialogPrefab(mBankPanelPrefab, "BankPanel", 2);
    }
    
    public static GameObject getSaleWindowPrefab()
    {
        return getDialogPrefab(mSaleWindowPrefab, "SaleWindow", 1);
    }
    
    public static GameObject GetSettingsWindowPrefab()
    {
        return getDialogPrefab(mSettingsWindowPrefab, "SettingsWindow", 2);
    }
    
    /// <summary>
    /// HD screens use the Scale/ variant with scale transitions, and other screens use the Static/
    /// variant with none. The two paths are Dialogs/CommonHD/Scale/SocialWindowHD and
    /// Dialogs/Common/Static/SocialWindow.
    /// </summary>
    public static GameObject GetSocialWindowPrefab()
    {
        if(DeviceManager.isScreenHD())
        {
            return getDialogPrefab(mSocialWindowPrefab, "SocialWindow", 1);
        }
        return getDialogPrefab(mSocialWindowPrefab, "SocialWindow", 0);
    } 
    
    public static GameObject GetSocialPanelPrefab()
    {
        return getDialogPrefab(mSocialPanelPrefab, "SocialPanel", 2);
    } 

    public static GameObject GetFriendsPanelPrefab()
    {
        return getDialogPrefab(mFriendsPanelPrefab, "FriendsPanel", 2);
    } 

    public static GameObject GetNotifyGiftDialogPrefab()
    {
        return getDialogPrefab(mNotifyGiftDialogPrefab, "NotifyGiftDialog", 1);
    } 

    public static GameObject GetSendItemWindowPrefab()
    {
        return getDialogPrefab(null, "SendItemWindow", 2);
    }

    public static GameObject GetMailWindowPrefab()
    {
        return getDialogPrefab(null, "MailWindow", 2);
    }
    
    public static GameObject GetHelpWindowPrefab()
    {
        return getDialogPrefab(null, "HelpWindow", 2);
    } 
    
    /// <summary>
    /// Passing the field by ref lets LoadPrefabIfNeeded work on the stored slot rather than a
    /// local. The path is Tutorial/TutorialWindow, or Tutorial/TutorialWindowHD on HD screens.
    /// </summary>
    public static GameObject GetTutorialWindowPrefab()
    {
        if(!DeviceManager.isScreenHD())
        {
            Utility.LoadPrefabIfNeeded(ref mTutorialWindowPrefab, "Tutorial/TutorialWindow");
        }
        else
        {
            Utility.LoadPrefabIfNeeded(ref mTutorialWindowPrefab, "Tutorial/TutorialWindowHD");
        }
        return mTutorialWindowPrefab;
    }

    public static GameObject getChangersStorePrefab()
    {
        return getDialogPrefab(null, "ChargersStore", 0);
    }

    public static GameObject GetSyncWindowPrefab()
    {
        return getDialogPrefab(mSyncWindowPrefab, "SyncWindow", 1);
    }
    
    public static GameObject GetUniversalDialogPrefab()
    {
        return getDialogPrefab(mUniversalDialogPrefab, "UniversalDialog", 0);
    }
    
    public static GameObject getMsgBoxPrefab()
    {
        return getDialogPrefab(mMsgBoxPrefab, "MsgBox", 0);
    }
    
    public static GameObject getActionDialogPrefab()
    {
        return getDialogPrefab(mActionDialogPrefab, "ActionDialog", 2);
    }
    
    /// <summary>
    /// Loads with Resources.Load directly instead of going through getPrefab, so a missing resource
    /// is not logged here. The ! test also reloads after the stored object has been destroyed.
    /// </summary>
    public static GameObject getDarkTexturePrefab()
    {
        if(!darkTexturePrefab)
        {
            darkTexturePrefab = Resources.Load("DarkTexture",typeof(GameObject)) as GameObject;
        }
        return darkTexturePrefab;
    }
    
    public static GameObject GetWaitTexturePrefab()
    {
        Utility.LoadPrefabIfNeeded(ref mWaitTexturePrefab, "WaitTexture");
        return mWaitTexturePrefab;
    }
    
    public static GameObject GetTextInfoWindowPrefab()
    {
        Utility.LoadPrefabIfNeeded(ref textInfoWindowPrefab, "Dialogs/TextInfoWindow");
        return textInfoWindowPrefab;
    }
    
    public static GameObject GetSearchSpriteTextPrefab()
    {
        if(!DeviceManager.isScreenHD())
        {
            Utility.LoadPrefabIfNeeded(ref mSearchSpriteTextPrefab, "SearchSpriteText");
        }
        else
        {
            Utility.LoadPrefabIfNeeded(ref mSearchSpriteTextPrefab, "SearchSpriteTextHD");
        }
        return mSearchSpriteTextPrefab;
    }
    
    public static GameObject GetMovingFirePrefab()
    {
        Utility.LoadPrefabIfNeeded(ref mMovingFirePrefab, "Effects/MovingFire");
        return mMovingFirePrefab;
    }
    
    /// <summary>
    /// STOCK selects Stock/StockInfoViewDialog, and any other StockType gets the ITEMS variant. The
    /// null slot means the add-on is loaded on every call.
    /// </summary>
    public static GameObject GetStockInfoViewDialogPrefab(BankStockController.StockType type)
    {
        if(type == BankStockController.StockType.STOCK)
        {
            return getAddonPrefab(null, "Stock/StockInfoViewDialog");
        }
        return getAddonPrefab(null, "Stock/StockInfoViewDialogITEMS");
    }
    
    public static GameObject GetRouletteWindowPrefab()
    {
        return getAddonPrefab(null, "RouletteWindow");
    }
    
    /// <summary>
    /// Same split as the info dialog: STOCK gets Stock/StockMapView, and every other StockType gets
    /// Stock/StockMapViewITEMS.
    /// </summary>
    public static GameObject GetStockMapViewPrefab(BankStockController.StockType type)
    {
        if(type == BankStockController.StockType.STOCK)
        {
            return getAddonPrefab(null, "Stock/StockMapView");
        }
        return getAddonPrefab(null, "Stock/StockMapViewITEMS");
    }

    public static GameObject GetStoreSearchToolPanelPrefab()
    {
        return getAddonPrefab(null, "Stock/StoreSearchToolPanel");
    }
    

    /// <summary>
    /// The string is the owner's resource name under Owners/. Each quest-giver getter pairs its
    /// slot with one fixed owner name.
    /// </summary>
    public static GameObject GetEmmaPrefab()
    {
        return getQuestPrefab(mEmmaPrefab, "2");
    }
    
    public static GameObject GetHacklberryPrefab()
    {
        return getQuestPrefab(mHacklberryPrefab, "3");
    }
    
    public static GameObject GetLHildegardPrefab()
    {
        return getQuestPrefab(mLHildegardPrefab, "1");
    }
    
    public static GameObject GetAHildegardPrefab()
    {
        return getQuestPrefab(mAHildegardPrefab, "8");
    }
    
    public static GameObject GetLibrarianPrefab()
    {
        return getQuestPrefab(mLibrarianPrefab, "5");
    }
    
    public static GameObject GetRichardPrefab()
    {
        return getQuestPrefab(mRichardPrefab, "6");
    }
    
    public static GameObject GetJamesPrefab()
    {
        return getQuestPrefab(mJamesPrefab, "4");
    }
    
    public static GameObject getSheilaPrefab()
    {
        return getQuestPrefab(mSheilaPrefab, "7");
    }
    
    public static GameObject getEndyPrefab()
    {
        return getQuestPrefab(mEndyPrefab, "9");
    }
    
    public static GameObject getDMasterPrefab()
    {
        return getQuestPrefab(mDMasterPrefab, "10");
    }
    
    public static GameObject getAgarrPrefab()
    {
        return getQuestPrefab(mAgarrPrefab, "11");
    }
    
    public static GameObject getLoriPrefab()
    {
        return getQuestPrefab(mLoriPrefab, "12");
    }
    
    /// <summary>
    /// Same owners as the getters above, but isTaken makes getPathQuest resolve the TakenQuest
    /// window instead of GivenQuest.
    /// </summary>
    public static GameObject GetEmmaPrefabTaken()
    {
        return getQuestPrefab(mEmmaPrefab, "2", true);
    }
    
    public static GameObject GetHacklberryPrefabTaken()
    {
        return getQuestPrefab(mHacklberryPrefab, "3", true);
    }
    
    public static GameObject GetLHildegardPrefabTaken()
    {
        return getQuestPrefab(mLHildegardPrefab, "1", true);
    }
    
    public static GameObject GetAHildegardPrefabTaken()
    {
        return getQuestPrefab(mAHildegardPrefab, "8", true);
    }
    
    public static GameObject GetLibrarianPrefabTaken()
    {
        return getQuestPrefab(mLibrarianPrefab, "5", true);
    }
    
    public static GameObject GetRichardPrefabTaken()
    {
        return getQuestPrefab(mRichardPrefab, "6", true);
    }
    
    public static GameObject GetJamesPrefabTaken()
    {
        return getQuestPrefab(mJamesPrefab, "4", true);
    }
    
    public static GameObject getSheilaPrefabTaken()
    {
        return getQuestPrefab(mSheilaPrefab, "7", true);
    }
    
    public static GameObject getEndyPrefabTaken()
    {
        return getQuestPrefab(mEndyPrefab, "9", true);
    }
    
    public static GameObject getDMasterPrefabTaken()
    {
        return getQuestPrefab(mDMasterPrefab, "10", true);
    }
    
    public static GameObject getAgarrPrefabTaken()
    {
        return getQuestPrefab(mAgarrPrefab, "11", true);
    }
    
    public static GameObject getLoriPrefabTaken()
    {
        return getQuestPrefab(mLoriPrefab, "12", true);
    }
    
    
    
    
    /// <summary>
    /// Builds Dialogs/&lt;Common or CommonHD&gt;/&lt;Static, Scale or Translate&gt;/&lt;name&gt;,
    /// with HD appended to the name on HD screens. Type 0 maps to Static, 1 to Scale and any other
    /// value to Translate. For example, SaleWindow with type 1 on an HD screen gives
    /// Dialogs/CommonHD/Scale/SaleWindowHD. EntryRoomWindow with type 2 on a standard screen gives
    /// Dialogs/Common/Translate/EntryRoomWindow.
    /// </summary>
    private static string getPathDialog(string namePrefab, int type)
    {
        string path = "Dialogs/";
        
        if(!DeviceManager.isScreenHD())
        {
            path +="Common/";
        }
        else
        {
            path +="CommonHD/";
        }

        if(type == 0)
        {
            path +="Static/";
        }
        else if(type == 1)
        {
            path +="Scale/";
        }
        else
        {
            path +="Translate/";
        }
        
        if(!DeviceManager.isScreenHD())
        {
            path += namePrefab;
        }
        else
        {
            path += namePrefab + "HD";
        }
        return path;
    }
    
    /// <summary>
    /// All quest windows share one path per state, Dialogs/Quest/GivenQuest or
    /// Dialogs/Quest/TakenQuest, with HD appended on HD screens, for example
    /// Dialogs/Quest/TakenQuestHD.
    /// </summary>
    private static string getPathQuest(bool isTaken)
    {
        string path = "Dialogs/";

        if(!isTaken)
        {
            path +="Quest/GivenQuest";
        }
        else
        {
            path +="Quest/TakenQuest";
        }
        
        if(DeviceManager.isScreenHD())
        {
            path +="HD";
        }
        
        return path;
    }

    /// <summary>
    /// Template paths sit under Effects/PanelTranz/, in a WP8/ subfolder on that platform, so type
    /// 2 there gives Effects/PanelTranz/WP8/TranzMove. A type outside 1 to 4 leaves only the folder
    /// path.
    /// </summary>
    private static string getPathTranz(int type)
    {
        string path = "Effects/PanelTranz/";
        
        if(DeviceManager.getCurrentPlatform() == "WP8")
        {
            path += "WP8/";
        }

        if(type == 1)
        {
            path +="TranzScale";
        }
        else if (type == 2)
        {
            path +="TranzMove";
        }
        else if (type == 3)
        {
            path +="TranzQuest";
        }
        else if (type == 4)
        {
            path +="TranzCollection";
        }
        
        return path;
    }
}
