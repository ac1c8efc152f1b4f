/*
 * Keeps the map portal's look in step with quest G0300. With no quest both models are hidden,
 * started or not in queue shows the broken one, and completed shows the opened one. Quest start
 * and completion events switch the state as they happen, while a coroutine sets the first state
 * after user initialization. setPortalState also stores in GameState whether the portal is open.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Framework.PlayerQuests;

[RequireComponent(typeof(QuestStartedHandler))]
[AddComponentMenu("FC/Controllers/Map Portal")]
[RequireComponent(typeof(QuestCompletedHandler))]
public class MapPortal: Singleton<MapPortal>
{
    public enum PortalState
    {
        not_stared,
        brokened,
        opened
    }

    const string portalQuestId = "G0300";

    public Transform openedPortal;
    public Transform brokenPortal;

    PortalState portalState;

    void Start()
    {
        // Handlers are registered before the coroutine starts, so quest events during the wait
        // still change the look.
        GetComponent<QuestStartedHandler>().RegisterAction(onQuestStarted);
        GetComponent<QuestCompletedHandler>().RegisterAction(onQuestCompleted);

        StartCoroutine(verifyStartedStateCor());
    }

    void onQuestStarted(string questId, QuestType questType)
    {
        if (questId == portalQuestId)
        {
            setPortalState(PortalState.brokened);
        }
    }

    void onQuestCompleted(string questId, QuestType questType)
    {
        if (questId == portalQuestId)
        {
            setPortalState(PortalState.opened);
        }
    }

    IEnumerator verifyStartedStateCor()
    {
        // Waits in 0.1-second steps until the user is initialized; the quest state is read only
        // after that.
        while (!GS.userInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (PlayerQuestAPI.hasQuest(portalQuestId))
        {
            PlayerQuestState state = PlayerQuestAPI.getQuestState(portalQuestId);
            // A held quest in any other state leaves the portal look as it is.
            if (state == PlayerQuestState.Started || state == PlayerQuestState.NotInQueue)
            {
                setPortalState(PortalState.brokened);
            }
            else if (state == PlayerQuestState.Completed)
            {
                setPortalState(PortalState.opened);
            }
        }
        else
        {
            setPortalState(PortalState.not_stared);
        }
    }

    public void setPortalState(PortalState state)
    {
        // Every branch sets both models, so the opened and broken portal never show at once.
        if (state == PortalState.not_stared)
        {
            openedPortal.gameObject.SetActiveRecursively(false);
            brokenPortal.gameObject.SetActiveRecursively(false);
            portalState = state;
            GameState.setPortalOpened(false);
        }
        else if (state == PortalState.brokened)
        {
            openedPortal.gameObject.SetActiveRecursively(false);
            brokenPortal.gameObject.SetActiveRecursively(true);
            portalState = state;
            GameState.setPortalOpened(false);
        }
        else if (state == PortalState.opened)
        {
            openedPortal.gameObject.SetActiveRecursively(true);
            brokenPortal.gameObject.SetActiveRecursively(false);

            portalState = state;
            GameState.setPortalOpened(true);
        }
    }

}
