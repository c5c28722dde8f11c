/*
 * Shop item catalogue: TotalItemData groups seven ListItemData lists by category, and each
 * ItemData describes one purchasable item with its price, payment type, item type, value, icon and
 * a list of room IDs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using VellaDor.Big;

namespace VellaDor.Zombie.Model
{
    public class TotalItemData
    {
        /// <summary>
        /// Leaves every list null; they must be assigned, by code or a deserializer, before use.
        /// </summary>
        public TotalItemData ()
        {
        }


        public ListItemData GasItemCollection {
            get;
            set;
        }

        public ListItemData SurvivorItemCollection {
            get;
            set;
        }

        public ListItemData DiamondItemCollection {
            get;
            set;
        }

        public ListItemData GasOrginalItemCollection {
            get;
            set;
        }

        public ListItemData SurvivorOrginalItemCollection {
            get;
            set;
        }

        public ListItemData DiamondOrginalItemCollection {
            get;
            set;
        }

        public ListItemData CarUpgradeItemCollection {
            get;
            set;
        }
    }

    /// <summary>
    /// A named List&lt;ItemData&gt; type with no added members.
    /// </summary>
    public class ListItemData : List<ItemData>{
        public ListItemData ()
        {
        }
    }

    public class ItemData
    {
        public ItemData ()
        {
        }

        public int ID {
            get;
            set;
        }

        public List<int> RoomID {             
            get;
            set;
        }

        /// <summary>
        /// DefaultValue assigns nothing: the property stays null until set, and the attribute only
        /// matters to serializers configured to honour it.
        /// </summary>
        [System.ComponentModel.DefaultValue ("Insert some text here")]
        public string Description {
            get;
            set;
        }

        [System.ComponentModel.DefaultValue (PaymentType.Gas)]
        public PaymentType paymentType {
            get;
            set;
        }

        public double Price {
            get;
            set;
        }
        /// <summary>
        /// Excluded from Newtonsoft JSON, so only Price goes through that serializer and BigPrice
        /// is not restored by it.
        /// </summary>
        [JsonIgnore]
        public BigDouble BigPrice {
            get;
            set;
        }

        public ItemType ItemType {
            get;
            set;
        }

        public float ItemValue {
            get;
            set;
        }

		public string Icon
		{
			get;
			set;
		}
    }
}
