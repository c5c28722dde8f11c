/*
 * Upgrade button view. It slides vertically in and out and switches an Animation component that
 * highlights the button when something can be bought.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
    public class UIUpgradeView : View, IButton
    {
        public tk2dUIItem upgradeItem;
        public Animation buttonAnim;
        public GameObject starFX;

        #region IButton Members

        public bool IsEnable { get; set; }

        public ButtonClickSignal clickSignal { get; set; }

        #endregion
        
        /// <summary>
        /// Disabling the Animation leaves the button wherever it stopped, so hiding resets it to a
        /// fixed rest position and rotation and hides starFX. Showing does not activate starFX
        /// itself.
        /// </summary>
        internal void ShowAnimation(bool show = true)
        {
            if(show)
            {
                buttonAnim.enabled = true;
            }
            else
            {
                buttonAnim.enabled = false;
                buttonAnim.transform.localPosition = new Vector3(10.83f, -47.6f, 0);
                buttonAnim.transform.localRotation = Quaternion.identity;
                starFX.SetActive(false);
            }
        }

        /// <summary>
        /// The button rests at y = -5 only when isOn and IsEnable are both true, else at y = -20.
        /// Each move takes 0.456 s.
        /// </summary>
        public void Appear(bool isOn)
        {
            if (isOn && IsEnable)
            {
                transform.DOLocalMoveY(-5f, 0.456f).SetEase(Ease.OutBack);
            }
            else
            {
                transform.DOLocalMoveY(-20f, 0.456f).SetEase(Ease.InBack);
            }
        }

        public GameObject buttonObj
        {
            get { return gameObject; }
        }
    }
}
