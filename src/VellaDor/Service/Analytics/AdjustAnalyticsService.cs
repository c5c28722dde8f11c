/*
 * Adjust attribution: Init starts the SDK with the app token, in the sandbox unless production.
 */
using com.adjust.sdk;

namespace VellaDor.Service.Analytics
{
    public class AdjustAnalyticsService : IGameAnalyticsService
    {
        public void Init(string trackingID, bool production = false)
        {
            Adjust.start(new AdjustConfig(trackingID, production ? AdjustEnvironment.Production : AdjustEnvironment.Sandbox));
        }
    }
}
