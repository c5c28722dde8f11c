/*
 * Declares a StrangeIoC signal whose dispatch carries a single float argument.
 */
using strange.extensions.signal.impl;

namespace VellaDor.Zombie
{
	public class YoloBoostAnimationSignal: Signal<float>
	{
	}
}
