/*
 * Contract for a close button exposing a single parameterless Click.
 */
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    public interface ICloseButton
    {
        void Click();
    }
}
