/*
 * Copies player statistics into the StatsView labels: level and level name, car and tap levels and
 * bonuses, lifetime and session gas, zombies killed, survivors, toolboxes and survivor profit
 * bonuses.
 */
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using I2.Loc;

namespace VellaDor.Zombie.UI
{
    public class PlayerInfoPopupView : View
    {


        public StatsView stats;

        internal void SetStatsView(IPlayerData playerModel)
        {

            stats.lbLevel.text = playerModel.Detail.Level.ToString();
            stats.lbLevelName.text =  ServiceLocator.Get<LevelNameData>().ConvertToRealName(playerModel.Detail.Level);
            // "P0" multiplies by 100 and shows no decimals, so 0.25 displays as 25 percent.
            stats.lbCarDistance.text =  playerModel.Car.DistanceBonus.ToString("P0");
            stats.lbCarLevel.text = ScriptLocalization.Get("TID_TEXT_LV") + playerModel.Car.Level.ToString();
            stats.lbLifeTimeGas.text = ZombieMath.ConvertToWackyString(playerModel.Detail.TotalLifeTimeGas,2);
            stats.lbSessionEarning.text = ZombieMath.ConvertToWackyString(playerModel.Detail.TotalGasSinceLastTimeReset,2);
            // Unlike the other amounts, this call passes no digit count to ConvertToWackyString.
            stats.lbLifeTimeZombiesKilled.text = ZombieMath.ConvertToWackyString(playerModel.OtherInfo.LifeTimeZombiesKilled);
            stats.lbTotalSurvivor.text =  ZombieMath.ConvertToWackyString( playerModel.Detail.Survivor,2);
            stats.lbTotalToolBox.text = playerModel.Detail.Toolbox.ToString();
            
            stats.lbTapLevel.text = ScriptLocalization.Get("TID_TEXT_LV")+ playerModel.Tap.Level.ToString();
            stats.lbTapProfit.text = playerModel.Tap.ProfitBonus.ToString("P0");
            // The bonus is scaled by 100 and passed through RoundSmall(200) before formatting,
            // with " %" appended. The other percentage labels use "P0" instead.
            stats.lbTotalSurvivorProfitBonus.text = ZombieMath.ConvertToWackyString((playerModel.Bonus.TotalSurivorProfitBonus * 100).RoundSmall(200), 2) + " %";
            stats.lbSurvivorProfitBonus.text =  playerModel.Bonus.SurvivorProfitBonus.ToString("P0");

        }
    }
}
