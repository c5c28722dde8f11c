/*
 * Plain holder for the room-unlock effect GameObject reference, with no behaviour.
 */
using UnityEngine;
using VellaDor.Utils;

public class EffectManager
{
    public GameObject roomUnlockFX;
}
