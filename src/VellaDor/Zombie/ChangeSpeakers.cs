using UnityEngine;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Attached as a component; Start has no body.
    /// </summary>
    public class ChangeSpeakers : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

    }
		}
