/*
 * Factory contract creating a TokenClient for a player id with a reset flag, and creating a
 * PlatformConfiguration.
 */
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(string playerId, bool reset);

        PlatformConfiguration CreatePlatformConfiguration();
    }
}
