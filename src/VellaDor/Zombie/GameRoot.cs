/*
 * Unity entry point that builds the GameContext, sets the frame rate and rendering platform, and
 * starts two coroutines: a startup sequence and a background sync loop. The startup waits until
 * the social service is registered with ServiceLocator, initializes it, waits three seconds and
 * logs in, then writes device info to systemInfo.json if that file is missing. The sync loop
 * pushes player and room data to the server every 12 seconds, but only once the tutorial is done,
 * the server has accepted pushes and the player is logged in. The class also forwards pause,
 * resume and quit to SignalManager signals and turns the Escape key into popup closing.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.context.impl;
using strange.extensions.context.api;
using strange.extensions.command.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Service.Server;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie
{
    public class GameRoot : ContextView
    {
        /// <summary>
        /// Set in Start from the object tagged GasRootIcon and shared statically; it is null if no
        /// object carries that tag.
        /// </summary>
        public static GameObject gasRootIcon;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher
        {
            get;
            set;
        }

        /// <summary>
        /// The context is created in Awake, so its bindings exist before Start below runs.
        /// SoundEngine is constructed before the context.
        /// </summary>
        void Awake ()
        {
            new SoundEngine();

            tk2dSystem.CurrentPlatform = "2x";
            
            Application.targetFrameRate = 60;
            context = new GameContext(this);

			UnityEngine.CrashLog.CrashReporting.Init("YOUR_CRASH_REPORTING_PROJECT_ID", VellaDor.Utils.NativePlatform.Instance.GetAndroidVersionName(), SystemInfo.deviceName + "*" + SystemInfo.deviceModel);

            GlobalSettings.allowCheat = false;
        }

        IEnumerator Start ()
        {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            gasRootIcon = GameObject.FindGameObjectWithTag("GasRootIcon");
            SoundManager.PlayConnection("MainNewUI", false, 0);
            StartCoroutine(SynchorizeGameData());
            // Polls once per frame until some other code registers the social service; Init must
            // not run before that.
            while (ServiceLocator.Get<ISocialService>() == null)
            {
                yield return null;
            }
            ServiceLocator.Get<ISocialService>().Init();
            // Login follows Init only after a fixed three-second delay.
            yield return new WaitForSeconds(3);
            ServiceLocator.Get<ISocialService>().Login(null);
            // The file is written only when it is absent, so it keeps the values from the first
            // run that reached this point.
            if (SaveGame.Instance.Exists("systemInfo.json") == false)
            {
                JSONObject data = new JSONObject();
                data.AddField("sys_os", "Android");
                data.AddField("sys_uid", SystemInfo.deviceUniqueIdentifier);
                data.AddField("sys_version", SystemInfo.operatingSystem);
                data.AddField("sys_name", SystemInfo.deviceName);
                SaveGame.Instance.Save<string>(data.ToString(), "systemInfo.json");
            }
        }

        IEnumerator SynchorizeGameData()
        {
            Debugger.Log.Invoke("Device ID : " + SystemInfo.deviceUniqueIdentifier);
            // Device info is sent once per install. The key is stored only when the request
            // succeeds, so a failure is retried on the next launch.
            if (PlayerPrefs.HasKey("SendDeviceInfo") == false)
            {
                DeviceInfoRequest deviceInfo = new DeviceInfoRequest();
                deviceInfo.Send().Success((DeviceInfoRespone response) =>
                {
                    Debugger.Log.Invoke("Data " + response.message);
                    PlayerPrefs.SetInt("SendDeviceInfo", 1);
                });
            }
            // No sync check runs during the first 12 seconds.
            yield return new WaitForSeconds(12);
            Debugger.Log.Invoke("Do synchronize");
            // Checks every 10 seconds until all three conditions hold: the tutorial is finished,
            // the accept flag is stored, and the player is logged in. While the flag is missing,
            // each pass asks the server again, and the flag is set only when the response is true.
            while (ServiceLocator.Get<TutorialController>().IsDone == false || PlayerPrefs.HasKey(SaveGameKeyManager.ACCEPT_PUSH_DATA_TO_SERVER) == false || ServiceLocator.Get<ISocialService>().IsLogin == false)
            {
                if (PlayerPrefs.HasKey(SaveGameKeyManager.ACCEPT_PUSH_DATA_TO_SERVER) == false)
                {
                    Debugger.Log.Invoke("Do synchronize one");
                    CheckAvailableToPushDataRequest checkAvailable = new CheckAvailableToPushDataRequest(ServiceLocator.Get<SignalManager>().playerData.OtherInfo.PlayerID, SystemInfo.deviceUniqueIdentifier);
                    checkAvailable.Send().Success((CheckAvailableToPushDataResponse response) =>
                    {
                        Debugger.Log.Invoke("Message From Server : " + response.message);
                        if (response.message == true)
                        {
                            PlayerPrefs.SetInt(SaveGameKeyManager.ACCEPT_PUSH_DATA_TO_SERVER, 1);
                        }
                    }).Failure((code, message) =>
                    {
                        Debugger.Log.Invoke("Message From Server Failed: " + message);
                    });
                }
                yield return new WaitForSeconds(10);
            }

            // This loop never exits. Each pass builds a fresh request from the current player data
            // and rooms; a failed push is only logged and is tried again 12 seconds later.
            while (true)
            {
                Debugger.Log.Invoke("Do synchronize two");
                PlayerSynchronizeRequest playerRequest = new PlayerSynchronizeRequest(ServiceLocator.Get<SignalManager>().playerData, ServiceLocator.Get<RoomViewModelCollection>());
                playerRequest.Send().Success((__) =>
                {
                    Debugger.Log.Invoke("Push data  to server succed");
                    Debugger.Log.Invoke("Force Push Data:" + playerRequest.forcePush);
                    // After a successful push, a forced push clears its key, and PUSH_DATA_DONE is
                    // set on the first success.
                    if (playerRequest.forcePush == true)
                    {
                        PlayerPrefs.DeleteKey(SaveGameKeyManager.FORCE_PUSH_DATA_TO_SERVER);
                    }
                    if (!PlayerPrefs.HasKey(SaveGameKeyManager.PUSH_DATA_DONE))
                    {
                        PlayerPrefs.SetInt(SaveGameKeyManager.PUSH_DATA_DONE, 1);
                    }
                }).Failure((code, message) =>
                {
                    Debugger.Log.Invoke("Synchronize failure: " + code + " ::::: " + message);
                });
                yield return new WaitForSeconds(12);
            }
        }

        private void OnTap(RoomMediator room, IRoomData data)
        {
        }

        /// <summary>
        /// Pausing saves the game; resuming hands on the seconds since the pause time that the save holds.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                ServiceLocator.Get<SignalManager>().pauseSignal.Dispatch();
            }
            else
            {
                ServiceLocator.Get<SignalManager>().resumeSignal.Dispatch((int)AlleyDateTime.GetLastSeconds(SaveGame.Instance.Load<long>(SaveGameKeyManager.LAST_TIME_PLAYED)));
            }
        }

        void OnApplicationQuit()
        {
            ServiceLocator.Get<SignalManager>().QuitGameSignal.Dispatch();
        }

        /// <summary>
        /// Escape does nothing during the tutorial, during a spin, while a sync popup that
        /// disallows closing is open, or on the lucky-spin end and sync confirm or success popups.
        /// With no popup open, it only closes the friend or level-up panel.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (ServiceLocator.Get<TutorialController>().IsDone == false)
                {
                    return;
                }
                if (ServiceLocator.Get<PopupController>().currentPopup == null)
                {
                    if (AddFriendMediator.isActive == true || LevelUpMediator.isActive == true)
                    {
                        dispatcher.Dispatch(GameEvent.CloseFriend);
                    }
                    return;
                }
                if (ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.ProgressSync)
                {
                    if (ServiceLocator.Get<ProgressSyncPopupMediator>().view.allowToClose == false)
                    {
                        return;
                    }
                }
                if (ServiceLocator.Get<LuckySpinStartMediator>().isSpinning == true
                       || ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.LuckySpinEnd
                       || ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.ProgressSyncConfirm
                       || ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.ProgressSyncSuccess)
                {
                    return;
                }
                // Closes the popup first, then dispatches CloseLuckyOverView unless the friend or
                // level-up panel is showing.
                ServiceLocator.Get<PopupController>().CloseCurrentPopup(true);
                if (AddFriendMediator.isActive == false && LevelUpMediator.isActive == false)
                {
                    dispatcher.Dispatch(GameEvent.CloseLuckyOverView);
                }
            }
        }
    }
}
