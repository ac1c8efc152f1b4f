/*
 * Runs the window for sending an item to friends. Setup stores the item, wires close and OK to the
 * same dismiss handler, adds a dark backdrop and starts filling the receiver list. InitReceivers
 * looks up each friend in turn and adds a FriendReceiver row for each one found; those rows do the
 * actual sending.
 */
using UnityEngine;
using System;
using System.Collections;

public class SendItemWindow : MonoBehaviour
{
    public UIButton closeButton;
    public UIButton okButton;
    public UIScrollList receiverScroll;
    private InventoryObjectInfo objectInfo;
    public FriendGiftCollectionItemView friendGiftCollectionView;
    private GameObject darkTexture;

    public void Setup(InventoryObjectInfo objectInf)
    {
        objectInfo = objectInf;
        closeButton.SetValueChangedDelegate(CloseButtons);
        okButton.SetValueChangedDelegate(CloseButtons);
        if(friendGiftCollectionView)
        {
            friendGiftCollectionView.Setup(objectInfo);
        }
        CreateDarkTexture();
        StartCoroutine(InitReceivers()); 

        
    }
	
	public IEnumerator InitReceivers()
	{
		Debug.Log("Receiver count = " + GS.Player.FriendsList.Count);

		foreach(string receiver in GS.Player.FriendsList){
			Debug.Log("friend = " + receiver);
			// Each lookup must finish before player is read, because that field holds the
			// result of the latest request.
			yield return StartCoroutine(Singleton<DbHandler>.GetSingleton().getPlayerOnSmallIdCor(receiver));
			AddReceiverToList(Singleton<DbHandler>.GetSingleton().player);
		}
	}

    /// <summary>
    /// A null lookup adds nothing. Rows are named by the friend's small id and scaled to half size
    /// on non-HD screens.
    /// </summary>
    public void AddReceiverToList(PlayerData friendData)
    {
        if(friendData != null){
            GameObject prefab = (GameObject)Resources.Load("Social/FriendRecever");
            GameObject receiver = (GameObject)Instantiate(prefab);
            receiver.name = friendData.getSmallId();
            receiver.GetComponent<FriendReceiver>().Init(friendData, objectInfo);
            if(!DeviceManager.isScreenHD()){
                receiver.transform.localScale = Vector3.one * 0.5f;    
            }
            else{
                receiver.transform.localScale = Vector3.one;
            }
            
            receiverScroll.AddItem(receiver);
        }
    }

    /// <summary>
    /// The backdrop sits at local z 0.1 under this window.
    /// </summary>
    private void CreateDarkTexture()
    {
        GameObject prefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
        GameObject obj = (GameObject)Instantiate(prefab);
        obj.transform.parent = transform;
        obj.transform.localPosition = new Vector3(0, 0, 0.1F);
        darkTexture = obj;
    }

    /// <summary>
    /// Detaches the backdrop so it does not follow the dismiss transition and clears the modal
    /// flag, then destroys the backdrop and the window once the transition ends. A still-running
    /// InitReceivers stops when the window is destroyed.
    /// </summary>
    private void CloseButtons(IUIObject btn)
    {
        if(darkTexture)
        {
            darkTexture.transform.parent = null;
        }
        Utility.DisableModalDialog();
        UIPanel panel = GetComponent<UIPanel>();
        panel.AddTempTransitionDelegate
        (
            delegate(UIPanelBase p, EZTransition t)
        {
            if(darkTexture)
            {
                Destroy(darkTexture);
            }
            Destroy(gameObject);
        }
        );
        panel.StartTransition("Dismiss Forward");
    }
}
