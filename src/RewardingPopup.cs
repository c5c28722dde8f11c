/*
 * Shows a reward popup when the signal dispatcher raises reward-item, purchase or toolbox events;
 * each handler turns its event into a numeric reward type and value and starts ShowRewardingIE.
 * That coroutine resets everything through Init, fades in the backdrop and plays the open
 * animation and sound. It then shows the object and sprite for the type and writes the localized
 * text with the value filled in. A delayed EnableMove may fly a diamond or survivor sprite toward
 * its HUD icon, and then DisableMove resets and hides the popup and clears the static OnRewarding
 * flag, which waiting toolbox popups set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Service;
using VellaDor.Utils;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;

public class RewardingPopup : MonoBehaviour
{
    public GameObject Firework;
    public tk2dTextMesh textRewarding;
    /// <summary>
    /// Maps a reward type code to the index of its object in rewardGameObject; ShowRewarding
    /// ignores codes not listed here, and EnableMove tests the looked-up index to pick a flight.
    /// </summary>
    private Dictionary<int, int> rewardObjectDic = new Dictionary<int, int>();
    /// <summary>
    /// Maps an hour count (4, 24 or 168) to its clock sprite index; a type 6 reward with any other
    /// value throws KeyNotFoundException in ShowRewardingIE.
    /// </summary>
    private Dictionary<int, int> clockSpriteDic = new Dictionary<int, int>();
    /// <summary>
    /// Maps a diamond amount to its sprite index in diamond; a type 100 value other than 4000,
    /// 1500, 600 or 200 has no entry and throws on lookup.
    /// </summary>
    private Dictionary<int, int> diamondSpriteDic = new Dictionary<int, int>();
    /// <summary>
    /// Localized templates per type, read once in Awake; ShowRewardingIE replaces the token VALUE
    /// in them, and types 101 and 102 share one text.
    /// </summary>
    private Dictionary<int, string> textRewardingDic = new Dictionary<int, string>();
    public GameObject popUp;
    public GameObject diamondMove;
    public GameObject survivorMove;
    public GameObject[] rewardGameObject;
    public GameObject[] clock;
    public GameObject[] diamond;
    GameObject diamondIcon;
    GameObject survivorIcon;
    /// <summary>
    /// Static, so every instance shares it; it is set only when a waiting toolbox popup starts and
    /// cleared by DisableMove, and while it is set it holds back other toolbox popups and
    /// background-click dismissal.
    /// </summary>
    public static bool OnRewarding=false;
    /// <summary>
    /// Local start position of the flying diamond or survivor sprite, applied again on each flight.
    /// </summary>
    Vector3 starPosition = new Vector3(0, 15f, 0);
    Vector3 startScale = new Vector3(0.27f, 0.27f, 0.27f);
    Vector2 diamondMoveVector;
    Vector2 survivorMoveVector;
    float diamonDistance;
    float survivorDistance;
    Vector2 diamondVelocity;
    Vector2 survivorVelocity;
    Rigidbody2D survivorRig;
    Rigidbody2D diamondRig;
    public tk2dUIItem btnBackGround;
    public GameObject fadeBG;
    BoxCollider fadeBoxCollider;
    Animation popupAnim;
    public tk2dTextMesh get1ToolBoxText;
    AudioSource rewardingSound;
    /// <summary>
    /// Type of the reward on show, kept so that EnableMove, called later by name through Invoke,
    /// knows which sprite to fly.
    /// </summary>
    int type;
    void Awake()
    {
        rewardObjectDic.Add(7,0);
        rewardObjectDic.Add(6,1);
        rewardObjectDic.Add(100,2);
        rewardObjectDic.Add(8,3);
        rewardObjectDic.Add(2,4);
        rewardObjectDic.Add(1,5);
        rewardObjectDic.Add(9,6);
        rewardObjectDic.Add(101,7);
        rewardObjectDic.Add(102,8);
        textRewardingDic.Add(7, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_CARUPGRADED"));
        textRewardingDic.Add(6, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_HOURSPASSED"));
        textRewardingDic.Add(100, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_DIAMONDS"));
        textRewardingDic.Add(8, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_ALMIGHTYFINGER"));
        textRewardingDic.Add(2, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_PERMANENTPROFIT"));
        textRewardingDic.Add(1, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_SURVIVOR"));
        textRewardingDic.Add(9, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_3TOOLBOXES"));
        textRewardingDic.Add(101, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_1TOOLBOX"));
        textRewardingDic.Add(102, I2.Loc.ScriptLocalization.Get("TID_REWARDING_DESCRIPTION_1TOOLBOX"));


        clockSpriteDic.Add(4, 0);
        clockSpriteDic.Add(168, 1);
        clockSpriteDic.Add(24, 2);

        diamondSpriteDic.Add(4000, 0);
        diamondSpriteDic.Add(1500, 1);
        diamondSpriteDic.Add(600, 2);
        diamondSpriteDic.Add(200, 3);
        btnBackGround.OnClick += BGOnclick;
        survivorRig = survivorMove.GetComponent<Rigidbody2D>();
        diamondRig = diamondMove.GetComponent<Rigidbody2D>();
        fadeBoxCollider = fadeBG.GetComponent<BoxCollider>();
        popupAnim = popUp.GetComponent<Animation>();
        // GameObject.Find only returns active objects, so both HUD icons must be active when Awake
        // runs for the flights to have targets.
        diamondIcon = GameObject.Find("DiamondIcon");
        survivorIcon = GameObject.Find("smallSurvivorBtn");
    }
    void BGOnclick()
    {
        if(!OnRewarding)
        {
            Init();
            popupAnim.Play("PopUp_AnimDisable");
        }


    }
    void Start()
    {
        // Listeners are added in Start, after Awake has built the tables the handlers read.
        ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.RewardItem,ShowRewarding);
        ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.IAPService, ShowIAPRewarding);

        ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.GetOneToolBox,GetOneToolBox);
        ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyOneToolBoxByGas, BuyOneToolBoxByGas);
    }
    void Init()
    {
        // Cancels every pending Invoke on this component, so a popup that is reset or replaced
        // never flies or hides later on its old timers.
        CancelInvoke();
        Firework.SetActive(false);
        fadeBoxCollider.enabled=false;
        // The backdrop is faded out and its collider is turned off, so it stops catching clicks.
        fadeBG.transform.DoFadeIncludeChildren(0, 0.5f, 0);
        diamondMove.SetActive(false);
        survivorMove.SetActive(false);
        for(int i=0;i< rewardGameObject.Length; i++)
        {
            rewardGameObject[i].SetActive(false);
        }
        ServiceLocator.Get<ISoundEngine>().StopSFX(rewardingSound);
    }
    public void GetOneToolBox(IEvent payLoad)
    {
        var toolBox =(VellaDor.Zombie.GetOneToolBox) payLoad.data;
        // Started by name so it can be stopped by name; it waits until no other popup is open
        // before showing, and sets its own box's name then.
        StartCoroutine("WhileToNormal", toolBox.name);

    }
    public void BuyOneToolBoxByGas(IEvent payLoad)
    {
        // Shows a one-toolbox reward straight away, without waiting for other popups and without
        // setting OnRewarding.
        StartCoroutine(ShowRewardingIE(102, 1));
    }
    IEnumerator WhileToNormal(string boxName)
    {
        yield return new WaitForEndOfFrame();
        // The flag is checked and set in the same frame with no yield between, so of several
        // waiting toolbox coroutines only one goes ahead and the others keep waiting until
        // DisableMove clears it.
        while (ServiceLocator.Get<PopupController>().currentPopup != null || ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || OnRewarding)
        {
            yield return null;
        }
        OnRewarding = true;
        get1ToolBoxText.text = boxName;
        StartCoroutine(ShowRewardingIE(101,1));
    }
    public void ShowRewarding(IEvent payLoad)
    {
        var rewardItem =(ItemData) payLoad.data;
        int type = (int)rewardItem.ItemType;
        // Item types with no entry in rewardObjectDic are ignored.
        if (rewardObjectDic.ContainsKey(type))
        {
            var finalValue = rewardItem.ItemValue;
            // A car upgrade shows the car's current level rather than the item's value.
            if (rewardItem.ItemType == ItemType.CarUpgrade)
            {
                finalValue = ServiceLocator.Get<SignalManager>().playerData.Car.Level;
            }
            StartCoroutine(ShowRewardingIE(type, finalValue));
        }
    }
    public void ShowIAPRewarding(IEvent payLoad)
    {
        var product =(IAPProduct) payLoad.data; 
        // Purchases always show as the diamond reward, using the product's coin amount as the
        // value, which must be a key of diamondSpriteDic.
        StartCoroutine(ShowRewardingIE(100, product.coin));
    }
    void InitClock()
    {
        for (int i = 0; i < clock.Length; i++)
        {
            clock[i].active = false;
        }
    }
    IEnumerator ShowRewardingIE(int type,float value)
    {
        // Init and turning popUp off clear any popup still on show; the new one is faded in and
        // turned on only after the end-of-frame wait.
        Init();
        popUp.active = false;
        yield return new WaitForEndOfFrame();
        fadeBG.transform.DoFadeIncludeChildren(0.45f, 0.5f, 0);
        fadeBoxCollider.enabled = true;
        popUp.active = true;
        float popupAnimSpeed = 1;
        // Toolbox popups play the open animation about 2.33 times as fast and fly after 2 s
        // instead of 6 s, so they close after 3 s rather than 7 s.
        if (type == 101 || type==102)
        {
            popupAnimSpeed = 2.33f; //7/3
            Invoke("EnableMove", 2f);
        }
        else
        {
            Invoke("EnableMove", 6f);
        }
        popupAnim["PopUp_Anim"].speed = popupAnimSpeed;
        popupAnim.Play("PopUp_Anim");
        rewardingSound=ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Sfx_ui_Reward, false, 1);
        // For type 6 the value is an hour count that picks one clock sprite; for type 100 it is a
        // diamond amount that picks one diamond sprite; the other sprites of each set are hidden
        // first.
        if(type == 6)
        {
            InitClock();
            clock[clockSpriteDic[(int)value]].active = true;
        }
        else if(type == 100)
        {
            for(int i=0;i< diamond.Length; i++)
            {
                diamond[i].SetActive(false);
            }
            diamond[diamondSpriteDic[(int)value]].active = true;
        }
        this.type = type;
        Firework.active = true;
        popUp.active = true;
        for(int i=0;i< rewardGameObject.Length; i++)
        {
            rewardGameObject[i].SetActive(false);
        }
        rewardGameObject[rewardObjectDic[type]].active = true;
        var rewardingDescription = textRewardingDic[type];
        var textValue =value.ToString();
        // For survivors the text shows the gain since the last recorded count, Survivor minus
        // PreviousSurvivor, instead of the passed value.
        if (type == 1)
        {
            textValue=ZombieMath.ConvertToWackyString((ServiceLocator.Get<SignalManager>().playerData.Detail.Survivor- ServiceLocator.Get<SignalManager>().playerData.Detail.PreviousSurvivor),2);
        }
        rewardingDescription = rewardingDescription.Replace("VALUE", textValue);
        // After substitution, a value of 168 in an uppercase HOURS text reads as 7 DAYS; only that
        // exact phrase matches.
        if(rewardingDescription.Contains("168 HOURS"))
        {
            rewardingDescription = rewardingDescription.Replace("168 HOURS", "7 DAYS");
        }
        textRewarding.text = rewardingDescription;
    }
    void EnableMove()
    {
        // Speed is distance times 2, so the sprite reaches its icon in 1/2 s; for example, 12
        // units away gives 24 units per second, and DisableEfMove stops it at 0.5 s.
        float rigVelocityValue = 2;
        // Index 2 is the diamond reward and index 5 the survivor reward from rewardObjectDic.
        if (rewardObjectDic[type] == 2)
        {
            diamondMove.active = true;
            diamondMove.transform.localPosition = starPosition;
            // Distance and direction use only the x and y of the world positions, since both are
            // turned into Vector2.
            diamondMoveVector = (diamondIcon.transform.position - diamondMove.transform.position).normalized;
            diamonDistance = Vector2.Distance(diamondIcon.transform.position, diamondMove.transform.position);
            diamondVelocity = diamonDistance * diamondMoveVector * rigVelocityValue;
            diamondRig.velocity = diamondVelocity;
            Invoke("DisableEfMove", 1/ rigVelocityValue);
        }
        if (rewardObjectDic[type] == 5)
        {
            survivorMove.active = true;
            survivorMove.transform.localPosition = starPosition;
            survivorMoveVector = (survivorIcon.transform.position - survivorMove.transform.position).normalized;
            survivorDistance = Vector2.Distance(survivorIcon.transform.position, survivorMove.transform.position);
            survivorVelocity = survivorDistance * survivorMoveVector * rigVelocityValue;
            survivorRig.velocity = survivorVelocity;
            Invoke("DisableEfMove", 1/ rigVelocityValue);
        }
        // The popup closes one second after the flight starts, or one second after the wait alone
        // for types that do not fly.
        Invoke("DisableMove",1);
    }
    void DisableMove()
    {
        Init();
        // Clearing OnRewarding here frees the next waiting toolbox popup and allows background
        // dismissal again.
        popUp.SetActive(false);
        OnRewarding = false;
    }
    void DisableEfMove()
    {
        // Stops both sprites, whichever one flew; they stay visible until DisableMove hides them
        // through Init.
        diamondRig.velocity = Vector2.zero;
        survivorRig.velocity = Vector2.zero;
    }
}
