/*
 * Supplies new copies of a prefab from Resources: the prefab is loaded on the first request, then
 * each call instantiates a copy, sets its layer and names it after the resource with a rising
 * counter, such as name_0 then name_1.
 */
using System;
using strange.framework.api;

using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class ResourceInstanceProvider : IInstanceProvider
    {
        private GameObject prototype;

        private string resourceName;

        private int layer;

        private int id = 0;

        public ResourceInstanceProvider (string name, int layer)
        {
            resourceName = name;
            this.layer = layer;
        }

        public T GetInstance<T>()
        {
            // The requested type is ignored by the non-generic overload, which returns a
            // GameObject, so T must accept one or the cast throws.
            return (T)GetInstance(typeof(T));
        }

        public object GetInstance(Type key)
        {
            if (prototype == null)
            {
                prototype = Resources.Load<GameObject>(resourceName);
            }

            var go = UnityEngine.Object.Instantiate(prototype);
            go.layer = layer;
            go.name = (resourceName + "_" + id++);

            return go;
        }
    }
}
