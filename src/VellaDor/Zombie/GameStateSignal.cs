/*
 * Declares a signal whose listeners receive a single GameState value on each dispatch.
 */
using strange.extensions.signal.impl;

namespace VellaDor.Zombie
{
	public class GameStateSignal : Signal<GameState>
    {
    }
}
