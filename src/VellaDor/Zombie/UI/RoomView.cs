using System;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// One floor of the shelter. The floor sprite and its tap area stay on screen; each RoomState
    /// shows one group of parts (normalUI, levelUpUI, facebookUI, buildFloorUI or
    /// buildFloorWithBluePrintUI) and hides the others. RoomMediator drives it.
    /// </summary>
    public class RoomView : View
    {
        /// <summary>
        /// Index of the floor, from 0; the room's RoomInfo ID is RoomID + 1.
        /// </summary>
        public int RoomID;
        public tk2dSprite roomSprite;
        public tk2dUIItem roomUI;
        public RoomNormalUI normalUI;
        public RoomLevelUpUI levelUpUI;
        public RoomFacebookUI facebookUI;
        public RoomBuildFloorUI buildFloorUI;
        public RoomBuildFloorWithBluePrintUI buildFloorWithBluePrintUI;
        public GameObject roomFx;
        public GameObject yoloBoostAnim;

        /// <summary>
        /// Dispatched when a manager is hired, so a full room starts its next cycle by itself.
        /// </summary>
        public Signal autoCollectProductionSignal = new Signal();

        /// <summary>
        /// Dispatched with the part number when a blueprint part of this room is found.
        /// </summary>
        public Signal<int> getOneBluePrintSignal = new Signal<int>();

        /// <summary>
        /// Set at run time, so they are not serialized.
        /// </summary>
        [NonSerialized]
        public RoomMediator roomMediator;
        [NonSerialized]
        public Vector3 survivorOriginalPosition;
        [NonSerialized]
        public Transform survivorOriginalParent;

        public tk2dUIItem btnLevelUp { get { return levelUpUI.btnLevelUp; } }

        public tk2dUIItem btnBuildFloor { get { return buildFloorUI.btnBuildFloor; } }

        public GameObject levelUpState { get { return levelUpUI.gameObject; } }

        public GameObject buildFloorState { get { return buildFloorUI.gameObject; } }

        public GameObject bluePrintState { get { return buildFloorWithBluePrintUI.gameObject; } }

        /// <summary>
        /// Shows the room as its model stands: the floor sprite, level and prices.
        /// </summary>
        public void Init(IRoomData model)
        {
            roomSprite.SetSprite(model.IsUnlocked ? "floor_" + model.Info.ID.ToString("00") : "floor_notReady");
            SetLevelUpView(model);
            SetNextUpgradePrice(ZombieMath.ConvertToWackyString(model.NextUpgradePrice.RoundSmall(200), 2));
            SetRoomPrice(ZombieMath.ConvertToWackyString(model.UnlockCondition.BigPrice));
            levelUpUI.lbMessage.gameObject.SetActive(false);
        }

        public void HideAllState()
        {
            normalUI.gameObject.SetActive(false);
            levelUpUI.gameObject.SetActive(false);
            facebookUI.gameObject.SetActive(false);
            buildFloorUI.gameObject.SetActive(false);
            buildFloorWithBluePrintUI.gameObject.SetActive(false);
        }

        /// <summary>
        /// UnlockedState and LockedState have no group of their own and leave every group hidden.
        /// </summary>
        public void SetState(RoomState state)
        {
            HideAllState();
            switch (state)
            {
                case RoomState.NormalState:
                    normalUI.gameObject.SetActive(true);
                    break;
                case RoomState.LevelUpState:
                    levelUpUI.gameObject.SetActive(true);
                    break;
                case RoomState.FacebookState:
                    facebookUI.gameObject.SetActive(true);
                    break;
                case RoomState.BuildFloorState:
                    buildFloorUI.gameObject.SetActive(true);
                    break;
                case RoomState.BluePrintState:
                    buildFloorWithBluePrintUI.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// The gas waiting to be collected; a blank string clears it.
        /// </summary>
        public void SetGasProduction(string gas)
        {
            normalUI.lbGasProduction.text = gas;
        }

        public void UpdatePosgressBar(float value)
        {
            normalUI.progressBar.Value = value;
        }

        /// <summary>
        /// A cycle shorter than 0.2 s is shown as a bar that stays full, as the countdown does not
        /// step the bar for such cycles.
        /// </summary>
        public void ToggleFullRoomProgressBar(float totalLoadingTime)
        {
            bool isFull = totalLoadingTime < 0.2f;
            normalUI.fullProgressBar.SetActive(isFull);
            normalUI.progressBar.gameObject.SetActive(!isFull);
        }

        public void SetClickFeedback()
        {
            roomSprite.transform.DOKill(true);
            roomSprite.transform.DOPunchScale(Vector3.one * 0.02f, 0.15f);
        }

        /// <summary>
        /// The survivor in the room is shown while a manager collects its gas.
        /// </summary>
        public void ShowCharacter(bool isShowed)
        {
            normalUI.survivorAnimation.gameObject.SetActive(isShowed);
        }

        /// <summary>
        /// The newly hired survivor grows to its normal scale of 0.62.
        /// </summary>
        public void FirstEnableSurvivorAnimation()
        {
            tk2dBaseSprite survivor = normalUI.survivorAnimation.Sprite;
            survivor.scale = Vector3.zero;
            survivor.DOScale(Vector3.one * 0.62f, 0.6f).SetEase(Ease.OutBack);
        }

        public void UnlockRoom()
        {
            roomSprite.SetSprite("floor_" + (RoomID + 1).ToString("00"));
        }

        public void SetRoomPrice(string price)
        {
            buildFloorUI.lbRoomPrice.text = price;
            buildFloorWithBluePrintUI.lbRoomPrice.text = price;
        }

        /// <summary>
        /// An active build button can be tapped to build the floor; an inactive one is greyed.
        /// </summary>
        public void SetBuildFloorActiveState(bool isActive)
        {
            Color color = isActive ? Color.white : Color.gray;
            btnBuildFloor.GetComponent<tk2dBaseSprite>().color = color;
            buildFloorWithBluePrintUI.btnBluePrint.GetComponent<tk2dBaseSprite>().color = color;
        }

        /// <summary>
        /// The level, and the way from the last achievement level to the next one.
        /// </summary>
        public void SetLevelUpView(IRoomData model)
        {
            levelUpUI.lbLevel.text = model.Level.ToString();
            int levels = model.NextLevelEffected - model.PreviousLevelEffected;
            levelUpUI.levelProgressBar.Value = levels > 0 ? (float)(model.Level - model.PreviousLevelEffected) / levels : 1f;
        }

        public void SetNextUpgradePrice(string price)
        {
            levelUpUI.lbNextUpgradePrice.text = price;
        }

        /// <summary>
        /// True covers the level-up button while its price is more than the gas.
        /// </summary>
        public void ActiveLevelUpAction(bool isNotEnoughGas)
        {
            levelUpUI.notEnoughGas.SetActive(isNotEnoughGas);
        }

        /// <summary>
        /// Shows an achievement message for 3 seconds.
        /// </summary>
        public void ShowRoomLevelUpMessage(string message)
        {
            levelUpUI.lbMessage.text = message;
            levelUpUI.lbMessage.gameObject.SetActive(true);
            CancelInvoke("HideRoomLevelUpMessage");
            Invoke("HideRoomLevelUpMessage", 3f);
        }

        private void HideRoomLevelUpMessage()
        {
            levelUpUI.lbMessage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the gas per second of a room whose rate display was bought.
        /// </summary>
        public void ShowRateDisPlay(IRoomData model)
        {
            OnChangeRevenueRate(model);
        }

        public void OnChangeRevenueRate(IRoomData model)
        {
            normalUI.lbGPS.gameObject.SetActive(model.RateDisplay);
            normalUI.lbGPS.text = ZombieMath.ConvertToWackyString(model.RoomRevenuePerSecond, 2) + "/s";
        }

        /// <summary>
        /// Puts a small blueprint on the room, with the parts it owns.
        /// </summary>
        public void GenerateSmallBluePrintPart(IRoomData model)
        {
            if (normalUI.bluePrintView == null)
            {
                normalUI.bluePrintView = CreateBluePrint(model, normalUI.transform);
            }
            if (model.BluePrint.TotalBluePrint == BluePrintPartCount(model))
            {
                normalUI.bluePrintView.fullPart.gameObject.SetActive(true);
            }
            else
            {
                OpenOwnedParts(normalUI.bluePrintView, model);
            }
        }

        /// <summary>
        /// Puts the blueprint that a locked room needs on its build button, with the parts found.
        /// </summary>
        public void GenerateBluePrintPart(IRoomData model)
        {
            if (buildFloorWithBluePrintUI.bluePrintPart == null)
            {
                buildFloorWithBluePrintUI.bluePrintPart = CreateBluePrint(model, buildFloorWithBluePrintUI.transform);
            }
            OpenOwnedParts(buildFloorWithBluePrintUI.bluePrintPart, model);
        }

        /// <summary>
        /// Empties the small blueprint once its full set has been used.
        /// </summary>
        public void ResetSmallBluePrint()
        {
            if (normalUI.bluePrintView == null)
            {
                return;
            }
            normalUI.bluePrintView.HideAllPart();
            if (normalUI.bluePrintView.FullFX != null)
            {
                normalUI.bluePrintView.FullFX.SetActive(false);
            }
        }

        /// <summary>
        /// Rooms up to 9 take 3 parts, later rooms the number that unlocks them.
        /// </summary>
        private static int BluePrintPartCount(IRoomData model)
        {
            return model.Info.ID <= 9 ? 3 : model.UnlockCondition.BlueprintNumber;
        }

        private static BluePrintPartView CreateBluePrint(IRoomData model, Transform parent)
        {
            GameObject bluePrint = (GameObject)Instantiate(Resources.Load("BluePrint/SmallBluePrint" + BluePrintPartCount(model)));
            bluePrint.name = "smallBluePrint";
            bluePrint.transform.SetParent(parent);
            bluePrint.transform.localPosition = Vector3.zero;
            BluePrintPartView partView = bluePrint.GetComponent<BluePrintPartView>();
            partView.SetMainPart(model.Info.ID);
            return partView;
        }

        private static void OpenOwnedParts(BluePrintPartView partView, IRoomData model)
        {
            for (int i = 0; i < model.BluePrint.Data.Count; i++)
            {
                partView.OpenPart(model.BluePrint.Data[i], model.Info.ID);
            }
        }
    }
}
