/*
 * Login result adding the read-only AccessToken to IResult.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// A result type for performing auth logins/reauthorization.
    /// </summary>
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}
