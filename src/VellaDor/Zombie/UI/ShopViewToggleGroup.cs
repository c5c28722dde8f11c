/*
 * Sits on the shop root beside a tk2dUIToggleButtonGroup and registers itself in ServiceLocator in
 * Awake. ShopTabDefine values are used as indices into ToggleBtns to show, hide or select tabs, so
 * the button order must match the enum order.
 */
using UnityEngine;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Add to ShopItemRoot, which contains all ToolTab (s).
	/// </summary>
	public class ShopViewToggleGroup : MonoBehaviour 
	{
		tk2dUIToggleButtonGroup toggleGroup;

		public tk2dUIToggleButtonGroup ToggleGroup {
			get {
				return toggleGroup;
			}
		}

		void Awake () 
		{
			toggleGroup = GetComponent<tk2dUIToggleButtonGroup>();
			VellaDor.Utils.ServiceLocator.Set<ShopViewToggleGroup>(this);
		}

		void Start () 
		{
		}

		public void ShowTab(ShopTabDefine tabName, bool show = true)
		{
			// For an int-based enum, GetHashCode returns the underlying value, so this indexes the
			// same way as the (int) casts below.
			toggleGroup.ToggleBtns[tabName.GetHashCode()].gameObject.SetActive(show);
		}

		public GameObject GetTabObj(ShopTabDefine tabName)
		{
			// Returns the tab's button object even when that button is hidden.
			return toggleGroup.ToggleBtns[tabName.GetHashCode()].gameObject;
		}

		public void ShowAllTabs(bool show = true)
		{
			for (int i = 0; i < toggleGroup.ToggleBtns.Length; ++i)
			{
				// The toolbox tab stays hidden until the FirstTimeGetToolBox pref is set, but hiding
				// all still hides it.
				if (ShopTabDefine.ToolBox == (ShopTabDefine)i && PlayerPrefs.GetInt(SaveGameKeyManager.FIRST_TIME_GET_TOOL_BOX, 0) == 0 && show)
					continue;
				// For example, with show true and the pref still 0, every tab except ToolBox is
				// activated.
				toggleGroup.ToggleBtns[i].gameObject.SetActive(show);
			}
		}

		public void ActiveDiamondShopView()
		{
			// Setting SelectedIndex switches the group to that tab, using the same enum-to-index
			// mapping.
			this.toggleGroup.SelectedIndex = (int)ShopTabDefine.BuyDiamond;
		}

        public void ActiveUpgradeByDiamondView()
        {
            this.toggleGroup.SelectedIndex = (int)ShopTabDefine.ToolBox;
        }

		public void ActiveGasView()
		{
			this.toggleGroup.SelectedIndex = (int)ShopTabDefine.GasUpgrade;
		}
	}
}
