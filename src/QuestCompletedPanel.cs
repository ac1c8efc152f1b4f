/*
 * Shows the reward screen for a finished quest and hands out the reward when the player taps.
 * Setup must run first: it dims the scene and fills the texts from the quest data. It also marks
 * the quest rewarded, adds the target icon and binds the buttons. GetReward, reached from either
 * button, applies the rewards, queues the follow-up quest, sends statistics, advances the tutorial
 * and closes the panel. The tapped flag limits that to one run per panel.
 */
using UnityEngine;
using Framework.PlayerQuests;

[AddComponentMenu("MysteryManor/Quest completed panel")]
public class QuestCompletedPanel : MonoBehaviour
{
    public SpriteText resultText;
    public SpriteText resultMoney;
    public SpriteText resultExp;
    /// <summary>
    /// Set by the first accepted GetReward call, so a second tap or the tell-friends path cannot
    /// grant the rewards twice.
    /// </summary>
    private bool tapped = false;
    private PlayerQuestInfo currentQuest;
    private GameObject darkTex;

    public UIButton getRewardButton;
    public SpriteText questName;
    
    [HideInInspector]
    public GameObject questIconView;
    
    public Vector3 questTargetIconPosition = new Vector3(0f, 0f, -0.2f);
    
    public SpriteText targetName;
    public UIButton tellFriendsButton;

    public void Setup(PlayerQuestInfo pQuest)
    {
        // The dark texture sits one unit further along z than the panel, and ClosePanel removes
        // it.
        darkTex = Utility.CreateDarkTexture(new Vector3(0.0f, 0.0f, base.transform.position.z + 1f));
        setupTutorialMode();
        currentQuest = pQuest;
        setupTexts();
        // The quest is marked rewarded as soon as the panel opens, before the player has claimed
        // anything.
        PlayerQuestAPI.setQuestRewarded(currentQuest.getId());
        // Search and generic quests build the icon the same way. Other quest types show no icon.
        if (currentQuest.getQuestType() == Framework.QuestType.search)
        {
            GameObject iconPrefab = currentQuest.getQuestData().getIconPrefab();
            if (iconPrefab != null)
            {
                questIconView = UnityEngine.Object.Instantiate(iconPrefab) as GameObject;
                questIconView.transform.parent = base.transform;
                questIconView.transform.localScale = Vector3.one;
                questIconView.transform.localPosition = this.questTargetIconPosition;
                
                // Icons are sized 128 by 128 on HD screens and 64 by 64 otherwise.
                if (DeviceManager.isScreenHD())
                {
                    questIconView.GetComponent<SpriteBase>().SetSize(128f, 128f);
                }
                else
                {
                    questIconView.GetComponent<SpriteBase>().SetSize(64f, 64f);
                }
            }
        }
        if (currentQuest.getQuestType() == Framework.QuestType.generic)
        {
            GameObject iconPrefab = currentQuest.getQuestData().getIconPrefab();
            if (iconPrefab != null)
            {
                questIconView = UnityEngine.Object.Instantiate(iconPrefab) as GameObject;
                questIconView.transform.parent = base.transform;
                questIconView.transform.localScale = Vector3.one;
                questIconView.transform.localPosition = this.questTargetIconPosition;
                
                if (DeviceManager.isScreenHD())
                {
                    questIconView.GetComponent<SpriteBase>().SetSize(128f, 128f);
                }
                else
                {
                    questIconView.GetComponent<SpriteBase>().SetSize(64f, 64f);
                }
            }
        }
        getRewardButton.SetValueChangedDelegate(new EZValueChangedDelegate(GetReward));

        // During the tutorial the tell-friends button is hidden and never bound.
        if (TutorialController.TutorialEnabled())
        {
            tellFriendsButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            tellFriendsButton.SetValueChangedDelegate(new EZValueChangedDelegate(onTellFriends));
        }
    }

    private void onTellFriends(IUIObject btn)
    {
        // Sharing also claims the reward, so the panel closes; the tell-friends dialog asks to post.
        GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Dialogs/Quest/TellAboutCompleteQuestDialog", typeof(GameObject)), new Vector3(0f, 0f, -160f), Quaternion.identity);
        dialog.GetComponent<TellAboutCompleteQuestDialog>().InitDialog(currentQuest);
        GetReward(null);
    }

    private void setupTutorialMode()
    {
        // Acts only at the SHOW_QUEST_COMPLETED_ICONS stage: existing arrows are cleared and one
        // vertical arrow is attached to this panel.
        if (!TutorialController.TutorialEnabled() || Singleton<TutorialController>.GetSingleton(false).GetStage() != TutorialStages.SHOW_QUEST_COMPLETED_ICONS)
            return;
        Singleton<TutorialController>.GetSingleton(false).DestroyAllArrows();
        Singleton<TutorialController>.GetSingleton(false).CreateVertArrowAsChildrenOfObject(this.transform,
            Singleton<TutorialController>.GetSingleton(false).GetVertArrowPositionOnQuestCompletedWindow());
    }

    private void setupTexts()
    {
        this.resultText.Text = this.currentQuest.getQuestData().getEndText();
        this.resultMoney.Text = this.currentQuest.getQuestData().getSilverRewardCount().ToString();
        this.resultExp.Text = this.currentQuest.getQuestData().getExpRewardCount().ToString();
        this.questName.Text = this.currentQuest.getQuestData().getName();
        this.targetName.Text = Localizator.getText(this.currentQuest.getQuestData().getIconName());
    }

    private void GetReward(IUIObject btn)
    {
        // Taps are ignored after the first accepted one and while any modal dialog is open, but
        // LocalSaver.save runs on every call.
        if (!this.tapped && !Utility.ExistModalDialog)
        {
            this.tapped = true;
            this.currentQuest.getQuestData().processRewards();
            // The follow-up quest, if the resource parser returns one, is added to the player's
            // quests at once.
            Quest next = GS.resourceParser.getNextQuest(this.currentQuest.getId());
            if (next != null)
                PlayerQuestAPI.addQuest(next.getId());

            // A statistic is sent only for ids starting with G. Among those, a third character of
            // 1 or a fourth character of - logs an error instead. Ids must be non-empty, and G ids
            // need at least four characters unless their third character is 1.
            var firstSubstring = this.currentQuest.getQuestData().getId();
            firstSubstring = firstSubstring.Substring(0, 1);
            if (firstSubstring == "G")
            {
                var secondSubstring = this.currentQuest.getQuestData().getId();
                if (secondSubstring.Substring(2, 1) == "1" || secondSubstring.Substring(3, 1) == "-")
                {
                    Debug.LogError("Mob quest" + secondSubstring);
                }
                else
                {
                    Singleton<GS>.GetSingleton().SendStatisticQuest(this.currentQuest.getQuestData().getId());
                }
            }

            // Claiming the reward at the completed-icons stage moves the tutorial on to
            // SHOW_TUTORIAL13_WINDOW.
            if (TutorialController.TutorialEnabled() &&
                Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.SHOW_QUEST_COMPLETED_ICONS)
                Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.SHOW_TUTORIAL13_WINDOW);
            ClosePanel();
            base.StartCoroutine(Singleton<QuestController>.GetSingleton().CheckPassedQuests(0.0f));
        }
        LocalSaver.save();
    }

    private void ClosePanel()
    {
        // The field is cleared after destroying the dark texture, so a later close leaves it
        // alone.
        if (this.darkTex != null)
        {
            Destroy(this.darkTex);
            this.darkTex = null;
        }
        Utility.DisableActiveDialogWithoutDark();
        Destroy(this.gameObject);
    }
}
