/*
 * Defines a command whose Execute is empty, so running it changes no state and dispatches nothing.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
	public class MovingOnCommand : Command
	{		
		public MovingOnCommand ()
		{
		}

		// Execute the command
		public override void Execute ()
		{			
		}
	}
}
