using UnityEngine;

[ExecuteInEditMode]
/// <summary>
/// Changes the particle sorting layer name.
/// </summary>
public class ChangeParticleSortingLayerName : MonoBehaviour
{
    public SortingLayer sortingLayer = SortingLayer.Game;

    /// <summary>
    /// Changes the sorting layer name.
    /// </summary>
    [ContextMenu("ChangeLayer")]
    public void ChangeSortingLayerName()
    {
        ParticleSystem[] array = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < array.Length; i++)
        {
            array[i].GetComponent<Renderer>().sortingLayerName = sortingLayer.ToString();
            if (array[i].GetComponent<Renderer>().sortingOrder > 1)
            {
                array[i].GetComponent<Renderer>().sortingOrder = 1;
            }
        }
    }
}
