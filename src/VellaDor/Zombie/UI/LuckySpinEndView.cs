using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Holds the two reward panels; exactly one of them is shown at a time.
    /// </summary>
    public class LuckySpinEndView : View
    {
        public tk2dTextMesh lbrewardNumber;
        public tk2dTextMesh lbrewardInfo;
        public tk2dUIItem btnAwesome;
        public GameObject effectRoot;
        public GameObject CoffeTimeRewards, NormalRewards;
        public tk2dUIItem CoffeeTimeRewardsActiveButton;
        public tk2dUIItem btnSaveIt;

        /// <summary>
        /// Hiển thị bảng phần thưởng của luckySpin biến thể
        /// </summary>
        public void ShowCoffeeTimeRewards()
        {
            CoffeTimeRewards.SetActive(true);
            NormalRewards.SetActive(false);
        }

        /// <summary>
        /// Hiển thị bảng phần thưởng của luckySpin bình thường
        /// </summary>
        public void ShowNormalRewards()
        {
            CoffeTimeRewards.SetActive(false);
            NormalRewards.SetActive(true);
        }
    }
}
