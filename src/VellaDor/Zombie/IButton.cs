/*
 * Contract for a clickable game button with a click signal, an enabled flag, a visibility toggle
 * and its GameObject.
 */
using UnityEngine;

namespace VellaDor.Zombie
{
    public interface IButton
    {
        ButtonClickSignal clickSignal { get; set; }
        bool IsEnable { get; set; }
        void Appear(bool isOn);
        GameObject buttonObj { get; }
    }
}
