/*
 * On a click of the tk2dUIItem on the same object, hides all buttons and opens the shop on the
 * diamond tab, but only when no popup is open and the tutorial is done.
 */
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Show add diamond popup.
	/// </summary>
	public class OpenDiamondShop : MonoBehaviour 
	{
		tk2dUIItem item;

		// Use this for initialization
		void Start () 
		{
			// Without a tk2dUIItem nothing is subscribed and the script does nothing.
			item = GetComponent<tk2dUIItem> ();
			if (item != null) {
				item.OnClick += Item_OnClick;
			}
		}

	    private void Item_OnClick()
	    {
            if (ServiceLocator.Get<PopupController>().currentPopup != null)
                return;

            if (ServiceLocator.Get<TutorialController>().IsDone)
            {
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
            }
        }
	    
	}
}
