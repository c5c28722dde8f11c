/*
 * Contract holding the one current GameState that other code reads and sets.
 */
namespace VellaDor.Zombie
{
    public interface IGlobalGameState
    {
        GameState currentState { get; set; }
    }
}
