

/*
 * Empty component with an explicit constructor and empty Start and Update; it holds no state and
 * does nothing when attached.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.UI;

using UnityEngine;

using TMPro;
using I2.Loc;
using VellaDor.Zombie.Common;
using DG.Tweening;


public class FogAwayCountDownView : MonoBehaviour
{
    public FogAwayCountDownView ()
    {

    }

    void Start ()
    {

    }

    void Update ()
    {

    }
}
