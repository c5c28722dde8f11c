/*
 * Shrinks this object as it moves away from world x = 0 and updates only when the scroll area
 * scrolls.
 */
using UnityEngine;

public class ScaleOnCenter : MonoBehaviour
{
	public tk2dUIScrollableArea ScrollableArea;

	public float minScale = 0.4f;
	public float maxScale = 1f;

	void Start()
	{
		ScrollableArea.OnScroll += OnScroll;
		UpdateScale();
	}

	void UpdateScale()
	{
		// Target scale is (8 - 5 * min(|x|, 0.8)) / 20: 0.4 at x = 0, 0.2 once |x| reaches 0.8.
		float scale = (-5 * Mathf.Clamp(Mathf.Abs(transform.position.x), 0, .8f) + 8) / 20;

		transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * scale, Time.deltaTime * 12);

	}

	void OnScroll(tk2dUIScrollableArea obj)
	{
		UpdateScale();
	}
}
