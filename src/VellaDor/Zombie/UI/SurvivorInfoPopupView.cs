/*
 * Fills three labels from player data: the survivor count, the bonus per survivor as a whole
 * percentage, and the total survivor profit bonus.
 */
using VellaDor.Big;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class SurvivorInfoPopupView : View
    {
        public tk2dTextMesh lbTotalSurvivor;
        public tk2dTextMesh lbTotalProfitBonus;
        public tk2dTextMesh lbProfitBonusPerSurvivor;

        internal void Init(IPlayerData playerData)
        {
            lbTotalSurvivor.text = BigString.ToString(playerData.Detail.Survivor, 2);
            // "P0" multiplies by 100 and drops decimals, so 0.05 shows as 5 percent (spacing
            // depends on culture); the total below is multiplied by hand instead.
            lbProfitBonusPerSurvivor.text = playerData.Bonus.SurvivorProfitBonus.ToString("P0");
            lbTotalProfitBonus.text =
                ZombieMath.ConvertToWackyString((playerData.Bonus.TotalSurivorProfitBonus * 100).RoundSmall(200), 2) + " %";
        }
    }
}
