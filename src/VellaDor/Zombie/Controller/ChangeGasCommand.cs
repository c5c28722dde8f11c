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
    /// <summary>
    /// Applies a gas change; only gains count toward lifetime, reset, session and coffee-time
    /// totals, while spending changes only the balance.
    /// </summary>
    public class ChangeGasCommand : Command
    {
        public bool isDone = false;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public BigDouble nextValue { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void Execute()
        {
            if (nextValue > 0)
            {
                if (playerModel.Bonus.IsCoffeeTimeActivated)
                {
                    playerModel.Bonus.CoffeeTimeGasProduced += nextValue;
                }

                playerModel.Detail.TotalLifeTimeGas += nextValue;
                playerModel.Detail.TotalGasSinceLastTimeReset += nextValue;
                playerModel.Detail.SessionGasEarning += nextValue;
            }

            playerModel.Detail.Gas += nextValue;
            // Rounded after adding so small leftovers from big-number arithmetic do not build up.
            playerModel.Detail.Gas = playerModel.Detail.Gas.RoundSmall(200);

            dispatcher.Dispatch(GameEvent.UpdateGas, playerModel.Detail.Gas);
        }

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
