/*
 * When play begins, resizes a sliced sprite's dimensions by the ratio of the camera's screen
 * extents to the sprite's current bounds, along the width, the height or both, as dimension
 * selects.
 */
using UnityEngine;

namespace VellaDor.Utils
{
	public class tk2dStretchSliceSprite : MonoBehaviour
	{
		public tk2dSlicedSprite sprite;

		public StretchDimension dimension;


		private void Start()
		{
			Rect extents = tk2dCamera.Instance.ScreenExtents;
			Bounds bounds = sprite.GetBounds();
			switch (this.dimension)
			{
			case StretchDimension.Width:
				sprite.dimensions = new Vector2(sprite.dimensions.x * (extents.width / bounds.size.x), sprite.dimensions.y);
				break;
			case StretchDimension.Height:
				// If the extents are 10 high, the bounds 5 high and dimensions.y is 100, the new
				// height is 200.
				sprite.dimensions = new Vector2(sprite.dimensions.x, sprite.dimensions.y * (extents.height / bounds.size.y));
				break;
			case StretchDimension.BothSide:
				sprite.dimensions = new Vector2(sprite.dimensions.x * (extents.width / bounds.size.x), sprite.dimensions.y * (extents.height / bounds.size.y));
				break;
			}
		}
	}
}
