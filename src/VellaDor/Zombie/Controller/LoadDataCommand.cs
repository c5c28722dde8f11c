/*
 * Builds the game's starting state from bundled JSON resources and saved data. Execute first loads
 * the static configs into the ServiceLocator and the injected objects, and makes one room view
 * model per RoomInfo entry. It then takes one of three paths: a one-off server snapshot flagged in
 * PlayerPrefs, the locally saved PlayerData and per-room data, or a fresh first-open setup that
 * also serves as the fallback when the local load throws. On both restore paths the seconds spent
 * away are charged against the timed bonuses and turned into offline room revenue. Last, it fills
 * the shop item collections and stamps the session start. Warnings CS0618 and CS0168 are silenced,
 * the latter covering the unused catch variables.
 */
#pragma warning disable 618, 168
namespace VellaDor.Zombie.Controller
{
    using VellaDor.Big;
    using VellaDor.Utils;
    using VellaDor.Zombie.Common;
    using VellaDor.Zombie.Model;
    using VellaDor.Zombie.Model.BluePrint;
    using VellaDor.Zombie.Service.Server;
    using Newtonsoft.Json;
    using strange.extensions.command.impl;
    using strange.extensions.context.api;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Strange IoC command whose injected properties are set before Execute runs. Several of them
    /// are shared objects that this command fills in rather than replaces.
    /// </summary>
    public class LoadDataCommand : Command
    {
        /// <summary>
        /// Used only by ResetFacebookFriend to announce GameEvent.FacebookDeactivated.
        /// </summary>
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// Filled here with one view model per RoomInfo entry. Position i pairs with
        /// roomInfoList[i] and roomUnlockConditionList[i] throughout, which is why the loops look
        /// up IndexOf.
        /// </summary>
        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        /// <summary>
        /// Its seven item collections are recreated on every run and then filled from Data/Item.
        /// </summary>
        [Inject]
        public TotalItemData totalItemData { get; set; }

        /// <summary>
        /// Now() is the reference point for every idle-time computation and for timeStartGame.
        /// </summary>
        [Inject]
        public AlleyDateTime dateTime { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        /// <summary>
        /// Holds the opened-game flag, the server snapshot, PlayerData, the last play time and the
        /// per-room data keyed by room ID.
        /// </summary>
        [Inject]
        public ISaveGame saveGame { get; set; }

        /// <summary>
        /// Filled by LoadAndProcessGlobalGameConfig before any code here reads
        /// PerFacebookFriendProfit.
        /// </summary>
        [Inject]
        public IGlobalGameConfig globalGameConfig { get; set; }

        /// <summary>
        /// Hosts the FacebookCountDown coroutine, which keeps ticking after Execute returns.
        /// </summary>
        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        /// <summary>
        /// Its SingleRoom values are walked in the order the collection yields them to pick each
        /// room's next and previous achievement level.
        /// </summary>
        [Inject]
        public RoomLevelUpAchievementConfig roomLevelUpAchievementConfig { get; set; }

        /// <summary>
        /// CheckFogAwayTime dispatches this with (true, seconds), using 0 seconds when the fog
        /// bonus has run out while away.
        /// </summary>
        [Inject]
        public FogAwayActiveSignal fogAwaySignal { get; set; }

        /// <summary>
        /// Filled field by field by LoadZombieConfig.
        /// </summary>
        [Inject]
        public ZombieConfig zombieConfig { get; set; }

        [Inject]
        public GetLuckySpinSignal getLuckySpinSignal { get; set; }

        /// <summary>
        /// Order matters here. Configs load first because the room loops read
        /// roomLevelUpAchievementConfig and globalGameConfig. The bonus timers are settled before
        /// the rooms, so the fog state they leave is what the revenue step sees.
        /// </summary>
        public override void Execute()
        {
            // Retain keeps the command alive past Execute's return until the Release at the end.
            // All work here is synchronous, so the two only bracket the body.
            Retain();
            // These five loaders publish configs through ServiceLocator or the injected objects.
            // The ButtonEnableData registered here may be swapped later by the server and fallback
            // paths.
            LoadDiamondConfig();
            LoadButtonConfig();
            LoadLevelNameConfig();
            LoadZombieConfig();
            LoadRoomLevelUpAchievementConfig();
            // Three JSON arrays are read from Resources. RoomInfo and RoomUnlockCondition are
            // paired by list position, so both files must list the rooms in the same order and
            // length.
            string itemContent = Resources.Load<TextAsset>("Data/Item").text;
            string roomInfoContent = Resources.Load<TextAsset>("Data/RoomInfo").text;
            string roomUnlockConditionContent = Resources.Load<TextAsset>("Data/RoomUnlockCondition").text;
            List<RoomInfo> roomInfoList = JsonConvert.DeserializeObject<List<RoomInfo>>(roomInfoContent);
            List<RoomUnlockCondition> roomUnlockConditionList = JsonConvert.DeserializeObject<List<RoomUnlockCondition>>(roomUnlockConditionContent);
            List<ItemData> itemDataList = JsonConvert.DeserializeObject<List<ItemData>>(itemContent);
            LoadAndProcessGlobalGameConfig();
            // FirstTimeOpenGame writes this as true; false or absent means a first launch.
            bool alreadyOpenGame = saveGame.Load<bool>(SaveGameKeyManager.ALREADY_OPENED_GAME);
            // Fresh default sections, which each branch below overwrites in part or in full.
            playerData.Detail = new PlayerDetail();
            playerData.Bonus = new GlobalBonus();
            playerData.Car = new Vehicle();
            playerData.Tap = new TapBonus();
            playerData.OtherInfo = new PlayerOtherInformation();
            playerData.Settings = new PlayerSettingsConfig();
            // Each model starts with only its Info. The local-save path later replaces the whole
            // model with the saved one.
            for (int i = 0; i < roomInfoList.Count; i++)
            {
                RoomViewModel roomViewModel = new RoomViewModel();
                roomViewModel.model = new Zombie.RoomData();
                roomViewModel.model.Info = roomInfoList[i];
                roomViewModels.Add(roomViewModel);
            }

            if (alreadyOpenGame)
            {
                // This PlayerPrefs key marks a pending server snapshot. It is deleted a few lines
                // down, so the next launch uses the local save instead.
                if (PlayerPrefs.HasKey(SaveGameKeyManager.ALLOW_USING_SERVER_DATA))
                {
                    // Restoring from server data marks the tutorial as done and turns on all seven
                    // main buttons. The modified ButtonEnableData is then re-registered through
                    // Unset and Set.
                    SaveGame.Instance.Save<string>("Done", SaveGameKeyManager.TUTORIAL_STEP);
                    ButtonEnableData buttonEnableData = ButtonEnableData.Load();
                    EnableAllButton(buttonEnableData);
                    ServiceLocator.Unset<ButtonEnableData>();
                    ServiceLocator.Set<ButtonEnableData>(buttonEnableData);
                    PlayerPrefs.DeleteKey(SaveGameKeyManager.ALLOW_USING_SERVER_DATA);
                    Debugger.Log("Data Config : " + saveGame.Load<string>(SaveGameKeyManager.SERVER_DATA));
                    // Parses the snapshot JSON stored under SERVER_DATA. ReAssignData writes into
                    // playerData and roomViewModels before the Set* calls replace the player
                    // sections.
                    PlayerDataResponse playerDataResponse = JsonConvert.DeserializeObject<PlayerDataResponse>(saveGame.Load<string>(SaveGameKeyManager.SERVER_DATA));
                    playerDataResponse.ReAssignData(playerData, roomViewModels);
                    playerData.Detail = playerDataResponse.SetPlayerDetail();
                    playerData.OtherInfo = playerDataResponse.SetPlayerOtherInformation();
                    playerData.Bonus = playerDataResponse.SetBonus();
                    playerData.Car = playerDataResponse.SetVehicle();
                    playerData.Tap = playerDataResponse.SetTapBonus();
                    // Set to true whenever fewer than nine room IDs are counted as unlocked.
                    if (playerData.Detail.TotalRoomIDUnlocked < 9)
                        playerData.OtherInfo.FirstTimeUnlocked9thRoom = true;
                    // LastTimePlayed is in DateTime ticks of 100 ns, and 0 counts as no idle time.
                    // Example: 6,000,000,000 elapsed ticks give 600 seconds; the cast truncates to
                    // whole seconds.
                    int lastIdleTime = playerDataResponse.message.data.info.LastTimePlayed == 0 ? 0 : (int)(new TimeSpan(dateTime.Now().Ticks - playerDataResponse.message.data.info.LastTimePlayed).TotalSeconds);
                    PostProcessAllData(playerData);
                    // Derived values are recomputed from the restored data after
                    // PostProcessAllData has normalized it.
                    playerData.Bonus.ProfitBonusPerFBFriend = globalGameConfig.PerFacebookFriendProfit;
                    playerData.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus(playerData);
                    // Experience target for the level after the current one, computed from
                    // lifetime kills and the constant 50.
                    playerData.Detail.NextLevelExp = ZombieMath.NextLevelExp(playerData.Detail.Level + 1, playerData.OtherInfo.LifeTimeZombiesKilled, 50);

                    // Snapshot of the survivor count at load, kept alongside the live value.
                    playerData.Detail.PreviousSurvivor = playerData.Detail.Survivor;
                    playerData.OtherInfo.AlReadyOpenedGame = true;
                    playerData.OtherInfo.LastIdleTime = lastIdleTime;
                    // Set to true only when the absence exceeds FlyZombieMinimumTimeAppearOnScreen
                    // seconds.
                    if (lastIdleTime > ZombieGameConstant.FlyZombieMinimumTimeAppearOnScreen)
                    {
                        playerData.OtherInfo.IsShowedFlyZombie = true;
                    }
                    else
                    {
                        playerData.OtherInfo.IsShowedFlyZombie = false;
                    }
                    // Timers are settled before the room loop. CheckFogAwayTime can turn
                    // IsApplyFogAway off while leaving FogAwayTimeRemain positive, and that
                    // combination is what sends an auto-collecting room into the split fog and
                    // no-fog payout below.
                    CheckFogAwayTime(lastIdleTime);
                    ProcessFacebookTime(lastIdleTime);
                    ProcessLuckyOfferSpin(lastIdleTime);
                    ProcessCoffeeTime(lastIdleTime);
                    foreach (RoomViewModel roomViewModel in roomViewModels)
                    {
                        Debugger.Log("Total blue print :" + roomViewModel.model.BluePrint.TotalBluePrint);
                        // The unlock condition comes from the bundled list by position, and
                        // BigPrice is rebuilt from Price each load.
                        roomViewModel.model.UnlockCondition = roomUnlockConditionList[roomViewModels.IndexOf(roomViewModel)];
                        roomViewModel.model.UnlockCondition.BigPrice = new BigDouble(roomViewModel.model.UnlockCondition.Price);
                        // RoomRevenue and TotalLoadingTime must be set before the payout below,
                        // which counts cycles of TotalLoadingTime and pays RoomRevenue for each.
                        roomViewModel.model.RoomRevenue = ZombieMath.RoomRevenue(roomViewModel.model, playerData);
                        roomViewModel.model.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(roomViewModel.model);
                        roomViewModel.model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(roomViewModel.model, playerData);
                        // Takes the first achievement level above the room's level. With levels
                        // yielded as 10, 25, 50 and a room at level 12, NextLevelEffected becomes
                        // 25. At level 50 or above nothing matches, and the previous value stays.
                        foreach (IRoomLeveUpAchievement roomLeveUpAchievement in roomLevelUpAchievementConfig.SingleRoom.Values)
                        {
                            if (roomViewModel.model.Level < roomLeveUpAchievement.Level)
                            {
                                roomViewModel.model.NextLevelEffected = roomLeveUpAchievement.Level;
                                break;
                            }
                        }
                        if (roomViewModel.model.IsUnlocked)
                        {
                            // Looks for a level L with room level <= L < NextLevelEffected. With
                            // levels in ascending order, only an L equal to the room level fits: a
                            // room at level 10 gets 10, while a room at level 12 keeps its old
                            // value.
                            foreach (IRoomLeveUpAchievement roomLeveUpAchievement in roomLevelUpAchievementConfig.SingleRoom.Values)
                            {
                                if (roomViewModel.model.Level <= roomLeveUpAchievement.Level && roomViewModel.model.NextLevelEffected > roomLeveUpAchievement.Level)
                                {
                                    roomViewModel.model.PreviousLevelEffected = roomLeveUpAchievement.Level;
                                    break;
                                }
                            }
                            // Auto-collecting rooms earn one RoomRevenue for each whole cycle
                            // finished while away. The partial cycle already in CurrentLoadingTime
                            // counts toward that.
                            if (roomViewModel.model.AutoCollectProduction)
                            {
                                // Split payout: the fog seconds are paid at the fog rate, and the
                                // rest at the plain rate. Example: TotalLoadingTime 10, fog 20,
                                // idle 60 and CurrentLoadingTime 3 give 2 fog cycles, floor(43/10)
                                // = 4 plain cycles, and a leftover CurrentLoadingTime of 63 - 60 =
                                // 3.
                                if (playerData.Bonus.IsApplyFogAway == false && playerData.Bonus.FogAwayTimeRemain > 0)
                                {
                                    int cycleWithFogAway = Mathf.FloorToInt((float)playerData.Bonus.FogAwayTimeRemain / roomViewModel.model.TotalLoadingTime);
                                    roomViewModel.model.CurrentRoomRevenue += cycleWithFogAway * roomViewModel.model.RoomRevenue * ZombieGameConstant.FogAwayProfitBonus;
                                    int cycleWithoutFogAway = Mathf.FloorToInt((lastIdleTime + roomViewModel.model.CurrentLoadingTime - playerData.Bonus.FogAwayTimeRemain) / roomViewModel.model.TotalLoadingTime);
                                    roomViewModel.model.CurrentRoomRevenue += cycleWithoutFogAway * roomViewModel.model.RoomRevenue;
                                    roomViewModel.model.CurrentLoadingTime = lastIdleTime + roomViewModel.model.CurrentLoadingTime - (cycleWithFogAway + cycleWithoutFogAway) * roomViewModel.model.TotalLoadingTime;
                                }
                                else
                                {
                                    // Example: idle 95, CurrentLoadingTime 7 and TotalLoadingTime
                                    // 20 give floor(102/20) = 5 cycles. That adds 5 × RoomRevenue
                                    // and carries 102 - 100 = 2 seconds into the next cycle.
                                    int cycle = Mathf.FloorToInt((lastIdleTime + roomViewModel.model.CurrentLoadingTime) / roomViewModel.model.TotalLoadingTime);
                                    roomViewModel.model.CurrentRoomRevenue += cycle * roomViewModel.model.RoomRevenue;
                                    roomViewModel.model.CurrentLoadingTime = lastIdleTime + roomViewModel.model.CurrentLoadingTime - cycle * roomViewModel.model.TotalLoadingTime;
                                }

                            }
                            else
                            {
                                // A manual room holds at most one finished batch. Any pending
                                // revenue of 1 or more is reset to exactly one RoomRevenue, with
                                // the timer shown as full.
                                if (roomViewModel.model.CurrentRoomRevenue >= new BigDouble(1))
                                {
                                    roomViewModel.model.CurrentRoomRevenue = roomViewModel.model.RoomRevenue;
                                    roomViewModel.model.CurrentLoadingTime = roomViewModel.model.TotalLoadingTime;
                                }
                            }
                        }
                        else
                        {
                            // Locked rooms carry no previous achievement level.
                            roomViewModel.model.PreviousLevelEffected = 0;
                        }
                    }
                }
                else
                {
                    // Any exception in this block drops into the first-open fallback below.
                    // Sections already copied into playerData before the throw stay in place
                    // unless FirstTimeOpenGame resets them.
                    try
                    {
                        PlayerData savedPlayerData = saveGame.Load<PlayerData>(SaveGameKeyManager.PLAYER_DATA);
                        // Same tick-to-seconds conversion as on the server path, with 0 meaning no
                        // recorded time.
                        long lastPlayTime = saveGame.Load<long>(SaveGameKeyManager.LAST_TIME_PLAYED);
                        int lastIdleTime = lastPlayTime == 0 ? 0 : (int)(new TimeSpan(dateTime.Now().Ticks - lastPlayTime).TotalSeconds);
                        // Sections are copied from the loaded object into the injected playerData,
                        // so the injected instance keeps its identity.
                        playerData.Detail = savedPlayerData.Detail;
                        playerData.Bonus = savedPlayerData.Bonus;
                        playerData.Car = savedPlayerData.Car;
                        playerData.Tap = savedPlayerData.Tap;
                        playerData.OtherInfo = savedPlayerData.OtherInfo;
                        playerData.Settings = savedPlayerData.Settings;
                        if (playerData.Detail.TotalRoomIDUnlocked < 9)
                            playerData.OtherInfo.FirstTimeUnlocked9thRoom = true;
                        PostProcessAllData(playerData);
                        playerData.Bonus.ProfitBonusPerFBFriend = globalGameConfig.PerFacebookFriendProfit;
                        playerData.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus(playerData);
                        playerData.Detail.NextLevelExp = ZombieMath.NextLevelExp(playerData.Detail.Level + 1, playerData.OtherInfo.LifeTimeZombiesKilled, 50);
                        playerData.Detail.PreviousSurvivor = playerData.Detail.Survivor;
                        playerData.OtherInfo.AlReadyOpenedGame = true;
                        playerData.OtherInfo.LastIdleTime = lastIdleTime;
                        if (lastIdleTime > ZombieGameConstant.FlyZombieMinimumTimeAppearOnScreen)
                        {
                            playerData.OtherInfo.IsShowedFlyZombie = true;
                        }
                        else
                        {
                            playerData.OtherInfo.IsShowedFlyZombie = false;
                        }
                        CheckFogAwayTime(lastIdleTime);
                        ProcessFacebookTime(lastIdleTime);
                        ProcessLuckyOfferSpin(lastIdleTime);
                        ProcessCoffeeTime(lastIdleTime);
                        foreach (RoomViewModel roomViewModel in roomViewModels)
                        {
                            // Room data is stored per room ID, taken from the bundled RoomInfo at
                            // the same position. The saved model replaces the one built earlier,
                            // so Info is assigned again from the bundle right after.
                            int roomID = roomInfoList[roomViewModels.IndexOf(roomViewModel)].ID;
                            roomViewModel.model = saveGame.Load<Zombie.RoomData>(roomID, SaveGameKeyManager.ROOM_DATA);
                            Debugger.Log("Total blue print :" + roomViewModel.model.BluePrint.TotalBluePrint);
                            // The bundled Info and unlock condition overwrite whatever the save
                            // held.
                            roomViewModel.model.Info = roomInfoList[roomViewModels.IndexOf(roomViewModel)];
                            roomViewModel.model.UnlockCondition = roomUnlockConditionList[roomViewModels.IndexOf(roomViewModel)];
                            roomViewModel.model.UnlockCondition.BigPrice = new BigDouble(roomViewModel.model.UnlockCondition.Price);
                            roomViewModel.model.RoomRevenue = ZombieMath.RoomRevenue(roomViewModel.model, playerData);
                            roomViewModel.model.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(roomViewModel.model);
                            roomViewModel.model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(roomViewModel.model, playerData);
                            foreach (IRoomLeveUpAchievement roomLeveUpAchievement in roomLevelUpAchievementConfig.SingleRoom.Values)
                            {
                                if (roomViewModel.model.Level < roomLeveUpAchievement.Level)
                                {
                                    roomViewModel.model.NextLevelEffected = roomLeveUpAchievement.Level;
                                    break;
                                }
                            }
                            // Same next and previous level rules and offline payout as on the
                            // server path above.
                            if (roomViewModel.model.IsUnlocked)
                            {
                                foreach (IRoomLeveUpAchievement roomLeveUpAchievement in roomLevelUpAchievementConfig.SingleRoom.Values)
                                {
                                    if (roomViewModel.model.Level <= roomLeveUpAchievement.Level && roomViewModel.model.NextLevelEffected > roomLeveUpAchievement.Level)
                                    {
                                        roomViewModel.model.PreviousLevelEffected = roomLeveUpAchievement.Level;
                                        break;
                                    }
                                }
                                if (roomViewModel.model.AutoCollectProduction)
                                {
                                    if (playerData.Bonus.IsApplyFogAway == false && playerData.Bonus.FogAwayTimeRemain > 0)
                                    {
                                        int cycleWithFogAway = Mathf.FloorToInt((float)playerData.Bonus.FogAwayTimeRemain / roomViewModel.model.TotalLoadingTime);
                                        roomViewModel.model.CurrentRoomRevenue += cycleWithFogAway * roomViewModel.model.RoomRevenue * ZombieGameConstant.FogAwayProfitBonus;
                                        int cycleWithoutFogAway = Mathf.FloorToInt((lastIdleTime + roomViewModel.model.CurrentLoadingTime - playerData.Bonus.FogAwayTimeRemain) / roomViewModel.model.TotalLoadingTime);
                                        roomViewModel.model.CurrentRoomRevenue += cycleWithoutFogAway * roomViewModel.model.RoomRevenue;
                                        roomViewModel.model.CurrentLoadingTime = lastIdleTime + roomViewModel.model.CurrentLoadingTime - (cycleWithFogAway + cycleWithoutFogAway) * roomViewModel.model.TotalLoadingTime;
                                    }
                                    else
                                    {
                                        int cycle = Mathf.FloorToInt((lastIdleTime + roomViewModel.model.CurrentLoadingTime) / roomViewModel.model.TotalLoadingTime);
                                        roomViewModel.model.CurrentRoomRevenue += cycle * roomViewModel.model.RoomRevenue;
                                        roomViewModel.model.CurrentLoadingTime = lastIdleTime + roomViewModel.model.CurrentLoadingTime - cycle * roomViewModel.model.TotalLoadingTime;
                                    }
                                }
                                else
                                {
                                    if (roomViewModel.model.CurrentRoomRevenue >= new BigDouble(1))
                                    {
                                        roomViewModel.model.CurrentRoomRevenue = roomViewModel.model.RoomRevenue;
                                        roomViewModel.model.CurrentLoadingTime = roomViewModel.model.TotalLoadingTime;
                                    }
                                }
                            }
                            else
                            {
                                roomViewModel.model.PreviousLevelEffected = 0;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The fallback treats the player as new, but with the tutorial marked done
                        // and every button unlocked and enabled.
                        Debugger.LogError("Exception : " + ex.Message);
                        SaveGame.Instance.Save<string>("Done", SaveGameKeyManager.TUTORIAL_STEP);
                        PostProcessAllData(playerData);
                        // FirstTimeOpenGame also rewrites ALREADY_OPENED_GAME and PLAYER_DATA, so
                        // the next launch loads this fresh state.
                        FirstTimeOpenGame(roomInfoList, roomUnlockConditionList);
                        ButtonEnableData buttonEnableData = ButtonEnableData.Load();
                        buttonEnableData.UnlockAllButton();
                        EnableAllButton(buttonEnableData);
                        ServiceLocator.Unset<ButtonEnableData>();
                        ServiceLocator.Set<ButtonEnableData>(buttonEnableData);
                    }
                }
            }
            else
            {
                // First launch: playerData keeps the fresh sections made above, apart from what
                // FirstTimeOpenGame sets.
                FirstTimeOpenGame(roomInfoList, roomUnlockConditionList);
            }
            // The fog that ran out while away has been paid for in the room loop.
            if (!playerData.Bonus.IsApplyFogAway)
                playerData.Bonus.FogAwayTimeRemain = 0;
            // Both the shown collections and the Orginal ones are rebuilt on each run. The Orginal
            // lists hold every item by payment type; the shown ones hold only what can still be
            // offered.
            totalItemData.DiamondItemCollection = new ListItemData();
            totalItemData.GasItemCollection = new ListItemData();
            totalItemData.SurvivorItemCollection = new ListItemData();
            totalItemData.CarUpgradeItemCollection = new ListItemData();

            totalItemData.DiamondOrginalItemCollection = new ListItemData();
            totalItemData.GasOrginalItemCollection = new ListItemData();
            totalItemData.SurvivorOrginalItemCollection = new ListItemData();
            for (int index = 0; index < itemDataList.Count; index++)
            {
                // The special blueprint box price grows 10% per box opened and is rounded to a
                // whole number. Example: a base of 100 with 3 boxes opened gives 100 × 1.331 =
                // 133.1, stored as 133.
                if (itemDataList[index].ItemType == ItemType.SpecialBluePrintBox)
                {
                    itemDataList[index].Price = System.Math.Round(itemDataList[index].Price * Mathf.Pow(1.1f, playerData.OtherInfo.TotalSpecialBoxOpened));
                }
                // BigPrice is taken after the scaling. The same ItemData object goes into both an
                // Orginal list and a shown list, so later BigPrice changes show in both.
                itemDataList[index].BigPrice = new BigDouble(itemDataList[index].Price);
                switch (itemDataList[index].paymentType)
                {
                    case PaymentType.Diamond:
                        totalItemData.DiamondOrginalItemCollection.Add(itemDataList[index]);
                        break;
                    case PaymentType.Gas:
                        totalItemData.GasOrginalItemCollection.Add(itemDataList[index]);
                        break;
                    case PaymentType.Survivor:
                        totalItemData.SurvivorOrginalItemCollection.Add(itemDataList[index]);
                        break;
                    default:
                        break;
                }
                // Non-diamond items already bought are left out of the shown lists, while diamond
                // items are listed whether bought or not.
                if (playerData.Detail.BoughtItemIDCollection.Contains(itemDataList[index].ID) && itemDataList[index].paymentType != PaymentType.Diamond)
                    continue;
                switch (itemDataList[index].paymentType)
                {
                    case PaymentType.Diamond:
                        totalItemData.DiamondItemCollection.Add(itemDataList[index]);
                        break;
                    case PaymentType.Gas:
                        // Gas item 1 costs ten times more for each earlier purchase. Example:
                        // NumberOfOneBoxGas 2 turns a BigPrice of 50 into 5,000. The object also
                        // sits in GasOrginalItemCollection, so that entry shows the raised price
                        // too.
                        if (itemDataList[index].ID == 1)
                        {
                            for (int i = 0; i < playerData.OtherInfo.NumberOfOneBoxGas; i++)
                            {
                                itemDataList[index].BigPrice *= 10;
                            }
                        }
                        totalItemData.GasItemCollection.Add(itemDataList[index]);
                        break;
                    case PaymentType.Survivor:
                        totalItemData.SurvivorItemCollection.Add(itemDataList[index]);
                        break;
                    default:
                        break;
                }
            }
            // Gas earned this session starts from zero on every load.
            playerData.Detail.SessionGasEarning = 0;
            // Car upgrades are drawn from all diamond items, bought ones included.
            totalItemData.CarUpgradeItemCollection.AddRange(totalItemData.DiamondOrginalItemCollection.FindAll(e => e.ItemType == ItemType.CarUpgrade));
            PostProcessForTapData();
            // Only logs the current gas rate; nothing is stored.
            CalculateGasPerSecond();
            FakeData();
            // Needs OtherInfo in place, so it runs after every branch has settled playerData.
            GetPlayerID();
            VerifyAllPlayerData();
            // Stamped last, after all offline catch-up has been applied.
            playerData.OtherInfo.timeStartGame = dateTime.Now();
            // Ends the Retain taken at the top of Execute.
            Release();
        }

        /// <summary>
        /// Resets every room to its starting state and saves each one under its room ID. Each model
        /// is linked to the bundled Info and unlock condition at its position and priced with
        /// ZombieMath. TotalLoadingTime is the bundled BaseLoadingTime rather than a ZombieMath
        /// value. The player is then set to level 1 with fresh OtherInfo and Tap, and the
        /// opened-game flag and PlayerData are saved.
        /// </summary>
        private void FirstTimeOpenGame(List<RoomInfo> roomInfoList, List<RoomUnlockCondition> roomUnlockConditionList)
        {
            playerData.Bonus.TotalSurivorProfitBonus = new BigDouble(0);
            // roomViewModels must hold at least one entry here; room 0 is explicitly marked
            // locked.
            roomViewModels[0].model.IsUnlocked = false;
            roomViewModels[0].model.PreviousLevelEffected = 0;
            foreach (RoomViewModel roomView in roomViewModels)
            {
                foreach (IRoomLeveUpAchievement roomLeveUpAchievement in roomLevelUpAchievementConfig.SingleRoom.Values)
                {
                    if (roomView.model.Level < roomLeveUpAchievement.Level)
                    {
                        roomView.model.NextLevelEffected = roomLeveUpAchievement.Level;
                        break;
                    }
                }
            }
            for (int index = 0, total = roomViewModels.Count; index < total; index++)
            {
                RoomViewModel roomViewModel = roomViewModels[index];
                // Revenue and blueprints start empty, so any saved progress for this room is
                // overwritten by the save below.
                roomViewModel.model.CurrentRoomRevenue = new BigDouble(0);
                roomViewModel.model.BluePrint = new BluePrintCollection();
                roomViewModel.model.BluePrint.Data = new List<int>();
                roomViewModel.model.Info = roomInfoList[roomViewModels.IndexOf(roomViewModel)];
                roomViewModel.model.UnlockCondition = roomUnlockConditionList[roomViewModels.IndexOf(roomViewModel)];
                roomViewModel.model.UnlockCondition.BigPrice = new BigDouble(roomViewModel.model.UnlockCondition.Price);
                roomViewModel.model.RoomRevenue = ZombieMath.RoomRevenue(roomViewModel.model, playerData);
                roomViewModel.model.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(roomViewModel.model);
                int roomID = roomViewModel.model.Info.ID;
                roomViewModel.model.TotalLoadingTime = roomViewModel.model.Info.BaseLoadingTime;
                saveGame.Save(roomViewModel.model, roomID, SaveGameKeyManager.ROOM_DATA);
            }
            playerData.Detail.Level = 1;
            // Level 1 with no kills, so the target is the one for level 2.
            playerData.Detail.NextLevelExp = ZombieMath.NextLevelExp(playerData.Detail.Level + 1, 0, 50);

            // OtherInfo is replaced wholesale, so values set on the old one earlier in Execute do
            // not carry over. LastTimeUseDailyDouble starts at the current time.
            playerData.OtherInfo = new PlayerOtherInformation();
            playerData.OtherInfo.LastTimeUseDailyDouble = AlleyDateTime.NowTicks();
            playerData.Tap = new TapBonus();
            if (playerData.Detail.TotalRoomIDUnlocked < 9)
                playerData.OtherInfo.FirstTimeUnlocked9thRoom = true;
            // PlayerData is saved before IsShowedFlyZombie is set, so only the in-memory copy
            // holds true.
            saveGame.Save(true, SaveGameKeyManager.ALREADY_OPENED_GAME);
            saveGame.Save(playerData, SaveGameKeyManager.PLAYER_DATA);
            playerData.OtherInfo.IsShowedFlyZombie = true;
        }

        /// <summary>
        /// Normalizes loaded values. A null TotalDiamondsSpent becomes 0 and a negative one is
        /// flipped to positive. A null FacebookID becomes an empty string. The unlocked-room list
        /// is trimmed to its leading run of consecutive IDs.
        /// </summary>
        private void PostProcessAllData(IPlayerData playerData)
        {
            Debugger.Log("Verified Data_____");
            try
            {
                if (playerData.OtherInfo.TotalDiamondsSpent == null)
                {
                    playerData.OtherInfo.TotalDiamondsSpent = new BigDouble(0);
                }
            }
            catch (Exception e)
            {
                playerData.OtherInfo.TotalDiamondsSpent = new BigDouble(0);
            }
            if (playerData.OtherInfo.FacebookID == null)
            {
                playerData.OtherInfo.FacebookID = string.Empty;
            }
            try
            {
                // Sorts ascending, then cuts at the first gap. Example: [5, 1, 2, 3, 6] sorts to
                // [1, 2, 3, 5, 6] and is cut to [1, 2, 3]. A duplicate also counts as a gap, so
                // [1, 2, 2, 3] becomes [1, 2]. Exceptions here are swallowed, leaving the list as
                // it was at that point.
                playerData.Detail.RoomIDUlockedCollection.Sort((int x, int y) => { return x.CompareTo(y); });
                for (int index = 0; index < playerData.Detail.RoomIDUlockedCollection.Count - 1; index++)
                {
                    if (playerData.Detail.RoomIDUlockedCollection[index] + 1 != playerData.Detail.RoomIDUlockedCollection[index + 1])
                    {
                        playerData.Detail.RoomIDUlockedCollection.RemoveRange(index + 1, playerData.Detail.RoomIDUlockedCollection.Count - index - 1);
                        break;
                    }
                }
            }
            catch (Exception e)
            {

            }
            if (playerData.OtherInfo.TotalDiamondsSpent < 0)
            {
                playerData.OtherInfo.TotalDiamondsSpent = -playerData.OtherInfo.TotalDiamondsSpent;
            }

        }

        /// <summary>
        /// A stored "GGID" preference wins; otherwise the device's unique identifier becomes the
        /// player ID.
        /// </summary>
        private void GetPlayerID()
        {
            if (PlayerPrefs.HasKey("GGID"))
            {
                playerData.OtherInfo.PlayerID = PlayerPrefs.GetString("GGID");
            }
            else
            {
                playerData.OtherInfo.PlayerID = SystemInfo.deviceUniqueIdentifier;
            }
        }

        private void FakeData()
        {
        }

        /// <summary>
        /// Counts the coffee countdown down by the idle seconds. A negative result, or one above
        /// CorruptionTime, is treated as finished and set to 0. Example: 300 with 120 seconds idle
        /// leaves 180.
        /// </summary>
        private void ProcessCoffeeTime(int lastIdleTime)
        {
            playerData.Detail.MakingCoffeeTimeCountDown -= lastIdleTime;
            if (playerData.Detail.MakingCoffeeTimeCountDown < 0 || playerData.Detail.MakingCoffeeTimeCountDown > ZombieGameConstant.CorruptionTime)
                playerData.Detail.MakingCoffeeTimeCountDown = 0;
            // A coffee time ends with the session: the rooms load without it, as the quit saved them.
            playerData.Bonus.IsCoffeeTimeActivated = false;
        }

        /// <summary>
        /// Parses Data/DiamondConfiguration and registers it in ServiceLocator as FFDiamondConfig.
        /// </summary>
        private void LoadDiamondConfig()
        {
            TextAsset dataAsset = Resources.Load<TextAsset>("Data/DiamondConfiguration");
            FFDiamondConfig diamondConfig = JsonConvert.DeserializeObject<FFDiamondConfig>(dataAsset.text);
            ServiceLocator.Set<FFDiamondConfig>(diamondConfig);
        }

        /// <summary>
        /// Copies only TapBonusConfig, RoomIDToUnlockMovingOn and PerFacebookFriendProfit into the
        /// injected config and attaches the blueprint config. Both text assets are unloaded once
        /// parsed.
        /// </summary>
        private void LoadAndProcessGlobalGameConfig()
        {
            TextAsset globalConfig = (TextAsset)Resources.Load("Data/GlobalGameConfig");
            TextAsset bluePrintAsset = (TextAsset)Resources.Load("Data/BlueprintConfig");
            GlobalGameConfig configData = JsonConvert.DeserializeObject<GlobalGameConfig>(globalConfig.text);
            BluePrintConfig bluePrintConfig = JsonConvert.DeserializeObject<BluePrintConfig>(bluePrintAsset.text);
            Resources.UnloadAsset(globalConfig);
            Resources.UnloadAsset(bluePrintAsset);
            globalGameConfig.TapBonusConfig = configData.TapBonusConfig;
            globalGameConfig.RoomIDToUnlockMovingOn = configData.RoomIDToUnlockMovingOn;
            globalGameConfig.PerFacebookFriendProfit = configData.PerFacebookFriendProfit;
            globalGameConfig.BluePrint = bluePrintConfig;
            globalGameConfig.BluePrint.RoomDropRateCummulative = new List<float>();
            // Builds running totals of the drop rates, both for choosing a room and, per room, for
            // choosing a part. Example: room rates 0.5, 0.3 and 0.2 give 0.5, 0.8 and 1.0.
            float cummulative = 0;
            for (int index = 0; index < globalGameConfig.BluePrint.Config.Count; index++)
            {
                globalGameConfig.BluePrint.RoomDropRateCummulative.Add(globalGameConfig.BluePrint.Config[index].DropRate + cummulative);
                cummulative = globalGameConfig.BluePrint.RoomDropRateCummulative[index];
                globalGameConfig.BluePrint.Config[index].PartDropRateCummulative = new List<float>();
                float partCummulative = 0;
                for (int index2 = 0; index2 < globalGameConfig.BluePrint.Config[index].PartDropRate.Count; index2++)
                {
                    globalGameConfig.BluePrint.Config[index].PartDropRateCummulative.Add(globalGameConfig.BluePrint.Config[index].PartDropRate[index2] + partCummulative);
                    partCummulative = globalGameConfig.BluePrint.Config[index].PartDropRateCummulative[index2];
                }
            }

            Debugger.Log("Config " + globalGameConfig.BluePrint.ToString());
        }

        private void CalculateGasPerSecond()
        {
            Debugger.Log("Gas Per second:" + ZombieMath.GasPerSecond(roomViewModels));
        }
        /// <summary>
        /// Acts only while the friends bonus is active. The idle time is subtracted, and an expired
        /// bonus is reset at once. Otherwise a once-per-second countdown continues after loading.
        /// </summary>
        private void ProcessFacebookTime(int lastIdleTime)
        {
            if (playerData.Bonus.IsFacebookFriendsActivated)
            {
                playerData.Bonus.FacebookTimeRemain -= lastIdleTime;
                if (playerData.Bonus.FacebookTimeRemain <= 0)
                {
                    ResetFacebookFriend();
                }
                else
                {
                    // A remaining time above CorruptionTime is set to 0, so the countdown ends on
                    // its first check and resets the bonus.
                    if (ZombieGameConstant.CorruptionTime < Mathf.Abs(playerData.Bonus.FacebookTimeRemain))
                    {
                        playerData.Bonus.FacebookTimeRemain = 0;
                    }
                    routineRunner.StartCoroutine(FacebookCountDown());
                }

            }
        }

        /// <summary>
        /// Turns the friends bonus off, zeroes each room's friend count, recalculates that room's
        /// revenue and dispatches FacebookDeactivated.
        /// </summary>
        private void ResetFacebookFriend()
        {
            playerData.Bonus.IsFacebookFriendsActivated = false;
            playerData.Detail.FirstTimeFacebookFriendsActivated = 0;
            for (int index = 0; index < roomViewModels.Count; index++)
            {
                IRoomData roomData = roomViewModels[index].model;
                roomData.FacebookFriendNumber = 0;
                ZombieMath.ReCalculatedRoomRevenue(roomData, playerData);
            }
            dispatcher.Dispatch(GameEvent.FacebookDeactivated);
        }

        /// <summary>
        /// Ticks FacebookTimeRemain down by one for each real-time second waited, then resets the
        /// bonus once it is no longer positive.
        /// </summary>
        private IEnumerator FacebookCountDown()
        {
            while (playerData.Bonus.FacebookTimeRemain > 0)
            {
                yield return new WaitForRealSeconds(1);
                playerData.Bonus.FacebookTimeRemain--;
            }
            ResetFacebookFriend();
        }

        private void PostProcessForTapData()
        {
        }

        /// <summary>
        /// Charges the idle time against the fog bonus; fogAwayRemain is what would be left, and a
        /// magnitude above CorruptionTime is set to 0. If the bonus is active with at most 1 second
        /// left, all profit is scaled by 1/FogAwayProfitBonus and the bonus is switched off. With
        /// more left, the signal carries the remainder. Example: 300 left and 200 idle sends 100;
        /// 300 left and 400 idle takes the first branch.
        /// </summary>
        private void CheckFogAwayTime(int lastIdleTime)
        {
            int fogAwayRemain = playerData.Bonus.FogAwayTimeRemain - lastIdleTime;
            if (Mathf.Abs(fogAwayRemain) > ZombieGameConstant.CorruptionTime)
            {
                fogAwayRemain = 0;
            }
            if (playerData.Bonus.IsApplyFogAway && fogAwayRemain - 1 <= 0)
            {
                ZombieMath.IncreaseAllProfit(1f / ZombieGameConstant.FogAwayProfitBonus, playerData);
                playerData.Bonus.IsApplyFogAway = false;
                // The command clears the remaining time, which the room loop still pays at the fog
                // rate before it clears it.
                int fogAwayLeft = playerData.Bonus.FogAwayTimeRemain;
                // The value read before the dispatch is written back afterwards, whatever the
                // signal's handlers do to it.
                fogAwaySignal.Dispatch(true, 0);
                playerData.Bonus.FogAwayTimeRemain = fogAwayLeft;
            }
            else if (playerData.Bonus.IsApplyFogAway && fogAwayRemain > 1)
            {
                fogAwaySignal.Dispatch(true, fogAwayRemain);
            }
        }

        /// <summary>
        /// Counts both offer timers down by the idle seconds. The salesman timer goes to 0 when
        /// negative or at least CorruptionTime. The lucky-spin timer goes to 0 when expired.
        /// Otherwise, after the same corruption check, the lucky-spin signal is sent with (true,
        /// 1), even if that check set the timer to 0.
        /// </summary>
        private void ProcessLuckyOfferSpin(int lastIdleTime)
        {
            playerData.Detail.LuckySpinOfferTimeRemain -= lastIdleTime;
            playerData.Detail.SaleManOfferTime -= lastIdleTime;
            if (playerData.Detail.SaleManOfferTime < 0)
            {
                playerData.Detail.SaleManOfferTime = 0;
            }
            else if (Mathf.Abs(playerData.Detail.SaleManOfferTime) >= ZombieGameConstant.CorruptionTime)
            {
                playerData.Detail.SaleManOfferTime = 0;
            }
            if (playerData.Detail.LuckySpinOfferTimeRemain <= 0)
            {
                playerData.Detail.LuckySpinOfferTimeRemain = 0;
            }
            else
            {
                if (Mathf.Abs(playerData.Detail.LuckySpinOfferTimeRemain) > ZombieGameConstant.CorruptionTime)
                {
                    playerData.Detail.LuckySpinOfferTimeRemain = 0;
                }
                getLuckySpinSignal.Dispatch(true, 1);
            }
        }

        /// <summary>
        /// Parses the single-room and all-room achievement lists and keys each entry by its Level.
        /// Both collections are recreated on each run, and the config is registered in
        /// ServiceLocator.
        /// </summary>
        private void LoadRoomLevelUpAchievementConfig()
        {
            string roomLevelUpAchievementContent = Resources.Load<TextAsset>("Data/SingleRoomLevelUpAchievement").text;
            string allRoomLevelUpAchievementContent = Resources.Load<TextAsset>("Data/AllRoomLevelUpAchievement").text;
            List<RoomLevelUpAchievement> roomLevelUpAchievementList = JsonConvert.DeserializeObject<List<RoomLevelUpAchievement>>(roomLevelUpAchievementContent);
            List<RoomLevelUpAchievement> allRoomLevelUpAchievementList = JsonConvert.DeserializeObject<List<RoomLevelUpAchievement>>(allRoomLevelUpAchievementContent);
            roomLevelUpAchievementConfig.AllRoom = new AllRoomLevelAchiementCollection();
            roomLevelUpAchievementConfig.SingleRoom = new SingleRoomLevelUpAchievementCollection();
            foreach (RoomLevelUpAchievement value in roomLevelUpAchievementList)
            {
                roomLevelUpAchievementConfig.SingleRoom.Add(value.Level, value);
            }
            foreach (RoomLevelUpAchievement value in allRoomLevelUpAchievementList)
            {
                roomLevelUpAchievementConfig.AllRoom.Add(value.Level, value);
            }
            ServiceLocator.Set<RoomLevelUpAchievementConfig>(roomLevelUpAchievementConfig);
        }
        /// <summary>
        /// Registers the saved button states. The server and fallback paths later swap this
        /// registration for a freshly loaded, modified instance through Unset then Set.
        /// </summary>
        private void LoadButtonConfig()
        {
            ButtonEnableData data = ButtonEnableData.Load();
            ServiceLocator.Set<ButtonEnableData>(data);
        }

        /// <summary>
        /// Parses Data/LevelNameConfig and registers it in ServiceLocator as LevelNameData.
        /// </summary>
        private void LoadLevelNameConfig()
        {
            string content = Resources.Load<TextAsset>("Data/LevelNameConfig").text;
            ServiceLocator.Set<LevelNameData>(JsonConvert.DeserializeObject<LevelNameData>(content));
        }

        /// <summary>
        /// Turns on the seven main buttons; used after a server restore and in the local-load
        /// fallback.
        /// </summary>
        private void EnableAllButton(ButtonEnableData data)
        {
            data.addFriendsButton = true;
            data.coffeeTimeButton = true;
            data.fogAwayButton = true;
            data.goButton = true;
            data.levelUpButton = true;
            data.luckyWheelButton = true;
            data.upgradeButton = true;
        }

        /// <summary>
        /// Fills the injected ZombieConfig field by field from Data/ZombieData. Assigning the
        /// property instead would only change this command's own reference.
        /// </summary>
        private void LoadZombieConfig()
        {
            string content = Resources.Load<TextAsset>("Data/ZombieData").text;
            ZombieConfig zombieData = JsonConvert.DeserializeObject<ZombieConfig>(content);
            zombieConfig.FlyingZombieTimeAppear = zombieData.FlyingZombieTimeAppear;
            zombieConfig.FlyingZombieTimeOnScreen = zombieData.FlyingZombieTimeOnScreen;
            zombieConfig.TotalWalkerOnScreen = zombieData.TotalWalkerOnScreen;
            zombieConfig.WalkerTimeAppearMax = zombieData.WalkerTimeAppearMax;
            zombieConfig.WalkerTimeAppearMin = zombieData.WalkerTimeAppearMin;
            zombieConfig.Zombie = zombieData.Zombie;
        }

        private void VerifyAllPlayerData()
        {
        }
    }
}
