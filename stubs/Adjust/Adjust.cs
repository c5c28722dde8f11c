// Stand-in for the Adjust SDK: keeps and prints what it is sent.
using System.Collections.Generic;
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
        public static readonly List<string> Sent = new List<string>();

        public static void start(AdjustConfig config)
        {
            string sent = "start " + config.appToken + " " + config.environment;
            Sent.Add(sent);
            Debug.Log("Adjust: " + sent);
        }
    }
}
