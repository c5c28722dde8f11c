/*
 * Adds toolboxNumber to the player's toolbox count and dispatches UpdateToolbox. While the
 * PlayerPrefs key FIRST_TIME_GET_TOOL_BOX is missing or 0, it also raises FirstTimeGetToolBox
 * through SignalManager's dispatcher.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
    public class ChangeToolboxCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public int toolboxNumber { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.Toolbox += toolboxNumber;
            dispatcher.Dispatch(GameEvent.UpdateToolbox);
            // This command never writes the key, so the event repeats on every call until the key
            // holds a nonzero value.
            if(PlayerPrefs.GetInt(SaveGameKeyManager.FIRST_TIME_GET_TOOL_BOX,0) == 0)
                ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.FirstTimeGetToolBox);
        }
    }
}
