/*
 * Debug cheat button: while the attached tk2d button is held, every 0.2 seconds it sets the
 * player's diamonds to 10 and dispatches diamond and gas change signals through the SignalManager.
 * Handlers are hooked only when GlobalSettings.allowCheat is true at Start.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using System.Collections;
using UnityEngine;


public class FFCheat : MonoBehaviour
{

	public enum ResourceType
	{
		Gas,
		Diamond
	}

	private tk2dUIItem button;

	public FFCheat.ResourceType resource;

	public double gas;



	private void Start()
	{
        if (GlobalSettings.allowCheat)
        {
            this.button = base.GetComponent<tk2dUIItem>();
            this.button.OnDown += this.OnButtonDown;
            this.button.OnRelease += this.OnButtonRelease;
        }
	}

	private void OnButtonDown()
	{
		// Started by name so that StopCoroutine with the same string on release can stop it.
		base.StartCoroutine("ContinuousCheat");
	}
	private void OnButtonRelease()
	{
		base.StopCoroutine("ContinuousCheat");
	}

	private IEnumerator ContinuousCheat()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.2f);
			ServiceLocator.Get<SignalManager>().playerData.Detail.Diamond = 10;
			ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(UnityEngine.Random.Range(10, 20));
			ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(gas);
		}
	}
}
