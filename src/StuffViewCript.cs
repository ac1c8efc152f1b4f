/*
 * Shows one required item on the crypt panel: its icon, name, held/needed count, and a one-unit
 * buy button when none is held. Start creates the icon and updateView only recolors it, so Start
 * must run before updateView. A single purchase charges gold or silver as the product says, then
 * refreshes this slot and the crypt panel and saves. The panel's buy-all uses
 * getNotAvailableStuffsCount and getStuffProduct to price the shortfall.
 */
using UnityEngine;
using Framework;

public class StuffViewCript : MonoBehaviour
{
    public string stuffId;

    public UIButton buyStuffButton;
    public SpriteText stuffCountText;
    public SpriteText stuffNameText;
    /// <summary>
    /// Created by createStuffView in Start; updateStuffView tints it.
    /// </summary>
    GameObject stuffInstance;

    /// <summary>
    /// Valid once the needed count is held.
    /// </summary>
    public bool isValidStuff()
    {
        return PlayerStuffAPI.getItemCount(stuffId) >= GamePlay.getNeededStuffCountToOpenCript(stuffId);
    }

    void Start()
    {
        // The buy button shows only when none are held; holding some but too few hides it and
        // leaves the shortfall to the panel's buy-all.
        if (PlayerStuffAPI.getItemCount(stuffId) > 0)
        {
            buyStuffButton.gameObject.SetActiveRecursively(false);
            createStuffView(true);
        }
        else
        {
            buyStuffButton.gameObject.SetActiveRecursively(true);
            buyStuffButton.SetValueChangedDelegate(onBuyItem);
            StuffProduct product= GS.resourceParser.getStuffProduct(stuffId, 1);
            // The label shows the price of one unit.
            buyStuffButton.Text = product.getPrice().ToString();
            createStuffView(false);
        }
        setCountText();
        stuffNameText.Text = GS.resourceParser.getStuffData(stuffId).getName();
    }

    public void updateView()
    {
        if (PlayerStuffAPI.getItemCount(stuffId) > 0)
        {
            buyStuffButton.gameObject.SetActiveRecursively(false);
            updateStuffView(true);
        }
        else
        {
            buyStuffButton.gameObject.SetActiveRecursively(true);
            buyStuffButton.SetValueChangedDelegate(onBuyItem);
            StuffProduct product = GS.resourceParser.getStuffProduct(stuffId, 1);
            buyStuffButton.Text = product.getPrice().ToString();
            updateStuffView(false);
        }
        setCountText();
        stuffNameText.Text = GS.resourceParser.getStuffData(stuffId).getName();
    }

    void setCountText()
    {
        int hasItemsCount = PlayerStuffAPI.getItemCount(stuffId);
        int needItemsCount = GamePlay.getNeededStuffCountToOpenCript(stuffId);

        string color = string.Empty;
        string colorBlack = "[#000000]";
        // The held count is red while short, and the slash and needed count stay black: 2 held of
        // 5 gives "[#FF0000]2[#000000]/5".
        if (hasItemsCount < needItemsCount)
        {
            color = "[#FF0000]";
        }
        else
        {
            color = colorBlack;
        }

        string count = color + hasItemsCount.ToString() + colorBlack + "/" + needItemsCount.ToString();
        stuffCountText.Text = count;
    }

    void updateStuffView(bool has)
    {
        if (has)
        {
            // The gray tint is the same either way; only alpha changes, opaque when some are held
            // and 0.6 when none are.
            stuffInstance.renderer.material.SetColor("_Color", new Color(0.59f, 0.59f, 0.59f, 1.0f));
        }
        else
        {
            stuffInstance.renderer.material.SetColor("_Color", new Color(0.59f, 0.59f, 0.59f, 0.6f));
        }
    }

    void createStuffView(bool has)
    {
        StuffData sd = GS.resourceParser.getStuffData(stuffId);
        GameObject iconPrefab = sd.getIconPrefab();
      
        stuffInstance = (GameObject)GameObject.Instantiate(iconPrefab);
        stuffInstance.transform.parent = transform;
        // Parented to the slot, offset -0.2 along local z, at unit scale.
        stuffInstance.transform.localPosition = new Vector3(0, 0, -0.2f);
        stuffInstance.transform.localScale = Vector3.one;
        updateStuffView(has);

        // The icon is capped at 100 here; the purchase dialog's icon uses 70.
        stuffInstance.GetComponent<SpriteBase>().setMaxSize(100);

        
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 3);
    }

    void onBuyItem(IUIObject btn)
    {
        StuffData sd = GS.resourceParser.getStuffData(stuffId);
        GameObject iconPrefab = sd.getIconPrefab();
      
        GameObject icon = Utility.CreateObject(iconPrefab);

        icon.GetComponent<SpriteBase>().setMaxSize(70);

        Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), icon,
            () =>
            {
                // The product is looked up for one unit; only gold and silver products are
                // handled, and any other money type does nothing on confirm.
                StuffProduct prod = GS.resourceParser.getStuffProfuctForIdAndCount(sd.getId(), 1);
                if (prod.getMoneyType() == ProductMoneyType.gold)
                {
                    if (Game.getMonetaryManager().TotalGold >= prod.getPrice())
                    {
                        // The item is added, then the currency removed; the array returned by the
                        // removal goes to the purchase statistics.
                        PlayerStuffAPI.addItem(sd.getId(), 1);

                        int[] i = Game.getMonetaryManager().RemoveGold(prod.getPrice());
				        if(StatisticController.Instance)
					        StatisticController.Instance.PurchaseRequest(sd.getId(),0, prod.getPrice(), i);

                        // This slot is refreshed, then the panel, so the open button can become
                        // enabled, then the state is saved.
                        updateView();
                        Singleton<CriptPanel>.GetSingleton().updateCriptPanelView();
                        LocalSaver.save();

                    }
                    else
                    {
                        Singleton<BankController>.GetSingleton().ShowBank();
                    }
                }
                else if (prod.getMoneyType() == ProductMoneyType.silver)
                {
                    if (Game.getMonetaryManager().TotalSilver >= prod.getPrice())
                    {
                        PlayerStuffAPI.addItem(sd.getId(), 1);

                        int[] i = Game.getMonetaryManager().RemoveSilver(prod.getPrice());
				        if(StatisticController.Instance)
					        StatisticController.Instance.PurchaseRequest(sd.getId(),prod.getPrice(), 0, i);
                        updateView();
                        Singleton<CriptPanel>.GetSingleton().updateCriptPanelView();
                        LocalSaver.save();

                    }
                    else
                    {
                        Singleton<BankController>.GetSingleton().ShowBank();
                    }
                }
            }, () => { });
        
        
    }

    public int getNotAvailableStuffsCount()
    {
        // Positive when short and zero or negative once enough is held: needing 5 and holding 7
        // gives -2.
        return GamePlay.getNeededStuffCountToOpenCript(stuffId) - PlayerStuffAPI.getItemCount(stuffId);
    }

    public StuffProduct getStuffProduct()
    {
        // The product is looked up for the full needed count, not for the shortfall.
        return GS.resourceParser.getStuffProduct(stuffId, GamePlay.getNeededStuffCountToOpenCript(stuffId));
    }
}
