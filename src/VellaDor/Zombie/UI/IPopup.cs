/*
 * Names the game's popups and defines a controller that opens and closes IPopupView instances. The
 * controller tracks the current and previous popup and keeps a dictionary from GamePopup names to
 * views. Its Open overloads take either a view or a GamePopup name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Int-backed, from Shop 0 through SaleOff 28.
    /// </summary>
    public enum GamePopup : int
    {
        Shop = 0,
        MovingOnFinish,
        MovingOnPreperation,
        MovingOnReady,
        FogAwayFinish,
        FogAwayStart,
        CoffeeTimeFinish,
        CoffeeTimeStart,
        FacebookExtendTime,
        LuckySpinEnd,
        LuckySpinStart,
        LuckSpinOverview,
        SurvivorInfo,
        CommingBack,
        BluePrintSystem,
        BluePrintUnAvailable,
        OpenBlueBox,
        NoInternet,
        TripleReward,
		PaydayStart,
		PaydayFinish,
        FacebookLogin,
        PlayerInfo,
        ProgressSync,
        ProgressSyncSuccess,
        ProgressSyncConfirm,
        RateUs,
        SpendSurvivorConfirm,
        SaleOff
    }

    public interface IPopupController
    {
        IPopupView currentPopup { get; set; }
        IPopupView previousPopup { get; set; }
        /// <summary>
        /// raiseCloseEvent is true when a caller omits it.
        /// </summary>
        void CloseCurrentPopup(bool raiseCloseEvent = true);
        void Close(IPopupView popup);
        void Open(IPopupView popup);
        void Open(GamePopup popupEnum);
        Dictionary<GamePopup, IPopupView> PopupDict { get; set; }
    }

    public interface IPopupView
    {
        /// <summary>
        /// Read-only; this is the GamePopup value a view is known by, the same kind of key
        /// PopupDict uses.
        /// </summary>
        GamePopup Name { get; }
        void Open();
        void Close();
    }
}
