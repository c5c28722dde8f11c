/*
 * Defines a command whose Execute does nothing when run; the only thing it receives is a social
 * service injected under the GooglePlay provider key.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;

using UnityEngine;
using VellaDor.Zombie.Service;
using UnityEngine.SceneManagement;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
	public class LoadingCommand : Command
	{
        [Inject (SocialServiceProvider.GooglePlay)]
        public ISocialService social { get; set; }

        public LoadingCommand ()
		{
		}

		// Execute the command
		public override void Execute ()
		{	
		}
	}
}
