/*
 * Shows and toggles a gesture setting kept in PlayerPrefs under InputManager.SHOUGAN_KEY, where a
 * missing key counts as 1, shown as the on text. Init runs InputManager's check and save before
 * showing the value. ShowShouGanControl keeps the caller's close action and sets CloseShouGan as
 * the back-key action, so the device back key hides the window and then runs that action.
 */
using System;
using UnityEngine;

/// <summary>The gesture setting window.</summary>
public class VwDialogs4ShouGanControl : MonoBehaviour
{
    [SerializeField] private UILabel LabShouGan;

    private Action mOnClose;

    public void Init()
    {
        InputManager.InHomeSceneCheckAndSaveShouGanValue();
        ShowShouGanValue();
    }

    public void ShowShouGanControl(Action onClose)
    {
        mOnClose = onClose;
        gameObject.SetActive(true);
        AlneNorADManager.SetonClickAndBackBth(CloseShouGan);
        ShowShouGanValue();
    }

    private void SwitchShouGan()
    {
        // Flips the stored value between 1 and 0. A missing key reads as 1, so the first switch
        // stores 0.
        PlayerPrefs.SetInt(InputManager.SHOUGAN_KEY, 1 - PlayerPrefs.GetInt(InputManager.SHOUGAN_KEY, 1));
        ShowShouGanValue();
    }

    private void CloseShouGan()
    {
        gameObject.SetActive(false);
        mOnClose?.Invoke();
    }

    private void ShowShouGanValue()
    {
        // Any stored value other than 1 shows the off text.
        string key = PlayerPrefs.GetInt(InputManager.SHOUGAN_KEY, 1) == 1 ? "ShouGan_On" : "ShouGan_Off";
        LabShouGan.text = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage(key);
    }
}
