/*
 * Adds the injected amount to the player's gas, rounds the new total with RoundSmall(200), and
 * dispatches UpdateGas with that total. Positive amounts are also added to the lifetime,
 * since-reset and session totals, and to the coffee-time tally while coffee time is active.
 * Negative amounts change only the balance.
 */
using System.Collections;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Controller
{
    public class ChangeGasCommand : Command
    {
        public bool isDone = false;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public BigDouble amount { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void Execute()
        {
            if (amount > 0)
            {
                if (playerModel.Bonus.IsCoffeeTimeActivated)
                {
                    playerModel.Bonus.CoffeeTimeGasProduced += amount;
                }

                playerModel.Detail.TotalLifeTimeGas += amount;
                playerModel.Detail.TotalGasSinceLastTimeReset += amount;
                playerModel.Detail.SessionGasEarning += amount;
            }

            // Rounding is applied to the resulting balance, whereas the diamond command rounds the
            // amount before adding it.
            playerModel.Detail.Gas += amount;
            playerModel.Detail.Gas = playerModel.Detail.Gas.RoundSmall(200);

            dispatcher.Dispatch(GameEvent.UpdateGas, playerModel.Detail.Gas);
        }

        /// <summary>
        /// Sets isDone 0.3 seconds after placing the effect under the gas label's parent, then
        /// recycles the object 1.6 seconds later.
        /// </summary>
        IEnumerator SpawnEffect(GameObject obj)
        {
            obj.transform.SetParent(ServiceLocator.Get<PlayerInfoMediator>().playerView.lbGas.transform.parent);
            obj.transform.localPosition = Vector3.zero;
            yield return new WaitForSeconds(0.3f);
            isDone = true;
            yield return new WaitForSeconds(1.6f);
            ObjectPool.Recycle(obj);
        }
    }
}
