/*
 * Adds the refreshed AccessToken, read-only, to the common IResult fields.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// A result type for refreshing the current access token.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken
        {
            get;
        }
    }
}
