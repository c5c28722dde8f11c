/*
 * Stretches the attached sprite to fit a few screen aspect ratios. Only the horizontal scale
 * changes while the vertical scale is the same in every case, and for unlisted ratios the sprite
 * keeps its scale.
 */
using UnityEngine;
using VellaDor.Utils;

public class UILevelFixedResolutionIssue : MonoBehaviour
{
	tk2dBaseSprite sprite;

    public UILevelFixedResolutionIssue () { }

	void Start ()
	{
		sprite = GetComponent<tk2dBaseSprite> ();

		// The checks are separate ifs with a 0.01 tolerance, so a ratio near two targets takes the
		// later match; e.g. 0.62 is within 0.01 of both 0.625 and 0.6147 and ends with x scale
		// 1.01.
		if (Mathf.Abs (GameUtils.ScreenRatio () - 0.75f) <= 0.01f) //960x1280
		{
			sprite.scale = new Vector3 (1.25f, 1.4239f, 1.0f);
		}

		if (Mathf.Abs (GameUtils.ScreenRatio () - 0.625f) <= 0.01f)
		{
			sprite.scale = new Vector3 (1.03f, 1.4239f, 1.0f);
		}

		if (Mathf.Abs (GameUtils.ScreenRatio () - 0.608f) <= 0.01f) //1125x1850 
		{
			sprite.scale = new Vector3 (1f, 1.4239f, 1.0f);
		}

		if (Mathf.Abs (GameUtils.ScreenRatio () - 0.6147f) <= 0.01f) //1440x2344 oppo_11
		{
			sprite.scale = new Vector3 (1.01f, 1.4239f, 1.0f);
		}

        if (Mathf.Abs (GameUtils.ScreenRatio () - 0.6667f) <= 0.01f) //1200x1800  
        {
            sprite.scale = new Vector3 (1.105f, 1.4239f, 1.0f);
        }

        if (Mathf.Abs (GameUtils.ScreenRatio () - 0.6486f) <= 0.01f) //1440x2220  
        {
            sprite.scale = new Vector3 (1.073f, 1.4239f, 1.0f);
        }

        if (Mathf.Abs (GameUtils.ScreenRatio () - 0.5844f) <= 0.01f)
        {
            sprite.scale = new Vector3 (0.93f, 1.4239f, 1.0f);
        }
    }
}
