/*
 * Holds the car scene objects and runs their timed effects. StartMoving plays the starting sound
 * and tweens the car to x=-57, switching on the car effect and a looping engine sound when the
 * tween begins and hiding the effect when it ends. The engine AudioSource is kept so the mediator
 * can stop it. The coroutines switch the wheel effect on for a set duration, count up the survivor
 * gain in a notification, and then write the previous, gained and new totals into the
 * moving-on-finished popup.
 */
using System.Collections;
using System.Collections.Generic;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class RestartMovingOnElementView : View
    {
        public GameObject car;
        public tk2dSprite carIcon;
        public Animation survivorNotify;
        public tk2dTextMesh survivorIncreseNumber;
        public GameObject wheelEffect;
        public AnimationCurve carMoveCurve;
        public GameObject carFX;

        [Inject]
        public IPlayerData playerData { get; set; }

        internal AudioSource runningSource;

        public void StartMoving()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CarStarting);
            car.transform.DOLocalMoveX(-57, 5).SetDelay(0.5f).SetEase(Ease.OutSine).OnComplete(() => {
                carFX.SetActive(false);
            }).OnStart(() =>
            {
                carFX.SetActive(true);
                runningSource = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CarEngineRunning, true);
            });
            wheelEffect.SetActive(true);
        }

        public void DoWheelEffectIE(float duration)
        {
            StartCoroutine(WheelEffectIE(duration));
        }

        /// <summary>
        /// Each call starts its own coroutine, so with overlapping calls the earliest one to finish
        /// switches the effect off.
        /// </summary>
        IEnumerator WheelEffectIE(float duration)
        {
            wheelEffect.SetActive(true);
            yield return new WaitForSeconds(duration);
            wheelEffect.SetActive(false);
        }

        public void DoIncreaseSurvivorNumberIE(BigDouble increaseValue)
        {
            StartCoroutine(IncreaseSurvivorNumberIE(increaseValue));
        }

        IEnumerator IncreaseSurvivorNumberIE(BigDouble increaseValue)
        {
            yield return new WaitForSeconds(2);
            survivorNotify.Play("IncreaseSurvivor_Popup");
            survivorIncreseNumber.text = "+ 0";
            BigDouble currentValue = 0;
            yield return new WaitForSeconds(1);
            // Splits the gain into 100 equal steps: a gain of 500 adds 5 every 0.05 s and reaches
            // 500 after about 5 seconds.
            var increaseSapce = increaseValue / 100;
            for (int i = 0; i < 100 ; i++)
            {
                yield return new WaitForSeconds(0.05f);
                currentValue += increaseSapce;
                survivorIncreseNumber.text = "+ " + ZombieMath.ConvertToWackyString(currentValue.RoundSmall(200), 2);
            }
            // Reuses the final counter text, so the summary shows the same formatted gain as the
            // notification.
            string increaseNumber = survivorIncreseNumber.text;
            // Builds text of the form previous total, the "+ gain" label, "=" and the new total,
            // all read from player data.
            ServiceLocator.Get<MovingOnFinishedPopupMediator>().view.lbTotalSurvivors.text = ZombieMath.ConvertToWackyString(playerData.Detail.PreviousSurvivor, 2) + " " + increaseNumber + " = " + ZombieMath.ConvertToWackyString(playerData.Detail.Survivor, 2);
            yield return new WaitForRealSeconds(1);
            survivorNotify.Play("IncreaseSurvivor_Popup_Disable");
        }
    }
}
