/*
 * Levels the player up when the tap count reaches the experience needed, then plays a sound, pays
 * diamonds and dispatches PlayerLevelUp.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Controller
{
	public class PlayerLevelUpCommand : Command
	{
		public PlayerLevelUpCommand ()
		{
		}

		[Inject (ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher{ get; set; }

		[Inject]
		public IPlayerData playerModel{ get; set; }

		// Execute the command
		public override void Execute ()
		{
			if (playerModel.Detail.NoOfTap >= playerModel.Detail.NextLevelExp) {
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.GameLevelUp, false, 1f);
			    // Taps reset to 0 rather than having the threshold subtracted, so extra taps are
			    // dropped and one run raises at most one level.
			    playerModel.Detail.NoOfTap = 0;
				playerModel.Detail.Level++;
                playerModel.Detail.NextLevelExp = ZombieMath.NextLevelExp(playerModel.Detail.Level + 1, playerModel.OtherInfo.LifeTimeZombiesKilled, 50);

                // Every tenth level pays RewardOnEach10Level instead of, not on top of, the normal
                // reward; going from level 19 to 20 takes this branch.
                if (playerModel.Detail.Level % 10 == 0)
                {
                    ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch( ServiceLocator.Get<FFDiamondConfig>().RewardOnEach10Level);
				}
				else
                {
                    ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch( ServiceLocator.Get<FFDiamondConfig>().RewardOnEachLevel);				   
				}

				dispatcher.Dispatch (GameEvent.PlayerLevelUp);
			}
		}
	}
}
