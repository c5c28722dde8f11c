// Stand-in for the Adjust SDK: prints what it is sent.
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }

    public class AdjustConfig
    {
        public string appToken { get; private set; }
        public AdjustEnvironment environment { get; private set; }

        public AdjustConfig(string appToken, AdjustEnvironment environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }
    }

    public static class Adjust
    {
        /// <summary>
        /// Only logs here; the real Adjust.start starts the SDK's tracking.
        /// </summary>
        public static void start(AdjustConfig config)
        {
            Debug.Log("Adjust: start " + config.appToken + " " + config.environment);
        }
    }
}
