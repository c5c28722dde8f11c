/*
 * Holds diamond amounts for boosts, the lucky wheel and level rewards; the constructor sets the
 * default values.
 */
namespace VellaDor.Zombie.Model
{
	public class FFDiamondConfig
	{
		public int RadioActiveYoloBoostDiamond;
		public int WorkFasterDiamond;
		public int LuckyWheelDiamond;
		public int RewardOnEachLevel;
		public int RewardOnEach10Level;

		public FFDiamondConfig ()
		{
			RadioActiveYoloBoostDiamond = 25;
			WorkFasterDiamond = 5;
			LuckyWheelDiamond = 15;
			RewardOnEachLevel = 2;
			RewardOnEach10Level = 5;
		}
	}
}
