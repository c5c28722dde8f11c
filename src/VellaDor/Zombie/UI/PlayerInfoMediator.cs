/*
 * Drives the top bar showing level, gas, survivors, diamonds and tap progress. On registration it
 * hides the info button, hooks the gas-spend effect and the info-popup click, and waits for
 * LoadDataSuccess before touching player data. Once data has loaded it fills the labels and
 * listens for update, level-up, moving-on, coffee-time, game-state and in-game popup events to
 * refresh labels or show and hide the bar and its small icons. For players who have not opened the
 * game before, panels slide in later through story and level-up callbacks; for the others the gas
 * panel moves into place at once.
 */
using VellaDor.Big;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Tutorial;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class PlayerInfoMediator : EventMediator, IButton
    {

        public ButtonClickSignal clickSignal { get; set; }
        [Inject]
        public IPlayerData playerModel { get; set; }
        [Inject]
        public PlayerInfoView playerView { get; set; }

        [Inject]
        public RoomLevelUpSignal roomLevelUpdateSignal { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }
        [Inject]
        public TapSignal tapSignal { get; set; }
        [Inject]
        public IRoutineRunner routinRunner { get; set; }
        [Inject]
        public FirstUnlocked9thRoomSignal firstUnlocked9thRoomSignal { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }

        public GameObject buttonObj
        {
            get
            {
                return gameObject;
            }
        }

        public override void OnRegister()
        {
            // Hidden until the game state becomes Normal, an in-game popup closes while the state
            // is Normal, or ShowInfoButton runs.
            playerView.btnPlayerInfo.gameObject.SetActive(false);

            changeGasSignal.AddListener(OnChangeGas);
            ServiceLocator.Set<PlayerInfoMediator>(this);
            // Appear(true) moves the bar back in only while this is true.
            IsEnable = true;

            playerView.btnPlayerInfo.OnClick += () =>
            {
                popupController.Open(GamePopup.PlayerInfo);
            };
            // Everything in this handler reads loaded player data, so it waits for
            // LoadDataSuccess.
            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                roomLevelUpdateSignal.AddListener(RoomUpgradeCallback);
                changeGasSignal.AddListener(OnGasChanged);
                tapSignal.AddListener(OnPlayerTapOnRoom);

                playerView.SetLevel(playerModel.Detail.Level.ToString());
                playerView.SetGas(ZombieMath.ConvertToWackyString(playerModel.Detail.Gas,2));
                playerView.SetSurvivor(ZombieMath.ConvertToWackyString(playerModel.Detail.Survivor,2));
                playerView.SetDiamond(ZombieMath.ConvertToWackyString(playerModel.Detail.Diamond,2));

                // The fill is taps divided by the experience needed for the next level. For
                // example, 30 taps of 120 gives 0.25.
                playerView.SetProgressBar((float)playerModel.Detail.NoOfTap * 1.0f / playerModel.Detail.NextLevelExp);

                // At level 1 the diamond panel stays hidden until the first level-up, through a
                // one-shot listener. At any higher level it slides in now.
                if (playerModel.Detail.Level == 1)
                    dispatcher.AddListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
                else
                    ShowDiamondButton();
                
                // Players who have not opened the game before get the gas panel from story
                // callbacks. Otherwise it jumps to x 38 in 0.1 seconds, the same target
                // ShowGasButton uses.
                if (!playerModel.OtherInfo.AlReadyOpenedGame)
                {
                    ServiceLocator.Get<IGameStory>().OnStartMission += StartMission;
                    ServiceLocator.Get<IGameStory>().OnNextStory += OnNextStory;
                }
                else
                {
                    playerView.lbGas.transform.parent.DOLocalMoveX(38, 0.1f);
                }
                    
               


                dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
                dispatcher.AddListener(GameEvent.UpdateSurvivor, OnUpdateSurvivor);
                dispatcher.AddListener(GameEvent.UpdateDiamond, OnUpdateDiamond);
                // At level 1, PlayerLevelUp has two listeners: this one, and the one-shot
                // OnPlayerLevelUp added above.
                dispatcher.AddListener(GameEvent.PlayerLevelUp, OnLevelUp);
                dispatcher.AddListener(GameEvent.MovingOnStart, OnGatherSurvivor);
                dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
                dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);

                dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActivated);
                dispatcher.AddListener(GameEvent.CoffeeTimeFinished, OnCoffeeTimeFinished);
                dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);

                // An open in-game popup hides the small icons and the info button. A close
                // restores them only when the state is Normal.
                dispatcher.AddListener(GameEvent.InGamePopupOpen, () => {
                    playerView.smallDiamonIcon.gameObject.SetActive(false);
                    playerView.smallSurvivorIcon.gameObject.SetActive(false);
                    playerView.btnPlayerInfo.gameObject.SetActive(false);
                });

                dispatcher.AddListener(GameEvent.InGamePopupClose, () => {
                    if (gameState.currentState == GameState.Normal)
                    {
                        playerView.smallDiamonIcon.gameObject.SetActive(true);
                        playerView.smallSurvivorIcon.gameObject.SetActive(true);
                        playerView.btnPlayerInfo.gameObject.SetActive(true);
                    }
                        
                });
            });
        }

        /// <summary>
        /// Only spending (a negative amount) spawns the effect, at most once every 0.3 real-time
        /// seconds. For example, spends at 1.0 and 1.2 seconds spawn once, and a spend at 1.35
        /// seconds spawns again.
        /// </summary>
        void OnChangeGas(BigDouble amount)
        {
            if (amount < 0)
            {
                if ((Time.realtimeSinceStartup - lastTime) > 0.3f)
                {
                    lastTime = Time.realtimeSinceStartup;
                    routinRunner.StartCoroutine(SpawnEffect(ObjectPool.Spawn(ResourceConfig.FXSpendGas)));
                }
            }
        }

        /// <summary>
        /// Attaches the pooled effect to the gas panel of the instance registered in the service
        /// locator, centres it, and returns it to the pool after 1.6 seconds.
        /// </summary>
        private IEnumerator SpawnEffect(GameObject effect)
        {
            effect.transform.SetParent(ServiceLocator.Get<PlayerInfoMediator>().playerView.lbGas.transform.parent);
            effect.transform.localPosition = Vector3.zero;
            yield return new WaitForSeconds(1.6f);
            ObjectPool.Recycle(effect);
        }

        /// <summary>
        /// Time of the last spawned spend effect, in realtimeSinceStartup seconds. Starting at 0
        /// suppresses spends during the first 0.3 seconds after startup.
        /// </summary>
        public float lastTime = 0f;
        private void OnChangeGameState(IEvent payload)
        {
            // The payload data must be a GameState. Normal shows the icons and the info button,
            // and any other state hides them.
            GameState nextState = (GameState)payload.data;
            if (nextState == GameState.Normal)
            {
                playerView.smallDiamonIcon.gameObject.SetActive(true);
                playerView.smallSurvivorIcon.gameObject.SetActive(true);
                playerView.btnPlayerInfo.gameObject.SetActive(true);
            }
            else {
                playerView.btnPlayerInfo.gameObject.SetActive(false);
                playerView.smallDiamonIcon.gameObject.SetActive(false);
                playerView.smallSurvivorIcon.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Removes itself after the first level-up, so the diamond panel slides in only once.
        /// </summary>
        private void OnPlayerLevelUp()
        {
            ShowDiamondButton();
            dispatcher.RemoveListener(GameEvent.PlayerLevelUp, OnPlayerLevelUp);
        }

        void Start()
        {

        }

        /// <summary>
        /// Slides the diamond panel to local y -51 over 0.6 seconds.
        /// </summary>
        public void ShowDiamondButton()
        {
            playerView.lbDiamond.transform.parent.DOLocalMoveY(-51, 0.6f).SetEase(Ease.OutSine);
        }

        public void ShowGasButton()
        {
            playerView.lbGas.transform.parent.DOLocalMoveX(38, 0.6f).SetEase(Ease.OutSine, 0.2f, 0.2f);
        }

        public void ShowSurvivorButton()
        {
            playerView.lbSurvivor.transform.parent.DOLocalMoveY(-55, 0.5f).SetEase(Ease.OutSine, 0.2f, 0.3f);
        }

        public void ShowInfoButton()
        {
            playerView.btnPlayerInfo.gameObject.SetActive(true);
        }

        private void OnNextStory(int nextStory)
        {
            // Reacts only to step 1 of the GameIntroduction story, revealing the gas panel there.
            if (ServiceLocator.Get<IGameStory>().CurrentStory.Name == StoryName.GameIntroduction && nextStory == 1)
            {
                ShowGasButton();
            }
        }

        /// <summary>
        /// Mission 1 subscribes OnEndMission. Any other mission number unsubscribes this handler,
        /// after which no later mission start reaches it.
        /// </summary>
        void StartMission(int mission)
        {
            if (mission == 1)
            {
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
            }
            else {
                ServiceLocator.Get<IGameStory>().OnStartMission -= StartMission;
            }
        }

        /// <summary>
        /// Unsubscribes itself once mission 1 ends and does nothing else.
        /// </summary>
        void OnEndMission(int mission)
        {
            if (mission == 1)
            {
                ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
            }
        }

        /// <summary>
        /// Coffee time hides the small diamond and survivor icons, and its end shows them again.
        /// </summary>
        void OnCoffeeTimeActivated()
        {
            playerView.smallDiamonIcon.gameObject.SetActive(false);
            playerView.smallSurvivorIcon.gameObject.SetActive(false);
        }

        void OnCoffeeTimeFinished()
        {
            playerView.smallDiamonIcon.gameObject.SetActive(true);
            playerView.smallSurvivorIcon.gameObject.SetActive(true);
        }

        /// <summary>
        /// Discarding or finishing a move brings the bar back, and starting one (OnGatherSurvivor)
        /// sends it away.
        /// </summary>
        void OnMovingOnDiscard()
        {
            Appear(true);
        }

        void OnMovingOnFinished()
        {
            Appear(true);
        }

        void OnGatherSurvivor()
        {
            Appear(false);
        }

        /// <summary>
        /// Shows the bar at local y -3.9 only when both isOn and IsEnable are true. Every other
        /// case, including Appear(true) while disabled, moves it to y 15. Both moves take 0.6
        /// seconds.
        /// </summary>
        public void Appear(bool isOn)
        {
            if (isOn && IsEnable)
            {
                playerView.transform.DOLocalMoveY(-3.9f, 0.6f).SetEase(Ease.OutBack, 0.4f, 0.3f);
            }
            else
            {
                playerView.transform.DOLocalMoveY(15, 0.6f).SetEase(Ease.OutBack, 0.4f, 0.3f);
            }
        }

        public bool IsEnable
        {
            get;set;
        }

        /// <summary>
        /// Ignores the payload and re-reads the gas total from the player model.
        /// </summary>
        void OnUpdateGas(IEvent payload)
        {
            playerView.SetGas(ZombieMath.ConvertToWackyString(playerModel.Detail.Gas,2));
        }

        void OnUpdateDiamond()
        {
            playerView.SetDiamond(ZombieMath.ConvertToWackyString(playerModel.Detail.Diamond,2));
        }

        void OnUpdateSurvivor()
        {
            playerView.SetSurvivor(ZombieMath.ConvertToWackyString(playerModel.Detail.Survivor,2));
        }

        /// <summary>
        /// Each tap recomputes the same taps-over-required ratio used at load.
        /// </summary>
        void OnPlayerTapOnRoom(RoomMediator view,IRoomData model)
        {
            playerView.SetProgressBar((float)playerModel.Detail.NoOfTap * 1.0f / playerModel.Detail.NextLevelExp);
        }
        /// <summary>
        /// A level-up empties the progress bar and shows the new level.
        /// </summary>
        void OnLevelUp()
        {
            playerView.SetProgressBar(0.0f);
            playerView.SetLevel(playerModel.Detail.Level.ToString());

        }

        void OnGasChanged(BigDouble amount)
        {
        }

        void RoomUpgradeCallback(RoomMediator roomView,IRoomData model)
        {
        }

        public override void OnRemove()
        {
        }

        public override void OnEnabled()
        {
           
        }

       
    }
}
