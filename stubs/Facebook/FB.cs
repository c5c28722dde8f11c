// Stand-in for the Facebook SDK: one local player signs in, and an invite is answered with the first of that
// player's friends (ids it makes: fb-friend-1, fb-friend-2, …) whom the request does not exclude.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>The SDK's handler of the platform's answers, which src's mobile handler extends.</summary>
    internal interface IFacebookCallbackHandler
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId)
        {
            UserId = userId;
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// This stub calls back at once, with no app id read and no platform set up, unlike the
        /// SDK's Init.
        /// </summary>
        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        /// <summary>
        /// This stub always signs in the same fixed user without any dialog, so the login is never
        /// cancelled and never fails, unlike the SDK, which asks the player.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken("fb-local-player");
            Debug.Log("Facebook: signed in as " + AccessToken.CurrentAccessToken.UserId + " (" + string.Join(", ", permissions) + ")");
            callback(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("Facebook: signed out");
        }

        public static void AppRequest(string message, IEnumerable<string> excludeIds, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            if (!IsLoggedIn)
            {
                callback(new Result { Error = "Not signed in" });
                return;
            }
            var excluded = new HashSet<string>(excludeIds);
            int number = 1;
            while (excluded.Contains("fb-friend-" + number))
            {
                number++;
            }
            string friend = "fb-friend-" + number;
            Debug.Log("Facebook: \"" + title + "\" sent to " + friend + ": " + message);
            callback(new Result { RequestID = "request-" + friend, To = new[] { friend } });
        }

        private class Result : ILoginResult, IAppRequestResult
        {
            public string Error { get; set; }
            public IDictionary<string, object> ResultDictionary { get; set; }
            public string RawResult { get; set; }
            public bool Cancelled { get; set; }
            public AccessToken AccessToken { get; set; }
            public string RequestID { get; set; }
            public IEnumerable<string> To { get; set; }
        }
    }
}
