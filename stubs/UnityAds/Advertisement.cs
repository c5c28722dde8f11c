// Stand-in for the Unity Ads SDK: a rewarded video "plays" from Show until the next frame, then ends as the host
// chose in AdVideoOutcome (Finished unless told otherwise, or Skipped); Failed stands for no video to show.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>How the videos shown from now on end; the host sets it.</summary>
        public static ShowResult AdVideoOutcome = ShowResult.Finished;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Debug.Log("Unity Ads: initialized for game " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && AdVideoOutcome != ShowResult.Failed;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: playing a video of " + placementId);
            Action answer = null;
            answer = delegate
            {
                EngineHost.AfterUpdate -= answer;
                ShowResult result = AdVideoOutcome;
                Debug.Log("Unity Ads: the video of " + placementId + " ended: " + result);
                options.resultCallback(result);
            };
            EngineHost.AfterUpdate += answer;
        }
    }
}
