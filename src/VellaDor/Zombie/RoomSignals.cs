/*
 * Strange signals carrying a room's mediator and data, where UpgradeRoomWithBluePrintSignal lists
 * the two in reverse order.
 */
using strange.extensions.signal.impl;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	public class TapSignal : Signal<RoomMediator, IRoomData> { }
	public class RoomUnlockSuccessSignal : Signal<RoomMediator, IRoomData> { }
	public class UpgradeRoomWithBluePrintSignal : Signal<IRoomData, RoomMediator> { }
}
