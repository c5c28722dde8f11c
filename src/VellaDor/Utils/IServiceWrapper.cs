/*
 * Assembly-internal contract for a wrapper whose service can be released through Unset.
 */
namespace VellaDor.Utils
{
    internal interface IServiceWrapper
    {
        void Unset();
    }
}
