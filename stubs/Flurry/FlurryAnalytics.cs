// Stand-in for Prime31's Flurry analytics plug-in: keeps and prints what it is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static readonly List<string> Sent = new List<string>();

        public static void startSession(string apiKey, bool enableCrashReporting)
        {
            Sent.Add("startSession " + apiKey);
            Debug.Log("Flurry: session started with key " + apiKey + (enableCrashReporting ? ", crash reporting on" : ""));
        }
    }
}
