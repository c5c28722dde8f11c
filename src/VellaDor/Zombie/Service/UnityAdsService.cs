/*
 * Rewarded videos from Unity Ads. Every zone plays the one rewarded placement; the zone being played is kept in
 * currentZonePlay, which decides the reward when the video finishes.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace VellaDor.Zombie.Service
{
    public class UnityAdsService : IAdService
    {
        /// <summary>
        /// Game ID passed to Advertisement.Initialize.
        /// </summary>
        public const string GameID = "YOUR_UNITY_ADS_GAME_ID";
        public const string RewardedPlacement = "rewardedVideo";

        public VideoStarted onVideoStarted { get; set; }
        public VideoFinished onVideoFinished { get; set; }
        public VideoFailed onVideoFailed { get; set; }
        public VideoSkipped onVideoSkipped { get; set; }
        /// <summary>
        /// Null until Initialize fills it or a caller sets it, so getZoneID and HasVideoAds need
        /// one of those to have happened first.
        /// </summary>
        public Dictionary<Zone, string> zoneData { get; set; }
        public Zone currentZonePlay { get; set; }

        public AdProvider Provider
        {
            get { return AdProvider.UnityAds; }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a zone missing from zoneData, while Initialize adds
        /// every Zone value.
        /// </summary>
        public string getZoneID(Zone zone)
        {
            return zoneData[zone];
        }

        public void Initialize()
        {
            zoneData = new Dictionary<Zone, string>();
            // Every Zone value maps to RewardedPlacement, so after Initialize HasVideoAds gives
            // the same answer for any zone as CacheVideosAds.
            foreach (Zone zone in System.Enum.GetValues(typeof(Zone)))
            {
                zoneData[zone] = RewardedPlacement;
            }
            Advertisement.Initialize(GameID);
        }

        public bool HasVideoAds(Zone zone)
        {
            return Advertisement.IsReady(getZoneID(zone));
        }

        public bool CacheVideosAds()
        {
            return Advertisement.IsReady(RewardedPlacement);
        }

        public void ShowVideoAds(Zone zone)
        {
            // Set before showing, so it still names this zone when the result callback runs.
            currentZonePlay = zone;
            Advertisement.Show(getZoneID(zone), new ShowOptions { resultCallback = OnShowResult });
            // Runs right after Show is called, before any result arrives. All four callbacks must
            // be registered before showing, because invoking a null delegate throws.
            onVideoStarted(this);
        }

        /// <summary>
        /// Finished and Skipped go to their own callbacks, and any other result, such as Failed,
        /// goes to onVideoFailed.
        /// </summary>
        private void OnShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    onVideoFinished(this);
                    break;
                case ShowResult.Skipped:
                    onVideoSkipped(this);
                    break;
                default:
                    onVideoFailed(this);
                    break;
            }
        }

        /// <summary>
        /// Each registration returns this, so the four callbacks can be set in one chained
        /// expression.
        /// </summary>
        public IAdService OnVideoStarted(VideoStarted callback)
        {
            onVideoStarted = callback;
            return this;
        }

        public IAdService OnVideoFinished(VideoFinished callback)
        {
            onVideoFinished = callback;
            return this;
        }

        public IAdService OnVideoFailed(VideoFailed callback)
        {
            onVideoFailed = callback;
            return this;
        }

        public IAdService OnVideoSkipped(VideoSkipped callback)
        {
            onVideoSkipped = callback;
            return this;
        }
    }
}
