/*
 * Byte-backed item labels; BestValue, being 0, is the default value.
 */
using UnityEngine;
namespace VellaDor.Zombie.Model
{
    public enum IAPItemType : byte
    {
        BestValue = 0,
        Popular,
        Normal,
    }
}
