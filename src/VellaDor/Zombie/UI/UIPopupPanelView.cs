/*
 * Builds the horizontal shop list of purchasable packs and later swaps in store prices. Start
 * reads two JSON resources: one holds descriptions and icons, the other holds product IDs, default
 * prices and saleoff flags. It creates one item per product that is not marked saleoff. When the
 * IAP service reports initialization, OnInitializationFinished matches store products to the built
 * items by product ID and replaces the default price. IAPItemCollection is null until Start has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using VellaDor.Utils;
using DG.Tweening;
using UnityEngine.Purchasing;

using VellaDor.Zombie.Model;
using VellaDor.Service;

namespace VellaDor.Zombie.UI
{
	public class UIPopupPanelView : View
	{
		[SerializeField]
		private List<GameObject> uiPopup;

		public tk2dSprite fadeBG;

		public tk2dUIScrollableArea iapContent;
		private List<IAPItem> IAPItemCollection;

		protected override void Awake()
		{
			for (int i = 0; i < uiPopup.Count; i++)
			{
				uiPopup[i].SetActive(true);
			}

			// Subscribed in Awake, before Start builds the list, so a callback that fires first
			// finds IAPItemCollection null and leaves the default prices.
			IAPService.OnInitializationFinished += OnInitializationFinished;
		}

		protected override void Start()
		{
			GernerateIAPPack();
		}

		protected override void OnDestroy()
		{
			IAPService.OnInitializationFinished -= OnInitializationFinished;
			base.OnDestroy();
		}

		public void GernerateIAPPack()
		{
			IAPItemCollection = new List<IAPItem>();

			var iapItemInformation = JsonUtility.FromJson<IAPItemCollectionInformation>(Resources.Load<TextAsset>(ResourceConfig.IAPItemInformation).text);
			UnityEngine.Debug.Log(JsonUtility.ToJson(iapItemInformation));

			var iapConfig = JsonUtility.FromJson<IAPConfiguration>(Resources.Load<TextAsset>("IAPConfig").text);

			var iapPrefab = Resources.Load(ResourceConfig.IAPTemplate);
			Transform contentContainer = iapContent.transform.FindChild("Content");

			tk2dUILayout firstLayout = null;
			tk2dUILayout lastLayout = null;

			for (var productIndex = 0; productIndex < iapConfig.products.Count; productIndex++)
			{
				if (iapConfig.products[productIndex].saleoff)
				{
					continue;
				}

				var iapTemplate = iapConfig.products[productIndex];

				GameObject iapObject = (GameObject)Instantiate(iapPrefab, Vector3.zero, Quaternion.identity);
				iapObject.transform.SetParent(contentContainer);
				// Position counts the items shown so far, so a skipped saleoff product leaves no
				// gap; e.g. with product 1 skipped, products 0 and 2 sit at x 0 and 18.
				iapObject.transform.localPosition = new Vector3(IAPItemCollection.Count * 18, -3.5f, 0);

				var iapItem = iapObject.GetComponent<IAPItem>();
				var itemInformation = iapItemInformation.itemCollection.Find(e => e.productID == iapConfig.products[productIndex].productID);

				var data = new IAPData();
				data.description = itemInformation.description;
				data.productID = itemInformation.productID;
				data.icon = itemInformation.icon;
				data.price = iapConfig.products[productIndex].defaultPrice;


				iapItem.SetData(data);


				iapItem.spIAPIcon.SetSprite(itemInformation.icon);

				// The tag is chosen by substring of the product ID; an ID containing both words
				// gets the best value tag because that check comes first.
				if (iapItem.data.productID.Contains("bestvalue"))
				{
                    Debugger.Log("Best Value");
					iapItem.tagValue.SetSprite("tag_bestValue");
				}
				else if (iapItem.data.productID.Contains("popular"))
				{
					iapItem.tagValue.SetSprite("tag_popular");
				}
				else
				{
					iapItem.tagValue.gameObject.SetActive(false);
				}

				if (firstLayout == null)
				{
					firstLayout = iapObject.GetComponent<tk2dUILayout>();
				}

				lastLayout = iapObject.GetComponent<tk2dUILayout>();

				IAPItemCollection.Add(iapItem);
			}

			if (firstLayout != null && lastLayout != null)
			{
				// Scroll length runs from the first item's left edge to the last item's right
				// edge, so any gaps between items are included.
				iapContent.ContentLength = lastLayout.GetMaxBounds().x - firstLayout.GetMinBounds().x;
			}
		}

		private void OnInitializationFinished(bool success)
		{
			try
			{
				if (IAPItemCollection == null || ServiceLocator.Get<IAPService>().StoreController == null)
					return;

				for (int i = 0, count = ServiceLocator.Get<IAPService>().StoreController.products.all.Length; i < count; i++)
				{
					Product p = ServiceLocator.Get<IAPService>().StoreController.products.all[i];
					var iapItem = IAPItemCollection.Find(e => e.data.productID == p.definition.id);

					// The inner try logs a failure for one product and lets the loop go on to
					// update the rest.
					try
					{
						// Up to two decimals followed by the currency code, e.g. 4.99 with USD
						// gives 4.99USD and 5.00 gives 5USD.
						iapItem.data.price = p.metadata.localizedPrice.ToString("0.##") + p.metadata.isoCurrencyCode.ToString();
						iapItem.SetPrice(iapItem.data.price);
					}
					catch (System.Exception ex)
					{
						Debugger.Log("IAP Item Exception : " + ex.Message);
					}
				}
			}
			catch (System.Exception ex)
			{
				Debugger.Log("IAP Exception : " + ex.Message);
			}
		}
	}
}
