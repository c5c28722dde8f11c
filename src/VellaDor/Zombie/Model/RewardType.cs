/*
 * Int-backed reward kinds: Gas 0, Diamond 1, BlueBox 2.
 */
using UnityEngine;

namespace VellaDor.Zombie.Model
{
    public enum RewardType : int
    {
        Gas = 0,
        Diamond,
        BlueBox
    }
    
}
