/*
 * Byte-sized tag for which app store a purchase targets, Apple at 0 or Google at 1.
 */
namespace VellaDor.Service
{
    public enum StoreDefinde : byte
    {
        AppleAppStore = 0,
        GooglePlay = 1
    }
}
