/*
 * Defines TutorialMission with explicit values 1 to 16 and no zero member.
 */
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using UnityEngine.SceneManagement;
using VellaDor.Zombie.Service;
using ChartboostSDK;
using VellaDor.Zombie.Tutorial;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Because no member is 0, default(TutorialMission) or an unassigned field holds a value with
    /// no name, and a stored byte of 0 matches no mission.
    /// </summary>
    public enum TutorialMission : byte
    {
        Introduction = 1,
        TapToCollect = 2,
        LevelUp = 3,
        BuildTheGarden = 4,
        Collect500Gas = 5,
        AutomateRoom1 = 6,
        RadioActive = 7,
        CoffeTime = 8,
        AlmightyFinger = 9,
        LuckySpin = 10,
        KillZombie = 11,
        Friend = 12,
        MovingOn = 13 ,
        BluePrintIntro = 14,
        AddFriendDone = 15,
        SaleMan = 16
    }

}
