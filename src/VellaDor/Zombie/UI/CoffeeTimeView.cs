/*
 * Button view for coffee time that ButtonController handles through IButton. It slides in or out
 * and swaps its ready and unavailable art.
 */
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Common;
using DG.Tweening;
using UnityEngine;
using I2.Loc;

namespace VellaDor.Zombie.UI
{   
    public class CoffeeTimeView : View, IButton
    {
        public GameObject coffeeReady;
        public GameObject coffeeUnavailable;
        public tk2dTextMesh workFasterText;
        public tk2dTextMesh lbCountDown;

        public tk2dUIItem btnViewAd;
        public GameObject GlowFX;

        public bool IsEnable { get; set; }
        public ButtonClickSignal clickSignal { get; set; }

        /// <summary>
        /// Slides to local Y -5 with OutBack only when isOn and IsEnable are both true. Every other
        /// case goes to -20 with InBack, so a disabled button stays out even when asked to appear.
        /// Both tweens last 0.5 s.
        /// </summary>
        public void Appear (bool isOn)
        {
            if(isOn && IsEnable)
            {
                transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.OutBack);
            }else{
                transform.DOLocalMoveY(-20, 0.5f).SetEase(Ease.InBack);
            }
        }

        public GameObject buttonObj
        {
            get
            {
                return gameObject;
            }
        }

        /// <summary>
        /// The two objects are always set to opposite states. Unavailable clears the text and uses
        /// a red color; available shows the localized TID_COFFETIME_7 text.
        /// </summary>
        public void SetCoffeeTimeAvailable(bool isAvailable = true)
        {
            if(isAvailable)
            {
                workFasterText.text = ScriptLocalization.Get("TID_COFFETIME_7");
                workFasterText.color = new Color(255f / 255f, 184f / 255f, 34f / 255f);

            }else{
                workFasterText.text = string.Empty;
                workFasterText.color = new Color(229f / 255f, 0f / 255f, 0f / 255f);

            }

            coffeeReady.SetActive(isAvailable);
            coffeeUnavailable.SetActive(!isAvailable);
        }
    }
}
