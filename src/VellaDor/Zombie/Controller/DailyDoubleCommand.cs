/*
 * Records the time and count of the daily double, then doubles the gas already waiting in each
 * unlocked room that has a view and refreshes its label. RoomRevenue and rooms without a view are
 * left unchanged, and no event is dispatched.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.command.impl;

namespace VellaDor.Zombie.Controller
{
    public class DailyDoubleCommand : Command
    {
        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        public override void Execute()
        {
            playerData.OtherInfo.LastTimeUseDailyDouble = AlleyDateTime.NowTicks();
            playerData.OtherInfo.TotalDailyDoubleUsed++;
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view != null && roomViewModelCollection[i].model.IsUnlocked)
                {
					roomViewModelCollection[i].model.CurrentRoomRevenue
                        *= 2;
                    roomViewModelCollection[i].view.SetGasProduction(ZombieMath.ConvertToWackyString(roomViewModelCollection[i].model.CurrentRoomRevenue, 2));
                }
            }
        }

    }
}
