/*
 * Shows a dialog saying a quest is finished and offers to post this to friends. Either InitDialog
 * overload gets the quest, sets the text and wires the two buttons. The quest stored there is read
 * later by the tell-friends handler, which posts through SocialController. Both buttons destroy
 * the dialog.
 */
using System;
using Framework;
using UnityEngine;

public class TellAboutCompleteQuestDialog : MonoBehaviour
{
    public SpriteText dialogText;
    public UIButton tellFriendsButton;
    public UIButton closeButton;
    private Quest mQuest;

    public void InitDialog(string pQuestId)
    {
        Quest questData = GS.resourceParser.getQuest(pQuestId);
        this.mQuest = questData;
        // A quest that is not found gives an empty text, but the buttons are still wired, so the
        // dialog can still be dismissed.
        if (questData != null)
        {
            this.dialogText.Text = "you_have_finished_quest_text".getText().Trim() + " " + questData.getName() + "do_you_want_tell_to_friends_text".getText();
        }
        else
        {
            this.dialogText.Text = string.Empty;
        }
        // Both overloads share these steps and differ only in where the quest comes from.
        this.tellFriendsButton.SetValueChangedDelegate(OnTellFriends);
        this.closeButton.SetValueChangedDelegate(OnClose);
    }

    public void InitDialog(Framework.PlayerQuests.PlayerQuestInfo info)
    {
        // Here the quest comes from the player's quest info instead of a lookup by id.
        Quest questData = info.getQuestData();
        this.mQuest = questData;
        if (questData != null)
        {
            this.dialogText.Text = "you_have_finished_quest_text".getText().Trim() + " " + questData.getName() + "do_you_want_tell_to_friends_text".getText();
        }
        else
        {
            this.dialogText.Text = string.Empty;
        }
        this.tellFriendsButton.SetValueChangedDelegate(OnTellFriends);
        this.closeButton.SetValueChangedDelegate(OnClose);
    }

    void OnTellFriends(IUIObject btn)
    {
        // With an unknown quest there is nothing to tell, and the dialog just closes.
        if (this.mQuest == null)
        {
            Destroy(this.gameObject);
            return;
        }
        // The posted text is built from localized keys around the quest name.
        var msg = "i_have_finished_quest_text".getText().Trim() + " " + this.mQuest.getName() + " " + "in_mysteryc_castle_link_text".getText();
        Singleton<SocialController>.GetSingleton().PostMessage(msg, "Quest completed");
        // The dialog is destroyed as soon as PostMessage returns.
        Destroy(this.gameObject);
    }

    void OnClose(IUIObject btn)
    {
        Destroy(this.gameObject);

    }
}
