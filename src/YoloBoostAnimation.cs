/*
 * Shows an electric sprite rising at the boost speed whenever YoloBoost is dispatched. The sprite
 * stops after a time that grows with the number of unlocked rooms and is hidden one second later.
 * The listener is added in Start and removed in OnDestroy.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections;
using UnityEngine;

public class YoloBoostAnimation : MonoBehaviour {

    public GameObject electric;

    Rigidbody2D rig;

    IPlayerData playerModel;
    
    void Awake()
    {
        rig = electric.GetComponent<Rigidbody2D>();
        electric.SetActive(false);
    }

	void Start()
    {
        ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.YoloBoost,ElectricMove);

        playerModel = ServiceLocator.Get<SignalManager>().playerData;
	}

    public void ElectricMove(IEvent payLoad)
    {
        // The payload must be a boxed float. The time is set so the sprite always rises (rooms +
        // 2) × 13.5 units: with 2 rooms and boost 27, it runs 54 / 27 = 2 s.
        var boostValue = (float)payLoad.data;
        var time = (playerModel.Detail.TotalRoomIDUnlocked + 2) * 13.5f / boostValue;
        electric.SetActive(true);
        rig.velocity = new Vector2(0, boostValue);
        IEnumerator enumerator = ElectricMoveIE(time);
        // A run still going is stopped, so its timer can't stop or hide this newer one.
        StopAllCoroutines();
        StartCoroutine(enumerator);
    }

    void OnDestroy()
    {
        ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.YoloBoost, ElectricMove);
    }

    IEnumerator ElectricMoveIE(float time)
    {
        // The start position is set again on each run, so a new boost starts from the same point
        // even while the sprite is still showing.
        electric.transform.localPosition = new Vector3(0, -43.5f, 0);
        yield return new WaitForSeconds(time);
        rig.velocity = Vector2.zero;
        yield return new WaitForSeconds(1f);
        electric.SetActive(false);
    }
}
