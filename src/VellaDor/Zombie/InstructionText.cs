/*
 * Small component that puts the string passed to SetMessage on its tk2d text mesh.
 */
using DG.Tweening;

using TMPro;

using UnityEngine;

namespace VellaDor.Zombie
{
    public class InstructionText : MonoBehaviour {
        public tk2dTextMesh message;

    	public void SetMessage (string text)
    	{
            this.message.text = text;
    	}
    }
}
