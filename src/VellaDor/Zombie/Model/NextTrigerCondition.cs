/*
 * Int-backed condition kinds: Time 0, Tap 1, Gas 2.
 */
namespace VellaDor.Zombie.Model
{
    public enum NextTrigerCondition : int
    {
        Time = 0,
        Tap,
        Gas
    }
}
