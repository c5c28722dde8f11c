/*
 * Social login contract. Login and Logout report success through a bool callback, and InviteFriend
 * passes a string list to its callback.
 */
using System.Collections.Generic;

namespace VellaDor.Zombie.Service
{
    public interface ISocialService
    {
        void Init();
        void Login(System.Action<bool> callback);
        void Logout(System.Action<bool> callback);
        bool IsLogin { get; }
        void InviteFriend(List<string> currentFriendIDs, System.Action<List<string>> callback);
    }
}
