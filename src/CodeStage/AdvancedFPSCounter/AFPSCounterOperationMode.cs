/*
 * Byte-backed operation modes; Disabled, being 0, is the default value.
 */
using CodeStage.AdvancedFPSCounter.Labels;
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    public enum AFPSCounterOperationMode : byte
    {
        Disabled = 0,
        Background,
        Normal,
    }
}
