/*
 * Cloud service authorization status and capability values; capability numbers jump from 1 to 256.
 */
using UnityEngine;
	
public enum SK_CloudServiceAuthorizationStatus {
	NotDetermine = 0,
	Denied = 1,
	Restricted = 2,
	Authorized = 3
}
	
public enum SK_CloudServiceCapability {
	None = 0,
	MusicCatalogPlayback = 1,
	AddToCloudMusicLibrary = 256,
}
