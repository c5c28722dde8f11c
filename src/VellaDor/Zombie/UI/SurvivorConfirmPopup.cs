/*
 * Confirms buying a survivor-collection item from the shop. Init must be called to wire the
 * buttons. Open closes the current popup, remembers the item and shows how many survivors can be
 * collected. Buying dispatches the stored item through the SignalManager's buy signal and then
 * closes. Each close path reopens the shop popup.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class SurvivorConfirmPopup : MonoBehaviour
    {
        public ItemData survivorData;
        public tk2dUIItem btnClose;
        public tk2dUIItem btnBuy;
        public tk2dUIItem btnCancel;

        public tk2dTextMesh totalSurvivor;
        public void Init()
        {
            btnCancel.OnClick += Close;
            btnBuy.OnClick += BtnBuy_OnClick;
            btnClose.OnClick += Close;
        }

        void BtnBuy_OnClick()
        {
            ServiceLocator.Get<SignalManager>().buyItemSignal.Dispatch(survivorData);
            Close();
        }

        public void Open(ItemData data)
        {
            ServiceLocator.Get<PopupController>().CloseCurrentPopup(true);
            survivorData = data;
            var number = ZombieMath.NumberOfSurvivorCanBeCollected(ServiceLocator.Get<SignalManager>().playerData);
            // The plural word is used only when the number is above 1, so 1 gives "Survivor" and 3
            // gives "Survivors".
            totalSurvivor.text = ZombieMath.ConvertToWackyString(number, 2) + " " + (number>1?"Survivors":"Survivor");
            PopupController.OpenWithAnimate(this.transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
            ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
        }
    }
}
