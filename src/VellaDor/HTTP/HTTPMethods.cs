/*
 * Byte-sized list of the HTTP verbs a request can use, with GET at zero.
 */
namespace VellaDor.HTTP
{
    public enum HTTPMethods : byte
    {
        GET, POST, PUT, PATCH, DELETE
    }
}
