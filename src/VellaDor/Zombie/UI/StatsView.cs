/*
 * Serializable group of text labels for the player stats popup, plus the tool-box button; it has
 * no behaviour of its own.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// This is a plain serializable class rather than a component, so its fields are assigned in
    /// the inspector as part of whatever object contains it.
    /// </summary>
    [System.Serializable]
    public class StatsView
    {
		// UI Stats Popup Fields
        public tk2dTextMesh lbLevel;
        public tk2dTextMesh lbLevelName;
        public tk2dTextMesh lbSessionEarning;
        public tk2dTextMesh lbCarDistance;
        public tk2dTextMesh lbCarLevel;
        public tk2dTextMesh lbLifeTimeGas;
        public tk2dTextMesh lbTotalToolBox;
        public tk2dTextMesh lbLifeTimeZombiesKilled;
        public tk2dTextMesh lbTotalSurvivor;
        public tk2dTextMesh lbTapProfit;
        public tk2dTextMesh lbTapLevel;
        public tk2dTextMesh lbSurvivorProfitBonus;
        public tk2dTextMesh lbTotalSurvivorProfitBonus;
        /// <summary>
        /// Button for the tool-box stats entry; PlayerInfoPopupMediator subscribes to it.
        /// </summary>
        public tk2dUIItem btnOpenToolBox;

        
	}
}
