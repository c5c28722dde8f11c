using UnityEngine;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Attached as a component; its handlers have no body.
    /// </summary>
    public class ChangeMusic : MonoBehaviour
    {

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
        void OnMouseDown()
        {
        }
}
}
