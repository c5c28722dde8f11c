/*
 * Bottom HUD view whose only behaviour is to show or hide its black overlay sprite; called with no
 * argument, it shows the overlay.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
namespace VellaDor.Zombie.UI
{
    public class UIHUDBottomButtonView : View
    {
        public tk2dBaseSprite blackOverlay;
        
        public void ShowOverlayImage(bool show = true)
        {
            blackOverlay.gameObject.SetActive(show);
        }
    }
}
