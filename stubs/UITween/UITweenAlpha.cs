// Stand-in for the UI tween plug-in's alpha tween: PlayerInfoView only holds one, so the component is all it needs.
using UnityEngine;

public class UITweenAlpha : MonoBehaviour
{
}
