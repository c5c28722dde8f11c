/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;

namespace AssemblyCSharp
{
	public class NormalStateCommand
	{
		public NormalStateCommand ()
		{
		}
	}
}
