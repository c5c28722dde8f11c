// Stand-in for the Google Analytics v4 plug-in: prints the hits it is sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    private readonly string trackingCode;
    private readonly bool dryRun;

    public GoogleAnalyticsV4(string trackingCode, bool dryRun)
    {
        this.trackingCode = trackingCode;
        this.dryRun = dryRun;
    }

    public void StartSession()
    {
        Debug.Log("Google Analytics: session start " + trackingCode + (dryRun ? " (dry run)" : ""));
    }
}
