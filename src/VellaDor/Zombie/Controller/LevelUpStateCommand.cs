/*
 * Dispatches RoomUILevelUpState on the context dispatcher and does nothing else.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class LevelUpStateCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(GameEvent.RoomUILevelUpState);
        }
    }
}
