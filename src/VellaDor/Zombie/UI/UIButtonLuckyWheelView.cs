/*
 * Lucky wheel button view. It holds the wheel icon and label plus the sale-man and next-offer
 * countdown objects that the mediator toggles and fills. It slides vertically in and out and can
 * swap between a normal and an active look.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
    public class UIButtonLuckyWheelView : View, IButton
    {
        #region Editor Components

        public tk2dSprite spLuckyWheelIcon;
        public tk2dSprite spLuckyWheelBG;
        public tk2dTextMesh lbLuckyWheel;

        public tk2dUIItem btnLucky;

        public GameObject NextOfferObj;
        public GameObject SaleManCountDown;
        public tk2dTextMesh lbsaleManOfferCountDown;
        public tk2dTextMesh nextOfferCountDown;
        public tk2dBaseSprite spSaleManIcon;
        public GameObject particle;
        #endregion

        #region IButton Members

        public ButtonClickSignal clickSignal { get; set; }

        public bool IsEnable { get; set; }

        /// <summary>
        /// The button rests at y = -5 only when isOn and IsEnable are both true; otherwise it moves
        /// to y = -25. Each move takes 0.45 s.
        /// </summary>
        public void Appear(bool isOn)
        {
            if (isOn && IsEnable)
            {
                transform.DOLocalMoveY(-5f, 0.45f).SetEase(Ease.OutBack);
            }
            else
            {
                transform.DOLocalMoveY(-25f, 0.45f).SetEase(Ease.InBack);
            }
        }

        public GameObject buttonObj
        {
            get { return gameObject; }
        }

        #endregion
        
        /// <summary>
        /// True shows the cancel icon with the active background and an empty label. False restores
        /// the wheel icon, the normal background and the TID_BT_LEVELUP text.
        /// </summary>
        internal void ChangeButtonState(bool isLevelUp)
        {
            if (isLevelUp == true)
            {
                spLuckyWheelIcon.SetSprite(IconName.Cancel);
                spLuckyWheelBG.SetSprite("button_circle_active");
                lbLuckyWheel.text = string.Empty;
            }
            else
            {
                spLuckyWheelIcon.SetSprite(IconName.LuckyWheel);
                spLuckyWheelBG.SetSprite("button_circle_normal");
                lbLuckyWheel.text = I2.Loc.ScriptLocalization.Get("TID_BT_LEVELUP");
            }
        }

    }
}
