/*
 * Declares four video callback delegates, each taking an IAdService, and a mediation contract with
 * settable showing and completed flags. Unlike the IAdService methods, its callback registrars
 * return void and cannot be chained.
 */
using VellaDor.Zombie.Service;

namespace VellaDor.Zombie.Service
{

    public delegate void VideoStarted(IAdService adService);
    public delegate void VideoFinished(IAdService adService);
    public delegate void VideoFailed(IAdService adService);
    public delegate void VideoSkipped(IAdService adService);

    public interface IAdMediation
    {
        bool IsShowing { get; set; }
        bool IsCompleted { get; set; }        
        void Initialize();        
        void OnVideoStarted(VideoStarted callback);
        void OnVideoFinished(VideoFinished callback);
        void ShowVideoAds(Zone zone);
        bool IsVideoAdsAvaliable(Zone zone);
    }
}
