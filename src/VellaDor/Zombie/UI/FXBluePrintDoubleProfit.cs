/*
 * Displays a message on a text mesh; ChangeMessage replaces the label's whole text.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class FXBluePrintDoubleProfit : MonoBehaviour
    {
        public tk2dTextMesh lbMessage;

        public void ChangeMessage(string message)
        {
            lbMessage.text = message;
        }
    }
}
