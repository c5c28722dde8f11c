/*
 * Base of every game server response; each response names its own statusCode, code and message.
 */
namespace VellaDor.HTTP
{
    public class BaseResponse
    {
    }
}
