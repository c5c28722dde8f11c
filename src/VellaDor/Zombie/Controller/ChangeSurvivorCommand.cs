/*
 * Applies a signed change to the player's survivor count and keeps lifetime totals of survivors
 * gained and used. It then recomputes the survivor profit bonus and every room's revenue, and
 * dispatches UpdateSurvivor. A gain and a spend write PreviousSurvivor at different times: before
 * the change for a gain, after it for a spend. A spend also plays a pooled effect beside the
 * survivor label for a fixed time.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using System;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
    public class ChangeSurvivorCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public BigDouble amount { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void Execute()
        {
			// Zero takes the else branch, so it plays the spend effect and leaves the survivor
			// count and both totals as they were.
			if (amount>0)
			{
				playerModel.Detail.PreviousSurvivor = playerModel.Detail.Survivor;
				try
				{
					// The amount is converted through its string form; if parsing fails, the
					// lifetime total is skipped but the survivor count still changes.
					playerModel.OtherInfo.TotalSurvivorSinceGameStarted += double.Parse(amount.ToString());
				}
				catch (Exception) {}
				playerModel.Detail.Survivor += amount;
			}
            else
            {
				routineRunner.StartCoroutine(SpawnEffect(ObjectPool.Spawn(ResourceConfig.FXSpendSurvivor)));

				playerModel.Detail.Survivor += amount;
				try
				{
					// amount is negative or zero here, so subtracting it increases the used
					// total; for example, -30 adds 30.
					playerModel.OtherInfo.TotalSurvivorUsed -= double.Parse(amount.ToString());
				}
				catch (Exception) {}
				playerModel.Detail.PreviousSurvivor = playerModel.Detail.Survivor;
			}
			playerModel.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus (playerModel);
			ZombieMath.ReCalculatedAllRoomRevenue (roomViewModelCollection, playerModel);
            dispatcher.Dispatch(GameEvent.UpdateSurvivor);
        }
		System.Collections.IEnumerator SpawnEffect(GameObject obj)
		{
			// The effect is parented to the survivor label's parent and centred there, then
			// returned to the pool after 1.6 seconds.
			obj.transform.SetParent(ServiceLocator.Get<UI.PlayerInfoMediator>().playerView.lbSurvivor.transform.parent);
			obj.transform.localPosition = Vector3.zero;

			yield return new WaitForSeconds(1.6f);

			ObjectPool.Recycle(obj);
		}
    }
}
