// Stand-in for DOTween Pro's path component: its waypoints are scene data that don't exist here, so it moves nothing.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
	}
}
