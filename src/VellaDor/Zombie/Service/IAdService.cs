/*
 * Defines the contract for an ad provider. A provider reports which AdProvider it is, maps each
 * Zone to a string id and shows videos per zone. Callbacks live in the four settable delegate
 * properties. They can also be registered through the On* methods, which return the service so
 * that registrations chain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
namespace VellaDor.Zombie.Service
{
    public enum AdProvider : byte
    {
        AdColony = 0,
        UnityAds,
        Chartboost,
        Vungle,
        AdMob,
    }
    /// <summary>
    /// Int-backed, from CoffeeTime 0 through Payday 7.
    /// </summary>
    public enum Zone : int
    {
        CoffeeTime = 0,
        MovingOn,
        RadioActivate,
        FacebookExtendTime,
        LuckySpin,
        DailyDouble ,
        TripleReward,
		Payday
    }

    public interface IAdService
    {
        VideoStarted onVideoStarted { get; set; }
        VideoFinished onVideoFinished { get; set; }
        VideoFailed onVideoFailed { get; set; }
        VideoSkipped onVideoSkipped { get; set; }
        Dictionary<Zone, string> zoneData { get; set; }
        string getZoneID(Zone zone);
        Zone currentZonePlay { get; set; }
        AdProvider Provider { get; }

        void Initialize();
        bool HasVideoAds(Zone zone);
        bool CacheVideosAds();
        void ShowVideoAds(Zone zone);
        IAdService OnVideoStarted(VideoStarted callback);
        IAdService OnVideoFinished(VideoFinished callback);
        IAdService OnVideoFailed(VideoFailed callback);
        IAdService OnVideoSkipped(VideoSkipped callback);
    }
}
