namespace VellaDor.Zombie.Service
{
    public enum PlatformSupport : byte
    {
        Android = 0,
        IOS
    }
}
