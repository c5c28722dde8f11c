// Stand-in for the UnbiasedTime plug-in: the engine stand-in's clock (wall clock at start plus real time run and away, never earlier than the last run's end).
using System;
using UnityEngine;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return EngineHost.Now;
    }
}
