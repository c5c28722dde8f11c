/*
 * Action kinds with implicit values: SEND 0, ASKFOR 1, TURN 2.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Open graph action type.
    /// </summary>
    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN
    }
}
