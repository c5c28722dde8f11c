/*
 * Holds the start popup's widgets and switches between its two pairs of layouts: ready versus
 * cooling down, and free first use versus paid.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeStartPopupView : View
    {
        public tk2dUIItem btnActivate;
        public tk2dUIItem btnRefillWithDiamond;
        public tk2dTextMesh priceText;
		public tk2dUIItem btnFreeCoffeeTime;
		public tk2dTextMesh coffeeCoutnDown;
		public GameObject coffeeTimeUnavailable;
		public GameObject coffeeTimeReady;
        public tk2dTextMesh lbHeader;

        /// <summary>
        /// The two panels are always set to opposite states, and calling with no argument shows the
        /// ready one.
        /// </summary>
        public void ShowCoffeeTimeReady(bool isReady = true)
        {
            coffeeTimeReady.SetActive (isReady);
            coffeeTimeUnavailable.SetActive (!isReady);
        }

        /// <summary>
        /// The free layout hides the diamond button, calls DoFadeIncludeChildren on the ad button
        /// with 0.5 and turns off its BoxCollider. The paid layout reverses each step, passing 1.0
        /// and re-enabling the collider.
        /// </summary>
        public void ShowFreeCoffeeTime(bool isFree)
        {
            if(isFree){
                // first time free play
                btnFreeCoffeeTime.gameObject.SetActive (true);

                btnRefillWithDiamond.gameObject.SetActive (false);
                btnActivate.transform.DoFadeIncludeChildren(0.5f, 0.1f, 0.0f);
                btnActivate.transform.GetComponent<BoxCollider>().enabled = false;

            }else{
                //paid
                btnFreeCoffeeTime.gameObject.SetActive (false);

                btnRefillWithDiamond.gameObject.SetActive (true);
                btnActivate.transform.DoFadeIncludeChildren(1.0f, 0.1f, 0.0f);
                btnActivate.transform.GetComponent<BoxCollider>().enabled = true;

            }
        }
    }
}
