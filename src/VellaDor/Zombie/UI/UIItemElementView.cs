/*
 * Shows one purchasable item in a list. Init copies an ItemData record into the price, icon and
 * description widgets and keeps its ID. The payment type picks matching icon and background
 * sprites. A disableState object acts as an overlay whose active flag is the inverse of the state
 * the state methods read and write.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Model;
using TMPro;

namespace VellaDor.Zombie.UI
{
	public class UIItemElementView : View
	{
		public int itemID;

		[SerializeField]
		public tk2dTextMesh lbDescription;
		[SerializeField]
		public tk2dTextMesh lbPrice;
		public TextMeshPro lbCurrentMultiplier; 
		
		public ItemData itemData;
		private BoxCollider2D box;
		public tk2dUIItem btnBuyItem;
		
		public tk2dSprite itemIcon;
        public tk2dSprite spBackground;
        public tk2dSprite paymentTypeIcon;

		public GameObject disableState;

		protected override void Awake ()
		{
			
		}

		internal void Init(ItemData itemData)
		{
			this.itemData = itemData;
			// The price is formatted by ZombieMath.ConvertToWackyString before SetPrice sees it.
			SetPrice(ZombieMath.ConvertToWackyString(itemData.BigPrice, 2), itemData.paymentType);
			SetIcon(itemData.Icon);
			SetDescription(itemData.Description);
			itemID = itemData.ID;
		}

		internal void SetIcon(string iconName)
		{
			// Trims whitespace from the name before the sprite lookup.
			itemIcon.SetSprite(iconName.Trim());
		}

		internal void SetPrice(string price, PaymentType payment = PaymentType.Gas)
		{
			// Only the exact string "0" shows the localized free label; any other text, such as
			// "0.0", is printed as given.
			lbPrice.text = price.Equals("0") ? I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE") : price;
            // Payment types other than these three leave both sprites as they were.
            switch (payment)
            {
                case PaymentType.Gas:
                    paymentTypeIcon.SetSprite("icon_gas");
                    spBackground.SetSprite("upgradeIcon_gas_background");
                    break;

                case PaymentType.Survivor:
                    paymentTypeIcon.SetSprite("icon_worker");
                    spBackground.SetSprite("upgradeIcon_survivor_background");
                    break;

                case PaymentType.Diamond:
                    paymentTypeIcon.SetSprite("icon_diamond");
                    spBackground.SetSprite("upgradeIcon_diamond_background");
                    break;
            }
		}

		internal void SetDescription(string description)
		{
			lbDescription.text = description;
		}

		internal void SetDisableState()
		{
			if (!disableState.activeSelf)
			{
				disableState.SetActive(true);
			}
		}

		internal void SetState (bool show)
		{
			// Passing true hides the overlay, so GetState then returns true.
			disableState.SetActive (!show);
		}
		
		internal bool GetState ()
		{
			return !disableState.activeSelf;
		}

		internal void SetEnableState()
		{
			if (disableState.activeSelf)
			{
				disableState.SetActive(false);
			}
		}
		
	}
}
