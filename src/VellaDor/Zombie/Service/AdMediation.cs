/*
 * Mediates the rewarded videos over the ad providers: a zone's video plays on the first provider that has one,
 * and each provider's start, finish and skip are handed on to the callbacks the game registered. The instance
 * that the context makes is also the one ServiceLocator gives for AdMediation.
 */
using System.Collections.Generic;
using VellaDor.Utils;

namespace VellaDor.Zombie.Service
{
    public class AdMediation : IAdMediation
    {
        private readonly List<IAdService> adServices = new List<IAdService>();
        private VideoStarted videoStarted;
        private VideoFinished videoFinished;
        private VideoSkipped videoSkipped;

        public bool IsShowing { get; set; }
        public bool IsCompleted { get; set; }

        public AdMediation()
        {
            adServices.Add(new UnityAdsService());
            ServiceLocator.Set<AdMediation>(this);
        }

        public void Initialize()
        {
            for (int i = 0; i < adServices.Count; i++)
            {
                adServices[i].Initialize();
            }
        }

        public void OnVideoStarted(VideoStarted callback)
        {
            videoStarted = callback;
        }

        public void OnVideoFinished(VideoFinished callback)
        {
            videoFinished = callback;
        }

        public void OnVideoSkipped(VideoSkipped callback)
        {
            videoSkipped = callback;
        }

        /// <summary>
        /// Joins the providers to the registered callbacks; a failed video counts as skipped, so no
        /// reward is given.
        /// </summary>
        public void InitEvent()
        {
            for (int i = 0; i < adServices.Count; i++)
            {
                adServices[i]
                    .OnVideoStarted(adService => videoStarted(adService))
                    .OnVideoFinished(adService =>
                    {
                        IsShowing = false;
                        IsCompleted = true;
                        videoFinished(adService);
                    })
                    .OnVideoSkipped(OnSkipped)
                    .OnVideoFailed(adService => OnSkipped(adService));
            }
        }

        private void OnSkipped(IAdService adService)
        {
            IsShowing = false;
            IsCompleted = true;
            videoSkipped(adService);
        }

        public void ShowVideoAds(Zone zone)
        {
            IAdService adService = adServices.Find(service => service.HasVideoAds(zone));
            if (adService != null)
            {
                IsShowing = true;
                IsCompleted = false;
                adService.ShowVideoAds(zone);
            }
        }

        public bool IsVideoAdsAvaliable(Zone zone)
        {
            return adServices.Exists(service => service.HasVideoAds(zone));
        }
    }
}
