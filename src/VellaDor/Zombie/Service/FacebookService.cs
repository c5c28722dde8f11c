/*
 * Facebook sign-in and friend invites through the Facebook SDK. An invite excludes the friends the room already
 * has and hands on the ids of the friends it reached; a player who is not signed in signs in first. A cancelled
 * or failed request hands on nothing.
 */
using System.Collections.Generic;
using Facebook.Unity;

namespace VellaDor.Zombie.Service
{
    public class FacebookService : ISocialService
    {
        public FacebookService()
        {
            Init();
        }

        public bool IsLogin
        {
            get { return FB.IsLoggedIn; }
        }

        public void Init()
        {
            if (!FB.IsInitialized)
            {
                FB.Init(() => UnityEngine.Debug.Log("Facebook ready"));
            }
        }

        public void Login(System.Action<bool> callback)
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
            {
                callback(FB.IsLoggedIn && !result.Cancelled && string.IsNullOrEmpty(result.Error));
            });
        }

        public void Logout(System.Action<bool> callback)
        {
            FB.LogOut();
            callback(!FB.IsLoggedIn);
        }

        public void InviteFriend(List<string> currentFriendIDs, System.Action<List<string>> callback)
        {
            if (!IsLogin)
            {
                Login(success =>
                {
                    if (success)
                    {
                        InviteFriend(currentFriendIDs, callback);
                    }
                });
                return;
            }
            FB.AppRequest("Come and run a room of my fortress!", currentFriendIDs, "Invite friends", result =>
            {
                if (!result.Cancelled && string.IsNullOrEmpty(result.Error))
                {
                    callback(new List<string>(result.To));
                }
            });
        }
    }
}
