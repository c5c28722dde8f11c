using UnityEngine;

[ExecuteInEditMode]
/// <summary>
/// Changetk2d sprite sorting layer.
/// </summary>
public class Changetk2dSpriteSortingLayer : MonoBehaviour
{
    public SortingLayer sortingLayer = SortingLayer.Game;
    /// <summary>
    /// Changes the sorting layer name.
    /// </summary>
    [ContextMenu("ChangeLayer")]
    public void ChangeSortingLayerName()
    {
        tk2dBaseSprite[] sprites = transform.GetComponentsInChildren<tk2dBaseSprite>(true);
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].GetComponent<Renderer>().sortingLayerName = sortingLayer.ToString();
        }
    }
}
