using System;
using System.Collections.Generic;

namespace VellaDor.Service
{
    /// <summary>
    /// The diamond packs on sale, read from IAPConfig.
    /// </summary>
    [Serializable]
    public class IAPConfiguration
    {
        public List<IAPProduct> products = new List<IAPProduct>();
    }

    /// <summary>
    /// One pack: its store product ID, the diamonds it gives, the price shown until the store
    /// answers, and whether it is a sale-off pack kept out of the shop list.
    /// </summary>
    [Serializable]
    public class IAPProduct
    {
        public string productID;
        public int coin;
        public string defaultPrice;
        public bool saleoff;
    }
}
