/*
 * Counts a tap on a zombie and spawns a pooled tap effect 3 units above it. The injected routine
 * runner returns the effect to the pool after two seconds.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;

namespace VellaDor.Zombie.Controller {
    
    public class TapOnZombieCommand : Command {
        

        [Inject]
        public IZombie zombie {
            get;
            set;
        }

        
        [Inject] public IRoutineRunner routine {
            get;
            set;
        }
        public override void Execute() {
            zombie.TotalTap++;
            GameObject tapEffect = ObjectPool.Spawn(ResourceConfig.FXZombieTap,zombie.obj.transform.position + Vector3.up*3);
            tapEffect.SetActive(true);
            routine.StartCoroutine(RecycleEffect(tapEffect));
        }

        public IEnumerator RecycleEffect(GameObject obj)
        {
            yield return new WaitForSeconds(2f);
            ObjectPool.Recycle(obj);
        }
    }

}
