/*
 * Byte-backed label corners, from UpperLeft 0 through LowerRight 3.
 */
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter.Labels
{
    public enum LabelAnchor : byte
    {
        UpperLeft = 0,
        UpperRight,
        LowerLeft,
        LowerRight
    }
}
