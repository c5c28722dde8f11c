using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Top bar widgets; the mediator moves them and writes their values.
    /// </summary>
    public class PlayerInfoView : View
    {
        #region INSPECTORS
        public UITweenAlpha menuTweenAlpha;
        public tk2dTextMesh lbDiamond;
        public tk2dTextMesh lbGas;
        public tk2dTextMesh lbSurvivor;
        public tk2dTextMesh lbLevel;
        public tk2dTextMesh lbSurvivorLabel;
        public UIProgressBar progressBar;
        public GameObject smallDiamonIcon;
        public GameObject smallSurvivorIcon;
        public GameObject smallGasIcon;
        public tk2dUIItem btnPlayerInfo;
        #endregion

        /// <summary>
        /// Uses different Y targets and easing from the mediator's Appear, which the mediator does
        /// not call.
        /// </summary>
        public  void Appear(bool isOn)
        {
            if (isOn)
            {
                transform.DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack).SetDelay(0.4f);
            }
            else
            {
                transform.DOLocalMoveY(15, 0.6f).SetEase(Ease.OutBack).SetDelay(0.4f);
            }
        }

        public void SetGas(string value)
        {
            lbGas.text = value;
        }

        public void SetSurvivor(string value)
        {
            lbSurvivor.text = value;
        }

        public void SetDiamond(string value)
        {
            lbDiamond.text = value;
        }

        public void SetLabelSurvivor(string value)
        {
            lbSurvivorLabel.text = value;
        }

        public void SetLevel(string value)
        {
            lbLevel.text = value;
        }

        public void SetProgressBar(float value)
        {
            progressBar.SetProgress(value);
        }

    }
}
