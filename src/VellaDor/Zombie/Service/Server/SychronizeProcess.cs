/*
 * Start resets playerDataResponse to a new empty instance and then sends a PlayerDataRequest for
 * the given player and device IDs.
 */
using VellaDor.HTTP;
using VellaDor.Zombie.Service.Server;
namespace VellaDor.Zombie.Service.Server
{
    public class SychronizeProcess
    {
        public PlayerDataResponse playerDataResponse;
        public void Start(string playerID, string deviceID)
        {
            playerDataResponse = new PlayerDataResponse();
            var getRequest = new PlayerDataRequest(playerID, deviceID);
            getRequest.Send().Success(delegate (PlayerDataResponse response)
            {
            }); 

        }
    }


}
