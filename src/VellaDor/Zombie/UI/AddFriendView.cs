/*
 * Add-friend button view. It slides horizontally in and out and swaps between a normal look and an
 * active cancel look. It also holds the click signal and enable flag that the mediator sets.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
    public class AddFriendView : View, IButton
    {
        #region Editor Components
        public tk2dUIItem btnAddFriend;

        public tk2dSprite spAddFriend;
        public tk2dSprite spAddFriendBG;
        public tk2dTextMesh lbAddFriend;

        public Color activeTextColor;
        public Color inActiveTextColor;

        public GameObject diamonShop;

        #endregion

        #region IButton Members

        public ButtonClickSignal clickSignal { get; set; }

        public bool IsEnable { get; set; }

        /// <summary>
        /// The button shows at x = 20 only when both isOn and IsEnable are true; otherwise it
        /// slides to x = 50. Both moves take 0.4 s.
        /// </summary>
        public void Appear(bool isOn)
        {
            if (isOn && IsEnable)
            {
                transform.DOLocalMoveX(20f, 0.4f).SetEase(Ease.OutBack);
            }
            else
            {
                transform.DOLocalMoveX(50f, 0.4f).SetEase(Ease.InBack);
            }
        }

        public GameObject buttonObj
        {
            get { return gameObject; }
        }

        #endregion

        /// <summary>
        /// True shows the cancel icon, the active background, the TID_ADDFRIEND_4 text in
        /// activeTextColor, and hides diamonShop. False restores the friend icon, TID_ADDFRIEND_5
        /// and diamonShop.
        /// </summary>
        internal void ChangeButtonState(bool isAddFriends)
        {
            if (isAddFriends == true)
            {
                spAddFriend.SetSprite(IconName.Cancel);
                spAddFriendBG.SetSprite("button_circle_active");
                lbAddFriend.text = I2.Loc.ScriptLocalization.Get("TID_ADDFRIEND_4");
                lbAddFriend.color = activeTextColor;
                diamonShop.SetActive(false);
            }
            else
            {
                spAddFriend.SetSprite(IconName.Friend);
                spAddFriendBG.SetSprite("button_circle_normal");
                lbAddFriend.text = I2.Loc.ScriptLocalization.Get("TID_ADDFRIEND_5");
                lbAddFriend.color = inActiveTextColor;
                diamonShop.SetActive(true);
            }
        }
    }
}
