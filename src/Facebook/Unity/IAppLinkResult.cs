/*
 * Extends IResult with read-only link strings and a string-to-object dictionary of extras.
 */
using System.Collections.Generic;
namespace Facebook.Unity
{
    /// <summary>
    /// A result type for fetching the deferred app link url
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        string Url { get; }

        string TargetUrl { get; }

        string Ref { get; }

        IDictionary<string, object> Extras { get; }
    }
}
