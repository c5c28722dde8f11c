/*
 * Scales every listed background part so its sprite's untrimmed width matches the tk2d camera's
 * screen width, then moves it onto its anchor if it has one. Start does this when play begins, and
 * Execute repeats it from the Inspector menu.
 */
using System;
using System.Collections.Generic;
using VellaDor.Utils;
using UnityEngine;

public class UIStrecthFitScreen : MonoBehaviour
{
    /// <summary>
    /// Each entry supplies the sprite to scale (spMain) and an optional anchorPoint transform.
    /// </summary>
    public List<BGPart> BGPartCollection;

    public UIStrecthFitScreen()
    {
    }

    private void Start()
    {
        for (int i = 0; i < BGPartCollection.Count; i++)
        {
            // If the screen is 20 units wide and the sprite's untrimmed width is 10, the factor is
            // 2.
            float resScaleFactor = (tk2dCamera.Instance.ScreenExtents.width/BGPartCollection[i].spMain.CurrentSprite.GetUntrimmedBounds().size.x);
            // Both axes are multiplied by the same factor, so the aspect ratio is kept. The factor
            // multiplies the existing scale, so a second run scales the sprite again.
            BGPartCollection[i].spMain.scale = new Vector3(resScaleFactor*BGPartCollection[i].spMain.scale.x, BGPartCollection[i].spMain.scale.y*resScaleFactor, 1.0f);
            
            if (BGPartCollection[i].anchorPoint != null)
            {
                BGPartCollection[i].spMain.transform.position = BGPartCollection[i].anchorPoint.position;
            }
        }
    }

    [ContextMenu("Execute")]
    void Execute()
    {
        for (int i = 0; i < BGPartCollection.Count; i++)
        {
            // Same as Start, but the factor is rounded to 7 decimal places.
            float resScaleFactor = (float)System.Math.Round(tk2dCamera.Instance.ScreenExtents.width / BGPartCollection[i].spMain.CurrentSprite.GetUntrimmedBounds().size.x,7);
            BGPartCollection[i].spMain.scale = new Vector3(resScaleFactor*BGPartCollection[i].spMain.scale.x, BGPartCollection[i].spMain.scale.y*resScaleFactor, 1.0f);
            
            if (BGPartCollection[i].anchorPoint != null)
            {
                BGPartCollection[i].spMain.transform.position = BGPartCollection[i].anchorPoint.position;
            }
        }
    }
}
