/*
 * A picked-up item that adds itself to the player's stuff when started, then animates away and
 * destroys itself. StartObject or startObject grants the item, saves and starts a timer. A tap or
 * CollectLoot shrinks it toward the HUD silver counter; if neither happens within waitTime, it
 * moves to (0, 500) instead. The clicked flag lets only one animation start, and UpdateUser, also
 * run on disable, destroys the object once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

public class StuffObject : LootObject
{
    private bool clicked;

    public float waitTime = 5f;
    public int numberSilver = 500;
    private bool effectApplied;
    private StuffData currentObjectInfo;

    public override void CollectLoot()
    {
        if (!this.clicked && Utility.gm == GameMode.Common)
        {
            SoundController.Instance.PlayEffect1Sound();
            this.clicked = true;


            Vector3 dest = Singleton<HUDv2>.GetSingleton(false).GetSilverViewPosition();
            dest = new Vector3(dest.x, dest.y, this.transform.position.z);


             AnimationController.Instance.ScaleAndMoveTo(this.transform, new Vector3(0.05f, 0.05f, 1), dest, 1.5f, UpdateUser);
        }
    }


    new void OnDisable()
    {
        this.UpdateUser();
    }

    public void Tap(Vector2 pos)
    {
        // Only a tap whose hit object has this object's name counts, and only in Common mode.
        if (!this.clicked &&
            (Utility.MCObjName(pos) == this.name) && Utility.gm == GameMode.Common)
        {
            SoundController.Instance.PlayEffect1Sound();
            this.clicked = true;


            Vector3 dest = Singleton<HUDv2>.GetSingleton(false).GetSilverViewPosition();
            dest = new Vector3(dest.x, dest.y, this.transform.position.z);

            AnimationController.Instance.ScaleAndMoveTo(this.transform, new Vector3(0.05f, 0.05f, 1), dest, 0.5f, UpdateUser);

        }
    }
    public void StartObject(StuffData objectInfo)
    {
        this.currentObjectInfo = objectInfo;

        this.SafeTapReceiver().tapAction = this.Tap;

      PlayerStuffAPI.addItem(currentObjectInfo.getId(), 1);

        // The single-item path also reloads the collections page; the counted path skips that
        // step.
        CollectionsUtils.InstanceOf<CollectionsPanel>().LoadPage(CollectionsPanel.collectionNumberPage);

        LocalSaver.save();

        this.StartCoroutine(this.WaitAndApply());
    }

    public void startObject(StuffData objectInfo,int count)
    {
       
        this.currentObjectInfo = objectInfo;

        this.SafeTapReceiver().tapAction = this.Tap;

        // Adds one at a time, count times; a count of zero or less adds nothing but still saves.
        for ( int i = 0 ; i < count ; i ++ ){
            PlayerStuffAPI.addItem(currentObjectInfo.getId(), 1);
        }
    


        LocalSaver.save();

        this.StartCoroutine(this.WaitAndApply());

    
    }

    private IEnumerator WaitAndApply()
    {
        yield return new WaitForSeconds(this.waitTime);

        if (!this.clicked)
        {
            Vector3 destPosition = new Vector3(0,500,this.transform.position.z);
            destPosition = new Vector3(destPosition.x, destPosition.y, this.transform.position.z);

            this.clicked = true;

            AnimationController.Instance.ScaleAndMoveTo(this.transform,new Vector3(0.05f, 0.05f, 1), destPosition, 0.5f,UpdateUser);

        }
    }

     public void UpdateUser()
    {

        // Guards against a second Destroy when both the animation callback and OnDisable call in.
        if (!this.effectApplied)
        {
            this.effectApplied = true;

            Destroy(this.gameObject);
        }
    }
}
