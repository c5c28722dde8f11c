/*
 * Callback shapes for a request: one that always runs, one for failure with a code and reason, and
 * a typed success.
 */
namespace VellaDor.HTTP
{
    public delegate void AlwaysDelegate();
    public delegate void FailureDelegate(int code, string reason);
    public delegate void SuccessDelegate<T>(T response);
}
