/*
 * Holds analytics identifiers and, in Start, initialises the Google, Flury and Adjust analytics services
 * from SignalManager with the Android IDs and false.
 */
using VellaDor.Utils;
using VellaDor.Zombie;


/// <summary>
/// Setup common data for game service
/// Must be this file name
/// </summary>
public class GameCommonServices : UnityEngine.MonoBehaviour
{
    public const string GoogleDevID = "YOUR_GOOGLE_ANALYTICS_DEV_ID";
    public const string GoogleProANDROIDID = "YOUR_GOOGLE_ANALYTICS_ANDROID_ID";
    public const string GoogleProIOSID = "YOUR_GOOGLE_ANALYTICS_IOS_ID";

    public const string FluryProANDROIDID = "YOUR_FLURRY_API_KEY";
    public const string FluryProIOSIDID = "YOUR_FLURRY_API_KEY";
    public const string FluryDevID = "YOUR_FLURRY_DEV_API_KEY";

    public const string AdjustID = "YOUR_ADJUST_APP_TOKEN";

    /// <summary>
    /// SignalManager must already be registered in ServiceLocator when this component's Start runs.
    /// </summary>
    private void Start()
    {
        ServiceLocator.Get<SignalManager>().googleAnalytics.Init(GoogleProANDROIDID, false);
        ServiceLocator.Get<SignalManager>().fluryAnalytics.Init(FluryProANDROIDID, false);
        ServiceLocator.Get<SignalManager>().adjustAnalytics.Init(AdjustID, false);
    }

}
