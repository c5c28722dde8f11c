/*
 * Recovers from a skipped or failed video ad. It returns the game state to Normal, notifies the
 * room UI and state listeners, and reopens every button through the button controller, granting no
 * reward.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller {
    public class ViewVideoAdsSkippedCommand : Command {
        
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }
        
        
        public override void Execute() {
            Debugger.Log("Video Ads  Skipped or Failed");
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            dispatcher.Dispatch(GameEvent.ChangeGameState,gameState.currentState);
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
        }
    }
}
