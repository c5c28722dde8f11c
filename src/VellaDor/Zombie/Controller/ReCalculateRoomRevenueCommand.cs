/*
 * Defines a command that receives a room and the player data by injection, but its Execute is
 * empty and changes neither of them.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VellaDor.Zombie.Controller
{
	public class ReCalculateRoomRevenueCommand : Command
	{

		public ReCalculateRoomRevenueCommand ()
		{
		}

		[Inject]
        public IRoomData roomModel {
			get;
			set;
		}

		[Inject]
        public IPlayerData playerModel {
			get;
			set;
		}

		// Execute the command
		public override void Execute ()
		{
		}
	}
}
