/*
 * Empty view type with no fields or behaviour of its own.
 */
using strange.extensions.mediation.impl;

using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class ItemHUDView : View
    {
    }
}
