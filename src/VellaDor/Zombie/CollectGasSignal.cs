/*
 * Declares a signal that passes a room mediator and an IRoomData value to listeners.
 */
using strange.extensions.signal.impl;
using VellaDor.Zombie.UI;

namespace  VellaDor.Zombie
{
	public class CollectGasSignal : Signal<VellaDor.Zombie.UI.RoomMediator,IRoomData>
    {
    }
}
