using UnityEngine;
using VellaDor.Utils;

/// <summary>
/// The background layer that brings the next house in while moving on: NextHouse waits off
/// screen at startX and moves right at speed until the scrolling stops. MovingOnStartCommand
/// ends the move once the house has reached x = 11.5, 8 seconds after the start with these values.
/// Found through the ServiceLocator.
/// </summary>
public class SpecialParalaxBehaviour : MonoBehaviour
{
    public GameObject NextHouse;
    public float startX = -68.5f;
    public float speed = 10f;

    private bool isMoving;

    void Awake()
    {
        ServiceLocator.Set(this);
    }

    public void DoStart()
    {
        Vector3 position = NextHouse.transform.localPosition;
        position.x = startX;
        NextHouse.transform.localPosition = position;
        isMoving = true;
    }

    public void DoStop()
    {
        isMoving = false;
    }

    void Update()
    {
        if (isMoving)
        {
            NextHouse.transform.localPosition += Vector3.right * speed * Time.deltaTime;
        }
    }
}
