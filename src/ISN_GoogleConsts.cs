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

/*
 * Google Play real-time and turn-based multiplayer codes: message and package reliability,
 * participant and room status, match and turn status, sort order and participant result. Every
 * member has an explicit number, so a name keeps its value if the list is reordered.
 */
public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1
}

public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1
}

/// <summary>
/// Numbers line up member by member with UM_RTM_ParticipantStatus, which counts implicitly from the
/// same zero.
/// </summary>
public enum GP_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}

public enum GP_RTM_RoomStatus {
	/// <summary>
	/// ROOM_VARIANT_DEFAULT sits at -1, below the real room statuses that start at 0.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}

public enum GP_TBM_MatchStatus {
	MATCH_STATUS_AUTO_MATCHING = 0,
	MATCH_STATUS_ACTIVE = 1,
	MATCH_STATUS_COMPLETE = 2,
	MATCH_STATUS_EXPIRED = 3,
	MATCH_STATUS_CANCELED = 4
}

public enum GP_TBM_MatchTurnStatus {
	MATCH_TURN_STATUS_INVITED = 0,
	MATCH_TURN_STATUS_MY_TURN = 1,
	MATCH_TURN_STATUS_THEIR_TURN = 2,
	MATCH_TURN_STATUS_COMPLETE = 3
}

public enum GP_TBM_MatchesSortOrder {
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}

public enum GP_TBM_ParticipantResult {
	/// <summary>
	/// UNINITIALIZED is -1, so the default value of this enum is MATCH_RESULT_WIN, not
	/// UNINITIALIZED.
	/// </summary>
	MATCH_RESULT_UNINITIALIZED = -1,
	MATCH_RESULT_WIN = 0,
	MATCH_RESULT_LOSS = 1,
	MATCH_RESULT_TIE = 2,
	MATCH_RESULT_NONE = 3,
	MATCH_RESULT_DISCONNECT = 4,
	MATCH_RESULT_DISAGREED = 5
}
