/*
 * Ties one room view to its room model. It turns taps, long presses on the level-up button,
 * blueprint clicks, Facebook invites and global dispatcher events into signals and view updates.
 * OnRegister finds the model, lays out the survivor sprites and picks the normal, blueprint or
 * build-floor state from the unlock status. RevenueCountdown fills the progress bar and raises the
 * countdown-finished signal. Taps collect revenue through NormalState, which restarts the
 * countdown for rooms without auto-collect. The fields isFullRoom and showFullProductionEffect are
 * shared by the countdown, the tap handlers and the tween callbacks.
 * InitEventWhenUnlockRoomSuccess adds the room handlers a locked room skipped at registration, and
 * ReleaseAllEvent removes them.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class RoomMediator : strange.extensions.mediation.impl.EventMediator
	{
		private WaitForSeconds countinousLevelUpWait;

		/// <summary>
		/// Idle "breathing" tween built by NormalAnimation. PlayTapAnimation pauses it and
		/// PlayReleaseAnimation resumes it.
		/// </summary>
		private Sequence sequence;

		private WaitForRealSeconds waitStep;

		/// <summary>
		/// Resolved in OnRegister by matching this mediator's view. Every handler below reads and
		/// writes this model.
		/// </summary>
		public IRoomData roomModel;

		/// <summary>
		/// Makes the full-glow sprite turn on only once per fill. The fade-complete callbacks set
		/// it back to false.
		/// </summary>
		private bool showFullProductionEffect;

		private float lastClick;

		/// <summary>
		/// Starts at 0.6 and is replaced in OnRegister by the length of the "Release" clip plus 0.1
		/// seconds.
		/// </summary>
		private float releaseAnimationTime = 0.6f;

		/// <summary>
		/// Set by RevenueCountdown when a fill finishes. OnRoomClick reads it to play the
		/// collect-gas effect once, then clears it.
		/// </summary>
		private bool isFullRoom = true;

		[Inject]
		public RoomViewModelCollection roomViewModels
		{
			get;
			set;
		}

		[Inject]
		public RoomView view
		{
			get;
			set;
		}

		[Inject]
		public IGameTimer gameTimer
		{
			get;
			set;
		}

		[Inject]
		public IPlayerData playerModel
		{
			get;
			set;
		}

		[Inject]
		public CollectGasSignal collecSignal
		{
			get;
			set;
		}

		[Inject]
		public RoomLevelUpSignal roomLeveUpSignal
		{
			get;
			set;
		}

		[Inject]
		public RoomUnlockSignal roomUnlockSignal
		{
			get;
			set;
		}

		[Inject]
		public IGlobalGameState globalState
		{
			get;
			set;
		}

		[Inject]
		public RoomRevenueCountdownFinishedSignal roomRevenueCountdownFinishedSignal
		{
			get;
			set;
		}

		[Inject]
		public IRoutineRunner routineRunner
		{
			get;
			set;
		}

		[Inject]
		public TapSignal tapSignal
		{
			get;
			set;
		}

		/// <summary>
		/// The Facebook key selects which ISocialService binding is injected. OnClickFacebookButton
		/// uses it for invites.
		/// </summary>
		[Inject(SocialServiceProvider.Facebook)]
		public ISocialService socialService
		{
			get;
			set;
		}

		[Inject]
		public GatherSurvivorSignal gatherSurvivorSignal
		{
			get;
			set;
		}

		[Inject]
		public AddFacebookFriendFinishedSignal facebookSignal
		{
			get;
			set;
		}

		public override void OnRegister()
		{
			lastClick = Time.realtimeSinceStartup;
			waitStep = new WaitForRealSeconds(0.1f);
			// Null entries are skipped. The model of the first entry whose view equals this view
			// becomes roomModel, and .model is read from the result directly.
			roomModel = roomViewModels.Find((RoomViewModel e) => e != null && e.view.Equals(view)).model;
			view.facebookUI.btnFacebook.OnClick += OnClickFacebookButton;
			// Gives each room ID its own survivor frame and a horizontal nudge, and applies both
			// to the level-up panel and the Facebook panel. IDs outside 1–15 keep the prefab
			// sprite and position. The nudge is added to the world position, so each run of this
			// code shifts the sprite again.
			switch (roomModel.Info.ID)
			{
			case 1:
				view.levelUpUI.spSurvivor.SetSprite("Beroom_frame1");
				view.facebookUI.spSurvivor.SetSprite("Beroom_frame1");
				break;
			case 2:
				view.levelUpUI.spSurvivor.SetSprite("Garden_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 1f;
				view.facebookUI.spSurvivor.SetSprite("Garden_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 1f;
				break;
			case 3:
				view.levelUpUI.spSurvivor.SetSprite("Electric_Frame1");
				view.facebookUI.spSurvivor.SetSprite("Electric_Frame1");
				break;
			case 4:
				view.levelUpUI.spSurvivor.SetSprite("Pantry_Frame1");
				view.facebookUI.spSurvivor.SetSprite("Pantry_Frame1");
				break;
			case 5:
				view.levelUpUI.spSurvivor.SetSprite("Kitchen_Frame1");
				view.facebookUI.spSurvivor.SetSprite("Kitchen_Frame1");
				break;
			case 6:
				view.levelUpUI.spSurvivor.SetSprite("Clinic_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.left * 3f;
				view.facebookUI.spSurvivor.SetSprite("Clinic_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.left * 3f;
				break;
			case 7:
				view.levelUpUI.spSurvivor.SetSprite("Workshop_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 1f;
				view.facebookUI.spSurvivor.SetSprite("Workshop_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 1f;
				break;
			case 8:
				view.levelUpUI.spSurvivor.SetSprite("Water_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 2f;
				view.facebookUI.spSurvivor.SetSprite("Water_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 2f;
				break;
			case 9:
				view.levelUpUI.spSurvivor.SetSprite("Communication_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 1f;
				view.facebookUI.spSurvivor.SetSprite("Communication_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 1f;
				break;
			case 10:
				view.levelUpUI.spSurvivor.SetSprite("Carpenter_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.left * 1f;
				view.facebookUI.spSurvivor.SetSprite("Carpenter_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.left * 1f;
				break;
			case 11:
				view.levelUpUI.spSurvivor.SetSprite("Fitness_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 1f;
				view.facebookUI.spSurvivor.SetSprite("Fitness_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 1f;
				break;
			case 12:
				view.levelUpUI.spSurvivor.SetSprite("Bar_Frame1");
				view.facebookUI.spSurvivor.SetSprite("Bar_Frame1");
				break;
			case 13:
				view.levelUpUI.spSurvivor.SetSprite("Armory_Frame1");
				view.facebookUI.spSurvivor.SetSprite("Armory_Frame1");
				break;
			case 14:
				view.levelUpUI.spSurvivor.SetSprite("Lab_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 2f;
				view.facebookUI.spSurvivor.SetSprite("Lab_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 2f;
				break;
			case 15:
				view.levelUpUI.spSurvivor.SetSprite("Sniper_Frame1");
				view.levelUpUI.spSurvivor.transform.position += Vector3.right * 2f;
				view.facebookUI.spSurvivor.SetSprite("Sniper_Frame1");
				view.facebookUI.spSurvivor.transform.position += Vector3.right * 2f;
				break;
			}
			// Loads the animation library by naming convention, so room 3 loads "ZFloor3Anim".
			view.normalUI.survivorAnimation.Library = Resources.Load<tk2dSpriteAnimation>("ZFloor" + roomModel.Info.ID + "Anim");
			// frames.Length is an int but fps is a float, so this is float division. For example,
			// 12 frames at 24 fps gives 0.5 + 0.1 = 0.6 seconds.
			releaseAnimationTime = 0.1f + view.normalUI.survivorAnimation.GetClipByName("Release").frames.Length / view.normalUI.survivorAnimation.GetClipByName("Release").fps;
			// Playing "Tap" and then stopping with the frame reset leaves the survivor still on
			// the first Tap frame.
			view.normalUI.survivorAnimation.Play("Tap");
			view.normalUI.survivorAnimation.StopAndResetFrame();
			dispatcher.AddListener(GameEvent.AutoCollectProduction, OnAutoCollectProduction);
			dispatcher.AddListener(GameEvent.YoloBoost, YoloBoostAnimation);
			// Adds an "s" only for more than one friend. A count of zero shows 0 in red.
			if (roomModel.FacebookFriendNumber > 0)
			{
				view.facebookUI.lbFriendNumber.text = string.Format(ScriptLocalization.Get("TID_ADDFRIEND_3"), roomModel.FacebookFriendNumber) + ((roomModel.FacebookFriendNumber > 1) ? "s" : string.Empty);
				view.facebookUI.lbFriendNumber.color = Color.white;
			}
			else
			{
				view.facebookUI.lbFriendNumber.text = string.Format(ScriptLocalization.Get("TID_ADDFRIEND_3"), 0);
				view.facebookUI.lbFriendNumber.color = Color.red;
			}
			countinousLevelUpWait = new WaitForSeconds(0.1f);
			view.Init(roomModel);
			dispatcher.AddListener(GameEvent.CloseButtonClick, OnCloseButtonClick);
			dispatcher.AddListener(GameEvent.ShowRevenueRate, ShowRevenueRate);
			// The UnLockRoom9 listener is only added while fewer than 9 room IDs are unlocked at
			// registration time.
			if (playerModel.Detail.TotalRoomIDUnlocked < 9)
			{
				dispatcher.AddListener(GameEvent.UnLockRoom9, GenerateSmallBluePrintPart);
			}
			view.SetGasProduction(" ");
			view.btnBuildFloor.OnClick += OnBuildFloorClick;
			// Vertical offset for each room, applied together with a random horizontal offset
			// below. IDs outside 1–15 keep zero.
			Vector3 survivorShift = Vector3.zero;
			switch (roomModel.Info.ID)
			{
			case 1:
				survivorShift.y = -0.8f;
				break;
			case 2:
				survivorShift.y = -0.5f;
				break;
			case 3:
				survivorShift.y = 0f;
				break;
			case 4:
				survivorShift.y = 0f;
				break;
			case 5:
				survivorShift.y = 0f;
				break;
			case 6:
				survivorShift.y = 0f;
				break;
			case 7:
				survivorShift.y = -0.3f;
				break;
			case 8:
				survivorShift.y = -0.2f;
				break;
			case 9:
				survivorShift.y = -0.3f;
				break;
			case 10:
				survivorShift.y = -1.1f;
				break;
			case 11:
				survivorShift.y = -0.2f;
				break;
			case 12:
				survivorShift.y = -0.5f;
				break;
			case 13:
				survivorShift.y = -1.6f;
				break;
			case 14:
				survivorShift.y = 0f;
				break;
			case 15:
				survivorShift.y = 0f;
				break;
			}
			// Random.Range(-1.5, 2.5) * 3 gives an x offset between -4.5 and 7.5. The result is
			// then stored as the original position and parent, which GatherSurvivorState's
			// reparenting moves away from.
			view.normalUI.survivorAnimation.transform.localPosition += new Vector3(UnityEngine.Random.Range(-1.5f, 2.5f) * 3f, 0f, 0f) + survivorShift;
			view.survivorOriginalPosition = view.normalUI.survivorAnimation.transform.localPosition;
			view.survivorOriginalParent = view.normalUI.survivorAnimation.transform.parent;
			// The small blueprint widget and its click handler exist only once the 9th room is
			// unlocked.
			if (playerModel.OtherInfo.IsUnlocked9thRoom)
			{
				view.GenerateSmallBluePrintPart(roomModel);
				view.normalUI.bluePrintView.GetComponent<tk2dUIItem>().OnClick += OnSmallBluePrintClick;
			}
			// Only unlocked rooms get tap and level-up handlers here. A room unlocked later
			// receives them from InitEventWhenUnlockRoomSuccess.
			if (roomModel.IsUnlocked)
			{
				view.autoCollectProductionSignal.AddOnce(OnAutoCollectProduction);
				view.btnLevelUp.OnRelease += OnLevelUpButtonRelease;
				view.btnLevelUp.OnDown += OnLevelUpButtonDown;
				view.roomUI.OnClick += OnRoomClick;
				view.roomUI.OnDown += OnRoomDown;
				view.roomUI.OnRelease += OnRoomRelease;
				view.SetState(RoomState.NormalState);
				// If the revenue comparison or its formatting throws, the revenue is reset to zero
				// and the glow fades out as if the room were empty.
				try
				{
					if (roomModel.CurrentRoomRevenue >= 1L)
					{
						view.SetGasProduction(ZombieMath.ConvertToWackyString(roomModel.CurrentRoomRevenue));
						view.normalUI.spFullGlow.DOFade(1f, 0.2f).OnComplete(delegate
						{
							showFullProductionEffect = false;
						});
					}
					else
					{
						view.normalUI.spFullGlow.DOFade(0f, 0.2f).OnComplete(delegate
						{
							showFullProductionEffect = false;
						});
					}
				}
				catch (Exception)
				{
					roomModel.CurrentRoomRevenue = new VellaDor.Big.BigDouble(0.0);
					view.normalUI.spFullGlow.DOFade(0f, 0.2f).OnComplete(delegate
					{
						showFullProductionEffect = false;
					});
				}
				view.UpdatePosgressBar(roomModel.CurrentLoadingTime / roomModel.TotalLoadingTime);
				// The countdown runs now for auto-collect rooms or rooms holding less than 1
				// revenue. A manual room with pending revenue waits for a tap, and NormalState
				// restarts its countdown after collecting.
				if (roomModel.AutoCollectProduction || roomModel.CurrentRoomRevenue < 1L)
				{
					routineRunner.StartCoroutine(RevenueCountdown());
				}
				NormalAnimation();
			}
			else
			{
				// A locked room shows its price. It enters the blueprint state when blueprints are
				// required. Otherwise it enters the build-floor state, with the button enabled
				// only when gas covers BigPrice.
				view.SetRoomPrice(ZombieMath.ConvertToWackyString(roomModel.UnlockCondition.BigPrice));
				if (roomModel.UnlockCondition.BlueprintNumber > 0)
				{
					view.SetState(RoomState.BluePrintState);
					view.GenerateBluePrintPart(roomModel);
				}
				else
				{
					view.SetState(RoomState.BuildFloorState);
					view.buildFloorState.SetActive(true);
					if (playerModel.Detail.Gas >= roomModel.UnlockCondition.BigPrice)
					{
						view.SetBuildFloorActiveState(true);
					}
					else
					{
						view.SetBuildFloorActiveState(false);
					}
				}
				view.normalUI.survivorAnimation.gameObject.SetActive(false);
			}
			view.getOneBluePrintSignal.AddListener(GetOneBluePrint);
			// The build-with-blueprint button is wired only for room IDs above 9, which is the
			// same split GetOneBluePrint uses.
			if (roomModel.Info.ID > 9)
			{
				view.buildFloorWithBluePrintUI.btnBluePrint.OnClick += OnBluePrintButtonClick;
			}
			showFullProductionEffect = false;
			if (roomModel.AutoCollectProduction)
			{
				view.ShowCharacter(true);
			}
			else
			{
				view.ShowCharacter(false);
			}
			view.normalUI.lbGPS.gameObject.SetActive(false);
			dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
			// Back-reference so the view can call public methods here, such as
			// SetupSmallBluePrintClickEvent.
			view.roomMediator = this;
			view.normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(roomModel.RoomRevenuePerSecond));
		}

		private void GenerateSmallBluePrintPart()
		{
			view.GenerateSmallBluePrintPart(roomModel);
		}

		/// <summary>
		/// The payload data is unboxed as a byte before the cast to GameState. A payload boxed as
		/// another numeric type would throw InvalidCastException. On return to Normal, the
		/// revenue-rate label is refreshed.
		/// </summary>
		private void OnChangeGameState(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
		{
			GameState gameState = (GameState)(byte)payLoad.data;
			if (gameState == GameState.Normal)
			{
				view.normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(roomModel.RoomRevenuePerSecond));
			}
		}

		/// <summary>
		/// Each call adds another subscription. If OnRegister already subscribed, the popup opens
		/// once per subscription.
		/// </summary>
		public void SetupSmallBluePrintClickEvent()
		{
			view.normalUI.bluePrintView.GetComponent<tk2dUIItem>().OnClick += OnSmallBluePrintClick;
		}

		/// <summary>
		/// Ignored while coffee time is active. Otherwise it closes the other buttons and opens the
		/// toolbox popup on this room's blueprint.
		/// </summary>
		private void OnSmallBluePrintClick()
		{
			if (!playerModel.Bonus.IsCoffeeTimeActivated)
			{
				ServiceLocator.Get<ButtonController>().OpenAllButton(false);
				ServiceLocator.Get<ToolBoxPopupMediator>().ViewBluePrintWithRoomID(roomModel.Info.ID);
			}
		}

		/// <summary>
		/// Builds immediately when every required blueprint is collected, gas covers BigPrice and
		/// the room is still locked. In any other case it opens the blueprint popup instead.
		/// </summary>
		private void OnBluePrintButtonClick()
		{
			if (roomModel.BluePrint.TotalBluePrint == roomModel.UnlockCondition.BlueprintNumber && playerModel.Detail.Gas >= roomModel.UnlockCondition.BigPrice && !roomModel.IsUnlocked)
			{
				OnBuildFloorClick();
			}
			else
			{
				ServiceLocator.Get<ButtonController>().OpenAllButton(false);
				ServiceLocator.Get<ToolBoxPopupMediator>().ViewBluePrintWithRoomID(roomModel.Info.ID);
			}
		}

		/// <summary>
		/// Rooms above 9 compare against UnlockCondition.BlueprintNumber, and for locked rooms they
		/// update the build-floor widget. Rooms 9 and below use a fixed total of 3 and always use
		/// the small widget. For example, if a locked room 12 needing 3 blueprints gets its third
		/// part while gas covers the price, the button switches to the done sprite and becomes
		/// active.
		/// </summary>
		private void GetOneBluePrint(int part)
		{
			if (roomModel.Info.ID > 9)
			{
				if (roomModel.IsUnlocked)
				{
					if (view.normalUI.bluePrintView != null)
					{
						if (roomModel.BluePrint.TotalBluePrint == roomModel.UnlockCondition.BlueprintNumber)
						{
							view.normalUI.bluePrintView.fullPart.gameObject.SetActive(true);
						}
						else
						{
							view.normalUI.bluePrintView.OpenPart(part, roomModel.Info.ID);
						}
					}
				}
				else
				{
					if (view.buildFloorWithBluePrintUI.bluePrintPart != null)
					{
						view.buildFloorWithBluePrintUI.bluePrintPart.OpenPart(part, roomModel.Info.ID, true);
					}
					if (roomModel.BluePrint.TotalBluePrint == roomModel.UnlockCondition.BlueprintNumber && roomModel.UnlockCondition.BigPrice <= playerModel.Detail.Gas)
					{
						view.buildFloorWithBluePrintUI.btnBluePrint.GetComponent<tk2dBaseSprite>().SetSprite(IconName.BuildFloorDone);
						view.SetBuildFloorActiveState(true);
					}
				}
			}
			else if (roomModel.BluePrint.TotalBluePrint == 3)
			{
				view.normalUI.bluePrintView.fullPart.gameObject.SetActive(true);
			}
			else
			{
				view.normalUI.bluePrintView.OpenPart(part, roomModel.Info.ID);
			}
		}

		/// <summary>
		/// Spawns a pooled gas effect at the room's gas icon and tweens it to the HUD gas icon over
		/// 0.8 seconds. On completion it recycles the effect and shows the scale effect, which Wait
		/// recycles 0.5 seconds later. OnRoomClick calls this by name through Invoke.
		/// </summary>
		private void gasFly()
		{
			GameObject gasFX = ObjectPool.Spawn(ResourceConfig.FXGasFly);
			GameObject gasScale = ObjectPool.Spawn(ResourceConfig.FXGasScale);
			gasScale.SetActive(false);
			gasScale.transform.position = GameRoot.gasRootIcon.transform.position;
			gasFX.transform.position = view.normalUI.iconGas.transform.position;
			gasFX.transform.DOLocalMove(GameRoot.gasRootIcon.transform.position, 0.8f).OnComplete(delegate
			{
				ObjectPool.Recycle(gasFX);
				gasScale.SetActive(true);
				StartCoroutine(Wait(gasScale));
			}).SetEase(Ease.OutBack, 0.4f, 0.3f);
		}

		/// <summary>
		/// The particle is switched off 0.5 seconds later by disableParticlePB, which is invoked by
		/// name.
		/// </summary>
		public void showParticle()
		{
			view.levelUpUI.particleProgressBar.SetActive(true);
			Invoke("disableParticlePB", 0.5f);
		}

		/// <summary>
		/// Only the first entry of the item's RoomID list is compared, so an item naming several
		/// rooms affects only the first one.
		/// </summary>
		public void ShowRevenueRate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
		{
			ItemData itemData = (ItemData)payLoad.data;
			if (itemData.RoomID[0] == roomModel.Info.ID)
			{
				roomModel.RateDisplay = true;
				view.ShowRateDisPlay(roomModel);
			}
		}

		public void OnChangeRevenueRate()
		{
			view.OnChangeRevenueRate(roomModel);
		}

		private void disableParticlePB()
		{
			view.levelUpUI.particleProgressBar.SetActive(false);
		}

		private System.Collections.IEnumerator Wait(GameObject gasScale)
		{
			yield return new WaitForSeconds(0.5f);
			ObjectPool.Recycle(gasScale);
		}

		/// <summary>
		/// In Normal state, a full room first shows the collect-gas effect. CancelInvoke before the
		/// new Invoke makes repeated clicks restart the 0.5-second hide timer instead of stacking
		/// hides. The collection itself goes through NormalState.
		/// </summary>
		private void OnRoomClick()
		{
			switch (globalState.currentState)
			{
			case GameState.Normal:
				if (roomModel.IsUnlocked)
				{
					if (isFullRoom)
					{
						CancelInvoke("deactiveCollectGas");
						view.normalUI.collectGas.SetActive(true);
						isFullRoom = false;
						Invoke("deactiveCollectGas", 0.5f);
						Invoke("gasFly", 0.5f);
					}
					NormalState();
				}
				break;
			case GameState.CoffeTime:
				if (roomModel.IsUnlocked)
				{
					NormalState();
				}
				break;
			case GameState.GatherSurvivor:
				GatherSurvivorState();
				break;
			}
		}

		/// <summary>
		/// The coroutine is started by name because only coroutines started by name can be stopped
		/// by StopCoroutine("CountinousLevelUp") on release.
		/// </summary>
		private void OnLevelUpButtonDown()
		{
			if (roomModel.IsUnlocked)
			{
				StartCoroutine("CountinousLevelUp");
			}
		}

		/// <summary>
		/// Stopping here ends the repeated level-ups as soon as the finger lifts. The icon
		/// background swaps 0.5 seconds later.
		/// </summary>
		private void OnLevelUpButtonRelease()
		{
			view.levelUpUI.sprite.SetInteger("state", 0);
			view.levelUpUI.levelupArrow.Stop();
			Invoke("ChangeIconBG", 0.5f);
			StopCoroutine("CountinousLevelUp");
		}

		private void ChangeIconBG()
		{
			view.levelUpUI.icon_Gb.SetActive(false);
			view.levelUpUI.icon_GbAr.SetActive(true);
		}

		private void OnLevelUpButtonClick()
		{
		}

		/// <summary>
		/// Unlocking is dispatched only for a room that is still locked, so repeated clicks after
		/// unlock do nothing.
		/// </summary>
		private void OnBuildFloorClick()
		{
			if (!roomModel.IsUnlocked)
			{
				roomUnlockSignal.Dispatch(this, roomModel);
			}
		}

		/// <summary>
		/// PlayTapAnimation stops any running PlayReleaseAnimation, and the release animation is
		/// started again last. The release clip therefore plays on every release, in any game
		/// state.
		/// </summary>
		private void OnRoomRelease()
		{
			switch (globalState.currentState)
			{
			case GameState.Normal:
				view.SetClickFeedback();
				PlayTapAnimation();
				break;
			case GameState.CoffeTime:
				view.SetClickFeedback();
				PlayTapAnimation();
				break;
			case GameState.GatherSurvivor:
				GatherSurvivorState();
				break;
			}
			StartCoroutine("PlayReleaseAnimation");
		}

		private void OnRoomDown()
		{
			switch (globalState.currentState)
			{
			case GameState.Normal:
				view.SetClickFeedback();
				PlayTapAnimation();
				break;
			case GameState.CoffeTime:
				view.SetClickFeedback();
				PlayTapAnimation();
				break;
			}
		}

		/// <summary>
		/// After the invite callback dispatches the friend signal, the label is refreshed only if
		/// the count is now above zero. A zero count keeps the red label set in OnRegister.
		/// </summary>
		private void OnClickFacebookButton()
		{
			socialService.InviteFriend(roomModel.FriendIDs, delegate(List<string> friend)
			{
				facebookSignal.Dispatch(roomModel, friend);
				if (roomModel.FacebookFriendNumber > 0)
				{
					view.facebookUI.lbFriendNumber.text = string.Format(ScriptLocalization.Get("TID_ADDFRIEND_3"), roomModel.FacebookFriendNumber) + ((roomModel.FacebookFriendNumber > 1) ? "s" : string.Empty);
					view.facebookUI.lbFriendNumber.color = Color.white;
				}
			});
		}

		/// <summary>
		/// Scales the survivor up slightly in 8 yoyo loops of 2 seconds each, after a random delay
		/// of 1.8 to 2.5 seconds. The sequence itself repeats forever.
		/// </summary>
		private void NormalAnimation()
		{
			sequence = DOTween.Sequence();
			sequence.Insert(0f, view.normalUI.survivorAnimation.transform.DOScale(new Vector3(1.01f, 1.025f, 1f), 2f).SetLoops(8, LoopType.Yoyo).SetEase(Ease.InSine).SetDelay(UnityEngine.Random.Range(1.8f, 2.5f)));
			sequence.SetLoops(-1);
		}

		/// <summary>
		/// Unity calls this on pause and resume. On resume, auto-collect rooms refresh the revenue
		/// text and progress bar from the model, because the countdown may have advanced while
		/// paused.
		/// </summary>
		public void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus && roomModel.IsUnlocked && roomModel.AutoCollectProduction)
			{
				view.SetGasProduction(ZombieMath.ConvertToWackyString(roomModel.CurrentRoomRevenue));
				view.UpdatePosgressBar(roomModel.CurrentLoadingTime / roomModel.TotalLoadingTime);
			}
		}

		/// <summary>
		/// Reached through the dispatcher event and through the view's one-shot signal. It starts a
		/// countdown only for an unlocked room with positive revenue.
		/// </summary>
		private void OnAutoCollectProduction()
		{
			if (roomModel.CurrentRoomRevenue > 0L && roomModel.IsUnlocked)
			{
				StartCoroutine(RevenueCountdown());
			}
		}

		/// <summary>
		/// Clears the gather flag so the survivor can be gathered again. For rooms 9 and below, the
		/// full-blueprint effect is activated only once, because ActiveBluePrintEffect stays true
		/// afterwards.
		/// </summary>
		private void OnCloseButtonClick()
		{
			roomModel.IsGathered = false;
			if (!roomModel.ActiveBluePrintEffect && roomModel.Info.ID <= 9 && globalState.currentState == GameState.Normal && roomModel.BluePrint.TotalBluePrint == 3)
			{
				roomModel.ActiveBluePrintEffect = true;
				if (view.normalUI.bluePrintView != null && view.normalUI.bluePrintView.FullFX != null)
				{
					view.normalUI.bluePrintView.FullFX.SetActive(true);
				}
			}
		}

		private void OnMovingOnStart()
		{
		}

		/// <summary>
		/// In Normal, CoffeTime and Upgrade states, this updates a locked room's build button. Gas
		/// must cover Price, and when blueprints are required all of them must be collected. For
		/// example, with 500 gas, a price of 400 and 2 of 3 blueprints, the button stays disabled.
		/// </summary>
		public void OnUpdateGas()
		{
			if (globalState.currentState == GameState.Normal || globalState.currentState == GameState.CoffeTime || globalState.currentState == GameState.Upgrade)
			{
				if (!roomModel.IsUnlocked)
				{
					if (playerModel.Detail.Gas >= (VellaDor.Big.BigDouble)roomModel.UnlockCondition.Price)
					{
						if (roomModel.UnlockCondition.BlueprintNumber > 0)
						{
							if (roomModel.BluePrint.TotalBluePrint >= roomModel.UnlockCondition.BlueprintNumber)
							{
								view.SetBuildFloorActiveState(true);
							}
							else
							{
								view.SetBuildFloorActiveState(false);
							}
						}
						else
						{
							view.SetBuildFloorActiveState(true);
						}
					}
					else
					{
						view.SetBuildFloorActiveState(false);
					}
				}
			}
			// Only the LevelUp state continues past this point.
			if (globalState.currentState != GameState.LevelUp)
			{
				return;
			}
			if (roomModel.IsUnlocked)
			{
				// Note the inverted argument: false is passed when gas covers NextUpgradePrice,
				// and true when it doesn't.
				if (playerModel.Detail.Gas >= roomModel.NextUpgradePrice)
				{
					view.ActiveLevelUpAction(false);
				}
				else
				{
					view.ActiveLevelUpAction(true);
				}
			}
			else if (!roomModel.IsUnlocked)
			{
				if (playerModel.Detail.Gas >= (VellaDor.Big.BigDouble)roomModel.UnlockCondition.Price)
				{
					if (roomModel.UnlockCondition.BlueprintNumber > 0)
					{
						if (roomModel.BluePrint.TotalBluePrint >= roomModel.UnlockCondition.BlueprintNumber)
						{
							view.SetBuildFloorActiveState(true);
						}
						else
						{
							view.SetBuildFloorActiveState(false);
						}
					}
					else
					{
						view.SetBuildFloorActiveState(true);
					}
				}
				else
				{
					view.SetBuildFloorActiveState(false);
				}
			}
		}

		/// <summary>
		/// Runs one fill cycle after another until it breaks.
		/// </summary>
		public System.Collections.IEnumerator RevenueCountdown()
		{
			while (true)
			{
				view.ToggleFullRoomProgressBar(roomModel.TotalLoadingTime);
				// Fast rooms, with a loading time under 0.2 seconds, skip per-step progress and
				// wait the whole loading time in real seconds. A manual room stops after one such
				// wait and dispatches only if no revenue is pending. An auto-collect room
				// dispatches every cycle and loops.
				if (roomModel.TotalLoadingTime < 0.2f)
				{
					roomModel.CurrentLoadingTime = roomModel.TotalLoadingTime;
					yield return new WaitForRealSeconds(roomModel.TotalLoadingTime);
					if (!roomModel.AutoCollectProduction)
					{
						if (roomModel.CurrentRoomRevenue <= 0L)
						{
							roomRevenueCountdownFinishedSignal.Dispatch(this, roomModel);
						}
						isFullRoom = true;
						view.UpdatePosgressBar(1f);
						yield break;
					}
					roomModel.CurrentLoadingTime = 0f;
					roomRevenueCountdownFinishedSignal.Dispatch(this, roomModel);
				}
				else
				{
					// Progress advances 0.02 per iteration, however much time actually passes. A
					// loading time of 2.0 therefore needs 100 iterations.
					roomModel.CurrentLoadingTime += 0.02f;
					yield return new WaitForSeconds(0.01f);
					if (roomModel.CurrentLoadingTime >= roomModel.TotalLoadingTime)
					{
						if (!showFullProductionEffect)
						{
							showFullProductionEffect = true;
							view.normalUI.spFullGlow.gameObject.SetActive(true);
						}
						view.normalUI.spFullGlow.DOColor(UnityEngine.Color.yellow, 0.3f).SetEase(Ease.Flash);
						// Without auto-collect, the coroutine ends after one fill. isFullRoom
						// becomes true and the finished signal fires only when the room held no
						// revenue. If revenue was already pending it stays false, and NormalState
						// restarts the countdown after the next collection.
						if (!roomModel.AutoCollectProduction)
						{
							view.normalUI.spFullGlow.DOFade(1f, 0.2f);
							if (roomModel.CurrentRoomRevenue <= 0L)
							{
								isFullRoom = true;
								view.normalUI.particle.SetActive(true);
								roomRevenueCountdownFinishedSignal.Dispatch(this, roomModel);
							}
							else
							{
								isFullRoom = false;
							}
							view.UpdatePosgressBar(1f);
							roomModel.CurrentLoadingTime = 0f;
							Invoke("deactiveParticle", 1f);
							yield break;
						}
						// For auto-collect rooms, the glow callback resets the flags, the load
						// restarts from zero, the signal fires, and the loop continues.
						view.normalUI.spFullGlow.DOFade(1f, 0.1f).OnComplete(delegate
						{
							showFullProductionEffect = false;
							isFullRoom = true;
							view.normalUI.particle.SetActive(true);
						});
						roomModel.CurrentLoadingTime = 0f;
						roomRevenueCountdownFinishedSignal.Dispatch(this, roomModel);
					}
					else
					{
						// Between fills, the glow is shown whenever uncollected revenue exceeds
						// 0.5.
						if (roomModel.CurrentRoomRevenue > (VellaDor.Big.BigDouble)0.5)
						{
							view.normalUI.spFullGlow.gameObject.SetActive(true);
						}
						else
						{
							view.normalUI.spFullGlow.gameObject.SetActive(false);
						}
						view.UpdatePosgressBar(roomModel.CurrentLoadingTime / roomModel.TotalLoadingTime);
					}
				}
			}
		}

		private void deactiveParticle()
		{
			view.normalUI.particle.SetActive(false);
		}

		private void deactiveCollectGas()
		{
			view.normalUI.collectGas.SetActive(false);
		}

		private void OnClick()
		{
			switch (globalState.currentState)
			{
			case GameState.Normal:
				if (!roomModel.IsUnlocked)
				{
					roomUnlockSignal.Dispatch(this, roomModel);
				}
				break;
			}
		}

		/// <summary>
		/// Locked rooms get no tap response. The tap effect spawns at the touch point converted to
		/// world space, shifted up by 3 and forward by 10.
		/// </summary>
		private void NormalState()
		{
			if (!roomModel.IsUnlocked)
			{
				return;
			}
			tapSignal.Dispatch(this, roomModel);
			RoomSoundFeedback();
			GameObject tapEffect = ObjectPool.Spawn(ResourceConfig.TapEffect);
			tapEffect.transform.position = Camera.main.ScreenToWorldPoint(view.roomUI.Touch.position) + new Vector3(0f, 3f, 10f);
			// Collection happens only at 1 revenue or more. The tier sound uses powers of ten:
			// below 1e3 plays Tap1, below 1e6 Tap2, below 1e9 Tap3, below 1e12 Tap4, and anything
			// else Tap5. For example, 25,000 plays Tap2.
			if (roomModel.CurrentRoomRevenue >= 1L)
			{
				ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Tap, false);
				SoundFxName fxName = SoundFxName.Tap5;
				double revenue = VellaDor.Big.BigDouble.ToDouble(roomModel.CurrentRoomRevenue);
				if (revenue < Mathf.Pow(10f, 3f))
				{
					fxName = SoundFxName.Tap1;
				}
				else if (revenue < Mathf.Pow(10f, 6f))
				{
					fxName = SoundFxName.Tap2;
				}
				else if (revenue < Mathf.Pow(10f, 9f))
				{
					fxName = SoundFxName.Tap3;
				}
				else if (revenue < Mathf.Pow(10f, 12f))
				{
					fxName = SoundFxName.Tap4;
				}
				ServiceLocator.Get<ISoundEngine>().PlaySFX(fxName, false);
				collecSignal.Dispatch(this, roomModel);
				// Manual countdowns end after one fill, so collecting has to start the next cycle
				// here.
				if (!roomModel.AutoCollectProduction)
				{
					view.normalUI.spFullGlow.DOFade(0f, 0.2f).OnComplete(delegate
					{
						showFullProductionEffect = false;
					});
					StartCoroutine(RevenueCountdown());
				}
			}
		}

		private void RoomSoundFeedback()
		{
		}

		private void LevelUpState()
		{
			if (roomModel.IsUnlocked)
			{
				StartCoroutine("CountinousLevelUp");
			}
		}

		/// <summary>
		/// IsGathered stops a second gather until OnCloseButtonClick clears it. The survivor is
		/// reparented to the car, shrunk to half size and moved to a random local spot on it.
		/// </summary>
		private void GatherSurvivorState()
		{
			if (!roomModel.IsGathered && roomModel.IsUnlocked)
			{
				tk2dSpriteAnimator survivorAnimation = view.normalUI.survivorAnimation;
				roomModel.IsGathered = true;
				GameObject car = ServiceLocator.Get<RestartMovingOnElementView>().car;
				survivorAnimation.transform.SetParent(car.transform);
				survivorAnimation.Sprite.DOScale(Vector3.one / 2f, 0.6f).SetEase(Ease.InBack);
				survivorAnimation.transform.DOLocalMove(new Vector3(UnityEngine.Random.Range(3.5f, 8f), UnityEngine.Random.Range(0.8f, -2f), 0f), 0.4f);
			}
		}

		/// <summary>
		/// Stops the pending release animation and freezes the idle tween so the tap frame shows at
		/// normal scale.
		/// </summary>
		private void PlayTapAnimation()
		{
			StopCoroutine("PlayReleaseAnimation");
			sequence.Pause();
			view.normalUI.survivorAnimation.Play("Tap");
			view.normalUI.survivorAnimation.transform.localScale = Vector3.one;
		}

		/// <summary>
		/// After the release clip's length, the survivor returns to the idle first Tap frame and
		/// the breathing tween resumes.
		/// </summary>
		private System.Collections.IEnumerator PlayReleaseAnimation()
		{
			view.normalUI.survivorAnimation.Play("Release");
			yield return new WaitForSeconds(releaseAnimationTime);
			view.normalUI.survivorAnimation.Play("Tap");
			view.normalUI.survivorAnimation.StopAndResetFrame();
			sequence.Play();
		}

		/// <summary>
		/// The first level-up is dispatched at once, before any gas check. Later ones repeat while
		/// gas covers NextUpgradePrice, which is re-read on every loop. The delay is 0.2 divided by
		/// a count that grows by 0.2 each time, giving 0.2, 0.167, 0.143, 0.125 seconds and so on,
		/// so level-ups speed up. Release stops the coroutine by name.
		/// </summary>
		private System.Collections.IEnumerator CountinousLevelUp()
		{
			roomLeveUpSignal.Dispatch(this, roomModel);
			float count = 1f;
			while (playerModel.Detail.Gas >= roomModel.NextUpgradePrice)
			{
				yield return new WaitForSeconds(0.2f / count);
				count += 0.2f;
				roomLeveUpSignal.Dispatch(this, roomModel);
				ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.UpgradeRoom, false, 0.45f);
			}
			view.levelUpUI.sprite.SetInteger("state", 0);
		}

		/// <summary>
		/// Gives a newly unlocked room the handlers OnRegister skipped. It also stops any running
		/// level-up loop, registers the room with the HUD, resets the progress bar and starts the
		/// first countdown from zero.
		/// </summary>
		public void InitEventWhenUnlockRoomSuccess()
		{
			view.autoCollectProductionSignal.AddOnce(OnAutoCollectProduction);
			StopCoroutine("CountinousLevelUp");
			ServiceLocator.Get<RoomHUDMediator>().AddUnlockedRoom(roomModel);
			view.roomUI.OnClick += OnRoomClick;
			view.roomUI.OnDown += OnRoomDown;
			view.roomUI.OnRelease += OnRoomRelease;
			view.btnLevelUp.OnRelease += OnLevelUpButtonRelease;
			view.btnLevelUp.OnDown += OnLevelUpButtonDown;
			view.SetState(RoomState.NormalState);
			view.SetGasProduction(string.Empty);
			view.UpdatePosgressBar(0f);
			view.UnlockRoom();
			NormalAnimation();
			StartCoroutine(RevenueCountdown());
			view.ShowCharacter(false);
			view.normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(roomModel.RoomRevenuePerSecond));
		}

		/// <summary>
		/// Removes only the level-up and room tap handlers. Dispatcher listeners, the blueprint
		/// click handlers and the Facebook click handler stay attached.
		/// </summary>
		public void ReleaseAllEvent()
		{
			view.btnLevelUp.OnRelease -= OnLevelUpButtonRelease;
			view.btnLevelUp.OnDown -= OnLevelUpButtonDown;
			view.roomUI.OnClick -= OnRoomClick;
			view.roomUI.OnDown -= OnRoomDown;
			view.roomUI.OnRelease -= OnRoomRelease;
		}

		/// <summary>
		/// Only rooms whose RoomID is below the unlocked total, and whose object is active, react.
		/// The payload must be a boxed float. The delay grows with the room ID: RoomID 3 at speed
		/// 27 waits 5 × 13.5 / 27 = 2.5 seconds.
		/// </summary>
		private void YoloBoostAnimation(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
		{
			if (view.RoomID < playerModel.Detail.TotalRoomIDUnlocked && base.gameObject.activeSelf)
			{
				float speed = (float)payLoad.data;
				StartCoroutine(YoloBoostAnimationIE((view.RoomID + 2) * 13.5f / speed));
			}
		}

		/// <summary>
		/// After the delay, the boost animation object is shown for one second and then hidden.
		/// </summary>
		private System.Collections.IEnumerator YoloBoostAnimationIE(float time)
		{
			yield return new WaitForSeconds(time);
			view.yoloBoostAnim.SetActive(true);
			yield return new WaitForSeconds(1f);
			view.yoloBoostAnim.SetActive(false);
		}
	}
}
