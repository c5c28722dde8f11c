/*
 * Runs the lucky-wheel popup: pressing the spin button spends one spin, picks a random reward, and
 * turns the wheel to land on that reward's segment. When the wheel stops, a glow flashes, then
 * this popup closes and the result popup opens. rewardType is passed to LuckySpinEndMediator
 * before the wheel starts turning. LuckySpinEndMediator's Open clears isSpinning again.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinStartMediator : EventMediator, IPopupView
    {
        public bool disableClose;

        public bool nextSpin;

        public bool isSpinning;

        private LuckyRewardType rewardType;

        public int testIndex;

        #region inject
        [Inject]
        public LuckySpinStartView view { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public SignalManager signalManager { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }
        #endregion

        public override void OnRegister()
        {
            ServiceLocator.Set<LuckySpinStartMediator>(this);
            view.btnUseSpin.OnClick += View_btnUseSpin_OnClick;
            popupController.PopupDict.Add(GamePopup.LuckySpinStart, this);
            gameObject.SetActive(false);
        }

        private void View_btnUseSpin_OnClick()
        {
            disableClose = true;
            DoSpin();
        }

        private void DoSpin()
        {
            // Blocks a second spin while the wheel turns and any spin when none remain.
            if (isSpinning || playerData.Detail.LuckySpinRemain <= 0)
                return;

            signalManager.changeLuckySpinSignal.Dispatch(-1);
            // The label is read after the signal has been dispatched.
            view.lbSpinRemain.text = "X" + playerData.Detail.LuckySpinRemain;
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.InGameLevelPopup6);
            view.btnUseSpin.transform.DoFadeIncludeChildren(0.4f, 0.3f);
            view.spinGlow.color = new Color(1, 1, 1, 0);
            rewardType = (LuckyRewardType)Random.Range(0, 10);
            // An enum's GetHashCode is its integer value, so the wheel turns six full turns plus
            // 36° for each index: index 3 gives 108 + 2160 = 2268°. Ten 36° segments fill the
            // wheel.
            int newRot = rewardType.GetHashCode() * 36 + 360 * 6;
            isSpinning = true;
            // The clone is remapped after the angle is computed, so the wheel stops on the clone's
            // segment but pays TwoLuckySpin; two segments give that reward.
            if (rewardType == LuckyRewardType.TwoLuckySpinClone)
            {
                rewardType = LuckyRewardType.TwoLuckySpin;
            }
            ServiceLocator.Get<LuckySpinEndMediator>().rewardType = rewardType;
            view.circleDeck.transform.DOLocalRotate(new Vector3(0, 0, newRot), 5.5f, RotateMode.WorldAxisAdd).SetEase(Ease.OutBack, 0.3f, 0.6f).OnComplete(() =>
            {
                DoSpinCompleted();
            });
            dispatcher.Dispatch(GameEvent.LuckyWheelStartSpinning);
        }

        private void DoSpinCompleted()
        {
            // Seven yoyo loops of 0.26 s (about 1.8 s) end on full alpha before the popups swap.
            view.spinGlow.DOFade(1, 0.26f).SetEase(Ease.OutFlash).SetLoops(7, LoopType.Yoyo).OnComplete(delegate
            {
                ServiceLocator.Get<PopupController>().CloseCurrentPopup(false);
                ServiceLocator.Get<PopupController>().Open(GamePopup.LuckySpinEnd);
            });
        }

        #region IPopupView implementation
        public void Open()
        {
            view.spinGlow.color = new Color(1, 1, 1, 0);
            view.btnUseSpin.transform.DoFadeIncludeChildren(1f, 0.3f);
            view.lbSpinRemain.text = "X" + playerData.Detail.LuckySpinRemain;
            isSpinning = false;
            nextSpin = false;
            disableClose = false;
            // Each spin starts from 18°, so the added rotation always lands on the segment chosen
            // for the reward.
            view.circleDeck.transform.localEulerAngles = new Vector3(0, 0, 18);
            gameObject.transform.localPosition = Vector3.right * 70;
            PopupController.OpenWithAnimate(transform, Vector3.zero, 0.8f);
        }

        public void Close()
        {
            PopupController.OpenWithAnimate(transform, Vector3.right * 70, 0.8f);
        }

        public GamePopup Name
        {
            get { return GamePopup.LuckySpinStart; }
        }
        #endregion
    }
}
