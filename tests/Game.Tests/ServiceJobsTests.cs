/*
 * Plays the game's services through the host: cloud progress sync, the player-info popup, reminder
 * notifications, the update check, settings, popups, the fog-away effect and analytics. Each test
 * opens its own HostRun, replays commands and asserts on the returned log. In that log, "> "
 * echoes a command and "+", "-" and "~" lines show a view path appearing, disappearing or
 * changing. RestoreServerCopy is the shared setup: it posts a save to the run's server, accepts it
 * on the first launch and quits. Several tests start from that restored level-7 player.
 */
using System.IO;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Game.Tests
{
    // Progress sync, player info, notifications, settings, popups, effects, back key, analytics and the JSON export,
    // through the host as a person plays them.
    public class ServiceJobsTests
    {
        /// <summary>
        /// The tap that opens the player-info popup from the HUD.
        /// </summary>
        private const string PlayerInfo = "tap GameRoot/PlayerInfoView/btnPlayerInfo";

        /// <summary>
        /// Another device has pushed a save (level 7 and 5000 gas unless given) for this device's player; the first launch (in the tutorial)
        /// offers that copy, the player takes it through the confirm and success popups, and the app quits.
        /// </summary>
        internal static string RestoreServerCopy(HostRun run, string info = "{\"Detail\":{\"Gas\":5000,\"Level\":7,\"Diamond\":30,\"Survivor\":2},\"Bonus\":{},\"OtherInfo\":{},\"Car\":{},\"Tap\":{},\"RoomData\":[]}")
        {
            // Fixes this device's id before the first launch, so the save posted below, addressed
            // by the same leading group, belongs to the player this device becomes.
            Directory.CreateDirectory(Path.Combine(run.DataDir, "game"));
            File.WriteAllText(Path.Combine(run.DataDir, "game", "device_id.txt"), "5eed0000-0000-0000-0000-000000000000");
            // Serialize turns the JSON text into a quoted, escaped JSON string, so "data" carries
            // the save as a string and not as a nested object.
            string body = "{\"userId\":\"local-5eed0000\",\"deviceId\":\"other-device\",\"data\":" + System.Text.Json.JsonSerializer.Serialize(info) + "}";
            using (var client = new HttpClient())
            {
                // .Result blocks until the post returns. EnsureSuccessStatusCode throws on a
                // non-2xx reply, so the test fails here and not later at a missing popup.
                client.PostAsync(run.ServerRoot + "playerdata", new StringContent(body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            }
            // The escape comes before any tap, so the test can check that the back key leaves the
            // sync choice open. The three taps then pick the cloud copy, confirm it and dismiss
            // the success popup.
            return run.Play("wait 10", "key escape", "tap GameRoot/ProgressSyncPopupView/btnCloudData",
                "tap GameRoot/ProgressSyncConfirmPopupView/btnYes", "tap GameRoot/ProgressSyncSuccessPopupView/btnOK", "quit");
        }

        [Fact]
        public void ProgressSyncRestoresTheServerCopyAfterConfirmThenPushesOnceAllowed()
        {
            using (var run = new HostRun())
            {
                string offer = RestoreServerCopy(run);
                // The two views compare the copies: the cloud one with 5000 gas, shown as 5K, and
                // the fresh local save at level 1.
                Assert.Contains("+ GameRoot/ProgressSyncPopupView/cloudView/lbGas: 5K", offer);
                Assert.Contains("+ GameRoot/ProgressSyncPopupView/localView/lbLevel: 1", offer);
                // The back key does nothing in the tutorial: the choice stays open.
                int escape = offer.IndexOf("> key escape");
                // The slice runs from the escape echo to the first tap echo, which is the
                // cloud-data tap, so it holds only what the back key caused.
                Assert.DoesNotContain("- GameRoot/ProgressSyncPopupView", offer.Substring(escape, offer.IndexOf("> tap") - escape));
                Assert.Contains("+ GameRoot/ProgressSyncSuccessPopupView/btnOK", offer);
                Assert.Contains("Application.Quit", offer);

                // A second launch loads the restored save: the level and gas from the posted copy
                // show, and no sync offer appears.
                string restored = run.Play("wait 25", "quit");
                Assert.Contains("+ GameRoot/PlayerInfoView/lbLevel: 7", restored);
                Assert.Contains("+ GameRoot/PlayerInfoView/lbGas: 5K", restored);
                // This device fetched the copy, so the server lets it push over it.
                Assert.Contains("Message From Server : True", restored);
                Assert.Contains("Push data  to server succed", restored);
                Assert.DoesNotContain("+ GameRoot/ProgressSyncPopupView", restored);
            }
        }

        [Fact]
        public void PlayerInfoShowsTheStatsAndTheBackKeyClosesIt()
        {
            using (var run = new HostRun())
            {
                RestoreServerCopy(run);
                // Replace strips carriage returns so the log matches the same way on every
                // platform. The first escape closes the blueprint popup and the second closes
                // player info, which the removed lbLevel line checks.
                string played = run.Play("wait 3", PlayerInfo, "tap GameRoot/PlayerInfoPopupView/stats/btnOpenToolBox", "key escape", "key escape", "quit").Replace("\r", "");
                Assert.Contains("+ GameRoot/PlayerInfoPopupView/stats/lbLevel: 7", played);
                // The survivor and toolbox counts come from the posted save, whose Survivor is 2
                // and which sets no toolboxes.
                Assert.Contains("+ GameRoot/PlayerInfoPopupView/stats/lbTotalSurvivor: 2", played);
                Assert.Contains("+ GameRoot/PlayerInfoPopupView/stats/lbTotalToolBox: 0", played);
                // the toolbox entry opens the blueprint popup, which says they come with the ninth room
                Assert.Contains("+ GameRoot/BluePrintUnavailablePopupView/", RoomJobsTests.After(played, "tap GameRoot/PlayerInfoPopupView/stats/btnOpenToolBox"));
                Assert.Contains("- GameRoot/PlayerInfoPopupView/stats/lbLevel", played);
            }
        }

        [Fact]
        public void CoffeeTimeShowsItsInGameNotification()
        {
            using (var run = new HostRun())
            {
                RestoreServerCopy(run);
                // The coffee-time ad button and its free start run on the restored player, past
                // the tutorial.
                string played = run.Play("wait 20", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", "tap GameRoot/CoffeeTimeStartPopupView/btnFreeCoffeeTime", "quit");
                Assert.Contains("~ GameRoot/UIIngameNotificationView/lbMessage: TID_ACTIVE_CF", played);
            }
        }

        [Fact]
        public void PauseSchedulesTheRemindersAndStartAndResumeCancelThem()
        {
            using (var run = new HostRun())
            {
                // "away 60" pauses the app for 60 seconds and resumes it. The pause schedules the
                // repeating reminder, 86400 s or one day, and the resume cancels it.
                string first = run.Play("wait 3", "away 60", "quit");
                Assert.Contains("Notification 4 in 86400 s, repeating", first);
                Assert.Contains("> away 60", first);
                Assert.Contains("Notifications cancelled: 1", RoomJobsTests.After(first, "away 60"));
                // The quit's pause scheduled them again; the next start cancels them.
                string second = run.Play("wait 3", "quit");
                // Only the part before the quit is checked, because the quit pauses the app and
                // schedules the reminders again.
                Assert.Contains("Notifications cancelled: 1", second.Substring(0, second.IndexOf("> quit")));
            }
        }

        [Fact]
        public void ANewerServerVersionShowsTheUpdatePopupInsteadOfTheGame()
        {
            // The host's server reports version 2.0 as the latest, so the loading scene shows the
            // update popup and never loads the main scene.
            using (var run = new HostRun("--latest-version 2.0"))
            {
                string played = run.Play("wait 3", "tap LoadingScene/updatePopup/btnAppStoreLink", "quit");
                Assert.Contains("+ LoadingScene/updatePopup/btnAppStoreLink", played);
                Assert.Contains("Application.OpenURL market://", played);
                Assert.DoesNotContain("Scene 'MainNewUI' loaded", played);

                // on a device whose locale groups digits with dots, its own 1.0 is still older
                string locale = System.Environment.GetEnvironmentVariable("LC_ALL");
                // In de_DE the dot groups thousands and is not a decimal mark, so this relaunch
                // checks that the version comparison does not follow the process locale. The old
                // value, even null, is restored in finally so later tests see it unchanged.
                System.Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
                try { played = run.Play("wait 3", "quit"); }
                finally { System.Environment.SetEnvironmentVariable("LC_ALL", locale); }
                Assert.Contains("+ LoadingScene/updatePopup/btnAppStoreLink", played);
            }
        }

        [Fact]
        public void TheSettingsTurnTheRemindersOffAndShowTheAchievements()
        {
            using (var run = new HostRun())
            {
                string settings = "tap GameRoot/UIShopView/settings/";
                // Opens the shop's settings tab after the tutorial and toggles notifications, the
                // achievements view, music and sound effects in turn.
                string played = RoomJobsTests.PlayAfterTutorial(run, "wait 2", "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1",
                    "tap GameRoot/ShopViewToggleGroup/Settings", settings + "btnNotification", settings + "btnShowAchievement",
                    settings + "btnMusic", settings + "btnSoundFX", "quit");
                Assert.Contains("+ GameRoot/UIShopView/settings/lbNotification", played);
                Assert.Contains("Music volume 0", RoomJobsTests.After(played, settings + "btnMusic"));
                Assert.Contains("Sound volume 0", RoomJobsTests.After(played, settings + "btnSoundFX"));
                Assert.Contains("Social.ShowAchievementsUI", played);
                // Notifications off: neither this quit nor a later one schedules the reminders.
                Assert.DoesNotContain("Notification 4 in", played);
                // The notification setting persists, so a relaunch's quit also schedules nothing.
                Assert.DoesNotContain("Notification 4 in", run.Play("wait 2", "quit"));
            }
        }

        [Fact]
        public void TheFifthLoginOffersASaleOffPackWhichFailsUnpaid()
        {
            using (var run = new HostRun())
            {
                // A saved login count of 4 makes this launch the fifth, which shows the sale-off
                // button. The declined payment leaves the diamond label unchanged.
                string played = ShopJobsTests.PlayWith(run, player => player.OtherInfo.PlayerLoginTime = 4, "wait 2",
                    "tap GameRoot/UIButtonSaleOffView/btnSaleOff", "tap GameRoot/SaleOffPopUpView/item/btnItem", "wait 1", "quit");
                Assert.Contains("+ GameRoot/SaleOffPopUpView/item/lbPrice: 9.99$", played);
                Assert.Contains(".diamond.saleoff50.bestvalue failed: PaymentDeclined", played);
                Assert.DoesNotContain("~ GameRoot/PlayerInfoView/lbDiamond", played);
            }
        }

        [Fact]
        public void NoVideoOpensNoInternetAndTheTwentiethLoginAsksForARating()
        {
            using (var run = new HostRun())
            {
                // "ad none" leaves no video, so the ad start opens the no-internet popup. A saved
                // count of 19 makes this the twentieth login, and the rate-us popup appears within
                // the 4-second wait.
                string played = ShopJobsTests.PlayWith(run, player => player.OtherInfo.PlayerLoginTime = 19, "wait 2", "ad none",
                    "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", "tap GameRoot/CoffeeTimeStartPopupView/btnActivate",
                    "tap GameRoot/NoInternetPopupView/gotItButton", "wait 4", "tap GameRoot/RateUsPopupView/btnSure", "quit");
                Assert.Contains("+ GameRoot/NoInternetPopupView/gotItButton", played);
                Assert.Contains("- GameRoot/NoInternetPopupView/gotItButton", played);
                Assert.Contains("+ GameRoot/RateUsPopupView/lbContaint: TID_RATEUS_CONTAINT", played);
                Assert.Contains("Application.OpenURL market://", played);
                // Rated: the 40th login asks no more.
                string later = ShopJobsTests.PlayWith(run, player => player.OtherInfo.PlayerLoginTime = 39, "wait 6", "quit");
                Assert.DoesNotContain("+ GameRoot/RateUsPopupView", later);
            }
        }

        [Fact]
        public void ClosingTheFogAwayFinishPopupSendsTheYoloBoostsElectricUpThenStopsIt()
        {
            using (var run = new HostRun())
            {
                string awesome = "tap GameRoot/FogAwayFinishPopupView/btnAwesome";
                string played = RoomJobsTests.PlayAfterTutorial(run, "wait 2", "tap GameRoot/FogAwayView/btnFogAway",
                    "tap GameRoot/FogAwayStartPopupView/btnFreeYoloBoost", "wait 1", awesome, "wait 2", "quit");
                // Nothing of the electric effect may show before the awesome tap.
                Assert.DoesNotContain("GameRoot/YoloBoostAnimation/electric", played.Substring(0, played.IndexOf("> " + awesome)));
                // No room is built: it rises for (0 + 2) * 13.5 / 40 s, then stops.
                Assert.Contains("+ GameRoot/YoloBoostAnimation/electric", RoomJobsTests.After(played, awesome));
                Assert.Contains("- GameRoot/YoloBoostAnimation/electric", RoomJobsTests.After(played, "wait 2"));
            }
        }

        [Fact]
        public void TheAnalyticsServicesStartAndQuitExportsTheSaveAsJson()
        {
            using (var run = new HostRun())
            {
                string played = run.Play("wait 3", "quit");
                // The three analytics services log their start with their configured keys at
                // launch.
                Assert.Contains("Google Analytics: session start YOUR_GOOGLE_ANALYTICS_ANDROID_ID", played);
                Assert.Contains("Flurry: session started with key YOUR_FLURRY_API_KEY", played);
                Assert.Contains("Adjust: start YOUR_ADJUST_APP_TOKEN Sandbox", played);
                // The quit writes the save as JSON, so one of its field names appears after the
                // quit echo.
                Assert.Contains("\"TotalLifeTimeGas\"", RoomJobsTests.After(played, "quit"));
            }
        }
    }
}
