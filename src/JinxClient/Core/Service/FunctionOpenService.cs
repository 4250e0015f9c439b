using System.Linq;
using UnityEngine;

public class FunctionOpenService
{
    /// <summary>The user's opened functions, kept on the device.</summary>
    public const string OPEN_KEY = "FunctionOpenKeys";

    public bool GetFunctionIsOpen(string functionId)
    {
        return PlayerPrefs.GetString(OPEN_KEY).Split(',').Contains(functionId);
    }
}
