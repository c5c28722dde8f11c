/*
 * Drives the blueprint popup. On registration it builds one blueprint view for each room up to the
 * next room to unlock, lays them 35 units apart in a scrolling strip, and keys them by room model
 * so later events can reach them. Navigation comes from the next and previous buttons, the end of
 * a scroll, or a forced jump; each moves the strip's parent to -35 × RoomIndex and calls
 * OnChangeRoom. OnChangeRoom picks the main button's mode (open a box, upgrade, or unlock) from
 * the shown room's blueprint count and lock state. The main button then dispatches the matching
 * signal, while SwapUpgradeButton slides the two buttons between their layouts. Box results arrive
 * through OpenWithBluePrintBox or OpenAllBluePrintBox, which show a congratulations panel until
 * its button returns to the strip at the last opened box's room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class ToolBoxPopupMediator : strange.extensions.mediation.impl.EventMediator, IPopupView
	{
		[Inject]
		public ToolBoxPopupView view { get; set; }

		/// <summary>
		/// Chosen action of the main button; OnChangeRoom and ChangeButtonStateToOpenABox set it,
		/// and OnOpenABoxButtonClick switches on it.
		/// </summary>
		private ButtonClickCommand buttonClickCommand;

		[Inject]
		public RoomViewModelCollection roomViewModelCollection { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public OpenBluePrintBoxSignal openBluePrintBoxSignal { get; set; }

		[Inject]
		public RoomUnlockSignal roomUnlockSignal { get; set; }

		[Inject]
		public UpgradeRoomWithBluePrintSignal upgradeRoomWithBluePrintSignal { get; set; }

		[Inject]
		public RoomUnlockSuccessSignal roomUnlockSuccessSignal { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }

		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		/// <summary>
		/// Input gate: false until Open runs, and cleared while a next or previous slide is
		/// tweening, so main-button and arrow clicks are ignored until the strip settles.
		/// </summary>
		bool isCompleted;

		/// <summary>
		/// Zero-based position of the shown blueprint in the strip; the shown room's ID is
		/// RoomIndex + 1, and the strip parent sits at x = -35 × RoomIndex.
		/// </summary>
		[SerializeField]
		int RoomIndex;

		/// <summary>
		/// One-based room ID of the most recently opened box, fed by the OpenBluePrintBox event,
		/// OpenPart and the two congratulation openers; the Awesome button jumps to index ID - 1.
		/// </summary>
		int mLastRoomIDWhenOpenBlueBox;

		/// <summary>
		/// Read by Close and the Awesome button, which then dispatch zero gas and diamond changes;
		/// nothing in this class sets it.
		/// </summary>
		public bool isDuplicate;

		/// <summary>
		/// Record which button layout SwapUpgradeButton last animated to, so repeated calls with
		/// the same mode don't replay the slide; both start false, so the first call of either mode
		/// always animates.
		/// </summary>
		bool isButtonChangedToUpradeOrBuildState;
		bool isButtonChangedToOpenBoxState;

		public override void OnRegister()
		{
			buttonClickCommand = ButtonClickCommand.OpenABox;
			ServiceLocator.Set<ToolBoxPopupMediator>(this);
            // The key must match the Name property.
            popupController.PopupDict.Add(GamePopup.BluePrintSystem, this);

            // Rooms below ID 10 always use this three-part prefab, so it is loaded once, outside
            // the loop.
            var bluePrint3 = Resources.Load<GameObject>("BluePrint/BluePrint3");
			int index = 0;
			view.bluePrintView.bluePrinPartViewCollection = new Dictionary<IRoomData, BluePrintPartView>();
			foreach (RoomViewModel room in roomViewModelCollection)
			{
				// Stops at the first room beyond the next one to unlock; e.g. with
				// TotalRoomIDUnlocked 5, rooms 1–6 get views. Because of the break, rooms after
				// the first one past that limit are never visited, so the collection is expected
				// in ID order.
				if (room.model.Info.ID > playerData.Detail.TotalRoomIDUnlocked + 1)
				{
					break;
				}

				GameObject bluePrintObject;

                if (room.model.Info.ID < 10)
                {
                    bluePrintObject = UnityEngine.Object.Instantiate(bluePrint3);
                }
                else
                {
                    // Rooms 10 and up pick a prefab by their blueprint part count; e.g.
                    // BlueprintNumber 4 loads BluePrint/BluePrint4.
                    bluePrintObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BluePrint/BluePrint" + room.model.UnlockCondition.BlueprintNumber));
                }

                bluePrintObject.transform.SetParent(view.bluePrintView.BluePrintContent.transform);
                // index counts the views created so far, so the nth view sits at x = 35 × n,
                // matching the -35 × RoomIndex offset that brings it into view.
                bluePrintObject.transform.localPosition = new Vector3(index++ * 35, 0, 0.75f);

                BluePrintPartView bluePrinPartView = bluePrintObject.GetComponent<BluePrintPartView>();
				// The "00" format pads the ID; e.g. room 7 gives blueprint_floor07_empty.
				bluePrinPartView.mainPart.SetSprite("blueprint_floor" + room.model.Info.ID.ToString("00") + "_empty");

				//Unlocked Room and Not Unlocked All part
				if (room.model.Info.ID > 9 && room.model.IsUnlocked == false)
				{
					//Unlocked Room and not unlock, special case, have blueprint with price 0
					if (room.model.IsAbleToBuildWithBluePrint == true)
					{
						//open 3 part and create fx
						for (int i = 1; i <= room.model.UnlockCondition.BlueprintNumber; i++)
						{
							// Opens parts 1 through BlueprintNumber by number, regardless of what
							// BluePrint.Data holds.
							bluePrinPartView.OpenPart(i, room.model.Info.ID);
						}
					}
					else
					{
						//multi open 3 part only
						for (int i = 0; i < room.model.BluePrint.TotalBluePrint; i++)
						{
							// Only the first TotalBluePrint entries of Data are opened; each entry
							// is passed as a part number.
							bluePrinPartView.OpenPart(room.model.BluePrint.Data[i], room.model.Info.ID);
						}
					}
				}
				else
				{
					// Unlocked rooms and every room below ID 10 open each part recorded in Data.
					for (int i = 0; i < room.model.BluePrint.Data.Count; i++)
					{
						bluePrinPartView.OpenPart(room.model.BluePrint.Data[i], room.model.Info.ID);
					}
				}

				// Keyed by the room model instance, so later lookups must pass the same IRoomData
				// object; Dictionary.Add throws if the same model is added twice.
				view.bluePrintView.bluePrinPartViewCollection.Add(room.model, bluePrinPartView);
			}
			view.congratsView.btnAwesome.OnClick += View_congratsView_btnAwesome_OnClick;

			view.bluePrintView.btnNextRoom.OnClick += OnClickNextButton;
			view.bluePrintView.btnPreviousRoom.OnClick += OnClickPreviousButton;
			view.bluePrintView.btnOpenABox.OnClick += OnOpenABoxButtonClick;
			view.bluePrintView.btnBuyABox.OnClick += OnBuyABoxButtonClick;

			// Snaps the strip to a whole room when a scroll ends.
			view.bluePrintView.scrollToolBoxView.OnScrollEnd += View_bluePrintView_scrollToolBoxView_OnScrollEnd;

			//First init
			RoomIndex = 0;
			view.bluePrintView.scrollToolBoxView.maxScrollSpeed = 0;

			// The popup starts hidden.
			gameObject.SetActive(false);
			dispatcher.AddListener(GameEvent.OpenBluePrintBox, OnOpenBluePrintBox);
			dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);

			roomUnlockSuccessSignal.AddListener(OnUnlockRoomSuccess);
		}

		/// <summary>
		/// When the MovingOnFinished event fires, hides the blueprint view of each room with ID 10
		/// or more; CreateBluePrintView reactivates a view when it is reused.
		/// </summary>
		void OnMovingOnFinished()
		{
			foreach (var item in view.bluePrintView.bluePrinPartViewCollection)
			{
				if (item.Key.Info.ID >= 10)
				{
                    item.Value.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Shows one room's blueprint. It reuses and reactivates an existing view or instantiates a
		/// new one, then opens its parts by the same rules as OnRegister.
		/// </summary>
		void CreateBluePrintView(IRoomData room)
		{
			BluePrintPartView bluePrinPartView;
			if (view.bluePrintView.bluePrinPartViewCollection.ContainsKey(room))
			{
				bluePrinPartView = view.bluePrintView.bluePrinPartViewCollection[room];
				bluePrinPartView.gameObject.SetActive(true);
			}
			else
			{
				// Rooms below 10 use the three-part prefab, as in OnRegister.
				var bluePrintObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BluePrint/BluePrint" + (room.Info.ID < 10 ? 3 : room.UnlockCondition.BlueprintNumber)));
				bluePrintObject.transform.SetParent(view.bluePrintView.BluePrintContent.transform);
				// A new view is placed at x = (TotalRoomIDUnlocked + 1) × 35; e.g. with 6 unlocked
				// it goes to 245.
				bluePrintObject.transform.localPosition = new Vector3((playerData.Detail.TotalRoomIDUnlocked + 1) * 35, 0, 0.75f);

				bluePrinPartView = bluePrintObject.GetComponent<BluePrintPartView>();
                bluePrinPartView.mainPart.SetSprite("blueprint_floor" + room.Info.ID.ToString("00") + "_empty");

                view.bluePrintView.bluePrinPartViewCollection.Add(room, bluePrinPartView);
			}

			// Same part-opening rules as OnRegister: locked rooms from 10 up open by build
			// readiness, all others open every Data entry.
			if (room.Info.ID > 9 && room.IsUnlocked == false)
			{
                    //Unlocked Room and not unlock, special case, have blueprint with price 0
                    if (room.IsAbleToBuildWithBluePrint == true)
					{
						//open 3 part and create fx
						for (int i = 1; i <= room.UnlockCondition.BlueprintNumber; i++)
						{
							bluePrinPartView.OpenPart(i, room.Info.ID);
						}
					}
					else
					{
						//multi open 3 part only
						for (int i = 0; i < room.BluePrint.TotalBluePrint; i++)
						{
							bluePrinPartView.OpenPart(room.BluePrint.Data[i], room.Info.ID);
						}
					}
			}
			else
			{
				for (int i = 0; i < room.BluePrint.Data.Count; i++)
				{
					bluePrinPartView.OpenPart(room.BluePrint.Data[i], room.Info.ID);
				}
			}
		}

		/// <summary>
		/// Handles a finished unlock. Rooms from 10 up get their blueprints reset after a delay.
		/// Unless room 15 was the one unlocked, the next room's blueprint is created and the next
		/// arrow pops in.
		/// </summary>
		void OnUnlockRoomSuccess(RoomMediator roomMediator, IRoomData roomData)
		{
			if (roomData.Info.ID >= 10)
			{
				// == on the interface type compares references, so this finds the view model
				// holding this exact model object.
				RoomViewModel roomViewModel = roomViewModelCollection.Find(e => e.model == roomData);
				if (roomViewModel != null)
				{
					routineRunner.StartCoroutine(ResetRoomBluePrint(roomViewModel));
				}
			}

			if (roomMediator.roomModel.Info.ID == 15) return;

			// The model of the found room is used without a null check, so a room with the next ID
			// must exist in the collection.
			RoomViewModel nextRoomViewModel = roomViewModelCollection.Find((e) => e.model.Info.ID == roomMediator.roomModel.Info.ID + 1);
			view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
			view.bluePrintView.btnNextRoom.transform.DOScale(Vector3.one, 0.3f).SetEase(DG.Tweening.Ease.OutBack);
			CreateBluePrintView(nextRoomViewModel.model);
		}

		void OnOpenBluePrintBox(IEvent payLoad)
		{
			// The payload must be a boxed int room ID; any other type makes the cast throw.
			mLastRoomIDWhenOpenBlueBox = (int)payLoad.data;
		}

		void View_bluePrintView_scrollToolBoxView_OnScrollEnd()
		{
			// Clamps to the strip's extent: 490 / 35 = 14, so the index runs 0 to 14, i.e. rooms 1
			// to 15.
			float posX = Mathf.Clamp(view.bluePrintView.BluePrintContent.transform.parent.localPosition.x, -490, 0);
			// Rounds to the nearest slot; e.g. x = -200 gives 200 / 35 ≈ 5.71, so index 6.
			int roomIndex = Mathf.RoundToInt(posX * -1 / 35);

			// Caps the index at TotalRoomIDUnlocked, the slot of the next room to unlock; e.g.
			// with 5 unlocked, index 6 becomes 5, which is room 6.
			if (roomIndex + 1 > playerData.Detail.TotalRoomIDUnlocked)
			{
				roomIndex = playerData.Detail.TotalRoomIDUnlocked;
			}

			ForceViewBluePrintAtRoom(roomIndex, 0.3f);
		}

		/// <summary>
		/// Moves the strip so the given index is in view and, if the index changed, refreshes the
		/// room and the arrows. The default duration is so short that the move is effectively a
		/// jump.
		/// </summary>
		void ForceViewBluePrintAtRoom(int roomIndex, float movementTime = 0.003f)
		{
			view.bluePrintView.BluePrintContent.transform.parent.DOLocalMoveX(-35 * roomIndex, movementTime).SetEase(DG.Tweening.Ease.OutBack);

			// For the same index only the position tween runs, with no refresh.
			if (RoomIndex != roomIndex)
			{
				Debugger.Log("Room INdex " + RoomIndex);
				RoomIndex = roomIndex;
				// Adding 1 turns the index into a room ID.
				OnChangeRoom(RoomIndex + 1);

				//--------------Show other room
				if (RoomIndex == 0)
				{
					view.bluePrintView.btnPreviousRoom.gameObject.SetActive(false);
					view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
				}
				else if (RoomIndex == playerData.Detail.TotalRoomIDUnlocked || RoomIndex == 14)
				{
					view.bluePrintView.btnPreviousRoom.gameObject.SetActive(true);
					view.bluePrintView.btnNextRoom.gameObject.SetActive(false);
				}

				// These checks run after the branch above and can override it: any index from 1
				// shows the previous arrow, and any index below TotalRoomIDUnlocked other than 14
				// shows the next arrow.
				if (RoomIndex >= 1)
				{
					view.bluePrintView.btnPreviousRoom.gameObject.SetActive(true);
				}

				if (RoomIndex <= playerData.Detail.TotalRoomIDUnlocked - 1 && RoomIndex != 14)
				{
					view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
				}
			}
		}

		void OnOpenABoxButtonClick()
		{
			// Ignored before Open and while an arrow slide is in progress.
			if (isCompleted == false) return;
			RoomViewModel roomViewModel = null;
			switch (buttonClickCommand)
			{
				case ButtonClickCommand.OpenABox:
					openBluePrintBoxSignal.Dispatch();
					view.bluePrintView.lbTotalBluePrint.text = playerData.Detail.Toolbox.ToString();
					break;
				case ButtonClickCommand.Upgrade:
					// The shown room is the one whose ID - 1 equals RoomIndex.
					roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID - 1 == RoomIndex);
					view.bluePrintView.buildFloorIconObj.SetActive(false);
					view.bluePrintView.openABoxIconObj.SetActive(true);
					view.bluePrintView.lbCompletedText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_7"), I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName));
					upgradeRoomWithBluePrintSignal.Dispatch(roomViewModel.model, roomViewModel.view.GetComponent<RoomMediator>());
					SwapUpgradeButton(false);
					view.bluePrintView.lbUpgradeOrBuildRoom.text = "    " + GetLbUpgradeOrBuildRoomText();
					view.bluePrintView.lbBuildItOrUpgrade.text = string.Empty;
					roomViewModel.view.ResetSmallBluePrint();

					// Puts the main button back into open-box mode and fades it by the toolbox
					// count.
					ChangeButtonStateToOpenABox();

					//Create Fx
					GameObject doubleProfitFX = ObjectPool.Spawn(ResourceConfig.FXBluePrintDoubleProfit);
					// The effect is parented to this room's big blueprint and stored as its
					// UnlockedFX.
					doubleProfitFX.transform.SetParent(view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].transform);
					doubleProfitFX.GetComponent<FXBluePrintDoubleProfit>().ChangeMessage(I2.Loc.ScriptLocalization.Get("TID_LEVELUP_9"));
					GameUtils.ResetToDefaultValue(doubleProfitFX.transform);
					view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].UnlockedFX = doubleProfitFX;

					// Clears both the small and the big blueprint two seconds later.
					routineRunner.StartCoroutine(ResetRoomBluePrint(roomViewModel));

					string roomName = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
					// Rooms 9 and 8 get short names in the title.
					if (roomViewModel.model.Info.ID == 9)
					{
						roomName = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_1");
					}
					else if (roomViewModel.model.Info.ID == 8)
					{
						roomName = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_2");
					}

					// e.g. an upgrade count of 2 gives "<name> +2"; a count of 0 shows the plain
					// name.
					view.lbTitle.text = (roomViewModel.model.DoubleProfitUpgradeTime >= 1) ? roomName + " +" + roomViewModel.model.DoubleProfitUpgradeTime : roomName;
					break;

				case ButtonClickCommand.UnlockRoom:
					roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == RoomIndex + 1);
					// Unlocks only when gas covers the price; otherwise the click does nothing.
					if (roomViewModel.model.UnlockCondition.BigPrice <= playerData.Detail.Gas)
					{
						roomUnlockSignal.Dispatch(roomViewModel.view.GetComponent<RoomMediator>(), roomViewModel.model);

						GameObject fx = ObjectPool.Spawn(ResourceConfig.FXBluePrintDoubleProfit);
						fx.transform.SetParent(view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].transform);
						GameUtils.ResetToDefaultValue(fx.transform);
						fx.GetComponent<FXBluePrintDoubleProfit>().ChangeMessage(string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_8"), I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName)));
						view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].UnlockedFX = fx;

						SwapUpgradeButton(false);
						view.bluePrintView.lbUpgradeOrBuildRoom.text = "    " + GetLbUpgradeOrBuildRoomText();
						view.bluePrintView.lbBuildItOrUpgrade.text = string.Empty;

						ChangeButtonStateToOpenABox();
						view.bluePrintView.buildFloorIconObj.SetActive(false);
						view.bluePrintView.openABoxIconObj.SetActive(true);
						routineRunner.StartCoroutine(ResetRoomBluePrint(roomViewModel));
					}
					break;

				default: break;
			}
		}

		/// <summary>
		/// Opens the shop on the diamond upgrade page after calling
		/// ButtonController.OpenAllButton(false).
		/// </summary>
		void OnBuyABoxButtonClick()
		{
			//Open Shop
			ServiceLocator.Get<ButtonController>().OpenAllButton(false);
			ServiceLocator.Get<ShopViewToggleGroup>().ActiveUpgradeByDiamondView();
			ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
		}

		/// <summary>
		/// Records the room as the last opened box and opens one part of its big blueprint. The
		/// room must already have a view, or the dictionary indexer throws KeyNotFoundException.
		/// </summary>
		public void OpenPart(int partIndex, IRoomData room)
		{
			mLastRoomIDWhenOpenBlueBox = room.Info.ID;
			view.bluePrintView.bluePrinPartViewCollection[room].OpenPart(partIndex, room.Info.ID);
		}

		void OnClickNextButton()
		{
			if (isCompleted == false) return;
			// Index TotalRoomIDUnlocked already shows the next room to unlock, the furthest
			// reachable slot.
			if (RoomIndex == playerData.Detail.TotalRoomIDUnlocked) return;
			// Blocks further clicks until the tween's OnComplete sets the flag again.
			isCompleted = false;

			view.bluePrintView.BluePrintContent.transform.parent.DOLocalMoveX(view.bluePrintView.BluePrintContent.transform.parent.localPosition.x - 35, 0.3f).SetEase(DG.Tweening.Ease.OutBack).OnComplete(() =>
			{
				RoomIndex++;
				Debugger.Log("Click Next " + RoomIndex);
				// Hides the next arrow at the last reachable index, or at index 14 (room 15) when
				// TotalRoomIDUnlocked is 15.
				if (RoomIndex == playerData.Detail.TotalRoomIDUnlocked || (RoomIndex == 14 && playerData.Detail.TotalRoomIDUnlocked == 15))
				{
					view.bluePrintView.btnNextRoom.gameObject.SetActive(false);
				}
				// On leaving index 0, the previous arrow pops in from zero scale.
				if (RoomIndex == 1)
				{
					view.bluePrintView.btnPreviousRoom.gameObject.SetActive(true);
					view.bluePrintView.btnPreviousRoom.transform.localScale = Vector3.zero;
					view.bluePrintView.btnPreviousRoom.transform.DOScale(Vector3.one, 0.3f).SetEase(DG.Tweening.Ease.OutBack);
				}
				isCompleted = true;
			});
			// Runs before the tween finishes, while RoomIndex still holds the old value, so +2
			// names the room about to be shown; e.g. from index 3 (room 4) it refreshes room 5.
			OnChangeRoom(RoomIndex + 2);
		}

		void OnClickPreviousButton()
		{
			if (isCompleted == false) return;
			if (RoomIndex == 0) return;
			isCompleted = false;

            view.bluePrintView.BluePrintContent.transform.parent.DOLocalMoveX(view.bluePrintView.BluePrintContent.transform.parent.localPosition.x + 35, 0.3f).SetEase(DG.Tweening.Ease.OutBack).OnComplete(() =>
			{
				RoomIndex--;
				if (RoomIndex == 0)
				{
					view.bluePrintView.btnPreviousRoom.gameObject.SetActive(false);
				}
				// Pops the next arrow back in only if it was hidden.
				if (RoomIndex <= playerData.Detail.TotalRoomIDUnlocked - 1 && view.bluePrintView.btnNextRoom.gameObject.activeSelf == false)
				{
					view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
					view.bluePrintView.btnNextRoom.transform.localScale = Vector3.zero;
					view.bluePrintView.btnNextRoom.transform.DOScale(Vector3.one, 0.3f).SetEase(DG.Tweening.Ease.OutBack);
				}
				isCompleted = true;
			});
			// Also runs before the decrement; from index 3 (room 4) this passes 3, the room at the
			// new index 2.
			OnChangeRoom(RoomIndex);
		}

		/// <summary>
		/// Sets the title and the main button's mode, labels and fades for one room ID, not an
		/// index.
		/// </summary>
		void OnChangeRoom(int RoomID)
		{
			view.bluePrintView.lbBuildItOrUpgrade.text = string.Empty;
			view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1, 0.2f);

			// If the price label was showing, switches back to the open-box icon before the
			// branches below decide the final icons.
			if (view.bluePrintView.lbUnlockedPrice.gameObject.activeSelf)
			{
				view.bluePrintView.openABoxIconObj.SetActive(true);
				view.bluePrintView.buildFloorIconObj.SetActive(false);
			}

			RoomViewModel roomViewModel = null;
			// A room ID of 0 falls back to room 1, e.g. after a jump to index -1.
			if (RoomID == 0)
			{
				RoomID = 1;
			}
			roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == RoomID);

			string roomName = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
			// Shortens long names by matching text in the lowercased localized name, so which
			// names match depends on the current language.
			if (roomName.ToLower().Contains("water"))
			{
				roomName = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_2");
			}
			else if (roomName.ToLower().Contains("communication"))
			{
				roomName = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_1");
			}

            Debug.Log(roomName);

			view.lbTitle.text = (roomViewModel.model.DoubleProfitUpgradeTime >= 1) ? roomName + " +" + roomViewModel.model.DoubleProfitUpgradeTime : roomName;

			// Looked up with the same ID, so this is the same room as roomViewModel.
			RoomViewModel curRoomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == RoomID);

			view.bluePrintView.lbUnlockedPrice.text = string.Empty;

			//Elevator -> Restaurant - 9 room
			if (RoomID <= 9)
			{
				if (curRoomViewModel.model.BluePrint.TotalBluePrint == 3)
				{
					view.bluePrintView.lbUnlockedPrice.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE");
					view.bluePrintView.buildFloorIconObj.SetActive(true);
					view.bluePrintView.openABoxIconObj.SetActive(false);
					view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1, 0.5f);
					view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
					view.bluePrintView.lbUpgradeOrBuildRoom.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_4");
					view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_4");
					SwapUpgradeButton(true);
					buttonClickCommand = ButtonClickCommand.Upgrade;
					view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_5");
					view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1, 0.5f);

					view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
				}
				else
				{
					view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_9");
					view.bluePrintView.lbUpgradeOrBuildRoom.text = "    " + GetLbUpgradeOrBuildRoomText();
					SwapUpgradeButton(false);
					ChangeButtonStateToOpenABox();
				}
			}
			else
			{
				// Pops the price label from 60% scale.
				view.bluePrintView.lbUnlockedPrice.transform.localScale = Vector3.one * 0.6f;
				view.bluePrintView.lbUnlockedPrice.transform.DOScale(Vector3.one, 0.3f).SetEase(DG.Tweening.Ease.OutBack);

				if (curRoomViewModel.model.IsUnlocked == true)
				{
					//Have any blue print part that not open
					if (curRoomViewModel.model.UnlockCondition.BlueprintNumber > curRoomViewModel.model.BluePrint.TotalBluePrint)
					{
						view.bluePrintView.buildFloorIconObj.SetActive(false);
						view.bluePrintView.openABoxIconObj.SetActive(true);
						view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_9");
						view.bluePrintView.lbUpgradeOrBuildRoom.text = "    " + GetLbUpgradeOrBuildRoomText();
						ChangeButtonStateToOpenABox();
						SwapUpgradeButton(false);
						return;
					}

					// An unlocked room with all parts collected gets a free upgrade.
					view.bluePrintView.buildFloorIconObj.SetActive(true);
					view.bluePrintView.openABoxIconObj.SetActive(false);
					view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1, 0.5f);
					view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
					view.bluePrintView.lbUnlockedPrice.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE");
					view.bluePrintView.lbUpgradeOrBuildRoom.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_4");
					view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_4");
					view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_5");

					SwapUpgradeButton(true);
					buttonClickCommand = ButtonClickCommand.Upgrade;
				}
				else
				{
					// A locked room with all parts collected can be unlocked for gas, with its
					// price formatted by ZombieMath.ConvertToWackyString.
					if (curRoomViewModel.model.BluePrint.TotalBluePrint >= curRoomViewModel.model.UnlockCondition.BlueprintNumber)
					{
						view.bluePrintView.buildFloorIconObj.SetActive(true);
						view.bluePrintView.openABoxIconObj.SetActive(false);
						buttonClickCommand = ButtonClickCommand.UnlockRoom;
						SwapUpgradeButton(true);
						view.bluePrintView.lbCompletedText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_7"), I2.Loc.ScriptLocalization.Get(curRoomViewModel.model.Info.DisplayName));
						view.bluePrintView.lbUnlockedPrice.text = ZombieMath.ConvertToWackyString(curRoomViewModel.model.UnlockCondition.BigPrice, 2);
						view.bluePrintView.lbUpgradeOrBuildRoom.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_3");

						// Affordable shows full opacity; otherwise half opacity and another hint.
						// The click still reaches OnOpenABoxButtonClick, which checks the gas
						// again.
						if (curRoomViewModel.model.UnlockCondition.BigPrice <= playerData.Detail.Gas)
						{
							view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1, 0.5f);
							view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_10");
						}
						else
						{
							view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(0.5f, 0.5f);
							view.bluePrintView.lbCompletedText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_7"), I2.Loc.ScriptLocalization.Get(curRoomViewModel.model.Info.DisplayName));
							view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_6");
						}
					}
					else
					{
						// A locked room still missing parts stays in open-box mode.
						view.bluePrintView.buildFloorIconObj.SetActive(false);
						view.bluePrintView.openABoxIconObj.SetActive(true);
						view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_1");
						view.bluePrintView.lbUpgradeOrBuildRoom.text = "    " + GetLbUpgradeOrBuildRoomText();
						ChangeButtonStateToOpenABox();
						SwapUpgradeButton(false);
					}
				}
			}
		}

		/// <summary>
		/// Sets open-box mode and dims the button and icon to half opacity when no toolboxes are
		/// left; the click itself is not blocked here.
		/// </summary>
		void ChangeButtonStateToOpenABox()
		{
			buttonClickCommand = ButtonClickCommand.OpenABox;
			if (playerData.Detail.Toolbox > 0)
			{
				view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1.0f, 0.5f);
				view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
			}
			else
			{
				view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(0.5f, 0.5f);
				view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(0.5f, 0.5f);
			}
		}

		/// <summary>
		/// Coroutine: shows the completed text, waits two seconds, then clears the room's small
		/// blueprint and hides every part of its big one. The room must have an entry in the
		/// part-view dictionary.
		/// </summary>
		IEnumerator ResetRoomBluePrint(RoomViewModel roomViewModel)
		{
			view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_9");
			yield return new WaitForSeconds(2f);
			roomViewModel.view.ResetSmallBluePrint();
			ResetBigBluePrint(roomViewModel);
		}

		void ResetBigBluePrint(RoomViewModel roomViewModel)
		{
			view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].HideAllPart();
		}

		void SwapUpgradeButton(bool isUpgradeOrBuild)
		{
			if (isUpgradeOrBuild)
			{
				if (isButtonChangedToUpradeOrBuildState == false)
				{
					// Stops any layout tween still running before the buy button shrinks and
					// slides.
					view.bluePrintView.btnBuyABox.transform.DOKill(false);
					view.bluePrintView.btnBuyABox.transform.DOScale(Vector3.one * 0.3f, 0.3f);
					// After sliding under the main button at x 26, the buy button is deactivated.
					view.bluePrintView.btnBuyABox.transform.DOLocalMoveX(26f, 0.3f).SetEase(DG.Tweening.Ease.OutBack).OnComplete(() =>
					{
						view.bluePrintView.btnBuyABox.gameObject.SetActive(false);
					});

					view.bluePrintView.btnOpenABox.transform.localScale = Vector3.one * 1f;
					view.bluePrintView.btnOpenABox.transform.DOLocalMoveX(26f, 0.3f).SetEase(DG.Tweening.Ease.OutBack).OnComplete(() =>
					{
						view.bluePrintView.btnOpenABox.transform.DOScale(Vector3.one, 0.3f).SetEase(DG.Tweening.Ease.OutBack);
					});

					isButtonChangedToUpradeOrBuildState = true;
				}
				isButtonChangedToOpenBoxState = false;
			}
			else
			{
				if (view.bluePrintView.btnBuyABox.gameObject.activeSelf == false)
				{
					view.bluePrintView.btnBuyABox.gameObject.SetActive(true);
				}

				if (isButtonChangedToOpenBoxState == false)
				{
					// Killing without completing drops a pending OnComplete that would deactivate
					// the buy button, which was just reactivated above.
					view.bluePrintView.btnBuyABox.transform.DOKill(false);
					view.bluePrintView.btnBuyABox.transform.DOScale(Vector3.one, 0.3f);
					view.bluePrintView.btnBuyABox.transform.DOLocalMoveX(13, 0.3f).SetEase(DG.Tweening.Ease.OutBack);
					view.bluePrintView.btnOpenABox.transform.DOLocalMoveX(36.5f, 0.3f).SetEase(DG.Tweening.Ease.OutBack);
					isButtonChangedToOpenBoxState = true;
				}
				isButtonChangedToUpradeOrBuildState = false;
			}
		}

		void View_congratsView_btnAwesome_OnClick()
		{
			if (isDuplicate)
			{
				// For a duplicate result, dispatches gas and diamond changes of zero.
				changeGasSignal.Dispatch((BigDouble)0L);
				changeDiamondSignal.Dispatch((BigDouble)0L);
			}
			view.congratsObject.gameObject.SetActive(false);
			view.bluePrintViewObject.SetActive(true);
			// Punches the scale, then restores scale 1 when the punch ends.
			view.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f, 3, 1).OnComplete(() =>
			{
				view.transform.localScale = Vector3.one;
			});
			// Jumps to the last opened box's room; ID - 1 is its index.
			ForceViewBluePrintAtRoom(mLastRoomIDWhenOpenBlueBox - 1);
			ServiceLocator.Get<OpenBlueBoxMediator>().RecycleBluePrintFX();
		}

		public void OpenWithBluePrintBox(int roomID, bool isDuplicated = false)
		{
			mLastRoomIDWhenOpenBlueBox = roomID;

			view.congratsObject.partThree.gameObject.SetActive(false);
			view.congratsObject.partFour.gameObject.SetActive(false);
			view.congratsObject.partSix.gameObject.SetActive(false);
			view.congratsObject.partEight.gameObject.SetActive(false);

			// The condition reduces to currentPopup != this: the popup opens unless it is already
			// the current one.
			if ((popupController.currentPopup != null && popupController.currentPopup != this) || popupController.currentPopup == null)
			{
				popupController.Open(this);
			}

			view.congratsObject.gameObject.SetActive(true);
			view.congratsObject.ShowDuplicated(false);
			
            view.bluePrintViewObject.SetActive(false);
            if (isDuplicated)
            {
                view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_11");
            }
            else
            {
                view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_2");
            }

            Debug.Log("Last Room ID " + mLastRoomIDWhenOpenBlueBox);
			
			// The room ID must exist in the collection, since its model is read without a null
			// check.
			RoomViewModel roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == mLastRoomIDWhenOpenBlueBox);

            view.congratsObject.lbPartInfo.text = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
		}

		/// <summary>
		/// Works like OpenWithBluePrintBox, but shows the open-all layout and always uses the
		/// normal title.
		/// </summary>
		public void OpenAllBluePrintBox(int roomID)
		{
            mLastRoomIDWhenOpenBlueBox = roomID;

			view.congratsObject.partThree.gameObject.SetActive(false);
			view.congratsObject.partFour.gameObject.SetActive(false);
			view.congratsObject.partSix.gameObject.SetActive(false);
			view.congratsObject.partEight.gameObject.SetActive(false);

			if ((popupController.currentPopup != null && popupController.currentPopup != this) || popupController.currentPopup == null)
			{
				popupController.Open(this);
			}

			view.congratsObject.gameObject.SetActive(true);
			view.congratsObject.ShowOpenAll();
			view.bluePrintViewObject.SetActive(false);
            view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_2");

            Debug.Log("Last Room ID " + mLastRoomIDWhenOpenBlueBox);

			RoomViewModel roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == mLastRoomIDWhenOpenBlueBox);
			view.congratsObject.lbPartInfo.text = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
		}

		public void Open()
		{
			// Enables the main button and the arrows.
			isCompleted = true;
			view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_FLOOR");
			view.congratsObject.gameObject.SetActive(false);
			view.bluePrintViewObject.SetActive(true);
			view.bluePrintView.lbTotalBluePrint.text = playerData.Detail.Toolbox.ToString();
			if (playerData.Detail.Toolbox > 0)
			{
				view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(1.0f, 0.5f);
			}
			else
			{
				view.bluePrintView.btnOpenABox.transform.DoFadeIncludeChildren(0.5f, 0.5f);
			}
			// Refreshes for the current index, which is kept from the last time the popup was
			// shown.
			OnChangeRoom(RoomIndex + 1);
			PopupController.OpenWithAnimate(transform);
		}

		/// <summary>
		/// Jumps the strip to the index of the given room ID, setting up that room's state, before
		/// opening the popup.
		/// </summary>
		public void ViewBluePrintWithRoomID(int roomID)
		{
			ForceViewBluePrintAtRoom(roomID - 1);
			popupController.Open(this);
		}

		public void Close()
		{
			if (isDuplicate == true)
			{
				changeGasSignal.Dispatch((BigDouble)0L);
				changeDiamondSignal.Dispatch((BigDouble)0L);
			}
			PopupController.CloseWithAnimate(transform);
		}

		/// <summary>
		/// Matches the key registered in PopupDict during OnRegister.
		/// </summary>
		public GamePopup Name
		{
			get { return GamePopup.BluePrintSystem; }
		}

		/// <summary>
		/// Picks the label text by whether the player has 10 or more toolboxes; callers prefix it
		/// with four spaces.
		/// </summary>
		string GetLbUpgradeOrBuildRoomText()
		{
			if (playerData.Detail.Toolbox >= 10)
			{
				return I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_5");
			}
			return I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_2");
		}
	}
}
