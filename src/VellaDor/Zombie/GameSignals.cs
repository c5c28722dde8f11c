/*
 * Game signals, each a StrangeIoC Signal whose type arguments are the values a dispatch carries;
 * GameContext binds each one to commands or, for the two video ad signals, as a plain singleton.
 */
using strange.extensions.signal.impl;
using VellaDor.Big;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
	// Resource and item signals
	public class TapOnZombieSignal : Signal<IZombie> { }
	public class ChangeGasSignal : Signal<BigDouble> { }
	public class ChangeDiamondSignal : Signal<BigDouble> { }
	public class ChangeSurvivorSignal : Signal<BigDouble> { }
	public class ChangeToolboxSignal : Signal<int> { }
	public class BuyItemSignal : Signal<ItemData> { }
	public class FirstUnlocked9thRoomSignal : Signal { }
	public class GatherSurvivorSignal : Signal { }
	public class OpenBluePrintBoxSignal : Signal { }
	/// <summary>
	/// Its two arguments have different types, which StrangeIoC needs in order to inject each of
	/// them into a command by type.
	/// </summary>
	public class GetLuckySpinSignal : Signal<bool, int> { }

	// Boost and offer signals
	public class CoffeeTimeActiveSignal : Signal { }
	public class FogAwayActiveSignal : Signal<bool, int> { }
	public class DailyDoubleSignal : Signal { }
	public class FacebookExtendTimeSignal : Signal { }
	public class MovingOnStartSignal : Signal { }
	public class ViewVideoAdFinishedSignal : Signal { }
	public class ViewVideoAdSkippedSignal : Signal { }
}
