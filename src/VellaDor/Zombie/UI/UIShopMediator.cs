/*
 * Drives the shop popup: three horizontally scrolling lists of items paid for in gas, survivors
 * and diamonds, plus a settings tab with audio, notification, rating, contact and cloud-sync
 * controls. When LoadDataSuccess arrives, OnLoadDataSuccess trims and orders the item data,
 * creates up to ten item views per list from a template, and then hides the popup. Each later
 * OnEnable or room unlock re-sorts the data and rebinds the pooled views through
 * GenerateItemBaseOnOriginal. Purchase events slide the remaining items left within the visible
 * slots and pull in the next data item, while currency update events re-evaluate which views are
 * enabled. The data lists, view pools and last-shown-ID fields are shared by all these paths, so
 * OnLoadDataSuccess must run before the popup is first enabled.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Zombie.UI;
using System.Collections.Generic;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using System;
using VellaDor.Utils;
using VellaDor.Big;
using System.Linq;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Service.Server;
using VellaDor.HTTP;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Registers itself in the ServiceLocator and in the popup controller's dictionary under
	/// GamePopup.Shop, so other code can reach it both ways.
	/// </summary>
	public class UIShopMediator : strange.extensions.mediation.impl.EventMediator, IPopupView
	{
        #region cache
		/// <summary>
		/// Set by GenerateItem during the first build to the view of an affordable TapUpgrade item
		/// priced below 1; it stays null when no such item is built then.
		/// </summary>
		public UIItemElementView firstArmyFingerItem;
		/// <summary>
		/// Set by GenerateItem to the last affordable CarUpgrade view created in the first build.
		/// </summary>
		public UIItemElementView firstCarItemUgrade;
		/// <summary>
		/// Pools of every view created for each list. A view is added only when it is first created
		/// and is reused by every later rebind, so the shown list is always a prefix of its pool.
		/// </summary>
		private List<UIItemElementView> gasObjectOrginalCollection;
		private List<UIItemElementView> survivorObjectOrginalCollection;
		private List<UIItemElementView> diamondObjectOrginalCollection;
		/// <summary>
		/// Views currently showing data, in slot order, at most ten. When this list is empty, the
		/// BuyAll object is shown.
		/// </summary>
		public List<UIItemElementView> survivorItemViewCollection;
		/// <summary>
		/// Only the first ten entries have views; later entries wait until a purchase frees a slot.
		/// </summary>
		private ListItemData survivorItemDataCollection;
		public List<UIItemElementView> gasItemViewCollection;
		private ListItemData gasItemDataCollection;
		public List<UIItemElementView> diamondItemViewCollection;
		private ListItemData diamondItemDataCollection;
		/// <summary>
		/// TapUpgrade items from the original diamond data whose value is above the player's
		/// current tap bonus. They are sorted by ItemValue ascending, so a Find for the first
		/// higher value yields the next tier.
		/// </summary>
		private List<ItemData> tapItemDataCollection;
		/// <summary>
		/// CarUpgrade items above the current car distance bonus, kept in the original data order.
		/// </summary>
		private List<ItemData> carItemUpdateCollection;
		/// <summary>
		/// ThreeBoxes and SpecialBluePrintBox items, saved before they are stripped from the
		/// diamond list so GenerateOnEnable can add them back once the 9th room is unlocked.
		/// </summary>
		private List<ItemData> toolBoxDataCollection;
		/// <summary>
		/// CarUpgrade items present in the diamond list at load time, added back by
		/// GenerateOnEnable after the first MovingOnFinished.
		/// </summary>
		private List<ItemData> carDataCollection;
		/// <summary>
		/// The OneBox gas item, held outside the gas list between rebuilds so GenerateOnEnable can
		/// decide where to insert it.
		/// </summary>
		private ItemData oneToolBoxGas;

		/// <summary>
		/// Loaded in OnLoadDataSuccess. GenerateItemBaseOnOriginal clones it whenever a pool is
		/// shorter than the data, so it must be loaded before any rebind.
		/// </summary>
		private GameObject itemTemplate;
		/// <summary>
		/// ID of the data item in the last visible slot of each list. ReArrangeItemWhenBuySuccess
		/// searches for it to find the next item to reveal.
		/// </summary>
		private int lastGasItemID = 0;
		private int lastDiamondItemID = 0;
		private int lastSurvivorItemID = 0;
		/// <summary>
		/// The "Content" children of the three scroll areas, cached in OnRegister and moved back to
		/// the start on each enable.
		/// </summary>
		private Transform gasContent;
		private Transform survivorContent;
		private Transform diamondContent;
        #endregion

        [Inject]
		public UIShopView shopView { get; set; }

		[Inject]
		public BuyItemSignal buyItemSignal { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModelCollection { get; set; }

		[Inject]
		public TotalItemData totalItemData { get; set; }

		[Inject]
		public IPlayerData playerModel { get; set; }

		[Inject]
		public OpenBluePrintBoxSignal openBluePrintBoxSignal {get;set;}

		[Inject]
		public ChangeToolboxSignal changeToolboxSignal {get;set;}

		[Inject]
		public INotificationService notificationService { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject]
		public PlayerDataResponse playerDataResponse { get; set; }

		[Inject(SocialServiceProvider.GooglePlay)]
		public ISocialService gameSocialService { get; set; }

		/// <summary>
		/// Subscribes to tab changes on the shared toggle group found through the ServiceLocator.
		/// </summary>
		void Start ()
        {
            ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += OnTabChanged;
		}

		/// <summary>
		/// BuyAll is hidden on every tab change and shown again only when the selected gas or
		/// survivor tab has no item views.
		/// </summary>
		void OnTabChanged (tk2dUIToggleButtonGroup toggleGroup)
		{
			shopView.BuyAll.SetActive(false);
			// The settings tab refreshes the login and sync icons.
			if(toggleGroup.SelectedIndex == (int)ShopTabDefine.GasUpgrade) {
				// Only an empty view list counts here; a tab whose items exist but are all
				// disabled keeps BuyAll hidden.
				if(gasItemViewCollection.Count == 0)
				{
					shopView.BuyAll.SetActive(true);
				}
			}
			if(toggleGroup.SelectedIndex == (int)ShopTabDefine.SurvivorUpgrade) {
				if(survivorItemViewCollection.Count == 0)
				{
					shopView.BuyAll.SetActive(true);
				}
            }

            if(toggleGroup.SelectedIndex == (int)ShopTabDefine.Settings)
            {
                Debugger.Log("One ");
                if (!gameSocialService.IsLogin)
                {
                    shopView.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOff);
                }
                else
                {
                    shopView.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOn);
                }
                // Sync is offered only when the network is reachable and the player is logged in;
                // if either is missing, the unable state is shown.
                if (HTTPRequestManager.IsInternetAvailable() && gameSocialService.IsLogin)
                {
                    shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_ABLE_TO_SYNC_INFO");
                    shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOn);
                }
                else
                {
                    shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_UNABLE_TO_SYNC_INFO");
                    shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
                }
            }
		}

		void OnDisable ()
		{
		}

		/// <summary>
		/// Rebuilds the gas, survivor and diamond lists from their data, and also runs as the
		/// UnlockRoomSuccess listener. The data lists are sorted and extended first, then the views
		/// are rebound, and last the enable states are refreshed.
		/// </summary>
		public void GenerateOnEnable ()
		{
			// The OneBox item was inserted on the previous run, so it is pulled out first to keep
			// a single copy.
			if (gasItemDataCollection.Find (e => e.ItemType == ItemType.OneBox) != null) {
				oneToolBoxGas = gasItemDataCollection.Find (e => e.ItemType == ItemType.OneBox);
				gasItemDataCollection.Remove (oneToolBoxGas);
			}

			// The OneBox item is offered only after the 9th room is unlocked. If it is affordable,
			// it is inserted after sorting and so leads the list. Otherwise it is inserted before
			// sorting and lands by price among the unaffordable items. For example, with gas 50,
			// OneBox at 100 and others at 20 and 80, the result is [20, 80, 100].
			if (playerModel.OtherInfo.IsUnlocked9thRoom == true) {
				if (playerModel.Detail.Gas >= oneToolBoxGas.BigPrice)
				{
					SortItemList(gasItemDataCollection, playerModel.Detail.Gas);
					gasItemDataCollection.Insert(0, oneToolBoxGas);
				} 
				else 
				{
					gasItemDataCollection.Insert (0, oneToolBoxGas);
					SortItemList(gasItemDataCollection, playerModel.Detail.Gas);
				}
			} else {
				SortItemList (gasItemDataCollection, playerModel.Detail.Gas);
			}
			// Survivor data has no held-out item, so it is only sorted.
			SortItemList (survivorItemDataCollection, playerModel.Detail.Survivor);
			// Rebinding reuses pooled views, and the ref argument updates the last-shown ID that
			// later purchases rely on.
			GenerateItemBaseOnOriginal (survivorObjectOrginalCollection, survivorItemViewCollection, survivorItemDataCollection, playerModel.Detail.Survivor, shopView.survivorCollection, ref lastSurvivorItemID);
			GenerateItemBaseOnOriginal (gasObjectOrginalCollection, gasItemViewCollection, gasItemDataCollection, playerModel.Detail.Gas, shopView.gasCollection, ref lastGasItemID);
			if (playerModel.OtherInfo.IsUnlocked9thRoom == true)
			{
				// The count check stops the toolbox items from being added a second time on later
				// runs.
				if (diamondItemDataCollection.FindAll (e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox).Count == 0) {
					diamondItemDataCollection.AddRange (toolBoxDataCollection);
				}
			}
			// Car upgrades return only after at least one MovingOnFinished and while the car level
			// is under 5; the count check again blocks duplicates.
			if (playerModel.OtherInfo.LifeTimeMovingOnFinished != 0)
			{
				if (diamondItemDataCollection.FindAll (e => e.ItemType == ItemType.CarUpgrade).Count == 0 && playerModel.Car.Level < 5)
				{
					diamondItemDataCollection.AddRange (carDataCollection);
				}
			}
			// The diamond list is ordered by icon, not by price, before its views are rebound.
			SortDamondListByOrder(diamondItemDataCollection);
			GenerateItemBaseOnOriginal (diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.Diamond, shopView.diamondCollection, ref lastDiamondItemID);
			// Rebinding sets data but not enable state, so the states are refreshed against the
			// current balances.
			OnUpdateGas ();
			OnUpdateSurvivor ();
			OnUpdateDiamond ();
		}
        /// <summary>
        /// Each time the popup appears, the lists are rebuilt and every scroll area returns to its
        /// start position, with z kept at -0.1.
        /// </summary>
        void OnEnable()
        {
            GenerateOnEnable ();
			gasContent.localPosition = new Vector3(0,0,-0.1f);
            survivorContent.localPosition = new Vector3(0, 0, -0.1f);
            diamondContent.localPosition = new Vector3(0, 0, -0.1f);

			// A gas view is enabled when the balance covers its BigPrice and either its first
			// RoomID is -1 or any listed room is unlocked.
			if(gasItemViewCollection != null)
			{
				for (int i = 0; i < gasItemViewCollection.Count; i++) {
					if (playerModel.Detail.Gas >= gasItemViewCollection [i].itemData.BigPrice) {
						if (gasItemViewCollection [i].itemData.RoomID [0] == -1) {
							gasItemViewCollection [i].SetEnableState ();
						} else {
							bool contain = false;
							for (int j = 0; j < gasItemViewCollection[i].itemData.RoomID.Count; j++) {
								if (playerModel.Detail.RoomIDUlockedCollection.Contains (gasItemViewCollection [i].itemData.RoomID [j])) {
									contain = true;
									break;
								}
							}
							if (contain) {
								gasItemViewCollection [i].SetEnableState ();
							} else {
								gasItemViewCollection [i].SetDisableState ();
							}
						}
					} else {
						gasItemViewCollection [i].SetDisableState ();
					}
				}
			}
			// Diamond items follow their own rule, kept in OnUpdateDiamond.
			if(diamondItemViewCollection != null)
			{
				OnUpdateDiamond();
			}

			if(survivorItemViewCollection != null)
			{
				for (int i = 0; i < survivorItemViewCollection.Count; i++) {
					if (playerModel.Detail.Survivor >= survivorItemViewCollection [i].itemData.BigPrice) {
						if (survivorItemViewCollection [i].itemData.RoomID [0] == -1) {
							survivorItemViewCollection [i].SetEnableState ();
						} else {
							bool contain = false;
							for (int j = 0; j < survivorItemViewCollection [i].itemData.RoomID.Count; j++) {
								if (playerModel.Detail.RoomIDUlockedCollection.Contains (survivorItemViewCollection [i].itemData.RoomID [j])) {
									contain = true;
									break;
								}
							}
							if (contain) {
								survivorItemViewCollection [i].SetEnableState ();
							} else {
								survivorItemViewCollection [i].SetDisableState ();
							}
						}
					} else {
						survivorItemViewCollection [i].SetDisableState ();
					}
				}
			}
			dispatcher.Dispatch(GameEvent.PermamentProfitBonus);
			OnUpdateToolBox();
		}

		/// <summary>
		/// The plural text is used only for more than one toolbox, so 0 and 1 both use the
		/// singular; the count is passed to string.Format.
		/// </summary>
		void OnUpdateToolBox()
		{
			string toolboxString = playerModel.Detail.Toolbox > 1 ? I2.Loc.ScriptLocalization.Get("TID_POPUP_TOOXBOXVIEW_TOOLBOXES") : I2.Loc.ScriptLocalization.Get("TID_POPUP_TOOXBOXVIEW_TOOLBOX");
			shopView.lbToolBoxes.text = string.Format(toolboxString, playerModel.Detail.Toolbox);
		}

		/// <summary>
		/// Called by the mediation framework once the view is registered. Listeners for purchases
		/// and currency updates are added later, in OnLoadDataSuccess.
		/// </summary>
		public override void OnRegister ()
		{
			dispatcher.AddListener (GameEvent.UnlockRoomSuccess, GenerateOnEnable);
			dispatcher.AddListener (GameEvent.UpdateToolbox, OnUpdateToolBox);
			// The diamond and survivor scroll positions both start at 0.
			shopView.diamondCollection.Value = 0;
			gasContent = shopView.gasCollection.transform.FindChild ("Content").transform;

			diamondContent = shopView.diamondCollection.transform.FindChild ("Content").transform;
			survivorContent = shopView.survivorCollection.transform.FindChild ("Content").transform;

			shopView.survivorCollection.Value = 0;
			dispatcher.AddListener (GameEvent.LoadDataSuccess, OnLoadDataSuccess);
			dispatcher.AddListener (GameEvent.MovingOnFinished, OnMovingOnFinished);
            ServiceLocator.Set<UIShopMediator>(this);
			shopView.survivorConfirm.Init ();
            // The settings tab shows the unable-to-sync state until a login event, a tab visit or
            // a resume check updates it.
            shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_UNABLE_TO_SYNC_INFO");
            shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
            // Only a successful login changes the icons here; a failed login leaves them as they
            // were.
            dispatcher.AddListener(GameEvent.LoginToGameService, delegate() {
                if (gameSocialService.IsLogin)
                {
                    shopView.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOn);
                    if (HTTPRequestManager.IsInternetAvailable())
                    {
                        shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_ABLE_TO_SYNC_INFO");
                        shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOn);
                    }
                    else
                    {
                        shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_UNABLE_TO_SYNC_INFO");
                        shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
                    }
                }
            });
            // On resume, the icon recheck is run with a one-second delay on the shared routine
            // runner.
            dispatcher.AddListener(GameEvent.GameResume, delegate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad) {
                routineRunner.StartCoroutine(ReCheckIconState());
            });
            
            shopView.settings.btnContactUs.OnClick += delegate 
			{
                shopView.SendEmail();
			};
            // The device's unique identifier is sent along with the player ID. The activity
            // indicator is stopped in both the success and the failure callback, so each request
            // clears it.
            shopView.settings.btnSync.OnClick += delegate
            {
                Handheld.StartActivityIndicator();
                string currentDeviceId = SystemInfo.deviceUniqueIdentifier;
                ServiceLocator.Get<ProgressSyncPopupMediator>().GetPlayerDataFromServer(playerModel.OtherInfo.PlayerID, currentDeviceId, delegate(PlayerDataResponse response)
                {
					// On success, the sync popup is first allowed to close and then opened.
					ServiceLocator.Get<ProgressSyncPopupMediator>().view.AllowToClose();
					popupController.Open(GamePopup.ProgressSync);
                    Debugger.Log("Success");
                    Handheld.StopActivityIndicator();
                }, delegate
                {
                    Debugger.Log("Failed");
                    Handheld.StopActivityIndicator();
                });
            };
		}

        /// <summary>
        /// Applies the same icon logic as the settings branch of OnTabChanged, one second after it
        /// starts.
        /// </summary>
        private IEnumerator ReCheckIconState()
        {
            yield return new WaitForSeconds(1);
            if (!gameSocialService.IsLogin)
            {
                shopView.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOff);
            }
            else
            {
                shopView.settings.btnGameCenter.GetComponent<tk2dBaseSprite>().SetSprite(IconName.GameCenterOn);
            }
            if (HTTPRequestManager.IsInternetAvailable() && gameSocialService.IsLogin)
            {
                shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_ABLE_TO_SYNC_INFO");
                shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOn);
            }
            else
            {
                shopView.settings.lbCloudInfo.text = I2.Loc.ScriptLocalization.Get("TID_UNABLE_TO_SYNC_INFO");
                shopView.settings.btnSync.GetComponent<tk2dBaseSprite>().SetSprite(IconName.SyncOff);
            }
        }
		/// <summary>
		/// The toolbox popup opens only once the 9th room is unlocked; before that, a notice popup
		/// opens instead.
		/// </summary>
		internal void ShopView_statsView_btnOpenToolBox_OnClick ()
		{
			if(!playerModel.OtherInfo.IsUnlocked9thRoom)
			{
				popupController.Open(GamePopup.BluePrintUnAvailable); 
				return;
			}
			popupController.Open (GamePopup.OpenBlueBox);
		}

		void OnMovingOnFinished ()
		{
			ResetData();
		}

		/// <summary>
		/// Restores the gas and survivor data from the original item collections, drops the toolbox
		/// items from the diamond list, and rebinds all three lists from slot 0. New shown lists
		/// are made, but the pooled views stay and are reused.
		/// </summary>
		void ResetData ()
		{
			shopView.BuyAll.SetActive(false);
			survivorItemDataCollection.Clear ();
			gasItemDataCollection.Clear ();
			survivorItemDataCollection.AddRange (totalItemData.SurvivorOrginalItemCollection);
			gasItemDataCollection.AddRange (totalItemData.GasOrginalItemCollection);
			diamondItemDataCollection.RemoveAll (e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox);
			survivorItemViewCollection = new List<UIItemElementView> ();
			gasItemViewCollection = new List<UIItemElementView> ();
			diamondItemViewCollection = new List<UIItemElementView> ();
			// Diamond pool views past the remaining data count are hidden, since rebinding touches
			// only the slots it fills.
			for (int i = diamondItemDataCollection.Count; i < diamondObjectOrginalCollection.Count; i++) {
				diamondObjectOrginalCollection [i].gameObject.SetActive (false);
			}
			// Gas and survivor rebinding reads the original collections directly instead of the
			// instance data lists.
			GenerateItemBaseOnOriginal (survivorObjectOrginalCollection, survivorItemViewCollection, totalItemData.SurvivorOrginalItemCollection, playerModel.Detail.Survivor, shopView.survivorCollection, ref lastSurvivorItemID);
			GenerateItemBaseOnOriginal (gasObjectOrginalCollection, gasItemViewCollection, totalItemData.GasOrginalItemCollection, playerModel.Detail.Gas, shopView.gasCollection, ref lastGasItemID);
			GenerateItemBaseOnOriginal (diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.Diamond, shopView.diamondCollection, ref lastDiamondItemID);
		}

        /// <summary>
        /// Each call adds another click handler to every button, so it is run once, from
        /// OnLoadDataSuccess.
        /// </summary>
        void SetSettingsView()
        {
            shopView.settings.spMusic =         shopView.settings.btnMusic.GetComponent<tk2dBaseSprite>();
            shopView.settings.spSound =         shopView.settings.btnSoundFX.GetComponent<tk2dBaseSprite>();


            shopView.settings.SetMusicState(playerModel.Settings.isMusic);
            shopView.settings.SetSoundFXState(playerModel.Settings.isSoundFX);
            shopView.settings.SetNoficationState(playerModel.Settings.isNotification);


            shopView.settings.btnMusic.OnClick += OnMusicButtonClick;
            shopView.settings.btnSoundFX.OnClick += OnSoundButtonClick;
            shopView.settings.btnRateUs.OnClick += OnRateUsButtonClick;
            shopView.settings.btnNotification.OnClick += delegate
            {
                // Turning notifications off also cancels every scheduled message; turning them on
                // schedules nothing here.
                playerModel.Settings.isNotification = !playerModel.Settings.isNotification;
                if(playerModel.Settings.isNotification == false)
                {
                    notificationService.CancelAllMessage();
                }
                shopView.settings.SetNoficationState(playerModel.Settings.isNotification);
            };
            
        }

        void OnMusicButtonClick()
        {
            // Flips the stored setting and redraws the button; the sound toggle below works the
            // same way.
            playerModel.Settings.isMusic = !playerModel.Settings.isMusic;
            shopView.settings.SetMusicState(playerModel.Settings.isMusic);
        }

        void OnSoundButtonClick()
        {
            playerModel.Settings.isSoundFX = !playerModel.Settings.isSoundFX;
            shopView.settings.SetSoundFXState(playerModel.Settings.isSoundFX);
        }

        void OnRateUsButtonClick()
        {
            ServiceLocator.Get<RateUsPopupMediator>().RateUs();
        }
		/// <summary>
		/// One-time setup after player data loads. It hooks the purchase and currency listeners,
		/// registers the popup, prepares all item data lists, builds the first views and finally
		/// deactivates the popup.
		/// </summary>
		void OnLoadDataSuccess ()
		{
			dispatcher.AddListener (GameEvent.BuyAnItemSuccess, OnBuyAnItemSuccess);
			dispatcher.AddListener (GameEvent.UpdateSurvivor, OnUpdateSurvivor);
			dispatcher.AddListener (GameEvent.UpdateDiamond, OnUpdateDiamond);
			dispatcher.AddListener (GameEvent.UpdateGas, OnUpdateGas);
			SetSettingsView ();
			popupController.PopupDict.Add (GamePopup.Shop, this);
			gasItemDataCollection = totalItemData.GasItemCollection;
			// The OneBox item is taken out of the gas list here and reinserted later by
			// GenerateOnEnable.
			oneToolBoxGas = gasItemDataCollection.Find (e => e.ItemType == ItemType.OneBox);
			gasItemDataCollection.Remove (oneToolBoxGas);
			// Its price grows tenfold for each box already opened; for example, a price of 100
			// with 2 opened becomes 10000.
			for (int i = 0; i < playerModel.OtherInfo.TotalOneBoxGasOpened; i++) {
				oneToolBoxGas.Price *= 10;
			}
			// BigPrice is rebuilt because sorting and the gas enable checks compare BigPrice, not
			// Price.
			oneToolBoxGas.BigPrice = new BigDouble (oneToolBoxGas.Price);
			survivorItemDataCollection = totalItemData.SurvivorItemCollection;
			diamondItemDataCollection = totalItemData.DiamondItemCollection;
			// All tap and car upgrades are removed, then at most one of each is added back: the
			// first one whose value beats the player's current bonus. FindAll keeps the original
			// order, so this is the first qualifying item in data order; the tap list is sorted
			// only afterwards.
			diamondItemDataCollection.RemoveAll (e => e.ItemType == ItemType.TapUpgrade || e.ItemType == ItemType.CarUpgrade);
			tapItemDataCollection = totalItemData.DiamondOrginalItemCollection.FindAll (e => e.ItemType == ItemType.TapUpgrade && e.ItemValue > playerModel.Tap.ProfitBonus);
			carItemUpdateCollection = totalItemData.DiamondOrginalItemCollection.FindAll (e => e.ItemType == ItemType.CarUpgrade && e.ItemValue > playerModel.Car.DistanceBonus);
			if (tapItemDataCollection != null && tapItemDataCollection.Count > 0) 
			{
				diamondItemDataCollection.Add (tapItemDataCollection [0]);
			} 
			if (carItemUpdateCollection != null && carItemUpdateCollection.Count > 0) 
			{
				diamondItemDataCollection.Add (carItemUpdateCollection [0]);
			}
			tapItemDataCollection.Sort ((x, y) => x.ItemValue.CompareTo (y.ItemValue));
			SortDamondListByOrder(diamondItemDataCollection);
			// Taken before the removal below so the toolbox items can be restored later.
			toolBoxDataCollection  = totalItemData.DiamondItemCollection.FindAll(e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox);
			if (!playerModel.OtherInfo.IsUnlocked9thRoom) {
				diamondItemDataCollection.RemoveAll (e => e.ItemType == ItemType.ThreeBoxes || e.ItemType == ItemType.SpecialBluePrintBox);
			}
			// Snapshot taken before the removal below, for the same reason.
			carDataCollection = diamondItemDataCollection.FindAll (e => e.ItemType == ItemType.CarUpgrade);
			if (playerModel.OtherInfo.LifeTimeMovingOnFinished == 0)
			{
				diamondItemDataCollection.RemoveAll (e => e.ItemType == ItemType.CarUpgrade);
			}
			survivorItemViewCollection = new List<UIItemElementView> ();

			diamondItemViewCollection = new List<UIItemElementView> ();
			gasItemViewCollection = new List<UIItemElementView> ();
			gasObjectOrginalCollection = new List<UIItemElementView> ();
			diamondObjectOrginalCollection = new List<UIItemElementView> ();
			survivorObjectOrginalCollection = new List<UIItemElementView> ();
			itemTemplate = Resources.Load<GameObject> (ResourceConfig.ItemUpgradeTemplate);

			// Survivor views are built first, then diamond, then gas, with at most ten views per
			// list.
			GenerateItem (survivorObjectOrginalCollection, survivorItemViewCollection, survivorItemDataCollection, itemTemplate, playerModel.Detail.Survivor, shopView.survivorCollection, ref lastSurvivorItemID);
			GenerateItem (diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, itemTemplate, playerModel.Detail.Diamond, shopView.diamondCollection, ref lastDiamondItemID);
			GenerateItem (gasObjectOrginalCollection, gasItemViewCollection, gasItemDataCollection, itemTemplate, playerModel.Detail.Gas, shopView.gasCollection, ref lastGasItemID);
			OnUpdateGas ();
			OnUpdateSurvivor ();
			OnUpdateDiamond ();
			// Because the object is deactivated here, OnEnable runs again and rebuilds the lists
			// whenever the popup is shown.
			gameObject.SetActive (false);
		}

		/// <summary>
		/// Moves items whose Icon matches an entry of sortArray to the front, in sortArray order,
		/// and unmatched items follow. For example, [moveClock4h, car, collectSurvivors] becomes
		/// [collectSurvivors, car, moveClock4h]: collectSurvivors swaps into slot 0, and car and
		/// moveClock4h then swap with themselves. The swaps can reorder the unmatched tail.
		/// </summary>
		void SortDamondListByOrder (ListItemData listItemData)
		{
			string[] sortArray = { "upgradeIcon_diamond_permanentPrrofit3x",
								   "upgradeIcon_diamond_collectSurvivors",
								   "upgradeIcon_diamond_3Blueprintboxes", 
				                   "upgradeIcon_diamond_1SpecialBlueprintbox",
								   "upgradeIcon_diamond_mightyFinger",
								   "upgradeIcon_diamond_car",
				                   "upgradeIcon_diamond_moveClock7days",
				                   "upgradeIcon_diamond_moveClock24h",
				                   "upgradeIcon_diamond_moveClock4h"};

			// Next free front slot; it advances only when an icon is found.
			int order = 0;
			for (int i=0;i<sortArray.Length;i++) 
			{
				FindAndSwapInList (sortArray [i], ref order, listItemData);
			}
		}

		/// <summary>
		/// Binds the first ten data items to pooled views, creating and parenting a template clone
		/// only when the pool runs short. Each view is placed at x = slot × 18 and named after the
		/// scroll area and item ID. Pool views past the shown count keep their current state, and
		/// the enable state is not set here. The content length is 17.8 per view, so 10 views give
		/// 178; an empty data list shows BuyAll.
		/// </summary>
		private void GenerateItemBaseOnOriginal (List<UIItemElementView> originalViewCollection, List<UIItemElementView> itemViewCollection, ListItemData itemDataCollection, BigDouble currentPrice,  tk2dUIScrollableArea parentView, ref int lastItemID)
		{
			Transform content = parentView.transform.FindChild ("Content");
			// The shown list is rebuilt from scratch, so its old entries are dropped before
			// binding.
			itemViewCollection.Clear ();
			Debugger.Log("OriginalView Count : " + originalViewCollection.Count);
			Debugger.Log("itemDataCollection Count : " + itemDataCollection.Count);
			for (int i = 0; i < 10; i++) {
				if (itemDataCollection.Count <= i) {
					break;
				}
				if (i >= originalViewCollection.Count) {
					GameObject itemObject = Instantiate (itemTemplate, Vector3.zero, Quaternion.identity) as GameObject;
					itemObject.transform.SetParent (content);
					itemObject.transform.localPosition = new Vector3 (i * 18.0f, -3.3f, 0);
					itemObject.transform.localScale = new Vector3 (1, 1, 1);
					originalViewCollection.Add (itemObject.GetComponent<UIItemElementView>());
				} 
				ItemData itemData = itemDataCollection [i];
				originalViewCollection [i].transform.localPosition = new Vector3 (i * 18.0f, -3.3f, 0);
				originalViewCollection [i].gameObject.SetActive (true);
				originalViewCollection [i].itemData = itemData;
				originalViewCollection [i].Init (itemData);
				originalViewCollection [i].gameObject.name = parentView.gameObject.name + "_" + itemData.ID;

				itemViewCollection.Add (originalViewCollection [i]);
				// Ends as the ID of the last bound item; it stays unchanged when the data list is
				// empty.
				lastItemID = itemData.ID;
			}
				
			if(itemViewCollection.Count > 0)
			{
				tk2dUILayout lastItemLayout = itemViewCollection[itemViewCollection.Count - 1].GetComponent<tk2dUILayout>();
				tk2dUILayout firstItemLayout = itemViewCollection[0].GetComponent<tk2dUILayout>();
				parentView.ContentLength = 17.8f * itemViewCollection.Count;
			}
			else 
			{
				shopView.BuyAll.SetActive(true);
			}
		}

		/// <summary>
		/// Builds the first views for a list: one template clone per data item, up to ten, added to
		/// both the shown list and the pool. The initial enable state checks only the Price cast to
		/// BigDouble, not room locks; OnLoadDataSuccess calls the OnUpdate methods right after.
		/// </summary>
		private void GenerateItem (List<UIItemElementView> originalViewCollection, List<UIItemElementView> itemViewCollection, ListItemData itemDataCollection, GameObject template, BigDouble currentPrice, tk2dUIScrollableArea parentView, ref int lastItemID)
		{
			Transform content = parentView.transform.FindChild ("Content");
			for (int i = 0; i < itemDataCollection.Count; i++) {
				if (i == 10) {
					break;
				}
				ItemData itemData = itemDataCollection [i];

				GameObject itemObject = Instantiate (template, Vector3.zero, Quaternion.identity) as GameObject;
				itemObject.transform.SetParent (content);
				itemObject.transform.localPosition = new Vector3 (i * 18.0f, -3.3f, 0);
				UIItemElementView itemview = itemObject.GetComponent<UIItemElementView> ();
				itemview.itemData = itemData;
				// The recorded first-tap and car views are set only for items that are already
				// affordable.
				if (currentPrice >= (BigDouble)itemData.Price) {
					if(itemData.ItemType == ItemType.TapUpgrade && itemData.Price < 1)
					{
						firstArmyFingerItem = itemview;
					}
					if (itemData.ItemType == ItemType.CarUpgrade) 
					{
						firstCarItemUgrade = itemview;
					}
					itemview.SetEnableState ();
				} else {
					itemview.SetDisableState ();
				}
				itemview.Init (itemData);
				itemObject.name = parentView.gameObject.name + "_" + itemData.ID;
				itemViewCollection.Add (itemview);
				originalViewCollection.Add (itemview);
				lastItemID = itemData.ID;
			}
			if(itemViewCollection.Count > 0)
			{
				tk2dUILayout lastItemLayout = itemViewCollection[itemViewCollection.Count - 1].GetComponent<tk2dUILayout>();
				tk2dUILayout firstItemLayout = itemViewCollection[0].GetComponent<tk2dUILayout>();
				parentView.ContentLength = 17.8f * itemViewCollection.Count;
			}
		}

		/// <summary>
		/// Returns true when some room the player has reached, or can reach next, still lacks
		/// blueprints. Rooms with an ID above TotalRoomIDUnlocked + 1 are skipped, so with 10 rooms
		/// unlocked, IDs up to 11 count. Rooms with IDs up to 9 need 3 blueprints; later rooms need
		/// their unlock condition's blueprint number.
		/// </summary>
		public bool IsAvaiableRoomwithMissingBluePrint ()
		{
			List<int> roomIDCollection = new List<int>();
			for(int i = 0; i < roomViewModelCollection.Count; i++) {
				if (roomViewModelCollection [i].model.Info.ID > playerModel.Detail.TotalRoomIDUnlocked + 1) {
					continue;			
				}
				if (roomViewModelCollection [i].model.Info.ID <= 9) {
					if (roomViewModelCollection [i].model.BluePrint.TotalBluePrint < 3) {
						roomIDCollection.Add (roomViewModelCollection [i].model.Info.ID);
					}
				} else {
					if (roomViewModelCollection [i].model.BluePrint.TotalBluePrint < roomViewModelCollection [i].model.UnlockCondition.BlueprintNumber) {
						roomIDCollection.Add (roomViewModelCollection [i].model.Info.ID);
					}
				}
			}
			if (roomIDCollection.Count == 0) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Enables a gas view when the gas balance covers its BigPrice and either its first RoomID
		/// is -1 or at least one listed room is unlocked; otherwise it is disabled. RoomID must
		/// hold at least one entry, since index 0 is read.
		/// </summary>
		void OnUpdateGas ()
		{
			for (int i = 0; i < gasItemViewCollection.Count; i++) {
				if (playerModel.Detail.Gas >= gasItemViewCollection [i].itemData.BigPrice) {
					if (gasItemViewCollection [i].itemData.RoomID [0] == -1) {
						gasItemViewCollection [i].SetEnableState ();
					} else {
						bool contain = false;
						for (int j = 0; j < gasItemViewCollection[i].itemData.RoomID.Count; j++) {
							if (playerModel.Detail.RoomIDUlockedCollection.Contains (gasItemViewCollection [i].itemData.RoomID [j])) {
								contain = true;
								break;
							}
						}
						if (contain) {
							gasItemViewCollection [i].SetEnableState ();
						} else {
							gasItemViewCollection [i].SetDisableState ();
						}
					}
				} else {
					gasItemViewCollection [i].SetDisableState ();
				}
			}
		}

		/// <summary>
		/// Diamond views compare the Price field, not BigPrice. Any affordable item is enabled
		/// except a SpecialBluePrintBox, which also needs at least 9 unlocked rooms under ten and a
		/// room still missing blueprints.
		/// </summary>
		void OnUpdateDiamond ()
		{
			for (int i = 0; i < diamondItemViewCollection.Count; i++) {
				if (playerModel.Detail.Diamond >= (BigDouble)diamondItemViewCollection [i].itemData.Price) {
					if (diamondItemViewCollection [i].itemData.ItemType == ItemType.SpecialBluePrintBox) {
						if (playerModel.Detail.TotalRoomUnderTenUnlocked >= 9 && IsAvaiableRoomwithMissingBluePrint ()) {
							diamondItemViewCollection [i].SetEnableState ();
						} else {
							diamondItemViewCollection [i].SetDisableState ();
						}
					} else {
						diamondItemViewCollection [i].SetEnableState ();
					}
				} else {
					diamondItemViewCollection [i].SetDisableState ();
				}
			}
		}

		/// <summary>
		/// Applies the same rule as OnUpdateGas, against the survivor balance.
		/// </summary>
		void OnUpdateSurvivor ()
		{
			for (int i = 0; i < survivorItemViewCollection.Count; i++) {
				if (playerModel.Detail.Survivor >= survivorItemViewCollection [i].itemData.BigPrice) {
					if (survivorItemViewCollection [i].itemData.RoomID [0] == -1) {
						survivorItemViewCollection [i].SetEnableState ();
					} else {
						bool contain = false;
						for (int j = 0; j < survivorItemViewCollection[i].itemData.RoomID.Count; j++) {
							if (playerModel.Detail.RoomIDUlockedCollection.Contains (survivorItemViewCollection [i].itemData.RoomID [j])) {
								contain = true;
								break;
							}
						}
						if (contain) {
							survivorItemViewCollection [i].SetEnableState ();
						} else {
							survivorItemViewCollection [i].SetDisableState ();
						}
					}
				} else {
					survivorItemViewCollection [i].SetDisableState ();
				}
			}
		}

		/// <summary>
		/// Removes a bought item and slides the rest left. From the bought slot on, each view takes
		/// the next view's data and gets its state re-evaluated; then the last view takes the data
		/// item after lastItemID, or is hidden and dropped when none follows. For example, with
		/// data I1–I12 and I1–I10 shown, buying I3 shifts I4–I10 into slots 2–8, finds I10 at index
		/// 8 and puts I11 into slot 9.
		/// </summary>
		void ReArrangeItemWhenBuySuccess (ItemData itemData, BigDouble currentPrice, List<UIItemElementView> itemViewCollection, ListItemData itemDataCollection, ref int lastItemID) 
		{
			int index = itemViewCollection.FindIndex (e => e.itemData == itemData);
			Debugger.Log("All Item order: " + index);
			Debugger.Log("All Item data: " + itemViewCollection.Count);
			itemDataCollection.Remove (itemData);

			for (int i = index; i < itemViewCollection.Count - 1; i++) {
				itemViewCollection [i].itemData = itemViewCollection [i + 1].itemData;
				itemViewCollection [i].Init (itemViewCollection [i + 1].itemData);
				// Uses the same enable rule as OnUpdateGas, except that the price check compares
				// Price rather than BigPrice.
				if (currentPrice >= (BigDouble)itemViewCollection [i].itemData.Price) {
					if (itemViewCollection [i].itemData.RoomID [0] == -1) {
						itemViewCollection [i].SetEnableState ();
					} else {
						bool contain = false;
						for (int j = 0; j < itemViewCollection[i].itemData.RoomID.Count; j++) {
							if (playerModel.Detail.RoomIDUlockedCollection.Contains (itemViewCollection [i].itemData.RoomID [j])) {
								contain = true;
								break;
							}
						}
						if (contain) {
							itemViewCollection [i].SetEnableState ();
						} else {
							itemViewCollection [i].SetDisableState ();
						}
					}
				} else {
					itemViewCollection [i].SetDisableState ();
				}
			}
			// The ID is copied into a local because C# does not allow a ref parameter inside a
			// lambda.
			int id = lastItemID;
			int lastItemDataIndex = itemDataCollection.FindIndex (e => e.ID == id);
			// If the last shown item was the one bought, the item after it now stands at the last
			// view's slot, so the search goes on from the slot before.
			if (lastItemDataIndex == -1) {
				lastItemDataIndex = itemViewCollection.Count - 2;
			}
			if (lastItemDataIndex + 1 < itemDataCollection.Count) {
				ItemData newItemData = itemDataCollection [lastItemDataIndex + 1];
				if (newItemData != null) {
					itemViewCollection [itemViewCollection.Count - 1].itemData = newItemData;
					itemViewCollection [itemViewCollection.Count - 1].Init (itemViewCollection [itemViewCollection.Count - 1].itemData);
					lastItemID = newItemData.ID;
					if (currentPrice >= (BigDouble)newItemData.Price) {
						if (itemViewCollection [itemViewCollection.Count - 1].itemData.RoomID [0] == -1) {
							itemViewCollection [itemViewCollection.Count - 1].SetEnableState ();
						} else {
							bool contain = false;
							for (int i = 0; i < itemViewCollection[itemViewCollection.Count - 1].itemData.RoomID.Count; i++) {
								if (playerModel.Detail.RoomIDUlockedCollection.Contains (itemViewCollection [itemViewCollection.Count - 1].itemData.RoomID [i])) {
									contain = true;
									break;
								}
							}
							if (contain) {
								itemViewCollection [itemViewCollection.Count - 1].SetEnableState ();
							} else {
								itemViewCollection [itemViewCollection.Count - 1].SetDisableState ();
							}
						}
					} else {
						itemViewCollection [itemViewCollection.Count - 1].SetDisableState ();
					}
				} else {
					itemViewCollection [itemViewCollection.Count - 1].gameObject.SetActive (false);
					itemViewCollection.RemoveAt (itemViewCollection.Count - 1);
				}
			} else {
				itemViewCollection [itemViewCollection.Count - 1].gameObject.SetActive (false);
				itemViewCollection.RemoveAt (itemViewCollection.Count - 1);
			}
			// An emptied list shows BuyAll.
			if(itemViewCollection.Count == 0)
			{
				shopView.BuyAll.SetActive(true);
			}
		}

		/// <summary>
		/// Applies a confirmed purchase to the list that matches its payment type. The three
		/// diamond checks are separate ifs, and diamond items of any other type cause no view
		/// change here.
		/// </summary>
		void OnBuyAnItemSuccess (global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
		{
			// The payload must be an ItemData; any other type makes the cast throw.
			ItemData itemData = (ItemData)payLoad.data;
			
			switch (itemData.paymentType) {
			case PaymentType.Gas:
				if (itemData.ItemType == ItemType.OneBox) {
					playerModel.OtherInfo.NumberOfOneBoxGas++;
					// The one-box item is repriced in place in its own view, which the sort may
					// have moved off slot 0, so it is never removed from the list.
					itemData.Price =  ZombieMath.NextOneBoxGasPrice(itemData.Price);
					itemData.BigPrice = new BigDouble (itemData.Price);
					gasItemViewCollection.Find (e => e.itemData == itemData).Init (itemData);
					// BuyOneToolBoxByGas is raised through the SignalManager's dispatcher, not
					// this mediator's.
					ServiceLocator.Get<SignalManager> ().dispatcher.Dispatch (GameEvent.BuyOneToolBoxByGas);
					OnUpdateGas ();
				} else {
					// Any other gas item leaves the list, and the next data item slides in.
					ReArrangeItemWhenBuySuccess (itemData, playerModel.Detail.Gas, gasItemViewCollection, gasItemDataCollection, ref lastGasItemID); 
					ReCalculateContentLengthForScrollView (gasItemViewCollection, shopView.gasCollection);
				}
				break;
			case PaymentType.Survivor:
				ReArrangeItemWhenBuySuccess (itemData, playerModel.Detail.Survivor, survivorItemViewCollection, survivorItemDataCollection, ref lastSurvivorItemID);
				ReCalculateContentLengthForScrollView (survivorItemViewCollection, shopView.survivorCollection);
				break;
			case PaymentType.Diamond:
				// Tap upgrades are tiered. Because tapItemDataCollection is sorted ascending, the
				// next tier is the lowest tap item with a higher value. It replaces the bought
				// item in the same data slot, and all diamond views are rebound. Only when no tier
				// is left is the item removed and PermamentProfitBonus raised.
				if (itemData.ItemType == ItemType.TapUpgrade) {
					UIItemElementView currentBoughtItemView = diamondItemViewCollection.Find (e => e.itemData == itemData);
					ItemData newItemObjectData = tapItemDataCollection.Find (e => e.ItemValue > itemData.ItemValue);
					if (newItemObjectData == null) {
						ReArrangeItemWhenBuySuccess (itemData, playerModel.Detail.Diamond, diamondItemViewCollection, diamondItemDataCollection, ref lastDiamondItemID);
						ReCalculateContentLengthForScrollView (diamondItemViewCollection, shopView.diamondCollection);
						dispatcher.Dispatch (GameEvent.PermamentProfitBonus);
					} else {
						diamondItemDataCollection [diamondItemDataCollection.FindIndex (e => e == itemData)] = newItemObjectData;
						GenerateItemBaseOnOriginal (diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.Diamond, shopView.diamondCollection, ref lastDiamondItemID);
						OnUpdateDiamond ();
					}
				}
				// Car upgrades use the same tiering, but carItemUpdateCollection is not sorted, so
				// the next tier is the first higher-valued item in data order.
				if (itemData.ItemType == ItemType.CarUpgrade) {
					UIItemElementView currentBoughtItemView = diamondItemViewCollection.Find (e => e.itemData == itemData);
					ItemData newItemObjectData = carItemUpdateCollection.Find (e => e.ItemValue > itemData.ItemValue);
					if (newItemObjectData == null) {
						ReArrangeItemWhenBuySuccess (itemData, playerModel.Detail.Diamond, diamondItemViewCollection, diamondItemDataCollection, ref lastDiamondItemID);
						ReCalculateContentLengthForScrollView (diamondItemViewCollection, shopView.diamondCollection);
						dispatcher.Dispatch (GameEvent.PermamentProfitBonus);
					} else {
						diamondItemDataCollection [diamondItemDataCollection.FindIndex (e => e == itemData)] = newItemObjectData;
						GenerateItemBaseOnOriginal (diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.Diamond, shopView.diamondCollection, ref lastDiamondItemID);
						OnUpdateDiamond ();
					}
				}
				// The special blueprint box stays in the list with a raised price, and the diamond
				// views are rebound; enable states are not refreshed in this branch.
				if (itemData.ItemType == ItemType.SpecialBluePrintBox) {
					itemData.Price =  ZombieMath.NextSpecialBoxPrice(itemData.Price);
					itemData.BigPrice = new BigDouble (itemData.Price);
					GenerateItemBaseOnOriginal (diamondObjectOrginalCollection, diamondItemViewCollection, diamondItemDataCollection, playerModel.Detail.Diamond, shopView.diamondCollection, ref lastDiamondItemID);
				}
				break;
			}
		}


		/// <summary>
		/// Swaps the shown data of a view and the next one when its BigPrice is higher, by calling
		/// Init with the swapped data on both views. The item must be shown and not in the last
		/// slot, since slot i + 1 is read.
		/// </summary>
		public void SwapShopElement (List<UIItemElementView> itemViewCollection, ItemData itemData)
		{
			int i = itemViewCollection.FindIndex (e => e.itemData == itemData);
			if (itemData.BigPrice > itemViewCollection [i + 1].itemData.BigPrice) {
				ItemData temp = itemViewCollection [i].itemData;
				itemViewCollection [i].Init (itemViewCollection [i + 1].itemData);
				itemViewCollection [i + 1].Init (temp);
			}
		}

		/// <summary>
		/// Sets the scroll length to 17.8 per view; for example, 7 views give 124.6. The length is
		/// left unchanged for an empty list or one with exactly ten views.
		/// </summary>
		public void ReCalculateContentLengthForScrollView (List<UIItemElementView> itemCollection, tk2dUIScrollableArea scrollView)
		{
			if(itemCollection.Count > 0 && itemCollection.Count != 10)
			{
				tk2dUILayout lastItemLayout = itemCollection[itemCollection.Count - 1].GetComponent<tk2dUILayout>();
				tk2dUILayout firstItemLayout = itemCollection[0].GetComponent<tk2dUILayout>();
				scrollView.ContentLength = 17.8f * itemCollection.Count;
			}
		}

		public void Open ()
		{
			PopupController.OpenWithAnimate (this.transform);
		}

		public void Close ()
		{
			// The view component is disabled before the close animation starts.
			shopView.enabled = false;
            PopupController.CloseWithAnimate(this.transform);
		}

		/// <summary>
		/// Key under which the popup controller files this popup.
		/// </summary>
		public GamePopup Name {
			get {
				return GamePopup.Shop;
			}
		}
        #region Sorting Feature
		/// <summary>
		/// Returns true only when every listed room is unlocked; an empty list also gives true.
		/// Sorting uses this all-rooms rule, whereas the enable checks accept any one unlocked
		/// room.
		/// </summary>
		public bool CheckRoomContains(ItemData itemdata)
		{
			for (int j = 0; j < itemdata.RoomID.Count; j++) {
				if (!playerModel.Detail.RoomIDUlockedCollection.Contains (itemdata.RoomID [j])) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Splits the list into items the player can buy now and the rest, then sorts each part by
		/// BigPrice ascending, so buyable items come first. For example, with a balance of 50 and
		/// unlocked prices [80, 20, 60, 10], the scans swap 80 and 10 to give [10, 20, 60, 80] and
		/// stop with start at 2; the halves 0–1 and 2–3 are then sorted. An empty or one-item list
		/// passes through unchanged.
		/// </summary>
		void SortItemList(ListItemData listItemData, BigDouble maxPrice)
		{
			int start = 0;
			int end = listItemData.Count - 1;
			while (start < end) 
			{
				// Partition pass: items the player can buy (no room lock or all rooms unlocked,
				// and price up to the balance) are moved to the front, the rest to the back. An
				// item priced exactly at the balance is buyable, as the shop shows it.
				while((listItemData[start].RoomID[0] == -1 || CheckRoomContains(listItemData[start])) && maxPrice >= listItemData[start].BigPrice) 
				{
					start++;
					if(start == listItemData.Count) {
						break;
					}
				}
				// Strict less-than here mirrors the greater-or-equal above, so an item priced
				// exactly at the balance stays in the front half.
				while((listItemData[end].RoomID[0] != -1  && !CheckRoomContains(listItemData[end])) || maxPrice < listItemData[end].BigPrice) {
					end--;
					// Stops the scan when no item qualifies, so end can become -1.
					if(end == -1) {
						break;
					}
				}
				if (start < end) {
					Swap (start, end, listItemData);
					start++;
					end--;
				}
			}
			// Where the scans met, the item is in neither half yet; the first half ends just
			// before start.
			if (start == end && (listItemData[start].RoomID[0] == -1 || CheckRoomContains(listItemData[start])) && maxPrice >= listItemData[start].BigPrice) {
				start++;
			}
			// end now marks the last index of the buyable half, or -1 when there is none.
			end = start - 1;
			// Each half is sorted only when it holds at least two items.
			if (0 < end) {
				ListItemSort(0, end, listItemData);
			}
			if (end + 1 < listItemData.Count - 1) {
				ListItemSort(end + 1, listItemData.Count - 1, listItemData);
			}
		}

		/// <summary>
		/// Quicksorts the range f to l inclusive by BigPrice ascending, using the first element as
		/// pivot. Items with equal prices may change their relative order.
		/// </summary>
		void ListItemSort(int f, int l, ListItemData listItemData)
		{
			int i = f;
			int j = l;
			BigDouble pivot = listItemData[i].BigPrice;
			while (i <= j) {
				while(i <= l && listItemData[i].BigPrice < pivot) {
					i++;
				}
				while(j >= f && listItemData[j].BigPrice > pivot) {
					j--;
				}
				if(i <= j) {
					Swap(i, j, listItemData);
					i++;
					j--;
				}
			}
			// f..j now holds prices up to the pivot and i..l prices from it on.
			if(i < l) {
				ListItemSort(i, l, listItemData);
			}
			if(j > f) {
				ListItemSort(f, j, listItemData);
			}
		}

		public void Swap (int x, int y, ListItemData listItemData)
		{
			ItemData temp = listItemData[x];
			listItemData[x] = listItemData[y];
			listItemData[y] = temp;
		}

		/// <summary>
		/// Sorts diamond data by price. When FirstTimeUnlocked9thRoom is set, the
		/// SpecialBluePrintBox is first moved to the end and left out of the sort so it stays last;
		/// that case needs the box to be in the list.
		/// </summary>
		public void SortDiamondItemList(ListItemData listItemData) {
			int blueBoxIndex = listItemData.FindIndex(e => e.ItemType == ItemType.SpecialBluePrintBox);

			if (playerModel.OtherInfo.FirstTimeUnlocked9thRoom == true)
			{
				Swap(blueBoxIndex, listItemData.Count - 1, listItemData);
				ListItemSort(0, listItemData.Count - 2, listItemData);
			} 
			else 
			{
				ListItemSort(0, listItemData.Count - 1, listItemData);
			}
		}

		/// <summary>
		/// Swaps the first item with the given icon into slot order and advances order; an icon
		/// that is not found changes nothing.
		/// </summary>
		void FindAndSwapInList (string icon, ref int order, ListItemData listItemData)
		{
			int index = listItemData.FindIndex (e => e.Icon == icon);
			if (index != -1) 
			{
				Swap (order, index, listItemData);
				order++;
			}
		}
        #endregion
	}
}
