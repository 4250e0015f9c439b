using System;
using UnityEngine;

public class AlneNorADManager : MonoBehaviour
{
    private static Action onClickAndBack;

    /// <summary>The device's back key calls the last action set.</summary>
    public static void SetonClickAndBackBth(Action onBack)
    {
        onClickAndBack = onBack;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            onClickAndBack?.Invoke();
        }
    }
}
