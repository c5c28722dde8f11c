/*
 * Awards one toolbox by chance, and only after the tutorial is done. On a hit it raises the
 * toolbox count signal by one and dispatches a GetOneToolBox event that carries the injected text
 * and rate.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using DG.Tweening;

public class ToolboxBonusCommand : Command
{

    [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    [Inject]
    public IPlayerData playerModel{ get; set; }

    [Inject] public string text { get; set; }
    [Inject] public float rate { get; set; }
    

    public override void Execute()
    {
        if (!ServiceLocator.Get<TutorialController>().IsDone ) return;
        GetOneToolBox toolBox = new GetOneToolBox();
        toolBox.name = text;
        toolBox.rate = rate;
        
        float chance = UnityEngine.Random.value;
        // The rate is a percentage and Random.value lies in [0,1]. A rate of 50 wins half the
        // time, and the 1/20 sent on each tap wins 0.05% of the time.
        if (chance <= toolBox.rate / 100)
        {

           ServiceLocator.Get<SignalManager>().changeToolboxSignal.Dispatch(1);
            dispatcher.Dispatch(GameEvent.GetOneToolBox, toolBox);
        }
    }

}
