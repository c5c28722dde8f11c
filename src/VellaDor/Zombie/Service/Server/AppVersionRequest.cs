/*
 * Defines the GET request to the appversion route and the shape of its reply. The reply has a
 * status string, a numeric code, and a message whose latestVersion field holds the version as a
 * float.
 */
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
    public class AppVersionMessage
    {
        public float latestVersion;
    }

    public class AppVersionResponse : BaseResponse
    {
        public string statusCode;
        public int code;
        public AppVersionMessage message;
    }

    public class AppVersionRequest : BaseRequest<AppVersionResponse, AppVersionRequest>
    {
        public override string Route
        {
            get
            {
                return "appversion";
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
