/*
 * Shared popup layer: Awake publishes the instance, and its methods show a loading spinner, a text
 * popup or one of the dialog windows. ShowWindow keeps one close callback and routes the device
 * back key to CloseWindow, which hides all four dialogs together and runs that callback once.
 * Opening a second dialog before closing the first replaces the first one's callback, and the
 * privacy window is shown and hidden through its own methods instead.
 */
using System;
using UnityEngine;

public class JinxCommonPopup : MonoBehaviour
{
    public static JinxCommonPopup jinxCommonPopupInstance;

    [SerializeField] private GameObject Juhua;
    [SerializeField] private GameObject SimplePopup;
    [SerializeField] private UILabel LabSimplePopup;
    [SerializeField] private GameObject GuideTipsWindow;
    [SerializeField] private GameObject CDKEYWindow;
    [SerializeField] private UIInput CDKEYInput;
    [SerializeField] private GameObject YinPinWindow;
    [SerializeField] private GameObject ShiPeiWindow;
    [SerializeField] private JinxYinSiWindow YinSiWindow;

    private Action mOnCloseWindow;

    private void Awake()
    {
        jinxCommonPopupInstance = this;
    }

    public static void JuhuaShow()
    {
        // The static wrappers go through the instance set in Awake, so the popup prefab must be
        // loaded first.
        jinxCommonPopupInstance.JuhuaShow(false);
    }

    public static void JuhuaHide()
    {
        jinxCommonPopupInstance.JuhuaHide(false);
    }

    public void JuhuaShow(bool isBlockTouch)
    {
        Juhua.SetActive(true);
    }

    public void JuhuaHide(bool isBlockTouch)
    {
        Juhua.SetActive(false);
    }

    public void ShowSimplePopup(string text)
    {
        LabSimplePopup.text = text;
        SimplePopup.SetActive(true);
    }

    public void ShowSimplePopupByLocalKey(string key)
    {
        // The popup text is the language service's text for the key.
        ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage(key));
    }

    public void ShowSimplePopupCheckNetwork()
    {
        ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_CheckNetWork");
    }

    private void CloseSimplePopup()
    {
        SimplePopup.SetActive(false);
    }

    public void ShowGuideTipsPopup(Action onClose)
    {
        ShowWindow(GuideTipsWindow, onClose);
    }

    public void ShowCDKEYWindows(Action onClose, string cdKey, Transform parent, Vector3 localPosition)
    {
        CDKEYInput.value = cdKey;
        // The position is local to the window's own parent.
        CDKEYWindow.transform.localPosition = localPosition;
        ShowWindow(CDKEYWindow, onClose);
    }

    public void ShowYinPinSetting(Action onClose)
    {
        ShowWindow(YinPinWindow, onClose);
    }

    public void ShowShiPeiSettingWindow(Action onClose)
    {
        ShowWindow(ShiPeiWindow, onClose);
    }

    public void ShowGobjYinSiWindow()
    {
        // Both callbacks hide the window again.
        YinSiWindow.ShowYinSiWindow(YinSiWindow.HideYinSiWindow, YinSiWindow.HideYinSiWindow);
    }

    private void ShowWindow(GameObject window, Action onClose)
    {
        mOnCloseWindow = onClose;
        window.SetActive(true);
        // The back key keeps only the last action set, so this replaces what it did before and
        // stays on CloseWindow after the dialog closes, until something else sets it.
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void CloseWindow()
    {
        foreach (GameObject window in new[] { GuideTipsWindow, CDKEYWindow, YinPinWindow, ShiPeiWindow })
        {
            window.SetActive(false);
        }
        Action onClose = mOnCloseWindow;
        // Cleared before the call, so a callback that opens another window keeps that window's new
        // callback.
        mOnCloseWindow = null;
        onClose?.Invoke();
    }
}
