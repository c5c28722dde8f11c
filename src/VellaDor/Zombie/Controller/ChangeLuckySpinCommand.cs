/*
 * Adjusts the remaining lucky spins by a signed amount and dispatches UpdateLuckySpin. Gains are
 * also added to the cumulative count, and losses go to TotalLuckySpinUsed as a positive number, so
 * -2 adds 2 used.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class ChangeLuckySpinCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public int amount { get; set; }

        public override void Execute()
        {
            playerModel.Detail.LuckySpinRemain += amount;

            if (amount > 0)
            {
                playerModel.Detail.LuckSpineCummutative += amount;
            }
            if (amount < 0)
            {
                playerModel.OtherInfo.TotalLuckySpinUsed += -amount;
            }

            dispatcher.Dispatch(GameEvent.UpdateLuckySpin);
        }
    }
}
