/*
 * Buys one room level with gas when the room is unlocked and the player can afford its next
 * upgrade price; otherwise it switches the level-up button to its unaffordable look. The new level
 * may hit a per-room milestone from the achievement config, which multiplies the room's own
 * loading time or profit bonus and announces the next milestone. Once every room is unlocked, an
 * all-room milestone keyed by the lowest room level multiplies the player-wide bonus and
 * recomputes every room. Finally the room's price, loading time and revenue are recomputed, and
 * the old price is charged through the gas signal.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Big;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller {
    
    public class RoomLevelUpCommand : Command {
        
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher {
            get;
            set;
        }

        [Inject]
        public RoomMediator roomMediator {
            get;
            set;
        }

        [Inject]
        public IRoomData roomModel {
            get;
            set;
        }

        [Inject]
        public ChangeGasSignal changeGas {
            get;
            set;
        }

        [Inject]
        public IPlayerData playerModel {
            get;
            set;
        }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection {
            get;
            set;
        }

        [Inject]
        public RoomLevelUpAchievementConfig RoomAchievement { get; set; }

        public override void Execute()
        {
            if (roomModel.IsUnlocked == false)
                return;
            

            BigDouble price = roomModel.NextUpgradePrice;
            // The comparison is inclusive, so gas exactly equal to the price is enough.
            if ( price <= playerModel.Detail.Gas)
            {
                roomMediator.view.levelUpUI.sprite.SetInteger("state", 1);
                roomMediator.view.levelUpUI.levelupArrow.Play();
                roomMediator.view.levelUpUI.icon_Gb.SetActive(true);
                roomMediator.view.levelUpUI.icon_GbAr.SetActive(false);
                
                // The level is raised before the milestone lookups, so SingleRoom is keyed by the
                // level just reached.
                roomModel.Level += 1;
                if (RoomAchievement.SingleRoom.ContainsKey(roomModel.Level))
                {
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.GameAchievement);
                    roomModel.PreviousLevelEffected = roomModel.Level;
                    // Takes the first milestone, in the dictionary's enumeration order, whose
                    // level is above the new one. If none is higher, NextLevelEffected keeps its
                    // previous value.
                    foreach (var achievement in RoomAchievement.SingleRoom.Values)
                    {
                        if (roomModel.Level < achievement.Level)
                        {
                            roomModel.NextLevelEffected = achievement.Level;
                            break;
                        }
                    }
                    // Bonuses multiply rather than replace, so two LoadingTime milestones with a
                    // value of 0.5 each leave the room's bonus at 0.25 of its starting value.
                    switch (RoomAchievement.SingleRoom[roomModel.Level].BonusType)
                    {
                        case BonusType.LoadingTime:
                            roomModel.LoadingTimeBonus *= RoomAchievement.SingleRoom[roomModel.Level].BonusValue;
                            break;
                        case BonusType.Profit:
                            roomModel.ProfitBonus *= RoomAchievement.SingleRoom[roomModel.Level].BonusValue;
                            break;
                    }
                    roomMediator.showParticle();
                    // The message fills the localized template with the next milestone level and
                    // appends that milestone's text, looked up in SingleRoom by NextLevelEffected.
                    roomMediator.view.ShowRoomLevelUpMessage(string.Format(I2.Loc.ScriptLocalization.Get("TID_LEVELUP_10"), roomModel.NextLevelEffected) + I2.Loc.ScriptLocalization.Get(RoomAchievement.SingleRoom[roomModel.NextLevelEffected].Message));
                }
                // All rooms unlocked
                if (roomViewModelCollection.Find(e => e.model.IsUnlocked == false) == null)
                {
                    // get min room level
                    int minRoomLevel = 100000;
                    // Keeps the smallest room level seen; with rooms at 12, 25 and 40 it ends at
                    // 12.
                    for (int i = 0; i < roomViewModelCollection.Count; i++)
                    {
                        if(minRoomLevel > roomViewModelCollection[i].model.Level)
                        {
                            minRoomLevel = roomViewModelCollection[i].model.Level;
                        }
                    }
                    // The all-room milestone is awarded only when this room's new level equals the
                    // minimum, so it fires as the last room catches up. For example, rooms at 25,
                    // 25 and 24, with the third going to 25, give a minimum of 25 equal to this
                    // room's level.
                    if (RoomAchievement.AllRoom.ContainsKey(minRoomLevel) && minRoomLevel == roomModel.Level) 
                    {
                        ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.GameAchievement);
                        switch (RoomAchievement.AllRoom[minRoomLevel].BonusType)
                        {
                            case BonusType.LoadingTime:
                                playerModel.Bonus.LoadingTimeBonus *= RoomAchievement.AllRoom[minRoomLevel].BonusValue;
                                break;
                            case BonusType.Profit:
                                playerModel.Bonus.ProfitBonus *= RoomAchievement.AllRoom[minRoomLevel].BonusValue;
                                break;
                        }
                        // The player-wide bonus changed, so loading time and revenue are
                        // recomputed for every room, not just this one.
                        for (int i = 0; i < roomViewModelCollection.Count; i++)
                        {
                            IRoomData model = roomViewModelCollection[i].model;
                            model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(model, playerModel);
                            model.RoomRevenue = ZombieMath.RoomRevenue(model, playerModel);
                        }
                        string reward = string.Empty;
                        if (RoomAchievement.AllRoom[minRoomLevel].BonusType == BonusType.LoadingTime)
                        {
                            reward = "icon_roomReward_2xfaster";
                        }
                        else
                        {
                            reward = "icon_profitX";
                        }
                        ServiceLocator.Get<LevelUpStateInfo>().ShowAchievement("All room reached lv "+minRoomLevel+": "+ RoomAchievement.AllRoom[minRoomLevel].Message,reward);
                    }

                }

                // This runs after any bonus change, so this room's figures use the updated
                // multipliers even when the all-room loop has already set them.
                roomModel.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(roomModel);
                roomModel.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(roomModel, playerModel);
                roomModel.RoomRevenue = ZombieMath.RoomRevenue(roomModel, playerModel);
                roomMediator.view.SetLevelUpView(roomModel);
                roomMediator.view.SetNextUpgradePrice(ZombieMath.ConvertToWackyString(roomModel.NextUpgradePrice.RoundSmall(200), 2));
                // The amount charged is the price read before the level rose, not the newly
                // computed NextUpgradePrice.
                changeGas.Dispatch(-price);
                
            }
            else
            {
                // Not affordable: the button goes to state 0, the arrow stops and the alternate
                // icon shows. No gas or level changes.
                roomMediator.view.levelUpUI.sprite.SetInteger("state", 0);
                roomMediator.view.levelUpUI.levelupArrow.Stop();
                roomMediator.view.levelUpUI.icon_Gb.SetActive(false);
                roomMediator.view.levelUpUI.icon_GbAr.SetActive(true);
                Debugger.Log("---stop");
                
            }
        }
    }

}
