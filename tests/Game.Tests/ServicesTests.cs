using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using VellaDor.Service;
using VellaDor.Zombie.Service;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void AdMediationReportsAFinishedAndASkippedVideoToTheRegisteredCallbacks()
        {
            var reported = new List<string>();
            var mediation = new AdMediation();
            mediation.Initialize();
            mediation.OnVideoStarted(ad => reported.Add("started " + ad.currentZonePlay));
            mediation.OnVideoFinished(ad => reported.Add("finished " + ad.currentZonePlay));
            mediation.OnVideoSkipped(ad => reported.Add("skipped " + ad.currentZonePlay));
            mediation.InitEvent();

            Assert.True(mediation.IsVideoAdsAvaliable(Zone.CoffeeTime));
            mediation.ShowVideoAds(Zone.CoffeeTime);
            Assert.True(mediation.IsShowing);
            EngineHost.Step(0.1f);
            Assert.False(mediation.IsShowing);

            Advertisement.AdVideoOutcome = ShowResult.Skipped;
            try
            {
                mediation.ShowVideoAds(Zone.LuckySpin);
                EngineHost.Step(0.1f);
            }
            finally
            {
                Advertisement.AdVideoOutcome = ShowResult.Finished;
            }

            Assert.Equal(new[] { "started CoffeeTime", "finished CoffeeTime", "started LuckySpin", "skipped LuckySpin" }, reported);
            Assert.True(mediation.IsCompleted);
        }

        [Fact]
        public void APurchaseFailsWhileTheStoreIsUnpaid()
        {
            var service = new GameObject("IAPService").AddComponent<IAPService>();
            EngineHost.Step(0.1f);
            IAPProduct bought = null;
            Action<IAPProduct> onPurchaseSucceed = product => bought = product;
            IAPService.OnPurchaseSucceed += onPurchaseSucceed;
            try
            {
                service.BuyProductID(service.StoreController.products.all[0].definition.id);
            }
            finally
            {
                IAPService.OnPurchaseSucceed -= onPurchaseSucceed;
                UnityEngine.Object.Destroy(service.gameObject);
            }
            Assert.Null(bought);
        }

        [Fact]
        public void SignInSetsIsLoginAndAnInviteReturnsFriendsTheRoomLacks()
        {
            var googlePlay = new GooglePlayService();
            googlePlay.Login(null);
            Assert.True(googlePlay.IsLogin);

            var facebook = new FacebookService();
            facebook.Logout(signedOut => { });
            Assert.False(facebook.IsLogin);
            List<string> invited = null;
            facebook.InviteFriend(new List<string> { "fb-friend-1" }, friends => invited = friends);
            Assert.True(facebook.IsLogin);
            Assert.Equal(new[] { "fb-friend-2" }, invited);
        }
    }
}
