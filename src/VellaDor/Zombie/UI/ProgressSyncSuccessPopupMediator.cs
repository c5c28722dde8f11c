/*
 * Final popup of the sync flow. On opening, it saves the server response held by SignalManager
 * under SERVER_DATA and marks server data as allowed unless local data was chosen. Its OK button
 * quits the application.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service.Server;
using Newtonsoft.Json;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.UI
{
    public class ProgressSyncSuccessPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public ProgressSyncSuccessPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public PlayerDataResponse playerDataResponse { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.ProgressSyncSuccess, this);
            gameObject.SetActive(false);
            view.btnOK.OnClick += () =>
            {
                // The OK button only quits; nothing else runs here.
                Application.Quit();
            };
        }

        public void Open()
        {
            gameObject.SetActive(true);
            // Saved as JSON whichever column was chosen. The response comes from SignalManager,
            // not the injected playerDataResponse.
            SaveGame.Instance.Save(JsonConvert.SerializeObject(ServiceLocator.Get<SignalManager>().playerDataResponse), SaveGameKeyManager.SERVER_DATA);

            // Needs ProgressSyncPopupMediator to have registered itself in ServiceLocator first.
            // ALLOW_USING_SERVER_DATA is set only when cloud data was chosen.
            if (ServiceLocator.Get<ProgressSyncPopupMediator>().isUseLocalData == false)
            {
                PlayerPrefs.SetInt(SaveGameKeyManager.ALLOW_USING_SERVER_DATA, 1);
            }
            

            PopupController.OpenWithAnimate(transform);
        }
        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name {
            get {
                return GamePopup.ProgressSyncSuccess;
            }
        }
    }
}
