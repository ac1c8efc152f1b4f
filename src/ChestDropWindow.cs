/*
 * Rolls the random drop of an opened chest, grants each dropped item to the player and lists the
 * items in a scrolling window. Init rolls every entry of the chest's effect and falls back to one
 * fixed item when nothing drops. It shows paging buttons only for more than six items.
 * InitDropList then adds the backdrop, one list entry per item and the grant. Closing runs the
 * panel's dismiss transition, and the window and backdrop are destroyed when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Framework;

public class ChestDropWindow : MonoBehaviour
{
    public UIScrollList dropList;
    public SpriteText titleText;
    public UIButton okButton;
    public UIButton closeButton;
    public UIButton nextButton;
    public UIButton prevButton;

    private GameObject darkTexture;

    /// <summary>
    /// Item ids rolled by Init, in chest-effect order.
    /// </summary>
    private List<string> drop = new List<string>();
    private ChestData chest;
    private ChestEffect chestDrop;
    private float scrollPos;

    public void Init(ChestData data)
    {
        chest = data;
        titleText.text = Localizator.getText("chestDropTitleFalse");

        chestDrop = GS.resourceParser.getChestEffect(chest.getChestId());
        int dropItems = 0;

        for (int i = 0; i < chestDrop.ItemsCount(); i++)
        { 
            // Entry i drops when its probability beats Random.value, a draw from 0 to 1; a 0.3
            // entry drops about three times in ten.
            if(chestDrop.getDropProb()[i] > UnityEngine.Random.value) 
            {
                drop.Add(chestDrop.getDropItems()[i]);
                dropItems++;
                titleText.text = Localizator.getText("chestDropTitleTrue");
            }
        }

        // When nothing was rolled, a fixed item is added so the list is never empty, and the title
        // switches to its success text.
        if(dropItems == 0)
        {
            drop.Add("T0001");
            dropItems++;
            titleText.text = Localizator.getText("chestDropTitleTrue");
        }

        // Up to six items need no paging, so both buttons are hidden along with their children.
        if(dropItems <= 6)
        {
            prevButton.gameObject.SetActiveRecursively(false);
            nextButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            prevButton.gameObject.SetActiveRecursively(true);
            nextButton.gameObject.SetActiveRecursively(true);

        }

        InitDropList();
    }

    private void InitDropList()
    {
        CreateDarkTexture();

        if (drop != null)
        {
            foreach (string chestDropItem in drop)
            {
                // Each id maps to a prefab under Items/ChestDrop and a localized name under
                // id_name; the name is written to the loaded prefab before CreateItem is given it.
                GameObject chestDropPrefab = (GameObject)Resources.Load("Items/ChestDrop/" + chestDropItem, typeof(GameObject));
                string chestDropName = Localizator.getText(chestDropItem + "_name");
                chestDropPrefab.GetComponent<ChestDropName>().DropName(chestDropName);

                dropList.CreateItem(chestDropPrefab);
                dropList.PositionItems();

                // A drop with stuff data (S, CR, CH) goes to the stuff only; every other drop
                // goes to the inventory.
                if (GS.resourceParser.getStuffData(chestDropItem) != null) 
                {
                    PlayerStuffAPI.addItem(chestDropItem, 1);
                }
                else
                    GS.Player.AddInventoryItem(chestDropItem);

            }
        }

        // Starts at the top of the list once every item is in.
        this.dropList.ScrollListTo(0);
        this.dropList.RepositionItems();

        if (this.dropList && this.dropList.Count > 0)
        {
            // Each press moves the scroll by 2, clamped to the list's range 0 to 1.
            nextButton.SetValueChangedDelegate((nb) =>
            {
                scrollPos += 2;
                if(scrollPos > 1)
                {
                    scrollPos = 1;
                }
                this.dropList.ScrollListTo(scrollPos);
                this.dropList.RepositionItems();
            });

            prevButton.SetValueChangedDelegate((pv) =>
            {
                scrollPos -= 2;
                if (scrollPos < 0)
                {
                    scrollPos = 0;
                }
                this.dropList.ScrollListTo(scrollPos);
                this.dropList.RepositionItems();
            });
        }
    }  


    void OnEnable()
	{
        okButton.SetValueChangedDelegate(this.OnCloseButton);
		closeButton.SetValueChangedDelegate(this.OnCloseButton);
    }

    private void CreateDarkTexture()
    {
        GameObject prefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
        GameObject instance = (GameObject)Instantiate(prefab);
        instance.transform.parent = this.transform;
        instance.transform.localPosition = new Vector3(0, 0, 0.1f);
        darkTexture = instance;
    }

    /// <summary>
    /// The backdrop is detached so it stays in place while the panel transitions; the temporary
    /// delegate destroys it and the window when the transition ends.
    /// </summary>
    void OnCloseButton(IUIObject btn)
    {
        if (darkTexture){
            darkTexture.transform.parent = null;
        }

        this.GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if (darkTexture){
                Destroy(darkTexture);
            }

            Destroy(this.gameObject);

        });

        this.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
}
