/*
 * StrangeIoC signal whose dispatch carries a string and a float argument.
 */
using strange.extensions.signal.impl;

namespace VellaDor.Zombie
{
	public class ToolboxBonusSignal: Signal<string,float>
	{
	}
}
