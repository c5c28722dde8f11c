/*
 * Windows Phone purchase and consume result codes, product types and a gender list, each starting
 * at zero.
 */
using UnityEngine;


public enum WP8PurchaseProductType : int {
	Consumable = 0,
	Durable = 1
}
public enum WP8PurchaseCodes  {
	Succeeded = 0,
	AlreadyPurchased = 1,
	NotFulfilled = 2,
	NotPurchased = 3
}

public enum WP8ConsumeCodes : int {
	Succeeded = 0,
	NothingToFulfill = 1,
	PurchasePending = 2,
	PurchaseReverted = 3,
    ServerError = 4
}

public enum GoogleGender {
	Unknown = 0,
	Male = 1,
	Female = 2
}
