/*
 * Moves a room's pending gas into the player's total through changeGasSignal and empties the room,
 * but only when more than 0.1 is waiting; smaller amounts such as 0.05 stay in the room.
 */
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using VellaDor.Big;

namespace VellaDor.Zombie.Controller
{
    public class CollectGasCommand : Command
    {
        [Inject]
        public RoomMediator roomMediator { get; set; }

        [Inject]
        public IRoomData model { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        public override void Execute()
        {
            if (model.CurrentRoomRevenue > (BigDouble)0.1)
            {
                changeGasSignal.Dispatch(model.CurrentRoomRevenue);
                model.CurrentRoomRevenue = new BigDouble(0);
                // Auto-collecting rooms keep their loading progress; other rooms restart
                // production from zero.
                if(!model.AutoCollectProduction)
                    model.CurrentLoadingTime = 0;
                roomMediator.view.SetGasProduction(string.Empty);
            }
        }
    }
}
