/*
 * Int-backed room states from NormalState 0 to BuildFloorState 6, with NormalState as the default.
 */
using VellaDor.Zombie.Common;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public enum RoomState : int
    {
        NormalState = 0,
        LevelUpState,
        BluePrintState,
        UnlockedState,
        LockedState,
        FacebookState,
        BuildFloorState
    }
}
