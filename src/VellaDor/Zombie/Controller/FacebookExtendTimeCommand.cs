/*
 * Extends FacebookTimeRemain by FacebookExtendTimeHours converted to seconds, so 2 hours adds
 * 7200. It then opens the PaydayFinish popup and dispatches FacebookExtendTimeFinished.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using System;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Controller
{
    public class FacebookExtendTimeCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public override void Execute()
        {
            // Convert.ToInt64 rounds a fractional second count to the nearest whole number, with
            // ties going to the even value.
            playerData.Bonus.FacebookTimeRemain+= Convert.ToInt64(TimeSpan.FromHours(ZombieGameConstant.FacebookExtendTimeHours).TotalSeconds);
            ServiceLocator.Get<PopupController>().Open(GamePopup.PaydayFinish);
            dispatcher.Dispatch(GameEvent.FacebookExtendTimeFinished);
        }

    }
}
