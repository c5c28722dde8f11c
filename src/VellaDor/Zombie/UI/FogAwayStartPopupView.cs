/*
 * Holds the fog-away start popup's buttons, price label and time label. ShowFreeYoloBoost switches
 * between two layouts. The free layout hides the close and diamond buttons, shows the free button,
 * and fades the ad button to half opacity with its collider off. The paid layout reverses each of
 * these, restoring full opacity and the collider.
 */
using I2.Loc;
using strange.extensions.mediation.impl;
using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class FogAwayStartPopupView : View
    {
        public tk2dUIItem btnViewAds;
        public tk2dUIItem btnBuyWithDiamonds;
        public tk2dTextMesh priceText;
        public tk2dUIItem btnFreeYoloBoost;
        public tk2dUIItem btnClose;
        public tk2dTextMesh lbTimeLeft;

        public void ShowFreeYoloBoost(bool isFree)
        {
            if (isFree)
            {
                btnClose.gameObject.SetActive(false);
                btnFreeYoloBoost.gameObject.SetActive(true);
                btnBuyWithDiamonds.gameObject.SetActive(false);
                btnViewAds.transform.DoFadeIncludeChildren(0.5f, 0.1f, 0f);
                // With the collider off, the faded ad button no longer receives clicks.
                btnViewAds.transform.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                btnClose.gameObject.SetActive(true);
                btnFreeYoloBoost.gameObject.SetActive(false);
                btnBuyWithDiamonds.gameObject.SetActive(true);
                btnViewAds.transform.DoFadeIncludeChildren(1f, 0.1f, 0f);
                btnViewAds.transform.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
