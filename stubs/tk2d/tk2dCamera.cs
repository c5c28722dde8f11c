// Stand-in for 2D Toolkit's camera and platform setting: the screen's extent in world units and the chosen asset platform.
using UnityEngine;

/// <summary>Sits on the scene's Camera and answers for it in world units.</summary>
public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance { get { return FindObjectOfType<tk2dCamera>(); } }

	/// <summary>The screen's rectangle in world units, centred on the camera.</summary>
	public Rect ScreenExtents
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			float h = 2 * cam.orthographicSize, w = h * cam.aspect;
			return new Rect(cam.transform.position.x - w / 2, cam.transform.position.y - h / 2, w, h);
		}
	}
}

public static class tk2dSystem
{
	public static string CurrentPlatform { get; set; }
}
