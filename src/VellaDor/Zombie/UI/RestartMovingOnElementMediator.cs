/*
 * Animates the car element of the moving-on flow and tracks the next car upgrade. OnRegister
 * subscribes to game events. On data load and on MovingOnUnlocked, the car is placed at x=6 and
 * tweened to x=-57 over four seconds with the wheel effect running. On MovingOnFinished, it drives
 * on to x=-90 before the engine sound stops and a handbrake sound plays. After data load and after
 * each car upgrade purchase, it caches the first car upgrade whose value exceeds the player's
 * current distance bonus.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using VellaDor.Big;

namespace VellaDor.Zombie.UI
{
    public class RestartMovingOnElementMediator : EventMediator
    {
        [Inject]
        public RestartMovingOnElementView view { get; set; }
        [Inject]
        public IPlayerData playerModel { get; set; }
        [Inject]
        public TotalItemData totalItemData { get; set; }
        [Inject]
        public BuyItemSignal buyItemSignal { get; set; }

        /// <summary>
        /// Result of the Find lookup, recomputed after data load and after car upgrade purchases.
        /// </summary>
        private ItemData nextUpgrade;

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
            dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
            view.carIcon.SetSprite(IconName.CarEmpty);
            view.wheelEffect.SetActive(false);
            // Publishes the view itself, not the mediator, to the ServiceLocator.
            ServiceLocator.Set(view);
            dispatcher.AddListener(GameEvent.LoadDataSuccess, delegate () {
                // Plays the arrival slide on load only when moving on is already unlocked; the
                // upgrade lookup below runs either way.
                if (this.playerModel.Detail.IsMovingOnUnlocked)
                {
                    this.view.car.transform.localPosition = new UnityEngine.Vector3(6, -0.9f, 0);
                    this.view.car.transform.DOLocalMoveX(-57, 4).SetEase(this.view.carMoveCurve);
                    this.view.DoWheelEffectIE(4);
                }
                nextUpgrade = totalItemData.CarUpgradeItemCollection.Find(e => e.ItemValue > playerModel.Car.DistanceBonus);
            });
            dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
            dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
        }

        void OnBuyItemSuccess(IEvent payLoad)
        {
            ItemData data = (ItemData)payLoad.data;
            // Recomputes only for CarUpgrade purchases; other item types leave the cached upgrade
            // unchanged.
            if (data.ItemType == ItemType.CarUpgrade)
            {
                nextUpgrade = totalItemData.CarUpgradeItemCollection.Find(e => e.ItemValue > playerModel.Car.DistanceBonus);
            }
        }

        void OnChangeGameState(IEvent payLoad)
        {
            GameState state = (GameState)(byte)payLoad.data;
        }

        void OnMovingOnUnlocked()
        {
            // Resets the icon and wheel effect before replaying the same slide-in that the load
            // handler uses.
            view.carIcon.SetSprite(IconName.CarEmpty);
            view.wheelEffect.SetActive(false);
            view.car.transform.localPosition = new UnityEngine.Vector3(6, -0.9f, 0);
            view.car.transform.DOLocalMoveX(-57, 4).SetEase(view.carMoveCurve);
            view.DoWheelEffectIE(4);
        }

        void OnMovingOnStart()
        {
            view.car.transform.DOKill();
            view.car.transform.DOLocalMoveX(-57, 3).SetDelay(2.3f).SetEase(Ease.OutSine).OnComplete( () =>
            {
            });
        }

        void OnMovingOnFinished()
        {
            view.DoWheelEffectIE(4);
            // Starts after a 0.3 second delay. runningSource is only set once StartMoving's tween
            // begins, hence the null check before stopping it.
            view.car.transform.DOLocalMoveX(-90, 2).SetDelay(0.3f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                if (view.runningSource != null)
                {
                    view.runningSource.Stop();
                }
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CarStoppingHandBrake);
            });
        }
    }
}
