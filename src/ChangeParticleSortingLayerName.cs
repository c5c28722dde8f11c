/*
 * Moves every active ParticleSystem renderer under this object onto the sorting layer named by
 * sortingLayer.ToString(), through the ChangeLayer context menu entry.
 */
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
        // Without the includeInactive flag, inactive children are skipped.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].GetComponent<Renderer>().sortingLayerName = sortingLayer.ToString();
            // Sorting orders above 1 are clamped to 1 and lower ones are kept, e.g. 5 becomes 1
            // and -2 stays -2.
            if (particleSystems[i].GetComponent<Renderer>().sortingOrder > 1)
            {
                particleSystems[i].GetComponent<Renderer>().sortingOrder = 1;
            }
        }
    }
}
