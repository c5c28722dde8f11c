/*
 * Declares two byte-backed enums, GameEvent with its event identifiers and SoundFxName with its
 * sound effect names. Both number their members implicitly from zero in declaration order. A
 * member's numeric value therefore depends on its position and on every member above it.
 */
using UnityEngine;

namespace VellaDor.Zombie.Common
{
    /// <summary>
    /// Holds 75 members, AutoCollectProduction = 0 through FirstTimeGetToolBox = 74, well inside
    /// the 256 values a byte allows. Inserting a member anywhere but the end renumbers everything
    /// after it, which changes any value already stored or compared as a number.
    /// </summary>
    public enum GameEvent : byte
    {
        AutoCollectProduction = 0,
        BuyAnItemSuccess,
        MovingOnFinished,
        MovingOnStart,
        CloseButtonClick,
        MovingOnUnlocked,
        CollectPrice,
        GameUpdate,
        FogAwayCountDown,
        ReadyToBuild,
        RoomUILevelUpState,
        RoomUINormalState,
        RoomUIGatherState,
        RoomUIAddFriendState,
        NotEnoughGas,
        UnlockRoomSuccess,
        PlayerLevelUp,
        UpdateSurvivor,
        UpdateDiamond,
        UpdateGas,
        UpdateLuckySpin,
        InGamePopupOpen,
        InGamePopupClose,
        GatherSurvivor,
        GatherSurvivorFinished,
        MovingOnDiscard,
        LoadDataSuccess,
        ShowIngameNotification,
        VideoAdsFinished,
        VideoAdsStarted,
        VideoAdsSkipped,
        ViewVideoFogAwayFinished,
        ViewVideoCoffeeTimeFinished,
        ViewVideoMovingOnFinished,
        CoffeeTimeActivated,
        CoffeeTimeFinished,
        KilledZombie,
        UpdateToolbox,
        FacebookDeactivated,
        FacebookExtendTimeStarted,
        FacebookExtendTimeFinished,
        FirstTimeAddFriendSuccess,
        ChangeGameState,
        GetLuckySpinFinished,
        GameResume,
        FirstUnlocked9thRoom,
        DisableUnlockRoom,
        EnableUnlockRoom,
        UseLuckySpin,
        AddFriendFinished,
        CloseFriend,
        CloseLuckyOverView,
        BuySpecialBox,
        TripleRewardsView,
        TripleRewardsFinished,       
        LuckyWheelStartSpinning,
		CoffeTimeReady,
		OpenBluePrintBox,
        RewardItem,
        IAPService,
        GetSuperCoffeeTime,
        GetOneToolBox,
		/// <summary>
		/// This is GameEvent.YoloBoost = 62; it shares only its name with
		/// TutorialStepName.YoloBoost, which is 6, and the two do not convert into each other.
		/// </summary>
		YoloBoost,
        KilledFlyingZombie,
        BuyOneToolBoxByGas,
        PermamentProfitBonus,
        NewLoginToGameService,
        LoginToGameService,
        SpendSurvivorConfirm,
        ShowRevenueRate,
        OnChangeRevenuerate,
        SaleOff,
        BuySaleOff,
        UnLockRoom9,
        /// <summary>
        /// As the last member this is 74, so appending after it leaves every earlier value
        /// unchanged.
        /// </summary>
        FirstTimeGetToolBox
    }
}

namespace VellaDor.Zombie
{
    //Sound FXs fx name
    public enum SoundFxName : byte
    {
        /// <summary>
        /// The first block runs from AddFriend = 0 to ZombieRumbling = 49.
        /// </summary>
        AddFriend = 0,
        AmbianceWindTreesEtc,
        ArmoryLoadingWeapon,
        BedroomSnoreBroom,
        BuildRoom,
        CarEngineRunning,
        CarpenterRoomSawHammer,
        CarStarting,
        CarStoppingHandBrake,
        CharacterBouncing,
        ClickOnButton,
        ClickOnCrossButton,
        ClinicCrowdRelieve,
        CollectGas,
        CommunicationCenterRadioNoise,
        FitnessRoomGymBackground,
        FogAwayHappyCrowd,
        GardenShovelBee,
        HittingZombie,
        KitchenKnifeCuttingFryingOil,
        LaboratoryBubblesLaser,
        LoungeBarPeopleToasting,
        Notifications,
        Openpopups,
        OpenToolBox,
        PantryBoxFriction,
        PowerGeneratorElectricArcGenerator,
        SalesManArriveNotification,
        ShowRewardOfWheelAverage,
        ShowRewardOfWheelLow,
        ShowRewardOfWheelVeryhigh,
        ShowRewardOfWheelVerylow,
        SniperRoomLoadingWeaponThreeShots,
        SpendDiamonds,
        SpendGas,
        SpendSurvivors,
        SpinWheelOfFortune,
        Tap1,
        Tap2,
        Tap3,
        Tap4,
        Tap5,
        UISlideIn,
        UISlideOut,
        WaterTreatmentWaterEngine,
        WorkshopHammerSawMill,
        WrongTap,
        ZombieAppear,
        ZombieDie,
        ZombieRumbling,

        /// <summary>
        /// Numbering continues with no gap after the blank line, so Armory is 50 and UpgradeRoom
        /// is 67.
        /// </summary>
        Armory,
        Bedroom,
        Carpenter,
        Clinic,
        CommunicationCenter,
        Fitness,
        Garden,
        Kitchen,
        Laboratory,
        LoungeBar,
        Pantry,
        PowerGenerator,
        WaterTreatment,
        Workshop,
        GameLevelUp ,
        GameAchievement ,
        GameStart,
        UpgradeRoom,

        /// <summary>
        /// Appended, so every value above keeps its number: InGameLevelPopup1 is 68.
        /// </summary>
        InGameLevelPopup1,
        InGameLevelPopup2,
        InGameLevelPopup3,
        InGameLevelPopup5,
        InGameLevelPopup6,
        Sfx_ui_Reward,
        Tap,
        tap,
        Unlocked,
        FxEggIncubated,
        PeterRunPigSFX,
        Room_11
    }   
}
