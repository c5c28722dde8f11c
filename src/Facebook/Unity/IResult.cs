using System.Collections.Generic;
using UnityEngine;
namespace Facebook.Unity
{
    /// <summary>
    /// An interface for the result class that Unity SDK returns to consumers.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the error.
        /// </summary>
        string Error { get; }

        /// <summary>
        /// Gets the result dictionary.
        /// </summary>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw result.
        /// </summary>
        string RawResult { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Facebook.Unity.IResult"/> cancelled.
        /// </summary>
        bool Cancelled { get; }
    }
}
