/*
 * Drives a story overlay in which a survivor figure and a text panel slide in over a darkened
 * background. A tap on that background advances the story once the slide-in has finished. The
 * component registers itself with the service locator on Awake. Start waits one second, hooks the
 * background click and calls ShowNextMission for a player who has not opened the game before.
 * isNextStoryEnable gates clicks between the entry animation and the click handler.
 */
using System.Collections.Generic;

using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

using DG.Tweening;

using I2.Loc;

using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class GameStory : MonoBehaviour
    {
        [SerializeField] public bool isEnded = false;

        public Transform Survivor;
        public Transform TextHolder;
        public tk2dSprite fadeBG;
        public TMPro.TMP_Text StoryText;
        public StoryConfig Story;
        public int CurrentMission;
        public int CurrentStory;

        public System.Action<int> OnStartMission;
        public System.Action<int> OnEndMission;
        public System.Action<int> OnNextStory;

        private System.Collections.IEnumerator currentRoutine;
        private bool isNextStoryEnable = false;

        private void Awake ()
        {
            ServiceLocator.Set<GameStory>(this);
        }

        private System.Collections.IEnumerator Start ()
        {
            // isEnded is set true before the wait, so it reads true until ShowMission clears it.
            isEnded = true;
            yield return new WaitForSeconds (1f);
            fadeBG.GetComponent<tk2dUIItem> ().OnClick += OnFadeBGClick;
            if (!ServiceLocator.Get<SignalManager>().playerData.OtherInfo.AlReadyOpenedGame)
            {
                ShowNextMission();
            }
        }

        private void OnFadeBGClick ()
        {
            // Taps arriving while the slide-in is still playing are dropped, not queued.
            if (isNextStoryEnable) {
                ShowNextStoryInCurrentMission ();
            }
        }

        public void SkipStory ()
        {
        }
        public void ShowNextStoryInCurrentMission ()
        {
        }



        void EndMissionAnimation ()
        {
            // Moves the survivor and text panel back out and fades the background to 0. The
            // background is deactivated only when the fade completes.
            Survivor.DOLocalMoveX (-40.0f, 0.6f).SetEase (Ease.InBack);
            TextHolder.DOLocalMoveY (-50, 0.5f).SetEase (Ease.InBack);
            fadeBG.DOFade (0f, 0.5f).OnComplete (() =>
            {
                fadeBG.gameObject.SetActive (false);
            });
        }

        void StartMissionAnimation ()
        {
            this.isNextStoryEnable = false;


            fadeBG.gameObject.SetActive (true);

            // Killing running tweens first keeps an unfinished EndMissionAnimation fade from
            // deactivating the background right after it is shown again, because killed tweens do
            // not fire OnComplete.
            Survivor.DOKill ();
            TextHolder.DOKill ();
            fadeBG.DOKill ();

            // Only this tween's OnComplete re-enables clicks, so the background ignores taps for
            // the 0.6 seconds of the slide-in.
            Survivor.DOLocalMoveX (5.0f, 0.6f).SetEase (Ease.OutElastic, 0.3f, 0.4f).OnComplete (() =>
             {
                 this.isNextStoryEnable = true;
             });

            TextHolder.DOLocalMoveY (-19.75f, 0.5f).SetEase (Ease.OutElastic, 0.3f, 0.4f);
            fadeBG.DOFade (0.5f, 0.5f);
        }

        public void ShowNextMission ()
        {
        }

        public void ShowMission (TutorialMission mission)
        {
            this.isEnded = false;
            // CurrentMission is the mission's hash code minus one, and the story index restarts at
            // 0 before the next mission is shown.
            this.CurrentMission = mission.GetHashCode() - 1;
            this.CurrentStory = 0;
            ShowNextMission();
        }


        public void ShowExtraMission ()
        {
        }

        public void TextWriter (string text)
        {
            // Stopping the previous routine first keeps two routines from writing StoryText at
            // once.
            if (currentRoutine != null)
            {
                StopCoroutine (currentRoutine);
            }
            currentRoutine = TextWriteRoutie (text);
            StartCoroutine (currentRoutine);
        }


        private System.Collections.IEnumerator TextWriteRoutie(string text)
        {
            // The whole string is set at once.
            StoryText.text = text;
            // A short punch-scale bounce plays on each new text, then the routine yields once to
            // the end of the frame and finishes.
            StoryText.transform.DOPunchScale(Vector3.one * 0.15f, 0.3f, 5, 0.3f);
            yield return new WaitForEndOfFrame();
        }

    }

}
