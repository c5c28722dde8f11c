// The host: plays Unity's part for the game's scripts. It builds the root objects of the two scenes (only what
// the scripts look up; the rest of the art is placeholders), runs the frame loop, and turns typed commands into
// taps, waits and key presses. Each command's output shows what changed on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.Zombie;
using VellaDor.Zombie.UI;

public static class Program
{
    const float FrameTime = 0.1f;

    public static int Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("GAME_DATA_DIR") == null)
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.GetFullPath("savedata"));
        if (Environment.GetEnvironmentVariable("GAME_SERVER_ROOT") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_ROOT", "http://127.0.0.1:8888/");
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Run(Console.In, Console.Out);
        return 0;
    }

    /// <summary>Reads commands a line each until `quit` or the end of input, printing what each one changed.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        var before = Screen();
        EngineHost.Run(1f, FrameTime);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            output.WriteLine("> " + line.Trim());
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap":
                    var target = Find(arg);
                    tk2dUIItem item = null;
                    if (target == null || !target.TryGetComponent(out item)) { output.WriteLine("no button at " + arg); break; }
                    // As in Unity, an exception in a button's handler is logged and the game goes on.
                    try { item.SimulateClick(); } catch (Exception e) { Debug.LogException(e); }
                    EngineHost.Run(FrameTime, FrameTime);
                    break;
                case "wait":
                    EngineHost.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), FrameTime);
                    break;
                case "away":
                    EngineHost.Away(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                    EngineHost.Run(1f, FrameTime);
                    break;
                case "key":
                    if (arg == "escape") EngineHost.PressKey(KeyCode.Escape);
                    EngineHost.Run(FrameTime, FrameTime);
                    break;
                case "ad":
                    // How the rewarded videos shown from now on end: finished (the default) or skipped; none: no video to show.
                    UnityEngine.Advertisements.Advertisement.AdVideoOutcome = arg == "skipped" ? UnityEngine.Advertisements.ShowResult.Skipped : arg == "none" ? UnityEngine.Advertisements.ShowResult.Failed : UnityEngine.Advertisements.ShowResult.Finished;
                    continue;
                case "screen":
                    foreach (var pair in Screen()) output.WriteLine(pair.Key + (pair.Value == null ? "" : ": " + pair.Value));
                    continue;
                case "quit":
                    EngineHost.Quit();
                    output.WriteLine("quit");
                    return;
                default:
                    output.WriteLine("commands: tap <path>, wait <seconds>, away <seconds>, key escape, ad finished|skipped|none, screen, quit");
                    continue;
            }
            var after = Screen();
            foreach (var pair in after)
            {
                string old;
                if (!before.TryGetValue(pair.Key, out old)) output.WriteLine("+ " + pair.Key + (pair.Value == null ? "" : ": " + pair.Value));
                else if (old != pair.Value) output.WriteLine("~ " + pair.Key + ": " + pair.Value);
            }
            foreach (var key in before.Keys.Where(k => !after.ContainsKey(k))) output.WriteLine("- " + key);
            before = after;
        }
    }

    /// <summary>The renderer's stand-in: every active object by its path, with the text it shows.</summary>
    public static SortedDictionary<string, string> Screen()
    {
        var screen = new SortedDictionary<string, string>(StringComparer.Ordinal);
        foreach (var root in EngineHost.RootObjects.ToList()) Walk(root.transform, root.name, screen);
        return screen;
    }

    static void Walk(Transform t, string path, SortedDictionary<string, string> screen)
    {
        if (!t.gameObject.activeSelf) return;
        tk2dTextMesh mesh; TMPro.TMP_Text tmp; tk2dUIItem item;
        string text = t.TryGetComponent(out mesh) ? mesh.text : t.TryGetComponent(out tmp) ? tmp.text : null;
        // A body in motion (the yolo boost's electric effect) is seen while it moves.
        if (text != null || t.TryGetComponent(out item) || t.TryGetComponent(out Rigidbody2D body) && body.velocity != Vector2.zero) screen[path] = text;
        // Several active children of one name: the second is name#2, and so on.
        var seen = new Dictionary<string, int>();
        foreach (var child in Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf))
        {
            int n = seen[child.name] = seen.GetValueOrDefault(child.name) + 1;
            Walk(child, path + "/" + child.name + (n > 1 ? "#" + n : ""), screen);
        }
    }

    /// <summary>The active object at a path of names from a root object.</summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        var root = EngineHost.RootObjects.FirstOrDefault(o => o.name == names[0] && o.activeInHierarchy);
        if (root == null) return null;
        var t = root.transform;
        foreach (var part in names.Skip(1))
        {
            // name#n: the n-th active child of that name
            int hash = part.LastIndexOf('#'), n;
            if (hash <= 0 || !int.TryParse(part.Substring(hash + 1), out n)) { hash = part.Length; n = 1; }
            string name = part.Substring(0, hash);
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == name && c.gameObject.activeSelf).Skip(n - 1).FirstOrDefault();
            if (t == null) return null;
        }
        return t.gameObject;
    }
}

/// <summary>The scene builders: the objects of each scene that the scripts look for.</summary>
public static class Scenes
{
    public static void Register()
    {
        // The prefabs' art is missing; each is a placeholder that carries the game's component the code asks it for.
        foreach (var path in new[] { ResourceConfig.ZombieSlow, ResourceConfig.ZombieVerySlow, ResourceConfig.ZombieFast })
            Resources.Load<GameObject>(path).AddComponent<Walker>();
        Resources.Load<GameObject>(ResourceConfig.ZombieFly).AddComponent<FlyPig>();
        Resources.Load<GameObject>(ResourceConfig.ZombieTutorial).AddComponent<TutorialWalker>();
        Resources.Load<GameObject>(ResourceConfig.TapEffect).AddComponent<TapEffect>();
        Resources.Load<GameObject>(ResourceConfig.ItemUpgradeTemplate).AddComponent<UIItemElementView>();
        Resources.Load<GameObject>(ResourceConfig.IAPTemplate).AddComponent<IAPItem>();
        // a blueprint, big and small, for each number of parts, with a slot for each part
        foreach (int parts in new[] { 3, 4, 6, 8 })
            foreach (var path in new[] { "BluePrint/BluePrint", "BluePrint/SmallBluePrint" })
                Slots(Resources.Load<GameObject>(path + parts).AddComponent<BluePrintPartView>(), parts);

        EngineHost.RegisterScene("Loading", () =>
        {
            GameObject.CreatePlaceholder("LoadingGameRoot").AddComponent<LoadingGameRoot>();
            // The update popup waits hidden until the version check shows it.
            GameObject.CreatePlaceholder("LoadingScene").AddComponent<LoadingScene>().updatePopup.gameObject.SetActive(false);
        });
        EngineHost.RegisterScene("MainNewUI", () =>
        {
            var camera = GameObject.CreatePlaceholder("MainCamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            // The scene's objects wake before GameRoot (its script runs last, as the project orders it): the views then
            // register with its context when it is made, before the game starts.
            var root = GameObject.CreatePlaceholder("GameRoot");
            foreach (var tag in new[] { "ZombieRoot", "GasRootIcon", "RootView", "DiamondIcon" })
            {
                var tagged = GameObject.CreatePlaceholder(tag);
                tagged.tag = tag;
                tagged.transform.SetParent(root.transform);
            }
            foreach (var type in SceneViews.Concat(PopupViews))
            {
                var view = GameObject.CreatePlaceholder(type.Name);
                // The popups wait hidden in the scene until they are opened.
                view.SetActive(!PopupViews.Contains(type));
                view.transform.SetParent(root.transform);
                view.AddComponent(type);
            }
            foreach (var (type, field) in Groups) Group(root.transform.Find(type.Name).GetComponent(type), field);
            // the scroll areas' content, which the scripts look up by name
            foreach (var area in root.GetComponentsInChildren<tk2dUIScrollableArea>(true)) area.contentContainer.name = "Content";
            // the shop's tabs, in ShopTabDefine's order
            var tabs = root.transform.Find(nameof(ShopViewToggleGroup)).GetComponent<tk2dUIToggleButtonGroup>();
            typeof(tk2dUIToggleButtonGroup).GetField("toggleBtns", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tabs, Enum.GetNames(typeof(ShopTabDefine)).Select(name =>
            {
                var tab = GameObject.CreatePlaceholder(name);
                tab.transform.SetParent(tabs.transform);
                tab.AddComponent<tk2dUIItem>();
                return tab.AddComponent<tk2dUIToggleButton>();
            }).ToArray());
            GameObject.CreatePlaceholder("IconMove").transform.SetParent(root.transform.Find("LuckyWheelOverviewView/btnGetOneLucky"));
            root.transform.Find(nameof(SaleOffPopUpView)).GetComponent<SaleOffPopUpView>().item.data = new IAPData();
            // the reward popup's pictures: one for each kind of reward, clock and diamond pack; the survivor icon it flies to
            var rewarding = root.transform.Find(nameof(RewardingPopup)).GetComponent<RewardingPopup>();
            rewarding.rewardGameObject = Children(rewarding.popUp, "reward", 9);
            rewarding.clock = Children(rewarding.popUp, "clock", 3);
            rewarding.diamond = Children(rewarding.popUp, "diamond", 4);
            GameObject.CreatePlaceholder("smallSurvivorBtn").transform.SetParent(root.transform);
            var congrats = root.transform.Find(nameof(ToolBoxPopupView)).GetComponent<ToolBoxPopupView>().congratsObject;
            Slots(congrats.partThree, 3); Slots(congrats.partFour, 4); Slots(congrats.partSix, 6); Slots(congrats.partEight, 8);
            // the player level-up popup: its texts sit in the popup, which waits hidden until a level-up shows it
            var levelUp = root.GetComponentInChildren<PlayerLevelUpPopup>();
            foreach (var text in new[] { levelUp.textLevel, levelUp.diamondNumber, levelUp.textLevelName }) text.transform.SetParent(levelUp.levelUpPopup.transform);
            levelUp.levelUpPopup.SetActive(false);
            // the settings' achievements button
            var achievements = GameObject.CreatePlaceholder("btnShowAchievement");
            achievements.transform.SetParent(root.transform.Find("UIShopView/settings"));
            achievements.AddComponent<UISettingsShowAchievementButton>();
            // the buttons that call a view's handler by name (tk2d's message on click), and the survivor info button
            SendMessageButton(root.transform.Find("UIFacebookCountDownView"), "btnExtendTime", "OnClickExtendTimeButton");
            SendMessageButton(root.transform.Find("UIFacebookExtendTimePopupView"), "btnAwesome", "OnAwesomeButtonClick");
            var survivorInfo = GameObject.CreatePlaceholder("btnSurvivorInfo");
            survivorInfo.transform.SetParent(root.transform.Find("PlayerInfoView"));
            survivorInfo.AddComponent<tk2dUIItem>();
            survivorInfo.AddComponent<UIOpenPopup>().gamePopup = GamePopup.SurvivorInfo;
            var shopView = root.transform.Find("UIShopView").GetComponent<UIShopView>();
            // The survivor confirm popup closes the shop when it opens: it sits beside the shop, hidden until then.
            shopView.survivorConfirm.transform.SetParent(root.transform);
            shopView.survivorConfirm.gameObject.SetActive(false);
            // The buttons inside the panels that their mediators show and hide: the video offer, the coffee-time start, the
            // moving-on Let's Go.
            var tripleReward = root.transform.Find(nameof(TripleRewardPopupView)).GetComponent<TripleRewardPopupView>();
            tripleReward.watchAdsButton.transform.SetParent(tripleReward.StartObject.transform);
            var coffeeTime = root.transform.Find(nameof(CoffeeTimeView)).GetComponent<CoffeeTimeView>();
            coffeeTime.btnViewAd.transform.SetParent(coffeeTime.coffeeReady.transform);
            var movingOn = root.transform.Find(nameof(MovingOnPreperationPopupView)).GetComponent<MovingOnPreperationPopupView>();
            movingOn.BtnGoToNextState.transform.SetParent(movingOn.letGo.transform);
            UnityEngine.Object.Destroy(shopView.closeButton.gameObject);
            shopView.closeButton = root.transform.Find("CloseButtonView").GetComponent<CloseButtonView>().closeItem;
            // The blueprint popup's mediator builds the blueprints from the loaded game: its view wakes after GameRoot,
            // whose context has then run the start chain.
            var toolBox = root.transform.Find(nameof(ToolBoxPopupView));
            toolBox.SetParent(null);
            root.AddComponent<GameRoot>();
            toolBox.SetParent(root.transform);
            toolBox.gameObject.SetActive(true);
            var tutorial = GameObject.CreatePlaceholder("TutorialController");
            tutorial.transform.SetParent(root.transform);
            tutorial.AddComponent<TutorialController>();
        });
    }

    /// <summary>The views' [Serializable] groups of labels and buttons, which the placeholder rule leaves empty.</summary>
    static readonly (Type, string)[] Groups =
    {
        (typeof(PlayerInfoPopupView), "stats"), (typeof(ProgressSyncPopupView), "localView"),
        (typeof(ProgressSyncPopupView), "cloudView"), (typeof(UIShopView), "settings"),
        (typeof(ToolBoxPopupView), "bluePrintView"), (typeof(ToolBoxPopupView), "congratsView"),
    };

    /// <summary>Fills a view's group with a child placeholder that holds one placeholder for each of its Unity objects.</summary>
    static void Group(Component view, string field)
    {
        var info = view.GetType().GetField(field);
        var group = Activator.CreateInstance(info.FieldType);
        var holder = GameObject.CreatePlaceholder(field);
        holder.transform.SetParent(view.transform);
        foreach (var member in info.FieldType.GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject)))
        {
            var child = GameObject.CreatePlaceholder(member.Name);
            child.transform.SetParent(holder.transform);
            member.SetValue(group, member.FieldType == typeof(GameObject) ? child : child.GetComponent(member.FieldType));
        }
        info.SetValue(view, group);
    }

    static GameObject[] Children(GameObject parent, string name, int count)
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            var child = GameObject.CreatePlaceholder(name + i);
            child.transform.SetParent(parent.transform);
            child.SetActive(false);
            return child;
        }).ToArray();
    }

    /// <summary>Gives a blueprint its part slots, slot1 to slotN, that the placeholder rule leaves empty.</summary>
    static void Slots(BluePrintPartView blueprint, int parts)
    {
        blueprint.slotCollection = Enumerable.Range(1, parts).Select(i =>
        {
            var slot = GameObject.CreatePlaceholder("slot" + i);
            slot.transform.SetParent(blueprint.transform);
            return slot.AddComponent<tk2dSprite>();
        }).ToList();
    }

    /// <summary>A button under the view whose click calls the named method of the view's scripts, as tk2d's message does.</summary>
    static void SendMessageButton(Transform view, string name, string method)
    {
        var button = GameObject.CreatePlaceholder(name);
        button.transform.SetParent(view);
        button.AddComponent<tk2dUIItem>().OnClick += () =>
        {
            foreach (var script in view.GetComponentsInChildren<MonoBehaviour>(true).Where(s => s.transform == view))
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        };
    }

    /// <summary>One placeholder object for each view and scene script that the game scene holds.</summary>
    static readonly Type[] SceneViews =
    {
        // the game's scripts that look each other up
        typeof(VellaDor.Zombie.Tutorial.FFGameStory), typeof(GameStory), typeof(TutorialRewards),
        typeof(LevelUpStateInfo), typeof(PlayerLevelUpPopup), typeof(UICoffeeTimeEffect), typeof(ParalaxScrollManager),
        typeof(VellaDor.Service.IAPService), typeof(GameCommonServices), typeof(Vellador.Zombie.AddFriendStateInfo),
        // the HUD, each a view with its mediator
        typeof(RoomHUDView), typeof(PlayerInfoView), typeof(UIHUDBottomButtonView), typeof(UIUpgradeView),
        typeof(LevelUpView), typeof(AddFriendView), typeof(GoView), typeof(CloseButtonView),
        typeof(UIIngameNotificationView), typeof(UIPopupPanelView), typeof(UIButtonSaleOffView), typeof(UIButtonLuckyWheelView),
        typeof(OpenBlueBoxView), typeof(BluePrintPopupView), typeof(CoffeeTimeView), typeof(FogAwayView),
        typeof(RestartMovingOnElementView), typeof(UIFacebookCountDownView), typeof(UIMovingOnHelperView),
        typeof(YoloBoostAnimation), typeof(ShopViewToggleGroup), typeof(RewardingPopup),
    };

    /// <summary>The popups, each a view with its mediator.</summary>
    static readonly Type[] PopupViews =
    {
        typeof(CommingBackPopupView), typeof(UIShopView), typeof(SpendSurvivorConfirmView), typeof(SaleOffPopUpView),
        typeof(LuckyWheelOverviewView), typeof(LuckySpinStartView), typeof(LuckySpinEndView), typeof(ToolBoxPopupView),
        typeof(OpenBlueBoxPopupView), typeof(BluePrintUnavailablePopupView), typeof(CoffeeTimeStartPopupView),
        typeof(CoffeeTimeFinishPopupView), typeof(FogAwayStartPopupView), typeof(FogAwayFinishPopupView),
        typeof(PaydayPopupStartView), typeof(PaydayPopupFinishView), typeof(TripleRewardPopupView),
        typeof(MovingOnPreperationPopupView), typeof(MovingOnReadyPopupView), typeof(MovingOnFinishedPopupView),
        typeof(SurvivorInfoPopupView), typeof(FacebookLoginPopupView), typeof(UIFacebookExtendTimePopupView),
        typeof(ProgressSyncPopupView), typeof(ProgressSyncConfirmPopupView), typeof(ProgressSyncSuccessPopupView), typeof(PlayerInfoPopupView),
        typeof(RateUsPopupView), typeof(NoInternetPopupView),
    };
}
