/*
 * Displays one in-app purchase offer and starts its purchase. IAPData carries the product ID,
 * price text, icon sprite name and description localization key. SetData copies that data into the
 * tk2d labels and sprite, and a click passes the stored product ID to the IAPService.
 */
using System;
using VellaDor.Service;
using VellaDor.Utils;
using I2.Loc;
using UnityEngine;

namespace VellaDor.Zombie
{

    [Serializable]
    public class IAPData
    {
        public string productID;
        public string price;
        public string icon;
        public string description;
    }

    public class IAPItem:MonoBehaviour
    {
        public tk2dTextMesh lbPrice;
        public tk2dTextMesh lbDescription;
        public tk2dSprite spIAPIcon;
        public IAPData data;
        public tk2dSprite tagValue;
        public tk2dUIItem btnItem;
        public void SetData(IAPData data)
        {
            this.data = data;
            // A price of exactly "0" is shown as the localized free text instead of a number.
            lbPrice.text = data.price.Equals("0")?ScriptLocalization.Get("TID_TEXT_FREE"):data.price;
            lbDescription.text = ScriptLocalization.Get( data.description);
            spIAPIcon.SetSprite(data.icon);
        }

        void Awake()
        {
            btnItem.OnClick += OnClick;
        }
        public void SetPrice(string price)
        {
            lbPrice.text = price.Equals("0")?ScriptLocalization.Get("TID_TEXT_FREE"):price;
        }
        void OnClick()
        {
            ServiceLocator.Get<IAPService>().BuyProductID(data.productID);
        }
    }
}
