/*
 * Drives a popup that lets the player choose between progress stored on the server and progress on
 * this device. A fetch starts either from a coroutine that polls for the first platform sign-in or
 * from a NewLoginToGameService event, and both routes go through
 * CallGetPlayerDataFromSeverWithNewLogin. A successful response is stored on SignalManager, and
 * both columns of the view are filled. ShowSynchronizePopup then waits until no popup is open and
 * the game state is Normal before showing this popup. Either choice button records isUseLocalData
 * and opens the confirmation popup; the success popup later reads that choice through
 * ServiceLocator.
 */
using System.Collections;
using VellaDor.Big;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service.Server;
using Newtonsoft.Json;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.UI
{
    public class ProgressSyncPopupMediator : EventMediator, IPopupView
    {
        /// <summary>
        /// Set by the two choice buttons. ProgressSyncSuccessPopupMediator reads it to decide
        /// whether server data may be used.
        /// </summary>
        public bool isUseLocalData = false;

        [Inject]
        public ProgressSyncPopupView view { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IGlobalGameState state { get; set; }

        /// <summary>
        /// Guards against a second server fetch while one is pending; it is reset in OnRegister
        /// and when a fetch fails.
        /// </summary>
        private bool isCallingSynchrnize = false;

        public override void OnRegister()
        {
            isCallingSynchrnize = false;
            // Registers this instance so other popups can reach it through
            // ServiceLocator.Get<ProgressSyncPopupMediator>(). The popup stays hidden until Open
            // is called.
            ServiceLocator.Set(this);
            popupController.PopupDict.Add(GamePopup.ProgressSync, this);
            gameObject.SetActive(false);
            view.btnCloudData.OnClick += UseCloudData;
            view.btnLocalData.OnClick += UseLocalData;

            dispatcher.AddListener(GameEvent.NewLoginToGameService, OnNewLoginToGameService);
            
            routineRunner.StartCoroutine(WaitToCallNewSocialLogin());
        }

        /// <summary>
        /// Checks every six seconds until the first-login key exists in PlayerPrefs. The wait comes
        /// before the check, so the earliest fetch happens six seconds after registration. Once the
        /// local user is authenticated and this popup is not the current one, it adopts the social
        /// id as PlayerID if the two differ and starts a fetch. It then sets the key, so later
        /// launches skip the loop entirely.
        /// </summary>
        IEnumerator WaitToCallNewSocialLogin()
        {
            while (!PlayerPrefs.HasKey(SaveGameKeyManager.FIRST_TIME_LOGIN_TO_GAMECENTER))
            {
                yield return new WaitForSeconds(6f);
                if (Social.localUser.authenticated && popupController.currentPopup != this)
                {
                    if (playerData.OtherInfo.PlayerID != Social.localUser.id)
                    {
                        playerData.OtherInfo.PlayerID = Social.localUser.id;
                        PlayerPrefs.SetString("GGID", Social.localUser.id);
                    }

                    CallGetPlayerDataFromSeverWithNewLogin(playerData.OtherInfo.PlayerID);
                    PlayerPrefs.SetInt(SaveGameKeyManager.FIRST_TIME_LOGIN_TO_GAMECENTER, 1);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Both buttons only record the choice and open the confirmation popup; neither applies any
        /// data here.
        /// </summary>
        private void UseCloudData()
        {
            isUseLocalData = false;
            popupController.Open(GamePopup.ProgressSyncConfirm);
        }
        private void UseLocalData()
        {
            isUseLocalData = true;
            popupController.Open(GamePopup.ProgressSyncConfirm);
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
        }

        /// <summary>
        /// Returns at once while a fetch is pending. After a success the flag is never cleared, so
        /// later logins in the same registration do not fetch again; only a failure clears it.
        /// Closing is blocked and the close button hidden until the view's AllowToClose is called.
        /// </summary>
        void CallGetPlayerDataFromSeverWithNewLogin(string userId)
        {
            if (isCallingSynchrnize) return;
            isCallingSynchrnize = true;
            view.allowToClose = false;
            view.btnClose.gameObject.SetActive(false);

            try
            {
                // Both push-to-server flags are removed before the request. An exception here is
                // only logged, so the fetch still goes ahead.
                PlayerPrefs.DeleteKey(SaveGameKeyManager.ACCEPT_PUSH_DATA_TO_SERVER);
                PlayerPrefs.DeleteKey(SaveGameKeyManager.FORCE_PUSH_DATA_TO_SERVER);
            }
            catch (System.Exception e)
            {
                Debugger.LogError("Delete Key exception: " + e.Message);
            } 
            
            string deviceId = SystemInfo.deviceUniqueIdentifier;
            // A failed request clears the guard flag, so a later login can fetch again.
            GetPlayerDataFromServer(userId, deviceId, response =>
            {
                ServiceLocator.Get<SignalManager>().playerDataResponse = response;

                // showing synchronize data popup
                routineRunner.StartCoroutine(ShowSynchronizePopup());

            }, () => isCallingSynchrnize = false);
        }

        private void OnNewLoginToGameService(IEvent payLoad)
        {
            // The event payload must be a string player id, or the cast throws.
            playerData.OtherInfo.PlayerID =  (string) payLoad.data;
            CallGetPlayerDataFromSeverWithNewLogin(playerData.OtherInfo.PlayerID);
        }

        /// <summary>
        /// On success, stores the response and fills the cloud column from the server detail and
        /// the local column from playerData. It then calls successCallback. Any exception while
        /// reading the response, such as a missing nested field, goes to failureCallback and is
        /// logged. A request failure also calls failureCallback, which may be null.
        /// </summary>
        public void GetPlayerDataFromServer(string userId, string deviceId, System.Action<PlayerDataResponse> successCallback, System.Action failureCallback = null)
        {
            PlayerDataRequest serverRequest = new PlayerDataRequest(userId, deviceId);
            serverRequest.Send()
                .Success((response) =>
                {
                    Debugger.Log("Success");
                    try
                    {
                        ServiceLocator.Get<SignalManager>().playerDataResponse = response;

                        // Server values are built into BigDouble so both columns use the same
                        // ConvertToWackyString(2) formatting as the local values.
                        var serverGas = BigDouble.create(response.message.data.info.Detail.Gas, 0);
                        var serverSurvivor = BigDouble.create(response.message.data.info.Detail.Survivor, 0);
                        var serverDiamond = BigDouble.create(response.message.data.info.Detail.Diamond, 0);

                        view.SetCloudData(serverGas.ConvertToWackyString(2), response.message.data.info.Detail.Level,
                            serverSurvivor.ConvertToWackyString(2), serverDiamond.ConvertToWackyString(2));

                        view.SetLocalData(playerData.Detail.Gas.ConvertToWackyString(2), playerData.Detail.Level,
                            playerData.Detail.Survivor.ConvertToWackyString(2), playerData.Detail.Diamond.ConvertToWackyString(2));

                        if (successCallback != null)
                            successCallback(response);
                    }
                    catch (System.Exception e)
                    {
                        if (failureCallback != null)    failureCallback();
                                     
                        Debugger.Log("Response Null " + e.Message);
                    }                
                })
                .Failure((code, reason) =>
                {
                    if (failureCallback != null)    failureCallback();
                });
        }

        /// <summary>
        /// Polls once per frame so this popup never replaces another open popup or appears outside
        /// the Normal game state.
        /// </summary>
        IEnumerator ShowSynchronizePopup()
        {
            while (popupController.currentPopup != null || (state.currentState != GameState.Normal))
            {
                yield return null;
            }         
            popupController.Open(this);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        /// <summary>
        /// Key that matches the PopupDict entry added in OnRegister.
        /// </summary>
        public GamePopup Name {
            get {
                return GamePopup.ProgressSync;
            }
        }
    }
}
