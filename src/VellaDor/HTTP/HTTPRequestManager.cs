using UnityEngine;

namespace VellaDor.HTTP
{
    public static class HTTPRequestManager
    {
        /// <summary>
        /// Whether the device has a network to reach the game server through.
        /// </summary>
        public static bool IsInternetAvailable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
