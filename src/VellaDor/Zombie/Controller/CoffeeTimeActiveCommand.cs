/*
 * Starts a timed coffee-time boost: it picks the multiplier, scales every room's revenue up and
 * loading time down by it, and starts a coroutine that undoes the scaling after CoffeeTimeSecond
 * real seconds. The multiplier lives in the static ZombieGameConstant.CoffeTimeProfitBonus, which
 * both halves read. It must therefore keep its activation value until the deactivation loop has
 * run. A pending super coffee time is used up by the activation.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using System.Collections;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Controller
{
    public class CoffeeTimeActiveCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        public override void Execute()
        {
            if (playerData.Bonus.IsSuperCoffeeTimeAvailable)
            {
                // A super coffee time uses a multiplier of 4 instead of the default.
                ZombieGameConstant.CoffeTimeProfitBonus = 4f;
            }
            else
            {
                ZombieGameConstant.CoffeTimeProfitBonus = ZombieGameConstant.DefaultCoffeeTimeProfiBonus;
            }
            playerData.Bonus.IsCoffeeTimeActivated = true;
            playerData.Bonus.CoffeeTimeGasProduced = 0;
            playerData.OtherInfo.TotalCoffeTimeUsed++;
            routineRunner.StartCoroutine(DeactivateCoffeeTime());
            // Applies to every room in the collection, locked or not; with a multiplier of 4, a
            // revenue of 10 becomes 40 and a loading time of 8 becomes 2.
            for (int i = 0; i < roomViewModelCollection.Count; i++)
			{

				roomViewModelCollection[i].model.CurrentRoomRevenue *= ZombieGameConstant.CoffeTimeProfitBonus;
				roomViewModelCollection[i].model.RoomRevenue *= ZombieGameConstant.CoffeTimeProfitBonus;
				roomViewModelCollection[i].model.TotalLoadingTime *= 1f / ZombieGameConstant.CoffeTimeProfitBonus;
            }
            dispatcher.Dispatch(GameEvent.CoffeeTimeActivated);
            dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);
            // Cleared last, after the multiplier was chosen from it, so the next activation is a
            // normal one unless the flag is set again.
            playerData.Bonus.IsSuperCoffeeTimeAvailable = false;
        }
        IEnumerator DeactivateCoffeeTime()
        {
            yield return new WaitForRealSeconds(ZombieGameConstant.CoffeeTimeSecond);
            // A coffee time that ended while the app was away has already been taken out of the
            // unlocked auto-collecting rooms by ResumeCommand.
            bool endedWhileAway = !playerData.Bonus.IsCoffeeTimeActivated;
            playerData.Bonus.IsCoffeeTimeActivated = false;
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (endedWhileAway && roomViewModelCollection[i].model.IsUnlocked && roomViewModelCollection[i].model.AutoCollectProduction)
                {
                    continue;
                }
                // Dividing by the same multiplier restores the original values: 40 becomes 10 and
                // 2 becomes 8 again.
                roomViewModelCollection[i].model.CurrentRoomRevenue *= 1 / ZombieGameConstant.CoffeTimeProfitBonus;
                roomViewModelCollection[i].model.RoomRevenue *= 1 / ZombieGameConstant.CoffeTimeProfitBonus;
                roomViewModelCollection[i].model.TotalLoadingTime *= ZombieGameConstant.CoffeTimeProfitBonus;
                // Rooms without a view are divided back too; only the label needs one.
                if (roomViewModelCollection[i].view != null)
                    roomViewModelCollection[i].view.SetGasProduction(ZombieMath.ConvertToWackyString(roomViewModelCollection[i].model.CurrentRoomRevenue,2));
            }
            dispatcher.Dispatch(GameEvent.CoffeeTimeFinished);
            playerData.Bonus.CoffeeTimeGasProduced = 0;
            // Reset only after the loop, because the loop divides by the current value.
            ZombieGameConstant.CoffeTimeProfitBonus = ZombieGameConstant.DefaultCoffeeTimeProfiBonus;
        }
    }
}
