/*
 * Chartboost plugin enums; the first two count from zero, while CBLevelType starts at 1.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBStatusBarBehavior : int
    {
        Ignore = 0,
        RespectButtons,
        Respect,
    }

    public enum CBClickError : int
    {
        UriInvalid = 0,
        UriUnrecognized,
        AgeGateFailure,
        Internal,
    }

    public enum CBLevelType : int
    {
        /// <summary>
        /// HIGHEST_LEVEL_REACHED is 1, so OTHER_NONSEQUENTIAL is 5 and 0 has no name.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA,
        CHARACTER_LEVEL,
        OTHER_SEQUENTIAL,
        OTHER_NONSEQUENTIAL
    }
}
