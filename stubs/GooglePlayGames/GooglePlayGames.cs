// Stand-in for the Google Play Games plug-in and its Google Play services bindings: only the types that src's own
// fragments of it name, so that they compile.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal abstract class PlatformConfiguration
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
