/*
 * Declares a signal that hands listeners room data together with a list of strings.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace VellaDor.Zombie
{
	public class AddFacebookFriendFinishedSignal : Signal<IRoomData,List<string>>
	{
	}
}
