/*
 * Seeds the ShouGan PlayerPrefs key with 1 when absent and leaves any saved value, 0 included,
 * alone.
 */
using UnityEngine;

public static class InputManager
{
    public const string SHOUGAN_KEY = "ShouGan";

    /// <summary>The gesture setting, on by default.</summary>
    public static void InHomeSceneCheckAndSaveShouGanValue()
    {
        if (!PlayerPrefs.HasKey(SHOUGAN_KEY))
        {
            PlayerPrefs.SetInt(SHOUGAN_KEY, 1);
        }
    }
}
