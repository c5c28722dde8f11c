// Stand-in for the UnbiasedTime plug-in: the engine stand-in's clock (wall clock at start plus game time run or skipped).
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
