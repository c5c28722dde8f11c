/*
 * Defines a POST request to the "signin" route whose reply holds only statusCode and code.
 * BeforeSend adds no fields, so no body data is attached. CustomRoot is not overridden, so the
 * root comes from BaseRequest.
 */
using VellaDor.Zombie;
using VellaDor.Zombie.Service.Server;
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
    public class SigninSynchronizeRespone : BaseResponse
    {
        public string statusCode;
        public int code;
    }
    public class SigninSynchronizeRequest : BaseRequest<SigninSynchronizeRespone, SigninSynchronizeRequest>
    {
        public SigninSynchronizeRequest()
        {
        }
        public override void BeforeSend()
        {

        }

        public override string Route
        {
            get
            {
                return "signin";
            }
        }

        public override HTTPMethods Method
        {
            get
            {
                return HTTPMethods.POST;
            }
        }
    }
}
