/*
 * Registers itself in the service locator and slides the bottom HUD bar to a new height when the
 * moving-on events fire.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.UI
{
    public class UIHUDBottomButtonMediator : strange.extensions.mediation.impl.EventMediator 
    {
        [Inject]
        public UIHUDBottomButtonView view { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }

        public override void OnRegister()
        {
            ServiceLocator.Set(this);
            dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);
            dispatcher.AddListener(GameEvent.MovingOnStart, OnGatherSurvivor);
            dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
        }

        private void OnMovingOnFinished(){
            // Finishing or discarding a move returns the bar to y −38, and starting one lowers it
            // to −53. Finishing eases out with overshoot, while the other two ease in.
            view.transform.DOLocalMoveY(-38f,0.6f).SetEase(Ease.OutBack,0.4f,0.3f);
        }

        private void OnMovingOnDiscard()
        {
            view.transform.DOLocalMoveY(-38f,0.6f).SetEase(Ease.InBack,0.4f,0.3f);
        }

        private void OnGatherSurvivor()
        {
            view.transform.DOLocalMoveY(-53f,0.6f).SetEase(Ease.InBack,0.4f,0.3f);
        }
    }
}
