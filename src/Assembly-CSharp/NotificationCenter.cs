/*
 * Routes named notifications to Unity components: AddObserver files a component under a name once,
 * and PostNotification calls the method of that name on each live observer through SendMessage,
 * passing the data table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name, Hashtable data = null)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Unity's == treats destroyed components as null, so they are dropped before sending.
        list.RemoveAll(o => o == null);
        // A copy is iterated so a handler that adds observers cannot break the loop.
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name, data);
        }
    }
}
