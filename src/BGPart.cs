using System;
using UnityEngine;

/// <summary>
/// One background piece that UIStrecthFitScreen fits to the screen's width: its sprite, and the
/// point it is moved onto (none leaves it in place).
/// </summary>
[Serializable]
public class BGPart
{
    public tk2dBaseSprite spMain;
    public Transform anchorPoint;
}
