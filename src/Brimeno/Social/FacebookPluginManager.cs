/*
 * Posts to the player's Facebook feed through the Facebook Unity SDK behind the ISocialManager
 * interface. Init stores the app name and image URL, creates the pending form and calls FB.Init.
 * PostMessage logs the player in first when needed, then sends either a text post to me/feed built
 * from the form or a photo to me/photos. The form is replaced after each attempt. GetFriends
 * returns null and the friend posts do nothing. The remaining Call methods each wrap one SDK call
 * driven by the public fields, several of them reporting through the shared Callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Brimeno.Social
{
    public class FacebookPluginManager : MonoBehaviour, ISocialManager
    {
        private string nameApp;
        private string imageAppURL;

        /// <summary>
        /// Fields for the next text post. Init must have created it before PostMessage, and it is
        /// replaced by an empty one after each post or refused login.
        /// </summary>
        private Dictionary<string, string> form;

        private bool fbInit = false;
        public bool fbSession = false;

        public Texture ResponseTexture;

        public string FriendSelectorTitle = "";
        public string FriendSelectorMessage = "Derp";
        public string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
        public string FriendSelectorData = "{}";
        public string FriendSelectorExcludeIds = "";
        public string FriendSelectorMax = "";
        public string FeedToId = "";
        public string FeedLink = "";
        public string FeedLinkName = "Test";
        public string FeedLinkCaption = "Test";
        public string FeedLinkDescription = "Test Message";
        public string FeedPicture = "";
        public string FeedMediaSource = "";
        public string FeedActionName = "";
        public string FeedActionLink = "";
        public string FeedReference = "";
        public bool IncludeFeedProperties = false;
        private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
        public string PayProduct = "";
        public string ApiQuery = "";

        public float PlayerLevel = 1;
        public string Width = "800";
        public string Height = "600";
        public bool CenterVertical = false;
        public bool CenterHorizontal = true;
        public string Top = "10";
        public string Left = "10";

        public void Init(string _nameApp, string _imageAppURL)
        {
            nameApp = _nameApp;
            imageAppURL = _imageAppURL;
            form = new Dictionary<string, string>();
            CallFBInit();
        }

        public void PostMessage(string caption, string message, string link, Texture2D texture)
        {
            // Dictionary.Add throws on a duplicate key, so this relies on the form having been
            // replaced after the previous post. On the photo path the link is not sent.
            form.Add("link", link);
            PostMessage(caption, message, texture);
        }

        public void PostMessage(string caption, string message, Texture2D texture)
        {
            // Login answers later: the post waits for it, and a refused login drops the post and
            // reports the refusal as the post's error.
            if (!FB.IsLoggedIn)
            {
                // After a successful login the method calls itself again, so a link already in the
                // form is kept.
                FB.Login("email,publish_actions", result =>
                {
                    LoginCallback(result);
                    if (FB.IsLoggedIn)
                        PostMessage(caption, message, texture);
                    else
                    {
                        form = new Dictionary<string, string>();
                        Callback(result);
                    }
                });
                return;
            }

            if (texture == null)
            {
                // The message, app name, app image URL and caption join any link already in the
                // form.
                form.Add("message", message);
                form.Add("name", nameApp);
                form.Add("picture", imageAppURL);
                form.Add("caption", caption);

                FB.API("me/feed", Facebook.HttpMethod.POST, Callback, form);
            }
            else
            {
                WWWForm wwwForm = new WWWForm();
                wwwForm.AddField("message", message);
                // The texture is sent as PNG bytes in the field "image" with a fixed file name.
                wwwForm.AddBinaryData("image", texture.EncodeToPNG(), "InteractiveConsole.png");

                FB.API("me/photos", Facebook.HttpMethod.POST, Callback, wwwForm);
            }

            // Replaced as soon as the request is issued, not when the reply arrives, so fields
            // never carry over into the next post.
            form = new Dictionary<string, string>();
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

        void CallFBInit()
        {
            // The SDK answers through OnInitComplete; fbInit only records that it has finished.
            FB.Init(OnInitComplete, OnHideUnity, null);
        }

        void OnInitComplete()
        {
            if (CrossSettings.SocialDebug)
            {
                Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
            }
            fbInit = true;
        }

        void OnHideUnity(bool isGameShown)
        {
            Debug.Log("Is game showing? " + isGameShown);
        }

        public void fbLogin()
        {
            // Only sets fbSession through LoginCallback; no post follows.
            FB.Login("email,publish_actions", LoginCallback);
        }

        public void fbLogout()
        {
            FB.Logout();
            fbSession = false;
        }

        void LoginCallback(FBResult result)
        {
            // Three outcomes: an error, a login the player cancelled (no error but not logged in),
            // or success, which sets fbSession.
            if (result.Error != null)
            {
                if (CrossSettings.SocialDebug)
                {
                    Debug.LogError("Error Response:\n" + result.Error);
                }
            }
            else if (!FB.IsLoggedIn)
            {
                if (CrossSettings.SocialDebug)
                {
                    Debug.LogError("Login cancelled by Player");
                }
            }
            else
            {
                if (CrossSettings.SocialDebug)
                {
                    Debug.Log("Login was successful!");
                }
                fbSession = true;
            }

        }

        void Callback(FBResult result)
        {
            // Posts and queries share this handler. ResponseTexture is filled only when ApiQuery
            // asks for a picture, and cleared otherwise.
            ResponseTexture = null;
            if (!String.IsNullOrEmpty(result.Error))
            {
                Debug.LogError("Error Response:\n" + result.Error);
            }
            else if (!ApiQuery.Contains("/picture"))
            {
                Debug.LogError("Success Response:\n" + result.Text);
            }
            else
            {
                Debug.LogError("Success Response:\n");
                ResponseTexture = result.Texture;
            }
        }

        void CallFBPublishInstall()
        {
            FB.PublishInstall(PublishComplete);
        }

        void PublishComplete(FBResult result)
        {
            Debug.Log("publish response: " + result.Text);
        }

        void CallAppRequestAsFriendSelector()
        {
            int? maxRecipients = null;
            // An empty value means no limit. A value that fails to parse is logged and also leaves
            // the limit null.
            if (FriendSelectorMax != "")
            {
                try
                {
                    maxRecipients = Int32.Parse(FriendSelectorMax);
                }
                catch (Exception e)
                {
                    Debug.LogError("CallAppRequestAsFriendSelector() Exception = " + e.Message);
                }
            }
            // The excluded ids come as one comma-separated string; an empty string means none.
            string[] excludes = FriendSelectorExcludeIds == "" ? null : FriendSelectorExcludeIds.Split(',');
            FB.AppRequest(
                FriendSelectorMessage,                      // message
                null,                                       // recipients
                FriendSelectorFilters,                      // filters
                excludes,                                   // excludes
                maxRecipients,                              // max recipients
                FriendSelectorData,                         // data
                FriendSelectorTitle,                        // title
                Callback                                    // callback
            );
        }

        void CallFBFeed()
        {
            Dictionary<string, string[]> feedProperties = null;
            // FeedProperties is sent only when IncludeFeedProperties is set; it starts empty and
            // nothing here fills it.
            if (IncludeFeedProperties)
            {
                feedProperties = FeedProperties;
            }
            FB.Feed(
                toId: FeedToId,
                link: FeedLink,
                linkName: FeedLinkName,
                linkCaption: FeedLinkCaption,
                linkDescription: FeedLinkDescription,
                picture: FeedPicture,
                mediaSource: FeedMediaSource,
                actionName: FeedActionName,
                actionLink: FeedActionLink,
                reference: FeedReference,
                properties: feedProperties,
                callback: Callback
            );
        }

        void CallFBPay()
        {
            FB.Canvas.Pay(
                product: PayProduct
            );
        }

        void CallFBAPI()
        {
            FB.API(ApiQuery, Facebook.HttpMethod.GET, Callback);
        }

        void CallFBGetDeepLink()
        {
            FB.GetDeepLink(Callback);
        }

        public void CallAppEventLogEvent()
        {
            var parameters = new Dictionary<string, object>();
            parameters[Facebook.AppEventParameterName.Level] = "Player Level";
            // Logs AchievedLevel with the current PlayerLevel as its value; the level then rises
            // by one for the next call.
            FB.AppEvents.LogEvent(
                Facebook.AppEventName.AchievedLevel,
                PlayerLevel,
                parameters
            );
            PlayerLevel++; // increment player level
        }

        public void CallCanvasSetResolution()
        {
            int width;
            // Each setting that fails to parse falls back: width to 800, height to 600, top and
            // left to 0.
            if (!Int32.TryParse(Width, out width))
            {
                width = 800;
            }
            int height;
            if (!Int32.TryParse(Height, out height))
            {
                height = 600;
            }
            float top;
            if (!float.TryParse(Top, out top))
            {
                top = 0;
            }
            float left;
            if (!float.TryParse(Left, out left))
            {
                left = 0;
            }
            // A centered axis ignores its Top or Left value. For example, with only
            // CenterHorizontal set and Top "10", the canvas sits 10 from the top and is centered
            // horizontally.
            if (CenterHorizontal && CenterVertical)
            {
                FB.Canvas.SetResolution(width, height, false, 0, FBScreen.CenterVertical(), FBScreen.CenterHorizontal());
            }
            else if (CenterHorizontal)
            {
                FB.Canvas.SetResolution(width, height, false, 0, FBScreen.Top(top), FBScreen.CenterHorizontal());
            }
            else if (CenterVertical)
            {
                FB.Canvas.SetResolution(width, height, false, 0, FBScreen.CenterVertical(), FBScreen.Left(left));
            }
            else
            {
                FB.Canvas.SetResolution(width, height, false, 0, FBScreen.Top(top), FBScreen.Left(left));
            }
        }
    }
}
