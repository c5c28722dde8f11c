/*
 * Saves the game on quit: the current timestamp, the player data, then each room under its ID.
 * While coffee time is active, each room's in-memory revenue is scaled before its save, so the
 * live model changes too.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.Big;
using VellaDor.Zombie.Common;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
	public class QuitGameCommand : Command
	{
		public QuitGameCommand ()
		{
		}

		[Inject]
		public ISaveGame saveGame {
			get;
			set;
		}

		 
        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList{ get; set; }

        // Execute the command
        public override void Execute ()
		{			
            saveGame.Save (alleyDateTime.Now().Ticks, SaveGameKeyManager.LAST_TIME_PLAYED);
            saveGame.Save (playerModel, SaveGameKeyManager.PLAYER_DATA);

			// Every room is saved, locked or not, each keyed by its Info.ID.
			for (int i = 0; i < roomViewModelList.Count; i++) {
                if(playerModel.Bonus.IsCoffeeTimeActivated)
                {
                    // The saved revenue is taken back out of coffee time, as its finish does.
                    roomViewModelList[i].model.CurrentRoomRevenue *= 1 / ZombieGameConstant.CoffeTimeProfitBonus;
                }
				saveGame.Save (roomViewModelList [i].model, roomViewModelList [i].model.Info.ID, SaveGameKeyManager.ROOM_DATA);
			}
		}
	}
}
