/*
 * Toolbar button view for fog-away, exposed to ButtonController through IButton, with its own
 * GameObject as buttonObj. Appear slides the button along local X over 0.6 s: to -0.5 with an
 * OutBack ease when shown, and to 20 with an InBack ease otherwise.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class FogAwayView : View, IButton
    {
        public GameObject doubleIcon;
        public tk2dUIItem btnFogAway;
        public tk2dSprite fogAwayIcon;
        public tk2dTextMesh fogAwayCountDown;

        public ButtonClickSignal clickSignal { get; set; }

        public void Appear(bool isOn)
        {
            // Showing needs both isOn and IsEnable; a disabled button is moved to x 20 even when
            // asked to appear.
            if (isOn && IsEnable)
            {
                transform.DOLocalMoveX(-0.5f, 0.6f).SetEase(Ease.OutBack);
            }
            else
            {
                transform.DOLocalMoveX(20, 0.6f).SetEase(Ease.InBack);
            }
        }

        public GameObject buttonObj
        {
            get
            {
                return gameObject;
            }
        }

        public bool IsEnable { get; set; }
    }
}
