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
