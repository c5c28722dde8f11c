/*
 * Holds the finish popup's gas label and its Awesome button.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using TMPro;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeFinishPopupView : View
    {
        public TMP_Text lbGasProduced;
		public tk2dUIItem btnAwesome;
    }
}
