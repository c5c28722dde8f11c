/*
 * Spends a room's collected blueprints on an upgrade. It counts one more double-profit upgrade,
 * clears the blueprint data and the small blueprint display, then has ZombieMath recalculate the
 * room's revenue.
 */
using VellaDor.Zombie.UI;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller {
    
    public class UpgradeRoomWithBluePrintCommand : Command {
        
        [Inject]
        public IRoomData roomData {
            get;
            set;
        }

        [Inject]
        public RoomMediator roomMediator {
            get;
            set;
        }

        [Inject]
        public IPlayerData playerData {
            get;
            set;
        }

        public override void Execute() {
            roomData.DoubleProfitUpgradeTime +=1;
            roomData.BluePrint.Data.Clear();
            roomMediator.view.ResetSmallBluePrint();
            ZombieMath.ReCalculatedRoomRevenue(roomData, playerData);
        }
    }
}
