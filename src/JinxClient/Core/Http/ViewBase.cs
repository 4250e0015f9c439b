using UnityEngine;

/// <summary>The base of the managers that live on one persistent object, kept across scene reloads.</summary>
public class ViewBase : MonoBehaviour
{
    private static GameObject _gobjMgr;

    public static GameObject gobjMgr
    {
        get
        {
            // Unity's == null also holds for a destroyed object, so a destroyed GameMgr is made
            // anew.
            if (_gobjMgr == null)
            {
                _gobjMgr = new GameObject("GameMgr");
                DontDestroyOnLoad(_gobjMgr);
            }
            return _gobjMgr;
        }
    }
}
