/*
 * Drives a sliding sale button that appears on every fifth login. Each Start bumps the stored
 * login count. On a multiple of five, it picks a discount, sends it to the sale popup mediator,
 * listens for game-state and purchase events and slides the button in. Otherwise the button stays
 * parked off-screen, and clicking it opens the SaleOff popup.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.UI;
using VellaDor.Zombie;
using VellaDor.Utils;
using DG.Tweening;
using TMPro;

public class UIButtonSaleOffMediator : EventMediator
{
    [Inject]
    public UIButtonSaleOffView view { get; set; }

    [Inject]
    public IPopupController popupController { get; set; }

    [Inject]
    public IPlayerData playerData { get; set; }

    public override void OnRegister()
    {
        // x = -9 is the hidden position, which Hide also returns to.
        base.gameObject.transform.localPosition = new Vector3(-9f, -15f, 0f);
        view.btnSaleOff.OnClick += OnButtonClick;
    }

    private int playerLoginTime = 0;
    private bool saling = false;

    private void Start()
    {
        // The count is incremented here, so every start of this mediator counts as one login.
        playerData.OtherInfo.PlayerLoginTime++;
        playerLoginTime = playerData.OtherInfo.PlayerLoginTime;
        if (playerLoginTime > 0 && playerLoginTime % 5 == 0)
        {
            saling = true;
            int salePercent = 0;
            // Offers are numbered from 0 and cycle through six types: login 5 gives type 0, and
            // login 20 gives type 3.
            int type = (playerLoginTime / 5 - 1);
            // Types 0–2 pass bestValue as true and types 3–5 as false, and each trio gives 50, 30,
            // then 20 percent. Login 20 therefore gives 50 with bestValue false.
            bool bestValue = (type % 6) < 3;
            switch (type % 6)
            {
                case 0:
                    salePercent = 50;
                    break;
                case 1:
                    salePercent = 30;
                    break;
                case 2:
                    salePercent = 20;
                    break;
                case 3:
                    salePercent = 50;
                    break;
                case 4:
                    salePercent = 30;
                    break;
                case 5:
                    salePercent = 20;
                    break;
                default:
                    break;


            }
            view.SetSaleText(string.Format(I2.Loc.ScriptLocalization.Get("TID_BTN_SALEOFF_PERCENT"), salePercent));
            //Send before due to missing of button position
            ServiceLocator.Get<SaleOffPopUpMediator>().SetData(salePercent, bestValue, type % 6);
            // Only sessions that get an offer subscribe, so sessions without a sale never react to
            // these events.
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(VellaDor.Zombie.Common.GameEvent.ChangeGameState, OnChangeGameSate);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(VellaDor.Zombie.Common.GameEvent.BuySaleOff, OnBuySaleOff);
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void OnChangeGameSate()
    {
        // The button slides in only while the state is Normal, and any other state hides it.
        if (ServiceLocator.Get<GameGlobalState>().currentState == GameState.Normal)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void Show()
    {
        // Tweens to x = 6 over one second, and Hide tweens back to -9.
        transform.DOLocalMoveX(6f, 1f, false);
    }

    private void OnBuySaleOff()
    {
        Hide();
        // After a purchase the button stops reacting to state changes, so it stays hidden.
        ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.ChangeGameState, OnChangeGameSate);
    }

    private void Hide()
    {
        transform.DOLocalMoveX(-9f, 1f, false);
    }

    private void OnButtonClick()
    {
        popupController.Open(VellaDor.Zombie.UI.GamePopup.SaleOff);
    }

    public override void OnRemove()
    {
        ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.ChangeGameState, OnChangeGameSate);
        ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.BuySaleOff, OnBuySaleOff);
    }
}


public class UIButtonSaleOffView : View
{
    public tk2dUIItem btnSaleOff;
    public TextMeshPro lbTextSale;

    public void SetSaleText(string saleText)
    {
        lbTextSale.text = saleText;
    }
}
