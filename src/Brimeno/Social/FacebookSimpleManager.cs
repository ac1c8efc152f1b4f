/*
 * Shares a link by opening the Facebook feed dialog URL in the browser, without the SDK. Init sets
 * the app id and the dialog address, and PostMessage with a link builds the query from its
 * arguments. The other ISocialManager calls do nothing or return null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Brimeno.Social
{
    public class FacebookSimpleManager : MonoBehaviour, ISocialManager
    {

        private string AppId;
        private string ShareUrl;

        public void PostMessage(string caption, string message, string link, Texture2D texture = null)
        {
            // The texture is ignored. The picture is left empty, the name is fixed, and the
            // message becomes the description.
            Share(link, "", "TestName", caption, message, "http://www.facebook.com");
        }

        public void PostMessage(string caption, string message, Texture2D texture = null)
        {

        }

        public void Init(string nameApp, string imageAppURL)
        {
            AppId = "YOUR_FACEBOOK_APP_ID";
            ShareUrl = "http://www.facebook.com/dialog/feed";
        }

        public List<socialNetFriend> GetFriends()
        {
            return null;
        }

        public void PostMessageToFriend(string idFriend, string caption, string message, string link, Texture2D texture = null)
        {

        }

        public void PostMessageToFriend(string idFriend, string caption, string message, Texture2D texture = null)
        {

        }

        private void Share(string link, string pictureLink, string name, string caption, string description, string redirectUri)
        {
            // Each value except AppId is URL-escaped, so spaces, ampersands or commas in a caption
            // stay inside their own parameter.
            Application.OpenURL(ShareUrl +
             "?app_id=" + AppId +
             "&link=" + WWW.EscapeURL(link) +
             "&picture=" + WWW.EscapeURL(pictureLink) +
             "&name=" + WWW.EscapeURL(name) +
             "&caption=" + WWW.EscapeURL(caption) +
             "&description=" + WWW.EscapeURL(description) +
             "&redirect_uri=" + WWW.EscapeURL(redirectUri)
             );
        }
    }

}
