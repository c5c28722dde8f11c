/*
 * Shows a blueprint as a main floor sprite with numbered slot sprites on top. Positions are
 * 1-based everywhere, so position N always means slotCollection[N - 1]. OpenPart sets a slot's
 * sprite and fades it in, HideAllPart fades every slot out and deactivates each one once its fade
 * ends, and OpenPartWithFX opens a slot and parents a pooled effect to it. The effect is picked by
 * room number and slot count. Effects come from ObjectPool and are attached under a slot or the
 * main sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VellaDor.Zombie;
using VellaDor.Utils;
using DG.Tweening;


public class BluePrintPartView : MonoBehaviour
{
	public tk2dSprite mainPart;
	public List<tk2dSprite> slotCollection;
	public tk2dSprite fullPart;
	public tk2dTextMesh lbExtraMessage;
	public GameObject FullFX;
	
	GameObject mEffect;
	public GameObject UnlockedFX;
	
	/// <summary>
	/// Position 1 parents into slotCollection[0]; a position of 0 or above Count throws. Zeroing
	/// localPosition centres the part on its slot.
	/// </summary>
	public void AddOnePart(Transform nextPart, int position)
	{
		nextPart.SetParent(slotCollection[position - 1].transform);
		nextPart.transform.localPosition = Vector3.zero;
	}
	
	public void SetMainPart(int roomID)
	{
		// The {0:00} format pads the room to two digits, so roomID 3 gives
		// "blueprint_floor03_empty".
		mainPart.SetSprite(string.Format("blueprint_floor{0:00}_empty", roomID));
	}
	
	/// <summary>
	/// With allowChangedSprite false the slot keeps its current sprite and only fades in. Position
	/// 2 in room 12 selects "blueprint_floor12_part2".
	/// </summary>
	public void OpenPart(int position, int roomID, bool allowChangedSprite = true)
	{
		if(allowChangedSprite)
			slotCollection[position - 1].SetSprite(string.Format("blueprint_floor{0:00}_part{1}", roomID, position));
		// A fade-out still running from HideAllPart is killed, so its callback can't hide the reopened slot.
		slotCollection[position - 1].DOKill();
		slotCollection[position - 1].DOFade(1f, 0.5f);
		slotCollection[position - 1].gameObject.SetActive(true);
	}
	
	public tk2dBaseSprite GetPartByID(int partID)
	{
		return slotCollection[partID - 1];
	}

	public void HideAllPart()
	{
		for (int i = 0; i < slotCollection.Count; i++)
		{
			// A for-loop variable is shared across iterations, so each callback needs its own
			// copy. Without it, every callback would read i == Count when it runs and index out of
			// range.
			int slotIndex = i;
			slotCollection[i].DOFade(0f, 0.5f).OnComplete(()=>
			{
      			// Slots are deactivated only after the 0.5 s fade ends; OpenPart kills this fade.
      			slotCollection[slotIndex].gameObject.SetActive(false);
			});
		}

		if(UnlockedFX != null)
		{
			ObjectPool.Recycle(UnlockedFX);
		}
		
		if(fullPart != null)
		{
			fullPart.gameObject.SetActive(false);
		}
	}

	public GameObject ShowFullFX()
	{
		// The effect is returned inactive under the main sprite, so the caller must activate it.
		GameObject fx = ObjectPool.Spawn(ResourceConfig.FXBluePrintFull);	
		fx.transform.SetParent(mainPart.transform);
		fx.transform.ResetToDefaultValue();
		fx.transform.gameObject.SetActive(false);
		
		return fx;
	}
	
	public GameObject OpenPartWithFX(int position, int roomID, bool isDuplicated = false, bool allowChangeSprite = true)
	{
		this.OpenPart(position, roomID, allowChangeSprite);
		
		// Rooms up to 9 use Three for position 1 and Four for every other position. Higher rooms
		// pick by slot count: 4, 6 or 8. Any other count keeps the Three default.
		string fxName = ResourceConfig.FXBluePrintSlotThree;
		if(roomID <= 9)
		{
			if (position == 1)
			{
				fxName = ResourceConfig.FXBluePrintSlotThree;
			}
			else
			{
				fxName = ResourceConfig.FXBluePrintSlotFour;
			}
		}
		else
		{
			switch (slotCollection.Count)
			{
			case 4:
				fxName = ResourceConfig.FXBluePrintSlotFour;
				break;
			case 6:
				fxName = ResourceConfig.FXBluePrintSlotSix;
				break;
			case 8:
				fxName = ResourceConfig.FXBluePrintSlotEight;
				break;
			}
		}
		if(isDuplicated)
		{
			// For example, a six-slot room gives the FXBluePrintSlotSix name followed by
			// "_Duplicated".
			fxName = string.Format("{0}_Duplicated", fxName);
		}
		
		// mEffect holds only the most recent effect; each call overwrites it.
		mEffect = ObjectPool.Spawn(fxName);
		mEffect.transform.SetParent(slotCollection[position - 1].transform);
		mEffect.transform.ResetToDefaultValue();
		
		return mEffect;
	}
}
