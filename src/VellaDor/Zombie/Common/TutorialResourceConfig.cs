/*
 * Paths under Resources of the blinking effects the tutorial steps spawn from the object pool to
 * point at a button or a room.
 */
namespace VellaDor.Zombie.Common
{
    public static class TutorialResourceConfig
    {
        public const string FXCircleButtonBlink = "Tutorial/FXCircleButtonBlink";
        public const string FXCircleButtonCloseBlink = "Tutorial/FXCircleButtonCloseBlink";
        public const string FXUpgradeButtonCloseBlink = "Tutorial/FXUpgradeButtonCloseBlink";
        public const string FXUpgradeItemButtonBlink = "Tutorial/FXUpgradeItemButtonBlink";
        public const string FXRoomRevenueBlink = "Tutorial/FXRoomRevenueBlink";
        public const string FXRoomLevelUpButtonBlink = "Tutorial/FXRoomLevelUpButtonBlink";
        public const string FXFreeButtonBlink = "Tutorial/FXFreeButtonBlink";
        public const string FXFirstToolBoxButtonBlink = "Tutorial/FXFirstToolBoxButtonBlink";
        public const string FXGoButtonBlink = "Tutorial/FXGoButtonBlink";
        public const string FXSurvivorUpgradeButtonBlink = "Tutorial/FXSurvivorUpgradeButtonBlink";
        public const string FXYoloBoostButtonBlink = "Tutorial/FXYoloBoostButtonBlink";
    }
}
