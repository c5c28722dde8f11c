/*
 * Shows a rate-the-game popup on every twentieth login, until the player chooses to rate.
 * OnRegister registers the mediator with the ServiceLocator and the popup controller's dictionary,
 * wires two buttons and starts a coroutine that waits for player data. ShowRateUsIE then waits
 * until the game is in the Normal state with no popup open before opening the popup. Open and
 * NoThanks move the shared global game state into and out of the RateUs state and broadcast each
 * change through the dispatcher. A PlayerPrefs flag set by RateUs stops later registrations from
 * scheduling the popup.
 */
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

public class RateUsPopupMediator : EventMediator, IPopupView
{
    [Inject]
    public RateUsPopupView view { get; set; }

    [Inject]
    public IPopupController popupController { get; set; }

    [Inject]
    public IGlobalGameState gameState { get; set; }

    [Inject]
    public AlleyDateTime dateTime { get; set; }

    [Inject]
    public IRoutineRunner routine { get; set; }

    [Inject]
    public IPlayerData playerdata { get; set; }

    public override void OnRegister()
    {
        ServiceLocator.Set(this);
        popupController.PopupDict.Add(GamePopup.RateUs, this);
        view.lbContaint.text = I2.Loc.ScriptLocalization.Get("TID_RATEUS_CONTAINT");
        view.btnSure.OnClick += RateUs;
        view.btnNothanks.OnClick += NoThanks;
        gameObject.SetActive(false);
        // The Rated key defaults to 0, so a fresh install schedules the check; once RateUs stores
        // 1, this coroutine is not started again.
        if (PlayerPrefs.GetInt("Rated", 0) == 0)
        {
            routine.StartCoroutine(WaitLoadToShow());
        }
    }

    public IEnumerator WaitLoadToShow()
    {
        // OtherInfo stays null until player data arrives, so the login count is polled once per
        // frame instead of being read too early.
        while (playerdata.OtherInfo == null)
        {
            yield return null;
        }
        var loginTime = playerdata.OtherInfo.PlayerLoginTime;
        // Only positive multiples of 20 trigger the popup: a login time of 40 shows it, while 41
        // or 0 do not.
        if (loginTime > 0 && loginTime % 20 == 0)
        {
            ShowRateUs();
        }
    }
    
    void ShowRateUs()
    {
        routine.StartCoroutine(ShowRateUsIE());
        // StartCoroutine runs the coroutine up to its first yield, the 4 second wait, so this
        // close happens before the popup can open.
        popupController.CloseCurrentPopup(true);
    }

    public IEnumerator ShowRateUsIE()
    {
        yield return new WaitForSeconds(4);
        // Keeps waiting while another popup is open or the state is not Normal, so the prompt is
        // not opened over another popup.
        while (gameState.currentState != GameState.Normal || popupController.currentPopup != null)
        {
            yield return null;
        }
        popupController.Open(this);
        ServiceLocator.Get<ButtonController>().OpenAllButton(false);
        dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
    }

    public void RateUs()
    {
        PlayerPrefs.SetInt("Rated", 1);
        Application.OpenURL("market://details?id=com.vellador.finalfortress");
        // Rating reuses the dismissal path, so buttons, game state and the popup panel are
        // restored the same way as for "no thanks".
        NoThanks();
    }

    public void NoThanks()
    {
        ServiceLocator.Get<ButtonController>().OpenAllButton(true);
        // Returns the game to Normal, undoing the RateUs state that Open set.
        gameState.currentState = GameState.Normal;
        dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
        PopupController.CloseWithAnimate(transform);
        ServiceLocator.Get<UIPopupPanelMediator>().OnPopupClose();
    }

    public void Close()
    {
        PopupController.CloseWithAnimate(transform);
    }

    public void Open()
    {
        gameObject.SetActive(true);
        gameState.currentState = GameState.RateUs;
        dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
        PopupController.OpenWithAnimate(transform);
    }

    public GamePopup Name
    {
        get
        {
            return GamePopup.RateUs;
        }
    }
}
