// Stand-in for the Google Analytics v4 plug-in: keeps and prints the hits it is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static readonly List<string> Sent = new List<string>();

    private readonly string trackingCode;
    private readonly bool dryRun;

    public GoogleAnalyticsV4(string trackingCode, bool dryRun)
    {
        this.trackingCode = trackingCode;
        this.dryRun = dryRun;
    }

    public void StartSession()
    {
        string sent = "session start " + trackingCode + (dryRun ? " (dry run)" : "");
        Sent.Add(sent);
        Debug.Log("Google Analytics: " + sent);
    }
}
