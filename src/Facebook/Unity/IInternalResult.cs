namespace Facebook.Unity
{
    /// <summary>
    /// The interface for the internal result type.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback identifier.
        /// </summary>
        string CallbackId { get; }
    }
}
