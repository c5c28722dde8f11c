/*
 * Byte-sized choice of authorization scheme, Basic, Token or JWT, numbered 0 to 2.
 */
namespace VellaDor.HTTP
{
    public enum AuthozationType : byte
    {
        Basic = 0,
        Token = 1,
        JWT = 2
    }
}
