/*
 * When a room's revenue countdown completes, adds one cycle's RoomRevenue to the room's stored
 * CurrentRoomRevenue and shows the new total, formatted to two places, as the room's gas
 * production.
 */
using VellaDor.Big;
using VellaDor.Zombie.UI;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller {
    
    public class RoomRevenueCountdownFinishedCommand : Command {
        
        [Inject]
        public RoomMediator roomMediator {
            get;
            set;
        }

        [Inject]
        public IRoomData model {
            get;
            set;
        }

        public override void Execute() {
            model.CurrentRoomRevenue += model.RoomRevenue;
            roomMediator.view.SetGasProduction(ZombieMath.ConvertToWackyString(model.CurrentRoomRevenue, 2));
        }
    }

}
