/*
 * Flurry analytics: Init starts a session with the API key, crash reporting on.
 */
using Prime31;

namespace VellaDor.Service
{
    public class FluryAnalyticsService : IGameAnalyticsService
    {
        public void Init(string trackingID, bool production = false)
        {
            FlurryAnalytics.startSession(trackingID, true);
        }
    }
}
