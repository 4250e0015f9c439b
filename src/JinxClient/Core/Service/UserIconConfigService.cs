using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class UserIconConfigService
{
    /// <summary>The default head icons; their names start with "a".</summary>
    public List<string> GetMorenUserIconList()
    {
        return JArray.Parse(Resources.Load<TextAsset>("Data/UserIcon").text).ToObject<List<string>>();
    }
}
