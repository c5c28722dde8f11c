/*
 * Request result exposing one request id and its recipients as a string sequence.
 */
using System.Collections.Generic;
namespace Facebook.Unity
{
    /// <summary>
    /// Result type for app request api calls
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        IEnumerable<string> To { get; }
    }
}
