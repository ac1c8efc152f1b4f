/*
 * Counts down the player's timed bonuses once per wall-clock second and shows an icon for each
 * one. FixedUpdate calls UpdateBonuses whenever DateTime.Now.Second changes. In that pass
 * singleTick lowers each remainder, then either builds a missing icon and rewrites its countdown
 * text or queues the bonus once it reaches zero. Queued bonuses are destroyed and removed after
 * the pass, and PlaceBonusInPosition restacks the remaining icons downward from
 * startLocalIconsPosition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ActiveBonusesController : MonoBehaviour
{
    public Vector3 startLocalIconsPosition = Vector3.zero;
    public float bonusIconHeight = 250;
    /// <summary>
    /// Slot for the next icon during a placement pass; it is reset to zero at the start of each
    /// pass.
    /// </summary>
    private int currentIndexOfFreePosition;


    /// <summary>
    /// Bonuses that reached zero during the current pass.
    /// </summary>
    List<DBBonus> bonusesToRemove = new List<DBBonus>();
    private float currentTime;
    private float lastTime;


    public void UpdateBonuses()
    {
        if (GS.existPlayer())
        {
            bonusesToRemove = new List<DBBonus>();
            PlayerBonusAPI.actionOnEveryBonus(singleTick);

            // Removal waits until actionOnEveryBonus has returned, so removeBonus does not run
            // while the bonuses are being walked.
            foreach (DBBonus bonus in bonusesToRemove)
            {
                Destroy(bonus.activeBonusInstance);
                PlayerBonusAPI.removeBonus(bonus.bonusId);
            }

            if (bonusesToRemove.Count > 0)
            {
                this.PlaceBonusInPosition();
            }

            bonusesToRemove.Clear();
        }
    }

    public void FixedUpdate()
    {
        currentTime = DateTime.Now.Second;

        // After 59 the second wraps to 0, and lastTime becomes -1. That still differs from 0, so
        // the update below fires.
        if ((currentTime == 0) && (lastTime == 59))
        {
            lastTime = -1;
        }

        // At most one update per change of second, however often FixedUpdate runs; a second that
        // went back (a skipped 59, a resume) counts as a change too.
        if (currentTime != lastTime)
        {
            lastTime = currentTime;
            this.UpdateBonuses();
        }
    }

    private void singleTick(DBBonus bonus)
    {
        // A remainder of 1 becomes 0 here, and the bonus is queued instead of redrawn.
        bonus.remainder--;

        if (bonus.remainder == 0)
        {
            bonusesToRemove.Add(bonus);
        }
        else
        {
            if (!bonus.activeBonusInstance)
            {
                // On the first tick without an icon, the icon is built under this object, scaled 1
                // on HD screens and 0.6 otherwise, given the bonus info for its hint and an
                // ellipse effect at local z -1.
                GameObject prefab = (GameObject)Instantiate(bonus.activeBonusPrefab);
                prefab.transform.parent = this.transform;

                if (DeviceManager.isScreenHD())
                {
                    prefab.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    prefab.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                }

                bonus.activeBonusInstance = prefab;
                prefab.GetComponent<BonusHint>().mObjectInfo = bonus.objectInfo;

                GameObject effectInstance = (GameObject)Resources.Load("Effects/EllipseController", typeof(GameObject));
                GameObject ellipseEffect = (GameObject)Instantiate(effectInstance);
                ellipseEffect.transform.parent = prefab.transform;
                ellipseEffect.transform.localPosition = -Vector3.forward;

                // A new icon changes the stack, so every icon is placed again.
                this.PlaceBonusInPosition();
            }

            SpriteText instance = bonus.activeBonusInstance.GetComponentInChildren<SpriteText>();
            string h, m, s;
            Utility.SecsToHMS(bonus.remainder, out h, out m, out s);
            instance.Text = h + ":" + m + ":" + s;
        }
    }


    /// <summary>
    /// Runs the same pass as UpdateBonuses, repeated every second of game time once started; the
    /// player check happens only once, before the loop.
    /// </summary>
    private IEnumerator TimeTick()
    {
        if (GS.existPlayer())
        {
            bonusesToRemove = new List<DBBonus>();
            while (true)
            {
                PlayerBonusAPI.actionOnEveryBonus(singleTick);

                foreach (DBBonus bonus in bonusesToRemove)
                {
                    Destroy(bonus.activeBonusInstance);
                    PlayerBonusAPI.removeBonus(bonus.bonusId);
                }

                if (bonusesToRemove.Count > 0)
                {
                    this.PlaceBonusInPosition();
                }

                bonusesToRemove.Clear();

                yield return new WaitForSeconds(1);
            }
        }
    }

    public void PlaceBonusInPosition()
    {
        // Slots restart at 0 each pass, and bonuses without an icon take no slot; with start y 0
        // and height 250, the third icon lands at y -500.
        currentIndexOfFreePosition = 0;

        PlayerBonusAPI.actionOnEveryBonus(placeBonus);
    }

    private void placeBonus(DBBonus bonus)
    {
        GameObject instance = bonus.activeBonusInstance;
        if (instance)
        {
            instance.transform.localPosition = new Vector3(
                startLocalIconsPosition.x,
                startLocalIconsPosition.y - currentIndexOfFreePosition * bonusIconHeight,
                startLocalIconsPosition.z);
            currentIndexOfFreePosition++;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 3f);
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.TransformPoint(startLocalIconsPosition), 3f);
    }
}
