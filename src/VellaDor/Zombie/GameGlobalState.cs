/*
 * Holds the current GameState, starting at Normal, and after injection registers itself so it can
 * also be fetched with ServiceLocator.Get<GameGlobalState>().
 */
using VellaDor.Zombie.Model;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
	public class GameGlobalState : IGlobalGameState
	{
		private GameState _currentState;
		
		public GameState currentState
		{
			get => _currentState;
			set => _currentState = value;
		}

		public GameGlobalState()
		{
			currentState = GameState.Normal;
		}

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set<GameGlobalState>(this);
		}
	
	}
}
