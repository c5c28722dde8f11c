/*
 * Passive view whose one field is the text mesh where the mediator writes the player's Toolbox
 * count when the popup opens.
 */
using UnityEngine;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.UI;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	public class BluePrintUnavailablePopupView : View
	{
		#region Public Fields
		public tk2dTextMesh totalBlueBox;
		#endregion

		#region Public Methods

		public BluePrintUnavailablePopupView()
		{
		}

		#endregion
	}
}
