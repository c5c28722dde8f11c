/*
 * Platforms numbered from zero, with Unknown as the default value.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Facebook unity platform.
    /// </summary>
    public enum FacebookUnityPlatform
    {
        Unknown = 0,
        Android,
        IOS,
        WebGL,
        WebPlayer
    }
}
