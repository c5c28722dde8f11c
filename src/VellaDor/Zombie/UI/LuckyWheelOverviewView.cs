/*
 * Holds the lucky-wheel popup's inspector references. Init fills the title and the remaining-spin
 * label from player data and sets sprite alphas when no spins remain.
 */
using VellaDor.Zombie.Common;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.UI
{
    public class LuckyWheelOverviewView : View
    {
        [Inject]
        public ISaveGame saveGame { get; set; }
        public GameObject offerReadyObj;
        public GameObject offerNotReadyObj;
        public tk2dTextMesh lbTitle;
        public tk2dTextMesh lbOfferNotReadyCountDown;
        public tk2dTextMesh lbOfferReadyCountDown;
        public tk2dTextMesh lbSpineRemain;
        public tk2dUIItem btnGetOneLucky;
        public tk2dUIItem btnUseSpin;
        public tk2dUIItem btnBuyWithDiamonds;
        public tk2dTextMesh priceText;
        /// <summary>
        /// Both branches set the same title. With spins the label reads, for example, "X3". Without
        /// spins the label is emptied, the use-spin sprite drops to half alpha, and the offer icon
        /// returns to full alpha, overriding the 0.2 alpha set by the mediator.
        /// </summary>
        public void Init(IPlayerData playerData)
        {
            // Loads the saved already-opened-game flag, which is never read.
            bool alreadyOpenedGame = saveGame.Load<bool>(SaveGameKeyManager.ALREADY_OPENED_GAME);
            if (playerData.Detail.LuckySpinRemain > 0)
            {
                lbTitle.text = ScriptLocalization.Get("TID_LUCKYWHEEL_1");
                lbSpineRemain.text = "X" + playerData.Detail.LuckySpinRemain;

            }
            else
            {
                lbTitle.text = ScriptLocalization.Get("TID_LUCKYWHEEL_1");
                lbSpineRemain.text = string.Empty;
                btnUseSpin.GetComponent<tk2dBaseSprite>().color = new Color(1, 1, 1, 0.5f);
                tk2dSprite iconTk2ds = btnGetOneLucky.transform.FindChild("IconMove").GetComponent<tk2dSprite>();
                iconTk2ds.color = new Color(1, 1, 1, 1);
            }
        }
    }
}
