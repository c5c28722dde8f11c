/*
 * Wraps static Java calls; the generic overload passes no arguments.
 */
namespace Facebook.Unity.Mobile.Android
{
    internal interface IAndroidJavaClass
    {
        void CallStatic(string methodName, params object[] args);

        T CallStatic<T>(string methodName);
    }
}
