/*
 * Drives the room HUD, which holds every room's view, by listening on the event dispatcher for
 * popup, game-state, unlock, gas, friend and moving-on events. It pushes the matching state onto
 * the room views in the injected room collection, and most handlers skip entries whose view has
 * not been created yet. OnRegister must run first: it loads the room prefab, finds the HUD view,
 * subscribes every handler, registers this instance with ServiceLocator and starts an endless
 * ambient-sound coroutine. Across events, the handlers share the unlocked-room list, the survivor
 * list and the scroll target ScrollConstraintPoint. Moving on runs OnMovingOnStart and then either
 * OnMovingOnFinished or OnMovingOnDiscard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    public class RoomHUDMediator : EventMediator
    {
        #region View
        [Inject]
        public RoomHUDView view { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }
        #endregion

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IGlobalGameState globalState { get; set; }

        [Inject]
        public FirstUnlocked9thRoomSignal firstUnlocked9thRoomSignal { get; set; }

        private AudioSource windTreeSFX;

        /// <summary>
        /// Y that the scroll content is moved to when moving on starts, or on load once the 9th
        /// room is unlocked. OnUnlockedRoom raises it by 13 for each unlock while fewer than 15
        /// rooms are unlocked, and OnMovingOnFinished resets it to 3.5.
        /// </summary>
        public float ScrollConstraintPoint = 104.4f;

        private Object roomPrefab;
        private RoomHUDView HUDView;
        /// <summary>
        /// Pool that RandomSound picks a room ID from. OnLoadDataSuccess rebuilds it,
        /// OnMovingOnStart clears it, and AddUnlockedRoom appends to it without checking for
        /// duplicates.
        /// </summary>
        public List<IRoomData> unlockedRooms = new List<IRoomData>();
        /// <summary>
        /// Survivor objects that OnMovingOnStart reparents onto the car icon. It stays null until
        /// OnMovingOnStart has run, and OnMovingOnFinished iterates it, so start must come before
        /// finish.
        /// </summary>
        public List<GameObject> totalSurvivor;

        public override void OnRegister()
        {
            // The prefab is instantiated once per unlock in OnUnlockedRoom. HUDView is found in
            // the scene separately from the injected view and is used only as the parent for new
            // rooms.
            roomPrefab = Resources.Load(ResourceConfig.RoomTemplate);
            HUDView = FindObjectOfType<RoomHUDView>();

            dispatcher.AddListener(GameEvent.InGamePopupOpen, InGamePopupOpen);
            dispatcher.AddListener(GameEvent.InGamePopupClose, InGamePopupClose);
            dispatcher.AddListener(GameEvent.GatherSurvivor, OnGatherSurvivor);
            dispatcher.AddListener(GameEvent.MovingOnStart, OnMovingOnStart);
            dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
            dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);
            dispatcher.AddListener(GameEvent.RoomUILevelUpState, OnLevelUpState);
            dispatcher.AddListener(GameEvent.RoomUINormalState, OnNormalState);
            dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
            dispatcher.AddListener(GameEvent.RoomUIAddFriendState, OnAddFriendState);
            dispatcher.AddListener(GameEvent.FacebookDeactivated, OnFacebookDeactivated);
            dispatcher.AddListener(GameEvent.UpdateGas, OnUpdateGas);
            dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
            dispatcher.AddListener(GameEvent.UnlockRoomSuccess, OnUnlockedRoom);
            dispatcher.AddListener(GameEvent.DisableUnlockRoom, onDisableUnlockRoom);
            dispatcher.AddListener(GameEvent.EnableUnlockRoom, onEnableUnlockRoom);
            dispatcher.AddListener(GameEvent.OnChangeRevenuerate, OnChangeRevenueRate);

            // Makes this instance reachable through ServiceLocator.Get<RoomHUDMediator>(), which
            // the moving-on tween callback itself uses.
            ServiceLocator.Set(this);

            // The loop never exits, so it runs as long as this component keeps its coroutines.
            StartCoroutine(RandomSound());
        }

        /// <summary>
        /// Lets each created room view refresh its revenue display from its own model.
        /// </summary>
        private void OnChangeRevenueRate()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;
                roomViewModelCollection[i].view.OnChangeRevenueRate(roomViewModelCollection[i].model);
            }
        }

        /// <summary>
        /// Unlocked rooms return to normal state. Locked rooms hide the blueprint widget when
        /// BlueprintNumber is above zero and the build-floor widget otherwise, so a negative value
        /// also hides build-floor here.
        /// </summary>
        private void onDisableUnlockRoom()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.NormalState);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.bluePrintState.SetActive(false);
                }
                else
                {
                    roomViewModelCollection[i].view.buildFloorState.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Mirror of onDisableUnlockRoom that shows the widgets instead. A negative BlueprintNumber
        /// matches neither branch, so that room's widgets stay as they were.
        /// </summary>
        private void onEnableUnlockRoom()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.NormalState);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.bluePrintState.SetActive(true);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber == 0)
                {
                    roomViewModelCollection[i].view.buildFloorState.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The event data must unbox to a GameState or the cast throws. Normal state shows the
        /// blueprint info button, refreshes revenue and then applies OnNormalState, which does
        /// nothing while moving on has started. Any other state hides the button and hides each
        /// room's blueprint or build-floor widget, whether or not the room is unlocked.
        /// </summary>
        private void OnChangeGameState(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
        {
            GameState state = (GameState) payLoad.data;

            if (state == GameState.Normal)
            {
                view.btnBluePrintInfo.gameObject.SetActive(true);
                for (int i = 0; i < roomViewModelCollection.Count; i++)
                {
                    if (roomViewModelCollection[i].view == null) continue;
                    roomViewModelCollection[i].view.OnChangeRevenueRate(roomViewModelCollection[i].model);
                }

                OnNormalState();
            }
            else
            {
                view.btnBluePrintInfo.gameObject.SetActive(false);
                for (int i = 0; i < roomViewModelCollection.Count; i++)
                {
                    if (roomViewModelCollection[i].view == null) continue;

                    if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                    {
                        roomViewModelCollection[i].view.bluePrintState.SetActive(false);
                    }
                    else
                    {
                        roomViewModelCollection[i].view.buildFloorState.SetActive(false);
                    }
                }
            }
        }

        private void OnUnlockedRoom()
        {
            int lastRoomID = playerData.Detail.TotalRoomIDUnlocked == 15 ? 14 : playerData.Detail.TotalRoomIDUnlocked;
            // TotalRoomIDUnlocked is read after the unlock has been counted. Below 15 the scroll
            // area lengthens by 13, the scroll target rises by 13, the content moves up 13 and
            // MainObject moves down 13.
            if (playerData.Detail.TotalRoomIDUnlocked < 15)
            {
                view.RoomScrollView.ContentLength += 13;
                ScrollConstraintPoint += 13;
                view.scrollContent.localPosition = view.scrollContent.localPosition + new Vector3(0, 13, 0);
                view.MainObject.localPosition -= Vector3.up * 13;
            }

            GameObject roomObj = null;

            if (playerData.Detail.TotalRoomIDUnlocked < 15)
            {
                // The new room's view is stored at the collection index equal to
                // TotalRoomIDUnlocked, so that index must hold that room. It starts at 13.8 × (ID
                // − 1) and slides up 13.8: for ID 5 it goes from 55.2 to 69.0.
                roomObj = Instantiate(roomPrefab) as GameObject;
                roomObj.GetComponent<RoomView>().RoomID = playerData.Detail.TotalRoomIDUnlocked;
                roomObj.transform.SetParent(HUDView.transform);
                roomObj.transform.localPosition = new Vector3(0, 13.8f * (playerData.Detail.TotalRoomIDUnlocked - 1), 0);
                roomObj.name = "RoomID_" + playerData.Detail.TotalRoomIDUnlocked;
                roomViewModelCollection[playerData.Detail.TotalRoomIDUnlocked].view = roomObj.GetComponent<RoomView>();
                roomViewModelCollection[playerData.Detail.TotalRoomIDUnlocked].view.roomSprite.SetSprite("floor_notReady");
                // Depth is pushed back by 9 while the room slides in, and the tween's completion
                // callback adds the 9 back.
                GameUtils.AdjustDepth(roomObj.transform, -9);
            }

            // The instruction fades in when the 8th room unlocks and fades out at the 9th.
            if (playerData.Detail.TotalRoomIDUnlocked == 8)
            {
                view.instruction.gameObject.SetActive(true);
                view.instruction.DoFadeIncludeChildren(1, 0.4f, 0);
            }
            else if (playerData.Detail.TotalRoomIDUnlocked == 9)
            {
                view.instruction.DoFadeIncludeChildren(0, 0.4f, 0);
            }

            // Top slides to (ID + 1) × 13.8, with ID 15 clamped to 14. For example, ID 5 gives
            // 82.8 and ID 15 gives 207.0, the same as ID 14.
            view.Top.DOLocalMoveY(((playerData.Detail.TotalRoomIDUnlocked == 15 ? 14 : playerData.Detail.TotalRoomIDUnlocked) + 1) * 13.8f, 0.6f).SetEase(Ease.OutBack, 0.1f, 0.2f);
            if (roomObj != null)
            {
                roomObj.transform.DOLocalMoveY(roomObj.transform.localPosition.y + 13.8f, 0.6f).SetEase(Ease.OutBack, 0.1f, 0.1f).OnComplete(() => {
                    GameUtils.AdjustDepth(roomObj.transform, 9);
                }).SetAutoKill();
            }
        }

        /// <summary>
        /// Runs from the signal that OnLoadDataSuccess subscribes to. Room IDs 1 to 9 are looked up
        /// by model Info.ID rather than by index, each gets its small blueprint part built from its
        /// model, and its RoomMediator wires the part's click event. These lookups have no
        /// null-view check.
        /// </summary>
        private void OnFirstUnlocked9thRoom()
        {
            Object prefab = Resources.Load(ResourceConfig.SmallBluePrint3);

            for (int i = 1; i <= 9; i++)
            {
                RoomView room = roomViewModelCollection.Find(e => e.model.Info.ID == i).view;
                IRoomData model = roomViewModelCollection.Find(e => e.model.Info.ID == i).model;

                room.GenerateSmallBluePrintPart(model);
                room.GetComponent<RoomMediator>().SetupSmallBluePrintClickEvent();
            }
        }

        /// <summary>
        /// Delegates the gas update to each created room's own mediator.
        /// </summary>
        private void OnUpdateGas()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                IRoomData model = roomViewModelCollection[i].model;
                RoomView view = roomViewModelCollection[i].view;
                if (roomViewModelCollection[i].view != null)
                {
                    roomViewModelCollection[i].view.roomMediator.OnUpdateGas();
                }
            }
        }

        /// <summary>
        /// Blanks the friend count label to a single space on every unlocked room.
        /// </summary>
        private void OnFacebookDeactivated()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.facebookUI.lbFriendNumber.text = " ";
                }
            }
        }

        /// <summary>
        /// Every 10 seconds, with the first wait coming before any check, it picks a random
        /// unlocked room and plays the SFX named "Room_" plus its ID. The integer Random.Range
        /// excludes its maximum, so the index is 0 to Count − 1. Nothing plays while a popup is
        /// open or the pool is empty.
        /// </summary>
        private  IEnumerator RandomSound()
        {
            while (true)
            {
                yield return new WaitForSeconds(10);

                if (unlockedRooms.Count > 0)
                {
                    int randomIndex = Random.Range(0, unlockedRooms.Count);

                    if (popupController.currentPopup == null)
                        ServiceLocator.Get<ISoundEngine>().PlaySFX("Room_" +unlockedRooms[randomIndex].Info.ID);
                }
            }
        }

        /// <summary>
        /// Unlocked rooms switch to the Facebook state, and locked rooms hide their unlock widget
        /// as in the level-up handler.
        /// </summary>
        private void OnAddFriendState()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.FacebookState);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.bluePrintState.SetActive(false);
                }
                else
                {
                    roomViewModelCollection[i].view.buildFloorState.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns early while the SignalManager state is MovingOnStart, so the room views keep
        /// their moving-on layout. Otherwise unlocked rooms go to normal state and locked rooms
        /// show their blueprint or build-floor widget. A negative BlueprintNumber is left
        /// untouched.
        /// </summary>
        private void OnNormalState()
        {
            if(ServiceLocator.Get<SignalManager>().gameState.currentState == GameState.MovingOnStart) return;
            
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.NormalState);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.bluePrintState.SetActive(true);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber == 0)
                {
                    roomViewModelCollection[i].view.buildFloorState.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Unlocked rooms enter level-up state. Locked rooms hide the blueprint widget when
        /// BlueprintNumber is above zero and the build-floor widget otherwise.
        /// </summary>
        private void OnLevelUpState()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.LevelUpState);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.bluePrintState.SetActive(false);
                }
                else
                {
                    roomViewModelCollection[i].view.buildFloorState.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Both loops start at index 9, so the first nine entries are neither given blueprint state
        /// nor added to the sound pool here. The first loop gives blueprint state to only the first
        /// locked room with BlueprintNumber above zero, then stops.
        /// </summary>
        private void OnLoadDataSuccess()
        {
            unlockedRooms = new List<IRoomData>();

            for (int i = 9; i < roomViewModelCollection.Count; i++)
            {                
                if (roomViewModelCollection[i].view == null) continue;

                if (!roomViewModelCollection[i].model.IsUnlocked && roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.BluePrintState);
                    break;
                }
            }

            for (int i = 9; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;
                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    unlockedRooms.Add(roomViewModelCollection[i].model);
                }
            }

            // This subscription is made on each load success, not in OnRegister.
            firstUnlocked9thRoomSignal.AddListener(OnFirstUnlocked9thRoom);

            // With the 9th room already unlocked, the content jumps straight to the scroll target,
            // keeping its x.
            if (playerData.OtherInfo.IsUnlocked9thRoom)
            {
                view.scrollContent.localPosition = new Vector3(view.scrollContent.localPosition.x, ScrollConstraintPoint, 0);
            }
        }

        public void AddUnlockedRoom(IRoomData data)
        {
            unlockedRooms.Add(data);
        }

        /// <summary>
        /// Reverses OnMovingOnStart's visuals. The car icon returns to empty and the wheel effect
        /// stops. Each unlocked room's survivor goes back to its original parent and position and
        /// scales to 0.62, and locked rooms get blueprint or build-floor state. The IsGathered
        /// flags set at start are not cleared here.
        /// </summary>
        private void OnMovingOnDiscard()
        {
            ServiceLocator.Get<RestartMovingOnElementView>().carIcon.SetSprite(Model.IconName.CarEmpty);
            ServiceLocator.Get<RestartMovingOnElementView>().wheelEffect.SetActive(false);
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.NormalState);
                    tk2dSpriteAnimator survivor = roomViewModelCollection[i].view.normalUI.survivorAnimation;
                    survivor.Sprite.DOScale(Vector3.one * 0.62f, 0.6f).SetEase(Ease.OutBack);
                    roomViewModelCollection[i].view.normalUI.survivorAnimation.transform.SetParent(roomViewModelCollection[i].view.survivorOriginalParent);
                    survivor.transform.DOLocalMove(roomViewModelCollection[i].view.survivorOriginalPosition, 0.6f).SetEase(Ease.OutBack, 0.4f, 0.3f);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber > 0)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.BluePrintState);
                }
                else if (roomViewModelCollection[i].model.UnlockCondition.BlueprintNumber == 0)
                {
                    roomViewModelCollection[i].view.SetState(RoomState.BuildFloorState);
                }
            }

        }

        /// <summary>
        /// Stops the wind ambience if one was started, brings the music back in and re-enables the
        /// buttons and parallax stop. It then resets the scroll layout to fixed values: content
        /// length 35, scroll target 3.5 and container at (18.37, 3.5).
        /// </summary>
        private void OnMovingOnFinished()
        {
            if (windTreeSFX != null)
            {
                windTreeSFX.Stop();
            }
            
            ServiceLocator.Get<ISoundEngine>().CrossInMusic(2);

            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            ServiceLocator.Get<ParalaxScrollManager>().DoStop();
            view.blueprintInfo.gameObject.SetActive(false);
            view.RoomScrollView.allowSwipeScrolling = true;
            view.MainObject.localPosition = Vector3.up * 101.0f;
            view.RoomScrollView.ContentLength = 35f;
            ScrollConstraintPoint = 3.5f;
            view.RoomScrollView.contentContainer.transform.localPosition = new Vector3(18.37f, 3.5f, 0);

            // Starts at index 1, so the first gathered survivor is not faded.
            for (int i = 1; i < totalSurvivor.Count; i++)
            {
                totalSurvivor[i].transform.DoFadeIncludeChildren(0, 1, 2);
            }
        }

        /// <summary>
        /// The survivor list is rebuilt and the sound pool emptied, so random room sounds stop
        /// until rooms are added again. The wind SFX source is kept so OnMovingOnFinished can stop
        /// it.
        /// </summary>
        private void OnMovingOnStart()
        {
            totalSurvivor = new List<GameObject>();
            unlockedRooms.Clear();

            ServiceLocator.Get<ISoundEngine>().CrossOutMusic(2);
            windTreeSFX = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.AmbianceWindTreesEtc);

            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                IRoomData model = roomViewModelCollection[i].model;
                RoomView view = roomViewModelCollection[i].view;
                if (view == null) continue;

                // Every created room has its events released and its effects hidden, including
                // rooms that are locked or already gathered.
                view.roomMediator.ReleaseAllEvent();
                view.roomFx.SetActive(false);
                // Only unlocked rooms not yet gathered are collected, and each is flagged as
                // gathered so a later pass skips it. The count passed to the car is computed from
                // playerData alone, so every collected room adds the same rounded amount.
                if (!model.IsGathered && model.IsUnlocked)
                {
                    tk2dSpriteAnimator survivor = view.normalUI.survivorAnimation;
                    model.IsGathered = true;
                    tk2dSprite carIcon = ServiceLocator.Get<RestartMovingOnElementView>().carIcon;
                    Big.BigDouble number = ZombieMath.NumberOfSurvivorCanBeCollected(playerData).RoundSmall(200);
                    ServiceLocator.Get<RestartMovingOnElementView>().DoIncreaseSurvivorNumberIE(number);
                    survivor.transform.SetParent(carIcon.transform);
                    totalSurvivor.Add(survivor.gameObject);

                    // The survivor shrinks to half size and drifts to a random offset on the car,
                    // with x from 3.5 to 8 and y between −2 and 0.8.
                    survivor.Sprite.DOScale(Vector3.one / 2.0f, 0.6f).SetEase(Ease.InBack);
                    survivor.transform.DOLocalMove(new Vector3(Random.Range(3.5f,8.0f) , Random.Range(0.8f,-2), 0), 1.0f);
                }
            }

            // Here view is the injected HUD view field again, not the loop's local room view.
            view.RoomScrollView.allowSwipeScrolling = false;
            ServiceLocator.Get<RestartMovingOnElementView>().carIcon.SetSprite(Model.IconName.CarFull);
            ServiceLocator.Get<RestartMovingOnElementView>().wheelEffect.SetActive(true);

            // Chained tweens: the content first slides to the scroll target over 2 s. Then the
            // instruction hides, the car and parallax start, and the HUD slides to x = 80 over 1.8
            // s. Next it jumps 160 left to −80, Top resets to (20.37, 13.8), and after a 4 s delay
            // the HUD slides back to 0 over 1.86 s and re-enables the scroll view.
            view.RoomScrollView.contentContainer.transform.DOLocalMoveY(ScrollConstraintPoint, 2).SetEase(Ease.OutExpo).OnStepComplete(() =>
            {
                view.instruction.gameObject.SetActive(false);
                ServiceLocator.Get<RestartMovingOnElementView>().StartMoving();
                ServiceLocator.Get<ParalaxScrollManager>().DoStart();
                view.transform.DOLocalMoveX(80, 1.8f).SetEase(Ease.InSine).OnStepComplete(() =>
                {
                    view.transform.localPosition -= Vector3.right * 160.0f;
                    view.Top.transform.localPosition = new Vector3(20.37f, 13.8f, 0);
                    view.transform.DOLocalMoveX(0, 1.86f).SetEase(Ease.InSine).SetDelay(4.0f).OnComplete(() =>
                    {
                        ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
                    });

                    // Every room with a view, except index 0, is shifted 80 left.
                    for (int i = 0; i < roomViewModelCollection.Count; i++)
                    {
                        if (i > 0 && roomViewModelCollection[i].view != null)
                        {
                            roomViewModelCollection[i].view.transform.localPosition -= Vector3.right * 80.0f;
                        }
                    }
                });
            });

            
        }

        /// <summary>
        /// Only unlocked rooms with AutoCollectProduction set have their survivor animation shown
        /// or hidden.
        /// </summary>
        public void ShowAllSurvivor(bool isShowed)
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked && roomViewModelCollection[i].model.AutoCollectProduction)
                {
                    roomViewModelCollection[i].view.normalUI.survivorAnimation.gameObject.SetActive(isShowed);
                }
            }
        }

        /// <summary>
        /// Passes false when the room's next upgrade price is at most the player's gas, and true
        /// otherwise. For example, a price of 100 with 150 gas passes false, and a price of 200
        /// passes true.
        /// </summary>
        public void ActiveLevelUpState()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    if (roomViewModelCollection[i].model.NextUpgradePrice <= playerData.Detail.Gas)
                    {
                        roomViewModelCollection[i].view.ActiveLevelUpAction(false);
                    }
                    else
                    {
                        roomViewModelCollection[i].view.ActiveLevelUpAction(true);
                    }
                }
            }
        }

        /// <summary>
        /// Passes false to every unlocked room, the same value ActiveLevelUpState uses when an
        /// upgrade is affordable.
        /// </summary>
        public void DisableLevelUpState()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    roomViewModelCollection[i].view.ActiveLevelUpAction(false);
                }
            }
        }

        public void ShowAllSurvivor()
        {

        }

        /// <summary>
        /// Hides all states on every created room view, whether locked or unlocked.
        /// </summary>
        private void OnGatherSurvivor()
        {
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].view == null) continue;

                roomViewModelCollection[i].view.HideAllState();
            }
        }

        /// <summary>
        /// Switching off the scroll component while a popup is open blocks room scrolling until
        /// InGamePopupClose turns it back on.
        /// </summary>
        private void InGamePopupOpen()
        {
            view.RoomScrollView.enabled = false;
        }

        private void InGamePopupClose()
        {
            view.RoomScrollView.enabled = true;
        }
    }
}
