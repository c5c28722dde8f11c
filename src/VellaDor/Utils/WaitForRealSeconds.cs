/*
 * Coroutine wait measured in unscaled real time, so it still ends while Time.timeScale is zero.
 * The deadline is fixed when the object is constructed.
 */
using UnityEngine;

namespace VellaDor.Utils
{
    public class WaitForRealSeconds : CustomYieldInstruction
    {
        private float waitTime;

        public WaitForRealSeconds(float time)
        {
            waitTime = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get
            {
                return Time.realtimeSinceStartup < waitTime;
            }
        }
    }
}
