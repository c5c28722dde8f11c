namespace Facebook.Unity
{
    /// <summary>
    /// Result type for share calls
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post id.
        /// </summary>
        string PostId { get; }
    }
}
