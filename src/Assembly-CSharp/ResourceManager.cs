/*
 * Instantiates a prefab from Resources at once, parents it when a parent is given, and hands it to
 * onLoaded before returning.
 */
using System;
using UnityEngine;

public static class ResourceManager
{
    public static void LoadPrefab(string path, Action<GameObject> onLoaded, Transform parent)
    {
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
        if (parent != null)
        {
            obj.transform.parent = parent;
        }
        onLoaded?.Invoke(obj);
    }
}
