/*
 * Popup view with four text meshes for the Facebook extend-time popup. SetInfo writes all four in
 * one call, and SetCountDown replaces only the countdown label. Both are internal, so only code in
 * the same assembly can call them.
 */
namespace VellaDor.Zombie.UI
{
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class UIFacebookExtendTimePopupView : View
    {
        public tk2dTextMesh lbHeader;
        public tk2dTextMesh lbBtnTitle;
        public tk2dTextMesh lbCountDown;
        public tk2dTextMesh lbMiddleInfo;
        internal void SetInfo(string headerText, string btnTitleText, string countDownText, string middleInfoText)
        {
            lbHeader.text = headerText;
            lbBtnTitle.text = btnTitleText;
            lbCountDown.text = countDownText;
            lbMiddleInfo.text = middleInfoText;
        }

        internal void SetCountDown(string countDown)
        {
            lbCountDown.text = countDown;
        }
    }
}
