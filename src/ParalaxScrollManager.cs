using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;

/// <summary>
/// Scrolls the background while the car drives to the next site (moving on): each layer moves
/// right at its own speed, and the special layer brings the next house in. Found through the
/// ServiceLocator.
/// </summary>
public class ParalaxScrollManager : MonoBehaviour
{
    public List<Transform> layers;
    public List<float> speeds;
    public SpecialParalaxBehaviour specialParalax;

    private bool isScrolling;

    void Awake()
    {
        ServiceLocator.Set(this);
    }

    public void DoStart()
    {
        isScrolling = true;
        specialParalax.DoStart();
    }

    public void DoStop()
    {
        isScrolling = false;
        specialParalax.DoStop();
    }

    void Update()
    {
        if (!isScrolling)
            return;
        for (int i = 0; i < layers.Count; i++)
        {
            layers[i].localPosition += Vector3.right * speeds[i] * Time.deltaTime;
        }
    }
}
