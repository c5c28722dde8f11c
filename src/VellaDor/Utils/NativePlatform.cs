/*
 * The app's own version, as the loading screen compares it with the latest version the server
 * reports and as support mails and crash reports name it.
 */
namespace VellaDor.Utils
{
    public class NativePlatform
    {
        /// <summary>
        /// Read as a System.Version, so it stays numbers joined by dots.
        /// </summary>
        public const string AppVersion = "1.0";

        private static NativePlatform instance;

        public static NativePlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new NativePlatform();
                return instance;
            }
        }

        public string GetAppVersion()
        {
            return AppVersion;
        }

        /// <summary>
        /// The version name the Android build carries: the same app version.
        /// </summary>
        public string GetAndroidVersionName()
        {
            return AppVersion;
        }
    }
}
