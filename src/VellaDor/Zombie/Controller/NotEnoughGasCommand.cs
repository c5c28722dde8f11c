/*
 * Defines a command that only writes a not-enough-gas message to the debug log.
 */
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
	public class NotEnoughGasCommand : Command
	{
		public NotEnoughGasCommand ()
		{
		}

		// Execute the command
		public override void Execute ()
		{			
			Debugger.Log ("Not Enough gas");
		}
	}
}
