/*
 * Base creature that paces across the room. Init stores its data and root, sets the starting
 * health bar from TapToKill and calls Appear, which picks a side through From. Update then moves
 * it toward nextPos each frame and swaps the target and facing at either end, unless isStopped
 * pauses it. Destroy halts it and kills its tweens.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Model;
using DG.Tweening;
using VellaDor.Utils;
using strange.extensions.signal.impl;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
	public class Walker : EventView, IZombie
	{
		public GameObject zombieRoot { get; set; }
		protected DG.Tweening.Sequence moveSequence;
		public tk2dSprite spWalker;
		public tk2dSprite spHeathBar;
		public tk2dUIItem walkerItem;

		[Inject]
		public ZombieConfig zombieData { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		private bool isShowed;
		public bool isStopped;
		public int sign;
		public bool isPlayedAppearFX = false;
		public int TotalTap { get; set; }

		public Vector3 nextPos;

		protected override void Awake()
		{
			// Created before base.Awake, which in StrangeIoC can attach the mediator whose
			// OnRegister subscribes to this signal.
			zombieDieSignal = new Signal();
			base.Awake();
		}
		public Signal zombieDieSignal { get; set; }

		public virtual void Appear()
		{
			if (UnityEngine.Random.value < 0.5f)
			{
				From(true);
			}
			else
			{
				From(false);
			}
		}

		protected void From(bool isLeft)
		{
			isShowed = true;
			// From the left, sign is -1: it starts at x = -46, walks toward +46, and the sprite is
			// flipped with a negative x scale.
			sign = isLeft ? -1 : 1;

			if (zombieRoot != null)
			{
				obj.transform.SetParent(zombieRoot.transform);
			}

			obj.transform.localPosition = new Vector3(sign * 46, 0, 0);
			nextPos = new Vector3((-sign) * 46, 0, 0);

			if (isLeft)
			{
				spWalker.scale = new Vector3(-0.7f, 0.7f, 0.7f);
			}
			else
			{
				spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}

		public void Init(ZombieData data, GameObject obj, GameObject root)
		{
			zombieRoot = root;
			isPlayedAppearFX = false;

			this.obj = obj;
			this.obj.transform.localRotation = Quaternion.identity;
			TotalTap = 0;

			Data = data;

			// Starting bar: TapToKill 1, 2 and 3 pick states 3, 2 and 1; any other value keeps the
			// current sprite.
			if (Data.TapToKill == 2)
				spHeathBar.SetSprite(IconName.ZHeathBarState2);
			else if (Data.TapToKill == 3)
				spHeathBar.SetSprite(IconName.ZHeathBarState1);
			else if(Data.TapToKill == 1)
				spHeathBar.SetSprite(IconName.ZHeathBarState3);

			Appear();
			isStopped = false;
		}



		public void Destroy()
		{	
			isStopped = false;
			isShowed = false;
			obj.transform.DOKill();
		}

		public GameObject obj { get; set; }

		public bool IsAlive
		{
			get
			{
				return TotalTap < Data.TapToKill;
			}
		}

		public ZombieData Data { get; set; }

		virtual public void Update()
		{
			if (isShowed && !isStopped)
			{
				// Speed 2 gives 10 units per second, so a full 92-unit crossing takes 9.2 seconds.
				obj.transform.localPosition = Vector3.MoveTowards(obj.transform.localPosition, nextPos, Time.deltaTime * 5f * Data.Speed);

				if (!isPlayedAppearFX)
				{


					if ((Camera.main.WorldToScreenPoint(obj.transform.position)).x > 20)
					{
						if ((Camera.main.WorldToScreenPoint(obj.transform.position)).x < Screen.width - 20)
						{
							Debugger.Log("Screen Point :" + (Camera.main.WorldToScreenPoint(obj.transform.position)).x);

							isPlayedAppearFX = true;
						}
					}
				}


				// At the right end the target becomes -46 with positive scale; at the left end it
				// becomes +46 with flipped scale.
				if (Mathf.Abs(obj.transform.localPosition.x - nextPos.x) <= 0.01f)
				{
					if (nextPos.x >= 45)
					{
						nextPos = new Vector3(-46, 0, 0);
						spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);
					}
					else if (nextPos.x <= -45)
					{
						nextPos = new Vector3(46, 0, 0);
						spWalker.scale = new Vector3(-0.7f, 0.7f, 0.7f);
					}
				}
			}
		}
	}
}
