/*
 * Runs the crypt-opening panel, where each slot needs a count of one item. When every slot holds
 * enough, the open button is enabled; otherwise a buy-all button offers the shortfall for gold.
 * Opening takes the items, grants clocks, completes quests, saves and closes the panel. Buying
 * fills each short slot, then refreshes the buttons and the slots. A dark backdrop is made when
 * the bring-in transition ends and destroyed with the panel when the dismiss transition ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("FC/Cript/Cript Panel")]
public class CriptPanel : Singleton<CriptPanel>
{
    /// <summary>
    /// One view per required item; the panel reads their counts and asks them to redraw after a
    /// buy-all.
    /// </summary>
    public StuffViewCript[] stuffViews;

    public UIButton openCriptButton;
    public UIButton closeButton;
    public UIButton buyAllButton;

    /// <summary>
    /// Null until the bring-in transition calls createDarkTexture, which is why close tests it
    /// before use.
    /// </summary>
    GameObject darkTexture;

    /// <summary>
    /// True only when every slot holds the count it needs; an empty stuffViews array counts as
    /// valid.
    /// </summary>
    bool isValidStuffs()
    {
        bool validStuffs = true;
        foreach (var item in stuffViews)
        {
            if (!item.isValidStuff())
            {
                validStuffs = false;
                break;
            }
        }
        return validStuffs;
    }

    public void show()
    {
        Utility.SetActiveDialogWithoutDark();
        // The backdrop is made only once the panel's transition calls back, not at once.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            createDarkTexture();
        });
        GetComponent<UIPanel>().StartTransition("Bring In Forward");

        updateCriptPanelView();

        closeButton.SetValueChangedDelegate(onClose);
    }

    public void updateCriptPanelView()
    {
        // Both branches set the label alpha explicitly, because a purchase can turn a dimmed (0.5)
        // panel valid while it is open, and the valid branch must restore full alpha.
        if (isValidStuffs())
        {
            buyAllButton.gameObject.SetActiveRecursively(false);
            openCriptButton.controlIsEnabled = true;
            Color labelColor = openCriptButton.spriteText.Color;
            openCriptButton.spriteText.SetColor(new Color(labelColor.r, labelColor.g, labelColor.b, 1.0f));
            openCriptButton.SetValueChangedDelegate(onOpenCript);
        }
        else
        {
            buyAllButton.gameObject.SetActiveRecursively(true);
            buyAllButton.SetValueChangedDelegate(onBuyAll);
            Color labelColor = openCriptButton.spriteText.Color;
            openCriptButton.spriteText.SetColor(new Color(labelColor.r, labelColor.g, labelColor.b, 0.5f));
            openCriptButton.controlIsEnabled = false;
        }
        
    }

    void createDarkTexture()
    {
        GameObject darkTextureTemplate = PrefabsHolder.getDarkTexturePrefab();
        GameObject texture = (GameObject)GameObject.Instantiate(darkTextureTemplate);
        // Parented to the panel and offset 0.1 along local z, so it moves and is destroyed with
        // the panel.
        texture.transform.parent = transform;
        texture.transform.localPosition = new Vector3(0, 0, 0.1f);
        darkTexture = texture;
    }

    public void close()
    {
        // Unparented first so the backdrop no longer follows the panel's transform while the panel
        // animates out; both objects are destroyed in the transition callback.
        if (darkTexture)
            darkTexture.transform.parent = null;
        Utility.DisableActiveDialogWithoutDark();

        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
            if (darkTexture)
                Destroy(darkTexture);
            Destroy(gameObject);
        });
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    /// <summary>
    /// Takes the required count of each item, then gives the crypt enter clocks. Quests are completed and
    /// the last unlocked room is set to "r9" before saving.
    /// </summary>
    void onOpenCript(IUIObject btn)
    {
        // The map crypt switches to its opened look before the items are taken.
        Singleton<MapCript>.GetSingleton().setCriptState(MapCript.CriptState.opened);

        foreach (var item in stuffViews)
        {
            // Removes the count the slot needs.
            PlayerStuffAPI.addItem(item.stuffId, -GamePlay.getNeededStuffCountToOpenCript(item.stuffId));
        }
        // Grants the enter-clock item in the count CriptEnter gives, 10 of CR005 with the shown
        // getters.
        PlayerStuffAPI.addItem(Singleton<CriptEnter>.GetSingleton().getClockStuffId(),
            Singleton<CriptEnter>.GetSingleton().getEnterClockCount());
        PlayerQuestAPI.setOpenCriptQuestsToComplete();
        GameState.setLastUnlockedRoomId("r9");
        PlayerQuestAPI.setOpenRoomQuestsToComplete();
        // Saved after the inventory, quest and last-room changes, so the stored state includes all
        // of them.
        LocalSaver.save();
        Singleton<CoroutineController>.GetSingleton().showOpenCriptCongrDialog(new Vector3(0, 0, -30.0f), 0.5f);
        close();
        
       Singleton<GS>.GetSingleton().SendStatisticInfo("unlock_room_r9"); 
    }

    void onBuyAll(IUIObject btn)
    {
        // Only short slots are collected. Their icons load from Resources under "Items/" plus the
        // item id, and the total is fixed before the dialog opens, so confirming charges that sum.
        List<StuffViewCript> notValidStuffs = getNotValidStuffViewsList();
        List<GameObject> stuffs = new List<GameObject>();
        foreach (var item in notValidStuffs)
        {
            GameObject iconPrefab = (GameObject)Resources.Load("Items/" + item.stuffId, typeof(GameObject));
            stuffs.Add(iconPrefab);
        }

        int totalPrice = getTotalStuffPrice(notValidStuffs);
        string message = TextUtils.replaceVars(Localizator.getText("static_buy_all_stuffs"), "%count%", totalPrice.ToString());

        Action act = ()=> {
            // Gold is checked again at confirm time; if it is short, the bank opens and nothing is
            // bought.
            if (Game.getMonetaryManager().TotalGold >= totalPrice)
            {

                int[] remainder = Game.getMonetaryManager().RemoveGold(totalPrice);
                if(StatisticController.Instance)
                    StatisticController.Instance.PurchaseRequest("Not_available_stuffs",0, totalPrice, remainder);


                foreach (var item in notValidStuffs)
                {
                    // Adds exactly the shortfall, e.g. needing 5 and holding 2 adds 3, so every
                    // slot becomes valid.
                    PlayerStuffAPI.addItem(item.stuffId, item.getNotAvailableStuffsCount());
                }
                LocalSaver.save();
                // Refreshes the panel buttons first, then each slot's count text and icon tint.
                updateCriptPanelView();

                foreach (var item in stuffViews)
                {
                    item.updateView();
                }
                
            }
            else
            {
                Singleton<BankController>.GetSingleton().ShowBank();
            }
        };

        ActionDialog.show(
            new Vector3(0, 0, -40.0f),
            message,
            stuffs,
            act,
            null
        );
        
        
    }
    List<StuffViewCript> getNotValidStuffViewsList()
    {
        List<StuffViewCript> notValidStuffs = new List<StuffViewCript>();
        foreach (var item in stuffViews)
        {
            if (!item.isValidStuff())
            {
                notValidStuffs.Add(item);
            }
        }
        return notValidStuffs;
    }

    int getTotalStuffPrice(List<StuffViewCript> notValidStuffs)
    {
        int total = 0;
        foreach (var item in notValidStuffs)
        {
            // Each short slot adds its product price times its shortfall: price 4 with 3 missing
            // adds 12. The product is looked up for the full needed count, as getStuffProduct
            // does.
            total += item.getStuffProduct().getPrice() * item.getNotAvailableStuffsCount();
        }
        return total;
    }
    void onClose(IUIObject btn)
    {
        close();
    }
}
