/*
 * Shows a quest's name, task and start text with its target icon. The player can close it, scroll
 * the description or pay 15 gold to complete the quest at once. Setup dims the scene, starts the
 * tutorial arrow coroutine, fills the texts, places the icon and binds the buttons. The existModal
 * flag links the pay-to-finish confirmation and the OK button, so the panel will not close while
 * that confirmation is open.
 */
using System.Collections;
using UnityEngine;
using Framework.PlayerQuests;

public class QuestInfoPanel : MonoBehaviour
{
    public QuestInfoPanel(): base()
    {
    }
    
    public SpriteText questName;
    public UIScrollList questDescription;
    public SpriteText hintText;
    public UIButton okButton;
    public UIButton toFinishButton;
    public UIButton upButton;
    public UIButton downButton;
    private bool tapped;
    private PlayerQuestInfo currentQuest;
    private GameObject darkTex;
    /// <summary>
    /// Scroll position of the description. The arrow buttons keep it between 0 and 1 and change it
    /// in steps of 0.2.
    /// </summary>
    private float questDescriptionPos;
    private bool existModal;
    /// <summary>
    /// Local position for the target icon; OnDrawGizmos marks it in the editor.
    /// </summary>
    public Vector3 localPosOfTargetImage=new Vector3(0, 0, -1);
    
    public void Setup(PlayerQuestInfo pQuest)
    {
        darkTex=Utility.CreateDarkTexture(new Vector3(0, 0, transform.position.z+1));
        setupTutorial();
        
        currentQuest=pQuest;
		setupTexts();
        if(currentQuest.getQuestData().getIconPrefab())
        {
            GameObject icon=(GameObject)GameObject.Instantiate(currentQuest.getQuestData().getIconPrefab());
            icon.transform.parent=transform;
            icon.transform.localPosition=localPosOfTargetImage;
            icon.transform.localScale=Vector3.one;
				
            if(DeviceManager.isScreenHD())
            {
                icon.GetComponent<SpriteBase>().SetSize (128, 128);
            }
            else
            {
                icon.GetComponent<SpriteBase>().SetSize (64, 64);
            }
        }
        okButton.SetValueChangedDelegate((ub) =>
        {
            if(!existModal)
            {
                if(TutorialController.TutorialEnabled())
                {
                    if(Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.CLICK_ON_QUEST_ICON)
                    {
                        Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.CLICK_ON_CASTLE_2);
                    }
                }
                ClosePanel();
            }
        });

        // Quests of type open_portal and open_cript get no finish button, so only the other types
        // can be completed for gold.
        if(currentQuest.getQuestType()==Framework.QuestType.open_portal
            || currentQuest.getQuestType() == Framework.QuestType.open_cript)
        {
            toFinishButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            toFinishButton.SetValueChangedDelegate(ToFinish);
        }

        if(questDescription != null)
        {
            upButton.SetValueChangedDelegate((ub) =>
            {
                // Up moves back by 0.2 and clamps at 0, so tapping at the top leaves the list
                // where it is.
                questDescriptionPos -= 0.2f;
                if(questDescriptionPos < 0f)
                {
                    questDescriptionPos = 0f;
                }
                questDescription.ScrollListTo(questDescriptionPos);
                questDescription.RepositionItems();
            });
            downButton.SetValueChangedDelegate((db) =>
            {
                // Down moves forward by 0.2 and clamps at 1, so five taps from 0 reach the end.
                // Float rounding on the fifth step, about 1.0000001, is absorbed by the clamp.
                questDescriptionPos += 0.2f;
                if(questDescriptionPos > 1f)
                {
                    questDescriptionPos = 1f;
                }
                questDescription.ScrollListTo(questDescriptionPos);
                questDescription.RepositionItems();
            });
        }
    }
    
    private void setupTutorial()
    {
        if(TutorialController.TutorialEnabled())
        {
            StartCoroutine(cor_SetupTutorialMode());
        }
    }
    private IEnumerator cor_SetupTutorialMode()
    {
        // Waits one second before checking the stage. If the tutorial is still at
        // CLICK_ON_QUEST_ICON, it replaces any arrows with one pointing at this window.
        yield return new WaitForSeconds(1f);
        
        if(Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.CLICK_ON_QUEST_ICON)
        {
            Singleton<TutorialController>.GetSingleton(false).DestroyAllArrows();
            Singleton<TutorialController>.GetSingleton(false).CreateVertArrowAsChildrenOfObject(transform, Singleton<TutorialController>.GetSingleton(false).GetVertArrowPositionOnQuestWindow());
        }
    }
    
    private void setupTexts()
    {
        questName.Text = currentQuest.getQuestData().getName();
        hintText.Text = currentQuest.getQuestData().getTaskText();
        questDescription.GetComponentInChildren<UIListItem>().Text = currentQuest.getQuestData().getStartText();
    }
    
    private void ToFinish(IUIObject btn)
    {
        // Buying the finish is blocked while the tutorial runs.
        if(TutorialController.TutorialEnabled())
        {
            return;
        }
        if(!existModal)
        {
            // Either dialog callback clears existModal. Until then, OK and further finish taps are
            // ignored.
            existModal=true;
            Utility.ShowUniversalDialog(string.Empty, Localizator.getText("do_you_want_to_complete_quest_for_15_gold"), null,	() =>
            {
                // The statistic is sent only when the stored gold is at least 15. The actual charge
                // is decided in finishOk using TotalGold >= 15.
                if(PlayerPrefs.GetInt("MC_PLAYER_REAL_GOLD") + PlayerPrefs.GetInt("MC_PLAYER_GOLD") >= 15)
                {
                    Singleton<GS>.GetSingleton().SendStatisticInfo("buy_quest_" + currentQuest.getId().ToString());
                }
                finishOk();
                existModal = false;
            }, ()=>{existModal=false;});
        }
    }
    
    private void ClosePanel()
    {
        Utility.DisableActiveDialogWithoutDark();
        // The destroy is registered as a temporary delegate on the panel transition, so the object
        // stays alive until Dismiss Forward finishes. The dark texture, by contrast, is removed at
        // once.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            Destroy(gameObject);
        });
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");				 
        StartCoroutine(Singleton<QuestController>.GetSingleton().CheckPassedQuests(0));
        if(darkTex!=null)
        {
            Destroy(darkTex);
            darkTex=null;
        }
    }
    
    private void finishOk()
    {
        // With at least 15 gold, the quest is completed, 15 gold is removed and the panel closes.
        // Otherwise a not-enough-gold dialog offers to go to the bank.
        if(Game.getMonetaryManager().TotalGold >= 15)
        {
            PlayerQuestAPI.setQuestCompleted(currentQuest.getId());
            Game.getMonetaryManager().RemoveGold(15);
            ClosePanel();
        } else
        {
            Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/GOLD4"), () =>
            {                       
                // The bank coroutine runs on the QuestController singleton because GoToBankCor
                // closes this panel, whose object is then destroyed, and a coroutine stops with
                // its destroyed host. The 0.3 second wait must outlive the panel.
                Singleton<QuestController>.GetSingleton(false).StartCoroutine(GoToBankCor());
            },null);
        }
    }
    
    private IEnumerator GoToBankCor()
    {
        ClosePanel();
        yield return new WaitForSeconds(0.3f);
        Singleton<BankController>.GetSingleton(false).ShowBank();
    }
    
    /// <summary>
    /// Editor aid: draws a red sphere of radius 10 at the icon's world position.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Vector3 targetPosition = transform.TransformPoint(localPosOfTargetImage);
        Gizmos.DrawSphere(targetPosition, 10f);
    }
}
