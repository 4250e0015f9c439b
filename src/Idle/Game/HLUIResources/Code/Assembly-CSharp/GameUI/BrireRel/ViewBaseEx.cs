/*
 * Loads prefabs under a parent through ResourceManager and hands back their components; since the
 * load is synchronous, each callback runs before its method returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace BrireRel
{
    /// <summary>Loads a view and adds it under a parent.</summary>
    public static class ViewBaseEx
    {
        public static Task<T> AddChildEx<T>(Transform parent, string path) where T : Component
        {
            T child = null;
            AddChildEx<T>(parent, path, c => child = c);
            // The callback has already set child, so the task is complete; child is null when the
            // prefab has no T.
            return Task.FromResult(child);
        }

        public static void AddChildEx<T>(Transform parent, string path, Action<T> onLoaded) where T : Component
        {
            ResourceManager.LoadPrefab(path, obj => onLoaded?.Invoke(obj.GetComponent<T>()), parent);
        }

        public static void AddChildEx<T>(this Transform parent, string path, int count, Action<List<T>> onLoaded) where T : Component
        {
            // Each object becomes its T component, null where it has none, in load order.
            parent.AddChildEx(path, count, objs => onLoaded?.Invoke(objs.ConvertAll(o => o.GetComponent<T>())));
        }

        public static void AddChildEx(this Transform parent, string path, int count, Action<List<GameObject>> onLoaded)
        {
            List<GameObject> objs = new List<GameObject>();
            // A count of zero gives an empty list; the list order is the load order.
            for (int i = 0; i < count; i++)
            {
                ResourceManager.LoadPrefab(path, objs.Add, parent);
            }
            onLoaded?.Invoke(objs);
        }
    }
}
