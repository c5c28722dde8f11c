/*
 * Writes the player data and the first room's model as indented JSON to the debug log; the room
 * collection must hold at least one entry.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.Common;
using Newtonsoft.Json;

namespace VellaDor.Zombie.Controller
{
    public class ExportDataToJsonCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomView { get; set; }

        public override void Execute()
        {
            Debugger.Log(JsonConvert.SerializeObject(playerData, Formatting.Indented));
            Debugger.Log(JsonConvert.SerializeObject(roomView[0].model,Formatting.Indented));
        }
    }
}
