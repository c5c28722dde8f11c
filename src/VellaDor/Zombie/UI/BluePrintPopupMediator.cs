/*
 * Popup mediator for the blueprint system, implementing IPopupView so its Name reports
 * GamePopup.BluePrintSystem to callers that look popups up by key.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Service;
using strange.extensions.context.api;

namespace VellaDor.Zombie.UI
{
	public class BluePrintPopupMediator : EventMediator, IPopupView
	{
		public BluePrintPopupMediator()
		{
		}

		public void Open()
		{
		}
		
		public void Close()
		{
		}

		public GamePopup Name {
			get	{ 
				return GamePopup.BluePrintSystem;
			}
		}

	}
}
