/*
 * Describes a GET request for one player's stored data, sent to a fixed root and typed to reply
 * with PlayerDataResponse. Both IDs are captured at construction and used only to build the route.
 * BeforeSend adds no fields, so the request carries nothing beyond its URL.
 */
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
    public class PlayerDataRequest : BaseRequest<PlayerDataResponse, PlayerDataRequest>
    {
        private string playerID;
        private string deviceID;

        public PlayerDataRequest(string playerID, string deviceID)
        {
            this.playerID = playerID;
            this.deviceID = deviceID;
        }

        public override void BeforeSend ()
        {
            
        }

        protected override string CustomRoot
        {
            get
            {
                return "http://203.0.113.10:8888/api/v1/";
            }
        }
        public override string Route
        {
            get
            {
                // IDs are concatenated as given, e.g. playerID "p1" and deviceID "d9" produce
                // "playerdata/p1/d9".
                return "playerdata/" + playerID + "/" + deviceID;
            }
        }

        public override HTTPMethods Method
        {
            get
            {
                return HTTPMethods.GET;
            }
        }
    }
}
