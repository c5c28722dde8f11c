/*
 * Opens the player's toolboxes and turns each one into a blueprint part for a room, picked by two
 * weighted draws against cumulative drop-rate tables from the game config. With fewer than ten
 * toolboxes, Execute opens one and shows it at once. With ten or more it opens all of them through
 * OpenAll, which sums the duplicate bonuses and new-part count in fields shared with Execute, and
 * Execute then shows one summary.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace VellaDor.Zombie.Controller
{
    public class OpenBluePrintBoxCommand : Command
    {
        [Inject (strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IGlobalGameConfig gameConfig { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewCollection { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }

        /// <summary>
        /// These are running totals for a bulk opening: they are reset at the start of each
        /// Execute, added to by OpenAll and read by Execute for the summary popup; lastRoomID holds
        /// the room of the last box that yielded a part.
        /// </summary>
        BigDouble totalGasBonus;
        int totalDiamondBonus;
        int totalPart;
        int lastRoomID;

        public override void Execute ()
        {			
            // With no toolboxes, nothing is consumed and no popup is shown.
            if (playerData.Detail.Toolbox == 0) {
                return;
            }

            totalPart = 0;
            totalDiamondBonus = 0;
            totalGasBonus = 0;

            // Below ten, only one box is opened per run of the command, not all of them.
            if (playerData.Detail.Toolbox < 10) {
                OpenOneByOne ();
                return;
            }

            // The count is copied into length before the loop because each OpenAll call decrements
            // Toolbox; with 12 boxes the copy gives 12 openings, while testing i against the
            // shrinking Toolbox would stop after 6.
            for (int i = 0, length = playerData.Detail.Toolbox; i < length; i++) {
                OpenAll ();
            }
                
            ServiceLocator.Get<ToolBoxPopupMediator> ().view.congratsObject.InitDuplicatedPart (totalDiamondBonus,
                ZombieMath.ConvertToWackyString (totalGasBonus, 2), totalPart);
            ServiceLocator.Get<OpenBlueBoxMediator> ().OpenAllBlueBox (lastRoomID, totalGasBonus, totalDiamondBonus, totalPart);
        }

        void OpenOneByOne ()
        {
            // The box is spent before the draws, so it stays spent even when no room or part is
            // picked.
            playerData.Detail.Toolbox--;
            playerData.OtherInfo.TotalBlueBoxOpened++;

            int roomIndex = 0;
            int lastRoomIndex = playerData.Detail.TotalRoomIDUnlocked - 1;
            // The room draw's upper bound is the cumulative rate of the last unlocked room. With 9
            // to 14 rooms unlocked, it is taken one entry further, at the index equal to the
            // unlocked count, so the next locked room can also be drawn.
            float value = UnityEngine.Random.Range (0.0001f, gameConfig.BluePrint.RoomDropRateCummulative [lastRoomIndex]);

            if (playerData.Detail.TotalRoomIDUnlocked >= 9 && playerData.Detail.TotalRoomIDUnlocked < 15) {
                lastRoomIndex = playerData.Detail.TotalRoomIDUnlocked;
                value = UnityEngine.Random.Range (0.0001f, gameConfig.BluePrint.RoomDropRateCummulative [playerData.Detail.TotalRoomIDUnlocked]);
            }

            float total = 0;
            bool isDuplicate = false;

            while (roomIndex < gameConfig.BluePrint.RoomDropRateCummulative.Count) {
                // A room matches when the value lies in its band from the previous cumulative up
                // to its own, and its index is at most the unlocked count; with rates 0.5, 0.8,
                // 1.0, a value of 0.6 fails index 0, sets total to 0.5 and matches index 1, which
                // is room ID 2.
                if (value < gameConfig.BluePrint.RoomDropRateCummulative [roomIndex] && value >= total && roomIndex <= playerData.Detail.TotalRoomIDUnlocked) {
                    // A fresh value in 0 to 1 then picks the part by the same band walk over that
                    // room's part table; part numbers are j + 1.
                    value = UnityEngine.Random.value;
                    total = 0;

                    for (int j = 0; j < gameConfig.BluePrint.Config [roomIndex].PartDropRateCummulative.Count; j++) {
                        if (value < gameConfig.BluePrint.Config [roomIndex].PartDropRateCummulative [j] && value >= total) {
                            var roomViewModel = roomViewCollection.Find (item => item.model.Info.ID == roomIndex + 1);

                            if (!roomViewModel.model.BluePrint.Data.Contains (j + 1)) {
                                roomViewModel.model.BluePrint.Data.Add (j + 1);
                                // Only rooms with ID 10 or more are flagged as buildable from
                                // blueprints, once their blueprint total reaches the unlock price.
                                if (!roomViewModel.model.IsAbleToBuildWithBluePrint && (BigDouble)roomViewModel.model.BluePrint.TotalBluePrint >= roomViewModel.model.UnlockCondition.BigPrice 
                                    && roomViewModel.model.Info.ID >= 10) {
                                    roomViewModel.model.IsAbleToBuildWithBluePrint = true;
                                }

                                if (roomViewModel.view != null) {
                                    roomViewModel.view.getOneBluePrintSignal.Dispatch (j + 1);
                                }

                                ServiceLocator.Get<ToolBoxPopupMediator> ().OpenPart (j + 1, roomViewModel.model);
                                dispatcher.Dispatch (GameEvent.OpenBluePrintBox, roomViewModel.model.Info.ID);
                            } else {
                                // A duplicate pays the gas bonus and two diamonds straight into
                                // the player data and shows the duplicate popup for this one box,
                                // with zero new parts.
                                isDuplicate = true;
                                BigDouble duplicatedGasBonus = ZombieMath.DuplicatedBluePrintPartGasBonus (roomViewCollection);
                                playerData.Detail.Gas += duplicatedGasBonus;
                                playerData.Detail.Diamond += 2;
                                ServiceLocator.Get<ToolBoxPopupMediator> ().view.congratsObject.InitDuplicatedPart (
                                    2, ZombieMath.ConvertToWackyString (duplicatedGasBonus, 2), 0);
                            }

                            ServiceLocator.Get<ToolBoxPopupMediator>().isDuplicate = isDuplicate;
                            ServiceLocator.Get<OpenBlueBoxMediator> ().OpenOneBlueBox (j + 1, roomIndex + 1, isDuplicate);
                            return;
                        }

                        total = gameConfig.BluePrint.Config [roomIndex].PartDropRateCummulative [j];
                    }

                    // If the part draw falls past the room's last band, the room loop ends with
                    // nothing granted.
                    break;
                }

                total = gameConfig.BluePrint.RoomDropRateCummulative [roomIndex];
                roomIndex++;
            }
        }

        void OpenAll ()
        {        
            Debugger.Log ("open");
            playerData.Detail.Toolbox--;
            playerData.OtherInfo.TotalBlueBoxOpened++;

            int roomIndex = 0;
            int lastRoomIndex = playerData.Detail.TotalRoomIDUnlocked - 1;
            float value = UnityEngine.Random.Range (0.0001f, gameConfig.BluePrint.RoomDropRateCummulative [lastRoomIndex]);

            if (playerData.Detail.TotalRoomIDUnlocked >= 9 && playerData.Detail.TotalRoomIDUnlocked < 15) {
                lastRoomIndex = playerData.Detail.TotalRoomIDUnlocked;
                value = UnityEngine.Random.Range (0.0001f, gameConfig.BluePrint.RoomDropRateCummulative [playerData.Detail.TotalRoomIDUnlocked]);
            }

            float total = 0;
            bool isDuplicate = false;
            
            while (roomIndex < gameConfig.BluePrint.RoomDropRateCummulative.Count) {
                if (value < gameConfig.BluePrint.RoomDropRateCummulative [roomIndex] && value >= total && roomIndex <= playerData.Detail.TotalRoomIDUnlocked) {
                    value = UnityEngine.Random.value;
                    total = 0;

                    for (int j = 0; j < gameConfig.BluePrint.Config [roomIndex].PartDropRateCummulative.Count; j++) {
                        if (value < gameConfig.BluePrint.Config [roomIndex].PartDropRateCummulative [j] && value >= total) {
                            var roomViewModel = roomViewCollection.Find (item => item.model.Info.ID == roomIndex + 1);

                            if (!roomViewModel.model.BluePrint.Data.Contains (j + 1)) {
                                roomViewModel.model.BluePrint.Data.Add (j + 1);

                                if (!roomViewModel.model.IsAbleToBuildWithBluePrint && (BigDouble)roomViewModel.model.BluePrint.TotalBluePrint >= roomViewModel.model.UnlockCondition.BigPrice 
                                    && roomViewModel.model.Info.ID >= 10) {
                                    roomViewModel.model.IsAbleToBuildWithBluePrint = true;
                                }

                                if (roomViewModel.view != null) {
                                    roomViewModel.view.getOneBluePrintSignal.Dispatch (j + 1);
                                }

                                // Unlike OpenOneByOne, no OpenBluePrintBox event is dispatched per
                                // part; totalPart only counts the new parts for the summary.
                                totalPart++;
                                ServiceLocator.Get<ToolBoxPopupMediator> ().OpenPart (j + 1, roomViewModel.model);
                            } else {
                                isDuplicate = true;
                                BigDouble duplicatedGasBonus = ZombieMath.DuplicatedBluePrintPartGasBonus (roomViewCollection);
                                playerData.Detail.Gas += duplicatedGasBonus;
                                playerData.Detail.Diamond += 2;
                                // Each duplicate is credited at once and also summed, so the
                                // summary shows the combined gas and diamonds of the whole batch.
                                totalGasBonus += duplicatedGasBonus;
                                totalDiamondBonus += 2;
                            }

                            ServiceLocator.Get<ToolBoxPopupMediator>().isDuplicate = isDuplicate;
                            // This is set only when a part was drawn, so it ends as the room of
                            // the last box that yielded one.
                            lastRoomID = roomIndex + 1;
                            return;
                        }

                        total = gameConfig.BluePrint.Config [roomIndex].PartDropRateCummulative [j];
                    }

                    break;
                }

                total = gameConfig.BluePrint.RoomDropRateCummulative [roomIndex];
                roomIndex++;
            }
        }
    }
}
