/*
 * Holds a scaled value and its unit suffix. ToString drops decimals, so 12.345 with K prints
 * "12K".
 */
using UnityEngine;

namespace VellaDor.Zombie
{
    public class ShortDouble
    {
        public float prefixValue;
        public string postfixValue;

        public override string ToString()
        {
            return prefixValue.ToString("###,###") + postfixValue;
        }
    }
}
