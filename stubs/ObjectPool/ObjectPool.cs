// Stand-in for the object pool plug-in: prefabs loaded from Resources by path; a recycled object is kept inactive
// and the next Spawn of that path takes it again instead of instantiating a new one.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private static readonly Dictionary<string, Stack<GameObject>> recycled = new Dictionary<string, Stack<GameObject>>();
    private static readonly Dictionary<GameObject, string> spawned = new Dictionary<GameObject, string>();

    public static GameObject Spawn(string path)
    {
        return Spawn(path, (Transform)null);
    }

    public static GameObject Spawn(string path, Transform parent)
    {
        GameObject prefab;
        GameObject obj = Take(path, out prefab);
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = prefab.transform.localPosition;
        obj.SetActive(true);
        return obj;
    }

    public static GameObject Spawn(string path, Vector3 position)
    {
        GameObject obj = Spawn(path, (Transform)null);
        obj.transform.position = position;
        return obj;
    }

    // An object the pool did not spawn is destroyed, as there is no pool to keep it in.
    public static void Recycle(GameObject obj)
    {
        string path;
        if (!spawned.TryGetValue(obj, out path))
        {
            Object.Destroy(obj);
            return;
        }
        spawned.Remove(obj);
        obj.SetActive(false);
        recycled[path].Push(obj);
    }

    private static GameObject Take(string path, out GameObject prefab)
    {
        if (!prefabs.TryGetValue(path, out prefab) || prefab == null)
        {
            prefab = prefabs[path] = Resources.Load<GameObject>(path);
            recycled[path] = new Stack<GameObject>();
        }
        GameObject obj = null;
        while (obj == null && recycled[path].Count > 0)
            obj = recycled[path].Pop(); // skips the ones destroyed meanwhile
        if (obj == null)
            obj = Object.Instantiate(prefab);
        spawned[obj] = path;
        return obj;
    }
}

public static class ObjectPoolExtensions
{
    public static void Recycle(this GameObject obj)
    {
        ObjectPool.Recycle(obj);
    }
}
