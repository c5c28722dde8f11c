/*
 * Dispatches GatherSurvivorFinished once no unlocked room is left ungathered; otherwise nothing
 * happens. Locked rooms are ignored, so the event also fires when no room is unlocked.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    public class GatherSurvivorCommand : Command
    {

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList { get; set; }

        public override void Execute()
        {
            if (roomViewModelList.Find((e) => e.model.IsUnlocked && !e.model.IsGathered) == null)
            {
                dispatcher.Dispatch(GameEvent.GatherSurvivorFinished);
            }
            
        }
    }
}
