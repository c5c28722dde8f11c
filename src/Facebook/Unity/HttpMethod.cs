/*
 * Implicit values: GET 0, POST 1, DELETE 2.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Http Method.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }
}
