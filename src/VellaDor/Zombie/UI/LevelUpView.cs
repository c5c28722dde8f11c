/*
 * Level-up button view implementing IButton. It slides the button up or down and swaps its icon,
 * background sprite, label and text colour between a normal and an active look. LevelUpMediator
 * sets IsEnable and clickSignal and calls ChangeButtonState when level-up mode starts or ends.
 */
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Model;

using I2.Loc;

using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LevelUpView : View, IButton
    {
        #region Implement IButton interface

        /// <summary>
        /// IsEnable gates both Appear(true) and the mediator's click handler.
        /// </summary>
        public bool IsEnable { get; set; }
        public ButtonClickSignal clickSignal { get; set; }

        public GameObject buttonObj { get { return this.gameObject; } }
        #endregion
        #region Private and Protected Fields

        [SerializeField]
        public tk2dUIItem btnLevelUp;

        public tk2dSprite spLevelUpIcon;

        public tk2dSprite spLevelUpBG;

        public tk2dTextMesh lbLevelUp;
        public Color activeTextColor;
        public Color inActiveTextColor;
        #endregion
        #region Implement IButton methods
        /// <summary>
        /// Appear(true) moves the button to local Y -5 only when enabled, while Appear(false)
        /// always moves it to -15, so a disabled button can go down but never comes back up.
        /// </summary>
        public void Appear(bool isOn)
        {
            if (isOn)
            {
                if (IsEnable)
                {
                    
                    this .transform .DOLocalMoveY (-5f, 0.4f).SetEase (Ease.OutBack);
                   
                }
            }
                
            else
            {
                this .transform .DOLocalMoveY (-15f, 0.4f).SetEase (Ease.InBack);
            }
        }

        /// <summary>
        /// In level-up mode the button shows the cancel icon, the active background sprite and the
        /// active text colour. Otherwise it restores the level-up icon, the normal sprite, its
        /// localized label and the inactive colour.
        /// </summary>
        internal void ChangeButtonState(bool isLevelUp)
        {
            if (isLevelUp)
            {
                spLevelUpIcon.SetSprite(IconName.Cancel);
                spLevelUpBG.SetSprite("button_circle_active");
                lbLevelUp.text = ScriptLocalization.Get("TID_ADDFRIEND_4");
                lbLevelUp.color = activeTextColor;

            }
            else
            {
                spLevelUpIcon.SetSprite(IconName.LevelUp);
                spLevelUpBG.SetSprite("button_circle_normal");
                lbLevelUp.text = ScriptLocalization.Get("TID_BT_LEVELUP");
                lbLevelUp.color = inActiveTextColor;
                
            }
        }
        #endregion
   
    }
}
