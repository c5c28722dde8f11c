/*
 * Swipe directions, ad gravity and date picker modes; picker modes start at 1, so a
 * default-initialized value matches no named mode.
 */
using UnityEngine;

public enum ISN_SwipeDirection : int {
    Up    = 0,
    Down  = 1,
    Left  = 2,
    Right = 3
}


public enum iAdGravity : int {
    TOP    = 0,
    BOTTOM = 1,
}


public enum IOSDateTimePickerMode : int {
    Time            = 1,
    Date            = 2,
    DateAndTime     = 3,
    CountdownTimer  = 4
}
