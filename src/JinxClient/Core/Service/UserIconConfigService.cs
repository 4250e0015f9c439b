/*
 * Reads the default icon names once from the Data/UserIcon JSON array and caches the list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class UserIconConfigService
{
    private List<string> morenUserIconList;

    /// <summary>The default head icons; their names start with "a".</summary>
    public List<string> GetMorenUserIconList()
    {
        if (morenUserIconList == null)
        {
            // A failed load or parse throws and caches nothing, so the next call retries.
            morenUserIconList = JArray.Parse(Resources.Load<TextAsset>("Data/UserIcon").text).ToObject<List<string>>();
        }
        return morenUserIconList;
    }
}
