/*
 * Applies a signed diamond change to the player, rounding the amount with RoundSmall(200) before
 * adding it, and dispatches UpdateDiamond. For a negative amount it also plays a pooled spend
 * effect under the diamond label's parent and adds the quantity spent to TotalDiamondsSpent.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using System.Collections;
using UnityEngine;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Controller
{
    public class ChangeDiamondCommand : Command
    {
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
            playerModel.Detail.Diamond += amount.RoundSmall(200);

            dispatcher.Dispatch(GameEvent.UpdateDiamond);

            if (amount < 0)
            {
                routineRunner.StartCoroutine(SpawnEffect(ObjectPool.Spawn(ResourceConfig.FXSpendDiamond)));
            }
            if (amount < 0)
            {
                // amount is negative here, so subtracting it adds the amount spent.
                playerModel.OtherInfo.TotalDiamondsSpent -= amount;
            }
        }

        /// <summary>
        /// Places the pooled effect at the origin of the diamond label's parent and returns it to
        /// the pool after 1.6 seconds.
        /// </summary>
        IEnumerator SpawnEffect(GameObject obj)
        {
            obj.transform.SetParent(ServiceLocator.Get<PlayerInfoMediator>().playerView.lbDiamond.transform.parent);
            obj.transform.localPosition = Vector3.zero;
            yield return new WaitForSeconds(1.6f);
            ObjectPool.Recycle(obj);
        }
    }
}
