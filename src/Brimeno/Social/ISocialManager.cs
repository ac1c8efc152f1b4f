/*
 * Defines a social-network contract: Init takes the app's name and image URL, and posts go either
 * to the user's own feed or to a friend chosen by id from GetFriends, each optionally with a link
 * and a Texture2D.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Brimeno.Social
{
    public interface ISocialManager
    {
        void Init(string nameApp, string imageAppURL);
        void PostMessage(string caption, string message, Texture2D texture = null);
        void PostMessage(string caption, string message, string link, Texture2D texture = null);
        List<socialNetFriend> GetFriends();
        void PostMessageToFriend(string idFriend, string caption, string message, Texture2D texture = null);
        void PostMessageToFriend(string idFriend, string caption, string message, string link, Texture2D texture = null);
    }
}
