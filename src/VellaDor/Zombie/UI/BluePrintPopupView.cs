/*
 * View for the blueprint popup, exposing the tk2d scrollable area assigned in the Unity scene,
 * plus a MoveToRoom entry point that takes a room ID.
 */
using UnityEngine;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace VellaDor.Zombie.UI
{
	public class BluePrintPopupView : View
	{
		#region Public Fields

		public tk2dUIScrollableArea scrollArea;

		#endregion

		#region Public Methods

		public BluePrintPopupView()
		{

		}

        public void MoveToRoom(int roomID)
        {
        }
		
		#endregion
	}
}
