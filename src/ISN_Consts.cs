using UnityEngine;

/// <summary>
/// Shared enums for social provider, sorting layers and nine screen anchor positions; members
/// without explicit values count on from the previous one, so Car is 2 and LevelUp is 11.
/// </summary>
public enum SocialServiceProvider : byte {
    Facebook = 0,
    GooglePlay = 1,
    GameCenter = 2
}

public enum SortingLayer : byte
{
    Default = 0,
    Game = 1,
    Car,
    Zombie,
    UI,
    Popup,
	Modal,
	TopBar,
	Notification,
	Toolbox,
	Story,
	LevelUp,
}

public enum ScreenPosition : int
{
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight,
}

/*
 * Device idiom, boolean, image format, in-app type and purchase state codes. ISN_Bool maps Yes to
 * 0 and No to 1, the reverse of treating 1 as true, and the Undefined idiom is -1.
 */
public enum ISN_InterfaceIdiom : int {
	Phone       = 0,
	Pad         = 1,
    Undefined   = -1
}



public enum ISN_Bool : int {
	Yes = 0,
	No  = 1,

}


public enum IOSGalleryLoadImageFormat : int {
	PNG = 0,
	JPEG = 1
}


public enum ISN_InAppType : int {
    Consumable      = 0,
	NonConsumable   = 1,
}

public enum InAppPurchaseState : int {
    Purchased = 0,
	Failed    = 1,
	Deferred  = 2,
	Restored  = 3
}
