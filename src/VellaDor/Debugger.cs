/*
 * The game's debug log. Log and LogError are delegates, called directly or through Invoke, and
 * write through UnityEngine.Debug.
 */
using System;

namespace VellaDor
{
    public static class Debugger
    {
        public static Action<object> Log = UnityEngine.Debug.Log;

        public static Action<object> LogError = UnityEngine.Debug.LogError;
    }
}
