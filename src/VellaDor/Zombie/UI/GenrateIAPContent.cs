/*
 * Declares a Unity component whose Start hook is empty, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class GenrateIAPContent : MonoBehaviour
    {
        void Start()
        {
        }
    }
}
