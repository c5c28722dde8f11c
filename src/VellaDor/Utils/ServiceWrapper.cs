/*
 * Static slot holding one instance per type T; Unset resets it to default.
 */
namespace VellaDor.Utils
{
    internal class ServiceWrapper<T> : IServiceWrapper
    {
        public static T instance = default(T);

        public void Unset()
        {
            instance = default(T);
        }
    }
}
