/*
 * Declares StrangeIoC signal types for game events. Each is an empty subclass, and for Signal<int>
 * the generic argument fixes the single integer that Dispatch takes and listeners receive.
 */
using VellaDor.Zombie;
using strange.extensions.signal.impl;

namespace VellaDor.Zombie {
	public class ButtonClickSignal : Signal { }


	// Game signals
	public class StartSignal : Signal { }
	public class GameInputSignal : Signal<int> { }
	public class GameStartSignal : Signal { }
	public class GameEndSignal : Signal { }
	public class LevelStartSignal : Signal { }
	public class LevelEndSignal : Signal { }
	public class UpdateLivesSignal : Signal<int> { }
	public class UpdateScoreSignal : Signal<int> { }
	public class ChangeLuckySpinSignal : Signal<int> { }
	public class UpdateLevelSignal : Signal<int> { }
	public class PauseSignal : Signal { }
	public class ResumeSignal : Signal<int> { }
	public class QuitGameSignal : Signal { }
}
