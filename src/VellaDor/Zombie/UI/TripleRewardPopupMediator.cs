/*
 * Runs the triple-reward popup in two stages. A TripleRewardsView event carries a TripleReward,
 * which is stored and shown in the start layout with its icon and amount. The watch-ads button
 * plays a rewarded video, or opens the no-internet popup if none is ready. A TripleRewardsFinished
 * event then switches to the finish layout, shows the base and tripled amounts, and dispatches the
 * extra amount through the gas, diamond or tool-box signal. The second event reads the reward
 * stored by the first, and while the popup is open all other buttons are turned off.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class TripleRewardPopupMediator : EventMediator, VellaDor.Zombie.UI.IPopupView
    {
        [Inject]
        public TripleRewardPopupView view { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }
        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }
        [Inject]
        public ChangeToolboxSignal changeToolboxSignal { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IAdMediation adMediation { get; set; }

        /// <summary>
        /// Holds the reward from the latest TripleRewardsView event; the finish handler reads it,
        /// so that event has to arrive first.
        /// </summary>
        private TripleReward tripleReward;

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.TripleReward, this);
            gameObject.SetActive(false);

            dispatcher.AddListener(GameEvent.TripleRewardsView, OnKillFlyZombie);
            dispatcher.AddListener(GameEvent.TripleRewardsFinished, OnViewVideoAdsFinished);

            view.watchAdsButton.OnClick += View_watchAdsButton_OnClick;
        }

        public void Start()
        {
            // The awesome button is subscribed only if the tutorial is running when Start is
            // called; otherwise this mediator adds no handler to it.
            if (ServiceLocator.Get<TutorialController>().IsInTutorial)
            {
                view.awesomeButton.OnClick += View_awesomeButton_OnClick;
            }
        }

        private void View_awesomeButton_OnClick()
		{
            popupController.CloseCurrentPopup(true);
		}

        private void View_watchAdsButton_OnClick()
        {
            // If no video is ready for this zone, the player is sent to the no-internet popup
            // instead.
            if (adMediation.IsVideoAdsAvaliable(Zone.TripleReward))
            {
                adMediation.ShowVideoAds(Zone.TripleReward);
            }
            else
            {
                popupController.Open(GamePopup.NoInternet);
            }
        }

        private void OnKillFlyZombie(IEvent payLoad)
        {
            // The event data has to be a TripleReward; any other type throws on this cast.
            tripleReward = (TripleReward)payLoad.data;
            // Shows the start layout and hides the finish one, which a previous reward may have
            // left visible.
            view.StartObject.SetActive(true);
            view.FinishObject.SetActive(false);

            Debugger.Log("-----------------");
            Debugger.Log(tripleReward.rewardType);
            switch (tripleReward.rewardType)
            {
                case RewardType.Gas:
                    view.rewardIcon.SetSprite(IconName.Gas);
                    view.rewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue, 2) + " " + I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_GAS");
                    break;
                case RewardType.Diamond:
                    view.rewardIcon.SetSprite(IconName.Diamond);
                    // Uses the plural key when the value is above 1, and the singular key for 1 or
                    // less.
                    view.rewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue, 2) + " " + (tripleReward.rewardValue > 1 ? I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_DIAMONDS") : I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_DIAMOND"));
                    break;
                case RewardType.BlueBox:
                    view.rewardIcon.SetSprite(IconName.ToolBox);
                    view.rewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue, 2) + " " + (tripleReward.rewardValue > 1 ? I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_TOOLBOXES") : I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_TOOLBOX"));
                    break;
                // Any other reward type leaves the icon and text from the previous reward in
                // place.
                default: break;
            }

            popupController.Open(this);
        }

        private void OnViewVideoAdsFinished()
        {
            view.StartObject.SetActive(false);
            view.FinishObject.SetActive(true);

            // The labels show the base amount and three times the base, but the signal carries
            // twice the base. For example, a base of 5 shows 5 and 15 and dispatches 10.
            switch (tripleReward.rewardType)
            {
                case RewardType.Gas:
                    view.originalRewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue, 2) + " " + I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_GAS");
                    view.tripleRewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue * 3, 2) + " " + I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_GAS");
                    changeGasSignal.Dispatch(tripleReward.rewardValue * 2);
                    break;
                case RewardType.Diamond:
                    view.originalRewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue, 2) + " " + (tripleReward.rewardValue > 1 ? I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_DIAMONDS") : I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_DIAMOND"));
                    view.tripleRewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue * 3, 2) + " " + I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_DIAMONDS");
                    changeDiamondSignal.Dispatch(tripleReward.rewardValue * 2);
                    break;
                case RewardType.BlueBox:
                    view.originalRewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue, 2) + " " + (tripleReward.rewardValue > 1 ? I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_TOOLBOXES") : I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_TOOLBOX"));
                    view.tripleRewardText.text = ZombieMath.ConvertToWackyString(tripleReward.rewardValue * 3, 2) + " " + I2.Loc.ScriptLocalization.Get("TID_KILLFLYZOMBIE_TOOLBOXES");
                    changeToolboxSignal.Dispatch(int.Parse(tripleReward.rewardValue.ToString()) * 2);
                    break;
                default: break;
            }

            // The line is 13.2 wide per character of the base text, minus 11 when that text
            // contains a dot. For example, 10 characters give 132 − 11 = 121 with a dot, and 132
            // without one.
            float widthCorrection = 11f;
            if (view.originalRewardText.text.Contains("."))
            {
                widthCorrection = 11f;
            }
            else
            {
                widthCorrection = 0;
            }

            view.middleLine.dimensions = new Vector2(13.2f * (view.originalRewardText.text.Length) - widthCorrection, 2);
            // Opens the popup again through the controller, this time in its finish layout.
            popupController.Open(this);
        }

        #region IPopup Implementation

        public void Open()
        {
            gameObject.SetActive(true);
            // All other buttons are disabled while this popup is up, and Close turns them back on,
            // so the two calls belong together.
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
            PopupController.OpenWithAnimate(transform);

        }

        public void Close()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            PopupController.CloseWithAnimate(transform);
        }
        public GamePopup Name
        {
            get { return GamePopup.TripleReward; }
        }

        #endregion
    }
}
