/*
 * Spawns, hides and rewards the zombies of the play area. GenerateZombie waits until no popup is
 * open and the state is Normal, builds a cumulative walker appear-rate table from ZombieConfig,
 * then runs one coroutine adding walkers up to a cap and one adding a flying zombie on a timer.
 * All spawned zombies go into zombiesOnScreen, which event handlers walk to deactivate, reposition
 * or reactivate them. The shared flags isStopped, isMovingOn and isHidingZombie gate spawning and
 * showing. A KilledZombie event removes the zombie, rolls a reward from its cumulative drop rates
 * and pays it through the gas, diamond or toolbox signals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Model.BluePrint;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Random = UnityEngine.Random;
using Reward = VellaDor.Zombie.Model.Reward;

namespace VellaDor.Zombie.Controller
{
	public class ZombieController : IZombieController
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		[Inject]
		public ZombieConfig zombieData { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[Inject]
		public GameObjectRoot gameRoot { get; set; }

		[Inject]
		public ChangeGasSignal changeGasSignal { get; set; }
		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		[Inject]
		public ChangeToolboxSignal changeToolboxSignal { get; set; }
		[Inject]
		public RoomViewModelCollection roomViewModelCollection { get; set; }
		[Inject]
		public IPopupController popupController { get; set; }
		[Inject]
		public IGlobalGameState gameState { get; set; }
		[Inject]
		public TapSignal tapSignal { get; set; }
		[Inject]
		public IPlayerData playerData { get; set; }
		private IZombie flyPig, walker;
		private GameObject flyZombieObj;
		/// <summary>
		/// Walkers counted as created, capped by zombieData.TotalWalkerOnScreen in GenerateWalker,
		/// decremented per killed walker and reset to zero by OnGatherSurvivor.
		/// </summary>
		private int totalWalkerOnScreen;
		/// <summary>
		/// True while a GenerateWalker loop runs, so OnKilledZombie starts a new loop only after
		/// the previous one has reached the cap and ended.
		/// </summary>
		public bool isWalkerGenerationStarted;
		/// <summary>
		/// When true, the spawn coroutines keep waiting on their timers but skip creating zombies.
		/// </summary>
		private bool isStopped;
		/// <summary>
		/// Running sums of walker AppearRate in walkerData order; rates 0.5, 0.3, 0.2 give 0.5,
		/// 0.8, 1.0.
		/// </summary>
		private List<float> appearRate;
		private GameObject walkerPrefab;
		private ZombieData flyPigData;
		private List<ZombieData> walkerData;
		private List<float> rewardRate;
		private Transform zombieRoot;
		private GameObject flyZRoot;
		public List<IZombie> zombiesOnScreen;
		private GameObject RootView;
		/// <summary>
		/// Set by MovingOnStart and cleared two seconds after the MovingOnFinish popup closes; it
		/// blocks fly pig creation and the Normal-state show.
		/// </summary>
		private bool isMovingOn;
		/// <summary>
		/// True while zombies are deactivated; the show routines return early once it is false, so
		/// two queued shows do not reposition twice.
		/// </summary>
		private bool isHidingZombie;
		private GameObject tutorialZombie;

		[PostConstruct]
		public void Init()
		{
			isMovingOn = false;
			// The flying zombie is parented under the RootView-tagged object and walkers under
			// ZombieRoot; FindWithTag(...).transform needs a ZombieRoot-tagged object to exist at
			// construction.
			flyZRoot  = GameObject.FindGameObjectWithTag("RootView");
			zombieRoot = GameObject.FindWithTag("ZombieRoot").transform;
			zombiesOnScreen = new List<IZombie>();


			ServiceLocator.Set<ZombieController>(this);
			// Moving on hides everything like HideAllZombie and also sets isMovingOn, which keeps
			// the Normal-state show and fly spawning off until WaitToReGenerateZombie clears it.
			dispatcher.AddListener(GameEvent.MovingOnStart, () =>
			{
				isMovingOn = true;
				isStopped = true;
				isHidingZombie = true;
				for (int k = 0; k < zombiesOnScreen.Count; k++)
				{
					if (zombiesOnScreen[k].obj != null)
					{
						zombiesOnScreen[k].obj.SetActive(false);
					}
				}

				if (flyZombieObj != null)
				{
					flyZombieObj.SetActive(false);
				}
			});
			dispatcher.AddListener(GameEvent.InGamePopupClose, OnInGamePopupClose);
			dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
			dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActivated);
			dispatcher.AddListener(GameEvent.CoffeeTimeFinished, OnCoffeeTimeFinished);
		}
		
		private void OnCoffeeTimeFinished()
		{
			// Shows zombies again only if they are hidden; ShowAllZombie still waits for open
			// popups to close first.
			if(isHidingZombie)
				routineRunner.StartCoroutine(ShowAllZombie());
		}

		private void OnCoffeeTimeActivated()
		{
			if(!isHidingZombie)
				HideAllZombie();
		}

		private void OnInGamePopupClose()
		{
			// Only closing the MovingOnFinish popup restarts the zombies after a move.
			if (popupController.previousPopup.Name == GamePopup.MovingOnFinish)
			{
				routineRunner.StartCoroutine(WaitToReGenerateZombie());
			}
		}

		private void OnChangeGameState(IEvent payLoad)
		{
			var gs = (GameState) (byte) payLoad.data;
			// Normal brings zombies back only when they are hidden, no move is in progress and
			// coffee time is off; LevelUp and AddFriend always hide; any other state except
			// CoffeTime and Upgrade re-hides zombies that are already hidden, keeping isStopped
			// true.
			if (gs == GameState.Normal && !isMovingOn && isHidingZombie && !ServiceLocator.Get<SignalManager>().playerData.Bonus.IsCoffeeTimeActivated)
			routineRunner.StartCoroutine(ShowAllZombie());
			else if (gs == GameState.LevelUp || gs == GameState.AddFriend)
			{
				HideAllZombie();
			}
			else if (isHidingZombie && !isMovingOn && gs != GameState.CoffeTime && gs != GameState.Upgrade)
			{
				HideAllZombie();
			}
		}

		/// <summary>
		/// Deactivates instead of destroying, so zombiesOnScreen keeps the objects for a later
		/// show.
		/// </summary>
		private void HideAllZombie()
		{
			isStopped = true;
			isHidingZombie = true;
			for (int k = 0; k < zombiesOnScreen.Count; k++)
			{
				if (zombiesOnScreen[k].obj != null)
				{
					zombiesOnScreen[k].obj.SetActive(false);
				}
			}

			if (flyZombieObj != null)
			{
				flyZombieObj.SetActive(false);
			}
		}

		private IEnumerator ShowAllZombie()
		{
			while (ServiceLocator.Get<PopupController>().currentPopup != null)
			{
				yield return null;
			}
			isStopped = false;
			if(!isHidingZombie)
				yield break;
			isHidingZombie = false;
			for (int k = 0; k < zombiesOnScreen.Count; k++)
			{
				// Every listed zombie, a fly pig included, goes to a random side: the integer
				// Range(46,50) gives 46 to 49, so x ends between -49 and -46 or between 46 and 49.
				var sign = Random.value < 0.5f ? 1 : -1; 
				if (zombiesOnScreen[k].obj != null)
				{
					zombiesOnScreen[k].obj.transform.localPosition = new Vector3( sign * Random.Range(46,50), 0, 0);
				}
			}

			yield return new WaitForSeconds(0.15f);
			for (int k = 0; k < zombiesOnScreen.Count; k++)
			{
				if (zombiesOnScreen[k].obj != null)
				{
					zombiesOnScreen[k].obj.SetActive(true);
				}
			}

			if (flyZombieObj != null)
			{
				(flyPig as FlyPig).DoResetPath();
				flyZombieObj.SetActive(true);
			}
		}

		/// <summary>
		/// Two seconds after the MovingOnFinish popup closes it clears isMovingOn, waits for
		/// popups, resumes spawning and, if zombies are hidden, repositions and shows them two
		/// seconds later.
		/// </summary>
		private IEnumerator WaitToReGenerateZombie()
		{
			yield return new WaitForSeconds(2f);
			isMovingOn = false;
			while (ServiceLocator.Get<PopupController>().currentPopup != null)
			{
				yield return null;
			}
			isStopped = false;
			
			if(!isHidingZombie)
				yield break;
			isHidingZombie = false;

			for (int k = 0; k < zombiesOnScreen.Count; k++)
			{
				var sign = Random.value < 0.5f ? 1 : -1;
				if (zombiesOnScreen[k].obj != null)
				{
					zombiesOnScreen[k].obj.transform.localPosition = new Vector3( sign *  Random.Range(46,50), 0, 0);
				}
			}

			yield return new WaitForSeconds(2f);
			for (int k = 0; k < zombiesOnScreen.Count; k++)
			{
				if (zombiesOnScreen[k].obj != null)
				{
					zombiesOnScreen[k].obj.SetActive(true);
				}
			}

			if (flyZombieObj != null)
			{
				flyZombieObj.SetActive(true);
			}
		}

		
		/// <summary>
		/// Spawns one walker at once after rebuilding appearRate. With cumulative 0.5, 0.8, 1.0 a
		/// roll of 0.62 fails index 0, sets previousRate to 0.5 and picks walkerData[1]; if the rates sum
		/// below 1, a roll above the sum spawns nothing.
		/// </summary>
		public void CreateOneZombie()
		{
			isStopped = false;
			zombiesOnScreen = new List<IZombie>();
			Debugger.Log("Zombie Controller Init");
			rewardRate = new List<float>();
			walkerPrefab = Resources.Load<GameObject>(ResourceConfig.WalkerPrefab);
			flyPigData = zombieData.Zombie.Find(e => e.Type == ZombieType.Fly);
			walkerData = zombieData.Zombie.FindAll(e => e.Type == ZombieType.Walker);
			appearRate = new List<float>();
			float currentRate = 0f;
			for (int i = 0; i < walkerData.Count; i++)
			{
				currentRate += walkerData[i].AppearRate;
				appearRate.Add(currentRate);
			}

			var walkerGenerateRate = Random.value;
			int j = 0;
			float previousRate = 0f;
			for (; j < walkerData.Count; j++)
			{
				if (walkerGenerateRate < appearRate[j] && walkerGenerateRate >= previousRate)
				{
					CreateWalker(walkerData[j]);
					totalWalkerOnScreen++;
					break;
				}

				previousRate = appearRate[j];
			}
		}

		/// <summary>
		/// Adds a one-tap, speed-2 zombie named VerySlow, tracked in zombiesOnScreen like the
		/// others, and listens for its kill.
		/// </summary>
		public void GenerateTutorialZombie()
		{
			tutorialZombie = ObjectPool.Spawn(ResourceConfig.ZombieTutorial);
			var data = new ZombieData();
			data.TapToKill = 1;
			data.Speed = 2;
			data.Name = "VerySlow";
			IZombie zombie =tutorialZombie.GetComponent<IZombie>();
			zombie.Init(data,tutorialZombie,zombieRoot.gameObject);
			zombiesOnScreen.Add(zombie);
			dispatcher.AddListener(GameEvent.KilledZombie,OnKillTutorialZombie);
		}

		/// <summary>
		/// Runs for the first KilledZombie event after GenerateTutorialZombie, whichever zombie it
		/// carries: it grants a fixed 100 gas with an effect 10 units above the zombie, destroys
		/// the tutorial object and unregisters itself.
		/// </summary>
		private void OnKillTutorialZombie(IEvent payLoad)
		{
			IZombie zombie = (IZombie) payLoad.data;
			GameObject rewardObject = ObjectPool.Spawn(ResourceConfig.GasEffect);
			rewardObject.transform.position = zombie.obj.transform.position + Vector3.up * 10;
			rewardObject.transform.SetParent(zombieRoot);
			GasEffect rewardGasEffect = rewardObject.GetComponent<GasEffect>();
			
			rewardGasEffect.SetText("100");
			rewardGasEffect.SetIcon(IconName.Gas);
			changeGasSignal.Dispatch((BigDouble) 100);
			rewardGasEffect.StartAnimate();
			ScriptableObject.DestroyImmediate(tutorialZombie);
			dispatcher.RemoveListener(GameEvent.KilledZombie,OnKillTutorialZombie);
		}
		
		public void GenerateZombie()
		{
			routineRunner.StartCoroutine(GenerateZombieRoutine());
		}

		/// <summary>
		/// Must run before the walker and fly spawners can work, since it fills walkerData,
		/// appearRate and flyPigData; it also registers the kill, gather and moving-on handlers.
		/// </summary>
		IEnumerator GenerateZombieRoutine()
		{
			while (ServiceLocator.Get<PopupController>().currentPopup != null || gameState.currentState != GameState.Normal)
			{
				yield return null;
			}

			yield return new WaitForSeconds(0.2f);
			isStopped = false;
			zombiesOnScreen = new List<IZombie>();
			rewardRate = new List<float>();
			zombieRoot = GameObject.FindWithTag("ZombieRoot").transform;
			walkerPrefab = Resources.Load<GameObject>(ResourceConfig.WalkerPrefab);
			flyPigData = zombieData.Zombie.Find(e => e.Type == ZombieType.Fly);
			walkerData = zombieData.Zombie.FindAll(e => e.Type == ZombieType.Walker);
			appearRate = new List<float>();
			float currentRate = 0f;
			for (int i = 0; i < walkerData.Count; i++)
			{
				currentRate += walkerData[i].AppearRate;
				appearRate.Add(currentRate);
			}
			routineRunner.StartCoroutine(GenerateWalker());
			routineRunner.StartCoroutine(GenerateFlyZombie());

			dispatcher.AddListener(GameEvent.KilledZombie, OnKilledZombie);
			dispatcher.AddListener(GameEvent.GatherSurvivor, OnGatherSurvivor);
			dispatcher.AddListener(GameEvent.MovingOnStart, OnMovingOnStart);
		}

		/// <summary>
		/// Stops spawning, resets the walker count and destroys each tracked zombie; the list
		/// itself is not cleared here, and the next GenerateZombieRoutine replaces it.
		/// </summary>
		private void OnGatherSurvivor()
		{
			isStopped = true;
			totalWalkerOnScreen = 0;
			
			foreach (var zombie in zombiesOnScreen)
			{
				zombie.obj.SetActive(false);
				zombie.Destroy();
			}
			
		}

		private void OnMovingOnStart()
		{
			isStopped = true;
		}

		private void OnKilledZombie(IEvent payLoad)
		{
			IZombie zombie = (IZombie) payLoad.data;
			zombiesOnScreen.Remove(zombie);
			
			if (zombie.Data.Type == ZombieType.Walker)
			{
				totalWalkerOnScreen--;
				if (!isWalkerGenerationStarted)
				{
					routineRunner.StartCoroutine(GenerateWalker());
				}
			}

			rewardRate.Clear();
			float currentRate = 0f;
			for (int i = 0; i < zombie.Data.Reward.Count; i++)
			{
				currentRate += zombie.Data.Reward[i].DropRate;
				rewardRate.Add(currentRate);
			}
			// Drop rates accumulate like appearRate: rates 0.1 and 0.05 give 0.1 and 0.15, so a
			// chance of 0.12 picks the second reward and 0.5 picks none.
			var chance = Random.Range(0.001f, 1f);
			var previousRate = 0f;
			for (int i = 0; i < rewardRate.Count; i++)
			{
				if (chance < rewardRate[i] && chance >= previousRate)
				{
					DropReward(zombie.Data.Reward[i],zombie);
					break;
				}

				previousRate = rewardRate[i];
			}

			// Fly pigs are destroyed, while walkers go back to the object pool and are
			// deactivated.
			if (zombie.Data.Type == ZombieType.Fly)
			{
				if (flyZombieObj != null)
				{
					UnityEngine.Object.Destroy(flyZombieObj);
				}
			}
			else
			{
				ObjectPool.Recycle(zombie.obj);
				zombie.obj.SetActive(false);
			}
		}

		/// <summary>
		/// Shows a pooled effect 10 units above the zombie and pays the reward; the TripleReward
		/// starts as 1 gas and is overwritten by the matching case.
		/// </summary>
		void DropReward(Reward reward, IZombie zombie)
		{
			GameObject rewardObject = ObjectPool.Spawn(ResourceConfig.GasEffect);
			rewardObject.transform.position = zombie.obj.transform.position + Vector3.up * 10;
			rewardObject.transform.SetParent(zombieRoot);
			GasEffect rewardGasEffect = rewardObject.GetComponent<GasEffect>();
			TripleReward tripleReward = new TripleReward(RewardType.Gas, new BigDouble(1d));
			BigDouble bonus = ZombieMath.HeighestTapProductionBonus(roomViewModelCollection,playerData);
			switch (reward.RewardType)
			{
				case RewardType.Gas:
					tripleReward.rewardType = RewardType.Gas;
					BigDouble productionPerSecond = ZombieMath.GasPerSecond(roomViewModelCollection);
					// Below 200 gas per second, or with a tap bonus under 1, gas is fixed by name:
					// 10 by default, Slow 20, Fast 30, Pig 100.
					if (productionPerSecond < (BigDouble)200 || bonus < (BigDouble)1)
					{
						BigDouble gasReward = new BigDouble(10d);
						if (zombie.Data.Name == "Slow")
							gasReward = (BigDouble)20;
						else if (zombie.Data.Name == "Fast")
							gasReward = (BigDouble)30;
						else if (zombie.Data.Name == "Pig")
							gasReward = (BigDouble)100;
						rewardGasEffect.SetText(ZombieMath.ConvertToWackyString(gasReward, 2));
						rewardGasEffect.SetIcon(IconName.Gas);
						tripleReward.rewardValue = gasReward;
						changeGasSignal.Dispatch(gasReward);
					}
					else
					{
						// Otherwise it scales with the tap bonus, e.g. bonus 50 gives 150 by
						// default, 250 for Slow and 400 for Fast; Pig gets 0.2 of gas per second,
						// so 1000 per second gives 200 before RoundSmall.
						BigDouble gasReward = bonus * (BigDouble)3;
						if (zombie.Data.Name == "Slow")
							gasReward = bonus * (BigDouble)5;
						else if (zombie.Data.Name == "Fast")
							gasReward = bonus * (BigDouble)8;
						else if (zombie.Data.Name == "Pig")
						{
							gasReward = productionPerSecond * (BigDouble)0.2;
							gasReward = gasReward.RoundSmall(200);
						}

						// The amount dispatched passes through RoundSmall(200), while the text and
						// the triple reward use gasReward as computed.
						changeGasSignal.Dispatch(gasReward.RoundSmall(200));
						rewardGasEffect.SetText(ZombieMath.ConvertToWackyString(gasReward, 2));
						tripleReward.rewardValue = gasReward;
						rewardGasEffect.SetIcon(IconName.Gas);
					}

					break;
				case RewardType.Diamond:
					tripleReward.rewardType = RewardType.Diamond;
					changeDiamondSignal.Dispatch((BigDouble) reward.RewardBonus);
					rewardGasEffect.SetText(reward.RewardBonus.ToString());
					rewardGasEffect.SetIcon(IconName.Diamond);
					tripleReward.rewardValue = (BigDouble) reward.RewardBonus;
					break;
				case RewardType.BlueBox:
					tripleReward.rewardType = RewardType.BlueBox;
					changeToolboxSignal.Dispatch(reward.RewardBonus);
					rewardGasEffect.SetText(reward.RewardBonus.ToString());
					rewardGasEffect.SetIcon(IconName.BlueBox);
					tripleReward.rewardValue = (BigDouble) reward.RewardBonus;
					break;
			}

			// A RewardType without a case pays nothing, yet the effect still animates.
			rewardGasEffect.StartAnimate();
			// Only flying zombie kills open the triple-reward view, carrying the type and value
			// paid.
			if (zombie.Data.Type == ZombieType.Fly)
			{
				dispatcher.Dispatch(GameEvent.TripleRewardsView,tripleReward);
			}
		}

		/// <summary>
		/// Endless loop: while IsShowedFlyZombie is false it waits FlyingZombieTimeAppear minus
		/// LastIdleTime, otherwise 10 seconds; it then spawns unless stopped or moving on, waits
		/// FlyingZombieTimeAppear again and marks the fly zombie shown. With 60 and an idle time of
		/// 20, the first spawn comes after 40 seconds and later ones every 70.
		/// </summary>
		public IEnumerator GenerateFlyZombie()
		{
			while (true)
			{
				if (ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedFlyZombie)
				{
					yield return new WaitForSeconds(10);
				}
				else
				{
					ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedFlyZombie = false;
					yield return
						new WaitForRealSeconds(zombieData.FlyingZombieTimeAppear -
						                       ServiceLocator.Get<SignalManager>().playerData.OtherInfo.LastIdleTime);
				}

				if (!isStopped)
				{
					if(!isMovingOn)
						CreateFlyPig(flyPigData);
				}
				
				yield return new WaitForRealSeconds(zombieData.FlyingZombieTimeAppear);
				ServiceLocator.Get<SignalManager>().playerData.OtherInfo.IsShowedFlyZombie = true;
			}
		}

		/// <summary>
		/// Each pass waits a random delay between WalkerTimeAppearMin and WalkerTimeAppearMax and
		/// rolls appearRate unless isStopped; a stopped pass or a roll above the rate sum spawns
		/// nothing, and the loop ends once the cap is reached.
		/// </summary>
		public IEnumerator GenerateWalker()
		{
			isWalkerGenerationStarted = true;
			while (totalWalkerOnScreen < zombieData.TotalWalkerOnScreen)
			{
				yield return new WaitForRealSeconds(Random.Range(zombieData.WalkerTimeAppearMin, zombieData.WalkerTimeAppearMax));
				if (!isStopped)
				{
					float walkerGenerateRate = Random.value;
					int j = 0;
					float previousRate = 0f;
					while (j < walkerData.Count)
					{
						if (walkerGenerateRate < appearRate[j] && walkerGenerateRate >= previousRate)
						{
							CreateWalker(walkerData[j]);
							totalWalkerOnScreen++;
							break;
						}

						previousRate = appearRate[j];
						j++;
					}
				}
			}

			isWalkerGenerationStarted = false;
		}

		private void CreateFlyPig(ZombieData data)
		{
			flyZombieObj = ObjectPool.Spawn(ResourceConfig.ZombieFly);
			flyPig = flyZombieObj.GetComponent<IZombie>();
			flyPig.Init(data, flyZombieObj,flyZRoot);
			routineRunner.StartCoroutine(RemoveFlyPig(flyZombieObj));
			zombiesOnScreen.Add(flyPig);
		}

		IEnumerator RemoveFlyPig(GameObject obj)
		{
			// When FlyingZombieTimeOnScreen ends, this pig leaves the list and is destroyed.
			yield return new WaitForRealSeconds(zombieData.FlyingZombieTimeOnScreen);
			zombiesOnScreen.RemoveAll(e => e.obj == obj);
			UnityEngine.Object.Destroy(obj);
		}
		private void CreateWalker(ZombieData data)
		{
			GameObject zombieObj = null;

			// Only Fast, Slow and VerySlow have prefabs; any other name leaves zombieObj null and
			// GetComponent then throws, so walker names in the config must be one of these.
			if (data.Name == "Fast")
			{
				zombieObj = ObjectPool.Spawn(ResourceConfig.ZombieFast);
			}
			else if (data.Name == "Slow")
			{
				zombieObj = ObjectPool.Spawn(ResourceConfig.ZombieSlow);
			}
			else if (data.Name == "VerySlow")
			{
				zombieObj = ObjectPool.Spawn(ResourceConfig.ZombieVerySlow);
			}
			IZombie zombie = zombieObj.GetComponent<IZombie>();
			zombie.Init(data, zombieObj, zombieRoot.gameObject);
			zombiesOnScreen.Add(zombie);
		}
	}
}
