namespace Facebook.Unity
{
    /// <summary>
    /// Interface for group create results
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the created group id.
        /// </summary>
        string GroupId { get; }
    }
}
