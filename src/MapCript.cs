/*
 * Keeps the map crypt's look in step with quest G0500. Not held hides both models, started or not
 * in queue shows the broken one, and completed shows the opened one. Quest start and completion
 * events switch the state live. A coroutine sets the first state once the user is initialized.
 * setCriptState also records in GameState whether the crypt is open, and CriptPanel calls it
 * directly when the player opens the crypt.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Framework.PlayerQuests;

[RequireComponent(typeof(QuestStartedHandler))]
[AddComponentMenu("FC/Controllers/Map Cript")]
[RequireComponent(typeof(QuestCompletedHandler))]
public class MapCript: Singleton<MapCript>
{
    public enum CriptState
    {
        not_stared,
        brokened,
        opened
    }

    const string criptQuestId = "G0500";

    public Transform openedCript;
    public Transform brokenCript;

    CriptState criptState;

    void Start()
    {
        // The handlers are registered before the coroutine starts, so a quest event arriving
        // during the wait still updates the look.
        GetComponent<QuestStartedHandler>().RegisterAction(onQuestStarted);
        GetComponent<QuestCompletedHandler>().RegisterAction(onQuestCompleted);

        StartCoroutine(verifyStartedStateCor());
    }

    void onQuestStarted(string questId, QuestType questType)
    {
        if (questId == criptQuestId)
        {
            setCriptState(CriptState.brokened);
        }
    }

    void onQuestCompleted(string questId, QuestType questType)
    {
        if (questId == criptQuestId)
        {
            setCriptState(CriptState.opened);
        }
    }

    IEnumerator verifyStartedStateCor()
    {
        // Polls every 0.1 seconds until the user is initialized; only then are the quest checks
        // below run.
        while (!GS.userInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (PlayerQuestAPI.hasQuest(criptQuestId))
        {
            PlayerQuestState state = PlayerQuestAPI.getQuestState(criptQuestId);
            // Any other state of a held quest leaves the current look unchanged.
            if (state == PlayerQuestState.Started || state == PlayerQuestState.NotInQueue)
            {
                setCriptState(CriptState.brokened);
            }
            else if (state == PlayerQuestState.Completed)
            {
                setCriptState(CriptState.opened);
            }
        }
        else
        {
            setCriptState(CriptState.not_stared);
        }
    }

    public void setCriptState(CriptState state)
    {
        // Each branch sets both models, so the broken and opened models are never shown together.
        if (state == CriptState.not_stared)
        {
            openedCript.gameObject.SetActiveRecursively(false);
            brokenCript.gameObject.SetActiveRecursively(false);
            criptState = state;
            GameState.setCriptOpened(false);
        }
        else if (state == CriptState.brokened)
        {
            openedCript.gameObject.SetActiveRecursively(false);
            brokenCript.gameObject.SetActiveRecursively(true);
            criptState = state;
            GameState.setCriptOpened(false);
        }
        else if (state == CriptState.opened)
        {
            openedCript.gameObject.SetActiveRecursively(true);
            brokenCript.gameObject.SetActiveRecursively(false);

            criptState = state;
            GameState.setCriptOpened(true);
        }
    }

}
