/*
 * Holds the HUD bar's references. Its setters write a label, falling back to "0" for a missing
 * value, and play a short punch-scale on it. Appear slides the bar and SetProgressBar sets the
 * level fill.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using I2.Loc;

namespace VellaDor.Zombie.UI
{
    public class PlayerInfoView : View
    {
        #region INSPECTORS
        public UITweenAlpha menuTweenAlpha;
        public tk2dTextMesh lbSurvivorLabel;
        public UIProgressBar progressBar;
        public GameObject smallGasIcon;
        #endregion

        public tk2dTextMesh lbGas;
        public tk2dTextMesh lbSurvivor;
        public tk2dUIProgressBar levelProgressBar;
        public tk2dTextMesh lbLevel;
        public tk2dTextMesh lbDiamond;
        public Transform smallDiamonIcon;
        public Transform smallSurvivorIcon;

        public tk2dUIItem btnPlayerInfo;

        /// <summary>
        /// Slides to local y 0 or 15 over 0.6 seconds after a 0.4-second delay.
        /// PlayerInfoMediator.Appear moves this same transform to -3.9 instead of 0.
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

        /// <summary>
        /// Null or empty input shows "0". The scale is reset to 1 and any running tween is killed
        /// first, so rapid updates do not stack punches. The punch adds 8% for 1 second with
        /// vibrato 6 and elasticity 0.4, and each completed step resets the scale to 1.
        /// </summary>
        internal void SetDiamond(string value)
        {
            if (string.IsNullOrEmpty(value))
                lbDiamond.text = "0";
            else
                lbDiamond.text = value;
            lbDiamond.transform.localScale = new Vector3(1, 1, 1);
            lbDiamond.transform.DOKill();
            lbDiamond.transform.DOPunchScale(Vector3.one*0.08f, 1,6,0.4f).OnStepComplete(() => { lbDiamond.transform.localScale = new Vector3(1,1,1);});
        }

        /// <summary>
        /// Same fallback and punch sequence as SetDiamond, applied to the gas label.
        /// </summary>
        internal void SetGas(string value)
        {
            if (string.IsNullOrEmpty(value))
                lbGas.text = "0";
            else
                lbGas.text = value;
            lbGas.transform.localScale = new Vector3(1, 1, 1);
            lbGas.transform.DOKill();
            lbGas.transform.DOPunchScale(Vector3.one * 0.08f, 1, 6, 0.4f).OnStepComplete(() => { lbGas.transform.localScale = new Vector3(1, 1, 1); });
            
        }

        /// <summary>
        /// Same fallback and punch sequence as SetDiamond, applied to the survivor label.
        /// </summary>
        internal void SetSurvivor(string value)
        {
            if (string.IsNullOrEmpty(value))
                lbSurvivor.text = "0";
            else
                lbSurvivor.text = value;
            

            lbSurvivor.transform.localScale = new Vector3(1, 1, 1);
            lbSurvivor.transform.DOKill();
            lbSurvivor.transform.DOPunchScale(Vector3.one * 0.08f, 1, 6, 0.4f).OnStepComplete(() => { lbSurvivor.transform.localScale = new Vector3(1, 1, 1); });
        }

        /// <summary>
        /// Unlike the other setters, it has no "0" fallback and writes the text as given.
        /// </summary>
        internal void SetLevel(string level)
        {
            lbLevel.text = level;
            
            lbLevel.transform.localScale = new Vector3(1, 1, 1);
            lbLevel.transform.DOKill();
            lbLevel.transform.DOPunchScale(Vector3.one * 0.08f, 1, 6, 0.4f).OnStepComplete(() => { lbLevel.transform.localScale = new Vector3(1, 1, 1); });

        }

        /// <summary>
        /// Passed straight to the progress bar, with no clamping.
        /// </summary>
        internal void SetProgressBar(float value)
        {
            levelProgressBar.Value = value;
        }

        
    }
}
