/*
 * Store order purchase states: purchased, canceled or refunded, counting from zero.
 */
using UnityEngine;

	public enum GooglePurchaseState {
		PURCHASED = 0,
		CANCELED = 1,
		REFUNDED = 2
	}
