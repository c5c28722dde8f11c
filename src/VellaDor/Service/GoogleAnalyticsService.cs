/*
 * Google Analytics: Init starts a session with the tracking id; hits outside production are a dry run.
 */
namespace VellaDor.Service
{
    public class GoogleAnalyticsService : IGameAnalyticsService
    {
        private GoogleAnalyticsV4 tracker;

        public void Init(string trackingID, bool production = false)
        {
            tracker = new GoogleAnalyticsV4(trackingID, !production);
            tracker.StartSession();
        }
    }
}
