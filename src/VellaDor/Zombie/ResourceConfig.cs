/*
 * Paths under Resources of the data the game reads and the prefabs it loads or spawns from the
 * object pool: data in Data/, effects in FX/, zombies in Zombie/, the other prefabs in Prefabs/.
 */
namespace VellaDor.Zombie
{
    /// <summary>
    /// Every member is a const string, so its value is compiled into each place that uses it. A
    /// renamed or moved asset needs the matching change here, since nothing checks these paths when
    /// the code compiles.
    /// </summary>
    public static class ResourceConfig
    {
        /// <summary>
        /// Data files the game reads, each given without a file extension.
        /// </summary>
        public const string TipsData = "Data/Tips";
        public const string LoadingData = "Data/LoadingText";
        public const string IAPItemInformation = "Data/IAPItemInformation";
        public const string Data_StoryConfig = "Data/StoryConfig";

        /// <summary>
        /// Templates and effect prefabs kept under Prefabs/.
        /// </summary>
        public const string RoomTemplate = "Prefabs/RoomTemplate";
        public const string ItemUpgradeTemplate = "Prefabs/ItemUpgradeTemplate";
        public const string IAPTemplate = "Prefabs/IAPTemplate";
        public const string WalkerPrefab = "Prefabs/Walker";
        public const string GasEffect = "Prefabs/GasEffect";
        public const string TapEffect = "Prefabs/TapEffect";
        /// <summary>
        /// Kept under BluePrint/, not Prefabs/, so its path does not follow the folder rule for the
        /// other prefabs.
        /// </summary>
        public const string SmallBluePrint3 = "BluePrint/SmallBluePrint3";

        /// <summary>
        /// One prefab for each zombie kind, all under Zombie/.
        /// </summary>
        public const string ZombieSlow = "Zombie/ZombieSlow";
        public const string ZombieVerySlow = "Zombie/ZombieVerySlow";
        public const string ZombieFast = "Zombie/ZombieFast";
        public const string ZombieFly = "Zombie/ZombieFly";
        public const string ZombieTutorial = "Zombie/ZombieTutorial";

        /// <summary>
        /// Effects under FX/ for tapping, gas, room building and spending each currency.
        /// </summary>
        public const string FXZombieTap = "FX/FXZombieTap";
        public const string FXGasFly = "FX/FXGasFly";
        public const string FXGasScale = "FX/FXGasScale";
        public const string FXRoomBuilding = "FX/FXRoomBuilding";
        public const string FXSpendGas = "FX/FXSpendGas";
        public const string FXSpendDiamond = "FX/FXSpendDiamond";
        public const string FXSpendSurvivor = "FX/FXSpendSurvivor";
        /// <summary>
        /// Effects for blueprint results, one for each slot count named in the constant.
        /// </summary>
        public const string FXBluePrintFull = "FX/FXBluePrintFull";
        public const string FXBluePrintDoubleProfit = "FX/FXBluePrintDoubleProfit";
        public const string FXBluePrintSlotThree = "FX/FXBluePrintSlotThree";
        public const string FXBluePrintSlotFour = "FX/FXBluePrintSlotFour";
        public const string FXBluePrintSlotSix = "FX/FXBluePrintSlotSix";
        public const string FXBluePrintSlotEight = "FX/FXBluePrintSlotEight";
        /// <summary>
        /// Effects for the lucky spin, one for each prize named in the constant.
        /// </summary>
        public const string FXLuckySpinExtraSpin = "FX/FXLuckySpinExtraSpin";
        public const string FXLuckySpinLevelUpDiscount = "FX/FXLuckySpinLevelUpDiscount";
        public const string FXLuckySpinYoloBoost = "FX/FXLuckySpinYoloBoost";
        public const string FXLuckySpinToolbox = "FX/FXLuckySpinToolbox";
        public const string FXLuckySpin3Diamonds = "FX/FXLuckySpin3Diamonds";
        public const string FXLuckySpin10Diamonds = "FX/FXLuckySpin10Diamonds";
        public const string FXLuckySpin20Survivors = "FX/FXLuckySpin20Survivors";
        public const string FXLuckySpin100Survivors = "FX/FXLuckySpin100Survivors";
    }
}
