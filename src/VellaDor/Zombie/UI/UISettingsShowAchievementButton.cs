/*
 * Finds the tk2dUIItem on the same GameObject and forwards each of its clicks to ShowAchievement
 * on the social service from the service locator.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class UISettingsShowAchievementButton : MonoBehaviour
    {
        tk2dUIItem btnShowAchievement;
        void Start()
        {
            btnShowAchievement = GetComponent<tk2dUIItem>();
            // Without a tk2dUIItem on this GameObject, no handler is attached and clicks do
            // nothing.
            if(btnShowAchievement != null)
            {
                btnShowAchievement.OnClick += BtnShowAchievement_OnClick;
            }
        }

        void BtnShowAchievement_OnClick()
        {
            VellaDor.Utils.ServiceLocator.Get<IGamePlaySocialService>().ShowAchievement();
        }
    }
}
