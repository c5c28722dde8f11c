// Stand-in for Prime31's Flurry analytics plug-in: prints what it is sent.
using UnityEngine;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static void startSession(string apiKey, bool enableCrashReporting)
        {
            Debug.Log("Flurry: session started with key " + apiKey + (enableCrashReporting ? ", crash reporting on" : ""));
        }
    }
}
