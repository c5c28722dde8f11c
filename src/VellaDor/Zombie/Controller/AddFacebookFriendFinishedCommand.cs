/*
 * Records newly added friends on a room and on the player, then recalculates that room's revenue.
 * On the first addition it also arms a countdown of FacebookFriendsCountDownDays, stored in
 * seconds. The countdown runs as a coroutine on the injected routine runner and subtracts one per
 * second; when it ends it zeroes the friend count of every room in the collection and recalculates
 * each revenue. AddFriendFinished is dispatched with the number of IDs added, after
 * FirstTimeAddFriendSuccess when that applies.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;

using System.Collections.Generic;
using VellaDor.Zombie.Common;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Controller
{
    public class AddFacebookFriendFinishedCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IRoomData roomData { get; set; }

        [Inject]
        public List<string> friendIDs { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        public override void Execute()
        {
            roomData.FriendIDs.AddRange(friendIDs);
            // The count grows by the injected list's size. An empty list adds zero and plays no
            // sound, but revenue is still recalculated and AddFriendFinished is still dispatched,
            // with 0.
            roomData.FacebookFriendNumber += friendIDs.Count;
            playerData.OtherInfo.TotalInvitedFriends += friendIDs.Count;
            if (friendIDs.Count > 0)
            {
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.AddFriend, false);
            }
            ZombieMath.ReCalculatedRoomRevenue(roomData, playerData);

            if (playerData.Bonus.IsFacebookFriendsActivated == false)
            {
                playerData.Bonus.IsFacebookFriendsActivated = true;
                playerData.Detail.FirstTimeFacebookFriendsActivated = alleyDateTime.Now().Ticks;
                // Remaining time is kept in whole seconds: for example, 3 days gives 259200, which
                // the coroutine counts down by one each second.
                playerData.Bonus.FacebookTimeRemain = System.Convert.ToInt64(System.TimeSpan.FromDays(ZombieGameConstant.FacebookFriendsCountDownDays).TotalSeconds);
                routineRunner.StartCoroutine(DeactivateFacebook());

                dispatcher.Dispatch(GameEvent.FirstTimeAddFriendSuccess);
            }

            dispatcher.Dispatch(GameEvent.AddFriendFinished, friendIDs.Count);
        }

        private System.Collections.IEnumerator DeactivateFacebook()
        {
            // FacebookTimeRemain is read again on every pass, so any change made to it elsewhere
            // shortens or lengthens the countdown.
            while (playerData.Bonus.FacebookTimeRemain > 0)
            {
                yield return new WaitForRealSeconds(1);
                playerData.Bonus.FacebookTimeRemain -= 1;
            }

            playerData.Bonus.IsFacebookFriendsActivated = false;
            playerData.Detail.FirstTimeFacebookFriendsActivated = 0;

            // Deactivation clears the friend bonus of every room, not only the room that received
            // the friends.
            for (int i = 0; i < roomViewModelCollection.Count; i++)
            {
                IRoomData room = roomViewModelCollection[i].model;
                room.FacebookFriendNumber = 0;
                ZombieMath.ReCalculatedRoomRevenue(room, playerData);
            }

            dispatcher.Dispatch(GameEvent.FacebookDeactivated);
        }
    }


}
