using System.Collections.Generic;
using UnityEngine;
namespace Facebook.Unity
{
    /// <summary>
    /// Result type for graph api calls
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the result list.
        /// </summary>
        IList<object> ResultList { get; }

        /// <summary>
        /// Gets the texture.
        /// </summary>
        Texture2D Texture { get; }
    }
}
