/*
 * Cross-platform options for platform dependencies, real-time match participants and packets, ad
 * engines, connection state, leaderboard span and collection, and in-app types.
 */
using UnityEngine;


public enum UM_PlatformDependencies{
     Android,
     Amazon
}



public enum UM_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED,
	STATUS_JOINED,
	STATUS_DECLINED,
	STATUS_LEFT,
	STATUS_FINISHED,
	STATUS_UNRESPONSIVE
}

public enum UM_RTM_PackageType {
	Reliable,
	Unreliable
}

public enum UM_IOSAdEngineOprions {
	iAdAppNetwork,
	GoogleMobileAd
}


public enum UM_WP8AdEngineOprions {
	GoogleMobileAd
}

public enum UM_ConnectionState {
	UNDEFINED,
	CONNECTING,
	CONNECTED,
	DISCONNECTED
}

/// <summary>
/// Listed in reverse order with explicit values, so TODAY is 0 and ALL_TIME is 2.
/// </summary>
public enum UM_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

/// <summary>
/// FRIENDS is 0, so an unset collection type reads as friends.
/// </summary>
public enum UM_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0
}

public enum UM_InAppType {
    Consumable = 0,
	NonConsumable = 1,
}
