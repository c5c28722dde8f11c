/*
 * Google Play games sign-in, achievements and leaderboard through the engine's Social API. Made while the game
 * loads (LoadingCommand takes it), it is what ServiceLocator gives for ISocialService and IGamePlaySocialService,
 * so GameRoot finds it and signs in. Google Play has no friend invites and the Social API no sign-out.
 */
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Service
{
    public class GooglePlayService : ISocialService, IGamePlaySocialService
    {
        public GooglePlayService()
        {
            ServiceLocator.Set<ISocialService>(this);
            ServiceLocator.Set<IGamePlaySocialService>(this);
        }

        public bool IsLogin
        {
            get { return Social.localUser.authenticated; }
        }

        /// <summary>
        /// The engine's Social API is the active platform already: there is nothing to set up.
        /// </summary>
        public void Init()
        {
        }

        public void Login(System.Action<bool> callback)
        {
            Social.localUser.Authenticate(callback);
        }

        public void Logout(System.Action<bool> callback)
        {
            callback(false);
        }

        public void InviteFriend(List<string> currentFriendIDs, System.Action<List<string>> callback)
        {
            callback(new List<string>());
        }

        public void ShowAchievement()
        {
            Social.ShowAchievementsUI();
        }

        public void ShowLeaderboad()
        {
            Social.ShowLeaderboardUI();
        }

        public void UnlockAchievement(string achievementID)
        {
            Social.ReportProgress(achievementID, 100.0, success => { });
        }

        public void IncrementAchievement(string achievemntID, int nextStep)
        {
            Social.ReportProgress(achievemntID, nextStep, success => { });
        }
    }
}
