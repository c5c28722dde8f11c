using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The boosts and offers played from the host (coffee time, fog away, payday, the Facebook friend bonus, survivors), by
    // a player who has finished the tutorial (RoomJobsTests.PlayAfterTutorial) or restored a save.
    public class BoostJobsTests
    {
        private const string FogAway = "tap GameRoot/FogAwayView/btnFogAway";
        private const string Payday = "tap GameRoot/AddFriendStateInfo/moreTimeButton";

        // The friend bonus starts: a room is built, the player signs in and invites a friend into it.
        private static readonly string[] InviteFriend =
        {
            "wait 2", "tap GameRoot/RoomHUDView/RoomID_0/buildFloorUI/btnBuildFloor",
            "tap GameRoot/AddFriendView/btnAddFriend", "tap GameRoot/FacebookLoginPopupView/btnLogin",
            "tap GameRoot/RoomHUDView/RoomID_0/facebookUI/btnFacebook", "wait 1",
        };

        [Fact]
        public void CoffeeTimeIsFreeTheFirstTimeCountsDownThirtySecondsThenFinishes()
        {
            using (var run = new HostRun())
            {
                // ten minutes into the game, where each second counted by the clock must still be a second
                string output = RoomJobsTests.PlayAfterTutorial(run, "wait 600", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd",
                    "tap GameRoot/CoffeeTimeStartPopupView/btnFreeCoffeeTime", "wait 30.5", "wait 60", "quit");
                Assert.Contains("+ GameRoot/CoffeeTimeView/lbCountDown: 30", output);
                // the countdown reaches 0 as the thirty seconds end
                string finished = RoomJobsTests.After(output, "wait 30.5");
                Assert.Contains("+ GameRoot/CoffeeTimeFinishPopupView/btnAwesome", finished);
                Assert.Contains("- GameRoot/CoffeeTimeView/lbCountDown", finished.Substring(0, finished.IndexOf("> wait 60")));
                // the five-minute wait before the next coffee time runs from the start
                Assert.Contains("+ GameRoot/CoffeeTimeView/workFasterText: 4M 30SEC", output);

                // the wait goes on across a relaunch, and no coffee time starts before it ends
                output = run.Play("wait 2", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", "away 300", "quit");
                Assert.Contains("+ GameRoot/CoffeeTimeView/workFasterText: 3M 2", output);
                Assert.Contains("no button at GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", output);

                // once used, it is no longer free: a skipped video starts nothing, a finished one starts it
                output = run.Play("wait 2", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", "ad skipped",
                    "tap GameRoot/CoffeeTimeStartPopupView/btnActivate", "wait 1", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd",
                    "ad finished", "tap GameRoot/CoffeeTimeStartPopupView/btnActivate", "quit");
                Assert.DoesNotContain("btnFreeCoffeeTime", output);
                Assert.Contains("+ GameRoot/CoffeeTimeStartPopupView/btnRefillWithDiamond", output);
                Assert.Matches("ended: Skipped\\s+Video Ads  Skipped or Failed", output);
                Assert.Equal(1, CountOf(output, "+ GameRoot/CoffeeTimeView/lbCountDown: 30"));
            }
        }

        [Fact]
        public void FogAwayIsFreeOnceThenStartsOnlyByAFinishedVideo()
        {
            using (var run = new HostRun())
            {
                string output = RoomJobsTests.PlayAfterTutorial(run, "wait 2", FogAway,
                    "tap GameRoot/FogAwayStartPopupView/btnFreeYoloBoost", "wait 1.5",
                    "tap GameRoot/FogAwayFinishPopupView/btnAwesome",
                    FogAway, "ad skipped", "tap GameRoot/FogAwayStartPopupView/btnViewAds", "wait 100",
                    FogAway, "ad finished", "tap GameRoot/FogAwayStartPopupView/btnViewAds", "away 2350", "wait 2", "quit");
                // forty minutes, counted down a second at a time
                Assert.Contains("~ GameRoot/FogAwayView/fogAwayCountDown: 40M", output);
                Assert.Contains("~ GameRoot/FogAwayView/fogAwayCountDown: 39M", output);
                Assert.Contains("+ GameRoot/FogAwayStartPopupView/btnBuyWithDiamonds", output);
                // the free start and the finished video each open the finish popup; the skipped one doesn't
                Assert.Equal(2, CountOf(output, "+ GameRoot/FogAwayFinishPopupView/btnAwesome"));
                // the video renewed it for forty minutes from then, past the end of the free start
                Assert.Contains("\"IsApplyFogAway\": true", RoomJobsTests.After(output, "quit"));
            }
        }

        [Fact]
        public void FogAwayThatRunsOutBetweenLaunchesPaysItsLastSecondsAtItsRate()
        {
            using (var run = new HostRun())
            {
                var save = LateGameJobsTests.Save(1, 0, managers: true);
                save["Bonus"]["ProfitBonus"] = 2;
                save["Bonus"]["IsApplyFogAway"] = true;
                save["Bonus"]["FogAwayTimeRemain"] = 600;
                save["LastTimePlayed"] = System.DateTime.Now.AddHours(-1).Ticks;
                string output = LateGameJobsTests.Play(run, save, "wait 3", "quit");
                // an hour away: 36.1K at the plain rate, and the fog's last ten minutes pay twice
                Assert.Matches(@"\+ GameRoot/CommingBackPopupView/lbTotalGasWhileAway: 42\.\dK", output);
            }
        }

        [Fact]
        public void ACoffeeTimeEndsOnceWhetherItRunsOutWhileAwayOrWithTheSession()
        {
            using (var run = new HostRun())
            {
                var save = LateGameJobsTests.Save(1, 1000, managers: true);
                save["Detail"]["SaleManOfferTime"] = 600;
                string output = LateGameJobsTests.Play(run, save, "wait 3", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd",
                    "tap GameRoot/CoffeeTimeStartPopupView/btnFreeCoffeeTime", "wait 5", "away 60", "wait 2", "quit");
                // it ran out while away: the bedroom works at its own pace again, not at half of it
                Assert.Contains("\"TotalLoadingTime\": 1.0,", output);
                // the salesman's offer also went on while away
                Assert.Matches(@"~ GameRoot/UIButtonLuckyWheelView/lbsaleManOfferCountDown: 53\d SEC", RoomJobsTests.After(output, "away 60"));

                // a quit during a coffee time ends it: the next launch runs without it
                run.Play("wait 2", "away 300", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd",
                    "tap GameRoot/CoffeeTimeStartPopupView/btnActivate", "wait 5", "quit");
                output = run.Play("wait 35", "quit");
                Assert.Contains("\"IsCoffeeTimeActivated\": false", output);
                Assert.Contains("\"TotalLoadingTime\": 1.0,", output);

                // a short absence during one leaves the bedroom's rate alone: it earns its own 10 after it ends
                output = run.Play("wait 2", "away 300", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd",
                    "tap GameRoot/CoffeeTimeStartPopupView/btnActivate", "away 5", "wait 30", "quit");
                Assert.Matches(@"""RoomRevenue"": \{\s+""mantissa"": 1\.0,\s+""exponent"": 1\s", output);
            }
        }

        [Fact]
        public void PaydayVideoAddsTwoHoursToTheFriendBonusWhenFinishedAndNothingWhenSkipped()
        {
            using (var run = new HostRun())
            {
                string output = RoomJobsTests.PlayAfterTutorial(run, InviteFriend.Concat(new[] {
                    Payday, "ad skipped", "tap GameRoot/PaydayPopupStartView/btnActivate",
                    Payday, "ad finished", "tap GameRoot/PaydayPopupStartView/btnActivate", "quit" }).ToArray());
                Assert.Contains("+ GameRoot/PaydayPopupStartView/timeText: 2D 23H 59M", output);
                Assert.Contains("+ GameRoot/UIFacebookExtendTimePopupView/lbCountDown: 3D 1H 59M", output);
                // the skipped video extended nothing
                Assert.Equal(1, CountOf(output, "+ GameRoot/UIFacebookExtendTimePopupView/lbHeader: TID_PAYDAY_4"));
            }
        }

        [Fact]
        public void FacebookFriendInAroomStartsAThreeDayBonusThatAVideoExtends()
        {
            using (var run = new HostRun())
            {
                string output = RoomJobsTests.PlayAfterTutorial(run, InviteFriend.Concat(new[] {
                    "tap GameRoot/UIFacebookCountDownView/btnExtendTime",
                    "tap GameRoot/UIFacebookExtendTimePopupView/btnAwesome", "wait 1",
                    // the player leaves the friend view, the bonus runs out while away, and a second friend starts it again
                    "tap GameRoot/AddFriendView/btnAddFriend", "away 270000", "wait 2", "tap GameRoot/AddFriendView/btnAddFriend",
                    "tap GameRoot/RoomHUDView/RoomID_0/facebookUI/btnFacebook", "wait 1", "quit" }).ToArray());
                Assert.Contains("Facebook: signed in as fb-local-player", output);
                Assert.Contains("sent to fb-friend-1", output);
                Assert.Contains("~ GameRoot/UIFacebookCountDownView/lbCountDown: 2D 23H 59M", output);
                Assert.Contains("+ GameRoot/UIFacebookExtendTimePopupView/lbHeader: TID_PAYDAY_1", output);
                Assert.Contains("~ GameRoot/UIFacebookCountDownView/lbCountDown: 3D 1H 59M", output);
                // the friend panel counts the new bonus down
                Assert.Contains("~ GameRoot/AddFriendStateInfo/countDown: 2D 23H 59M 59SEC", RoomJobsTests.After(output, "away 270000"));
            }
        }

        [Fact]
        public void SurvivorInfoShowsTheSurvivorsAndTheirProfitBonus()
        {
            using (var run = new HostRun())
            {
                string output = RoomJobsTests.PlayAfterTutorial(run, "wait 2", "tap GameRoot/PlayerInfoView/btnSurvivorInfo",
                    "quit");
                Assert.Contains("+ GameRoot/SurvivorInfoPopupView/lbTotalSurvivor: 0", output);
                Assert.Contains("+ GameRoot/SurvivorInfoPopupView/lbProfitBonusPerSurvivor: 2 %", output);
            }
        }

        private static int CountOf(string text, string part)
        {
            return text.Split(part).Length - 1;
        }
    }
}
