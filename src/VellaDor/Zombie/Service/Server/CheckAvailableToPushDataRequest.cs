/*
 * Builds a GET request whose route carries both ids, and reads a reply whose message is a bool.
 * With ids p1 and d1 the route is checkavailable/p1/d1. A null id leaves its segment empty, since
 * string concatenation treats null as an empty string.
 */
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
    public class CheckAvailableToPushDataResponse : BaseResponse
    {
        public string statusCode;
        public int code;
        public bool message;
    }

    public class CheckAvailableToPushDataRequest : BaseRequest<CheckAvailableToPushDataResponse, CheckAvailableToPushDataRequest>
    {
        private string playerID;
        private string deviceID;

        public CheckAvailableToPushDataRequest(string playerID, string deviceID)
        {
            this.playerID = playerID;
            this.deviceID = deviceID;
        }

        public override string Route
        {
            get
            {
                return "checkavailable/" + playerID + "/" + deviceID;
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
