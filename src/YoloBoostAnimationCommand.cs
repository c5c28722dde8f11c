/*
 * Forwards the injected speed, unchanged, as the payload of a YoloBoost event on the context-wide
 * dispatcher.
 */
using strange.extensions.command.impl;
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;

public class YoloBoostAnimationCommand : Command{

	[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher dispatcher { get; set; }

	[Inject]
	public float speed{ get; set;}

	public override void Execute(){

		dispatcher.Dispatch(GameEvent.YoloBoost,speed);
	}

}
