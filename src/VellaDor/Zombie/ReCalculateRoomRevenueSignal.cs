/*
 * Declares a StrangeIoC signal that carries a single IRoomData argument.
 */
using strange.extensions.signal.impl;

namespace VellaDor.Zombie
{
	public class ReCalculateRoomRevenueSignal : Signal<IRoomData>
	{
	}
}
