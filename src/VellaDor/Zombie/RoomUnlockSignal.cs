/*
 * Declares a StrangeIoC signal carrying a RoomMediator argument followed by an IRoomData argument.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	public class RoomUnlockSignal : Signal<RoomMediator, IRoomData>
	{
	}
}
