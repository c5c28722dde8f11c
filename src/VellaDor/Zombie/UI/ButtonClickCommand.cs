/*
 * Byte-backed commands: OpenABox 0, Upgrade 1, UnlockRoom 2.
 */
using VellaDor.Zombie.Common;
using UnityEngine;
namespace VellaDor.Zombie.UI
{
    public enum ButtonClickCommand : byte {
        OpenABox = 0,
        Upgrade,
        UnlockRoom
    }
}
