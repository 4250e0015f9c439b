/*
 * Shows a consent window and hands the player's choice back through two callbacks stored when it
 * opens. Agreeing closes the window before the callback runs, while declining leaves it open. The
 * two detail handlers open pages whose addresses come from AppConstant.
 */
using System;
using UnityEngine;

public class JinxYinSiWindow : MonoBehaviour
{
    private Action mOnAgreeYinSi;
    private Action mOnUnagreeYinSi;

    public void ShowYinSiWindow(Action onAgreeYinSi, Action onUnagreeYinSi)
    {
        mOnAgreeYinSi = onAgreeYinSi;
        mOnUnagreeYinSi = onUnagreeYinSi;
        gameObject.SetActive(true);
    }

    public void HideYinSiWindow()
    {
        gameObject.SetActive(false);
    }

    private void AgreeYinSi()
    {
        HideYinSiWindow();
        mOnAgreeYinSi?.Invoke();
    }

    private void UnagreeYinSi()
    {
        mOnUnagreeYinSi?.Invoke();
    }

    private void SeeYinSiDetail()
    {
        Application.OpenURL(AppConstant.YinSiUrl);
    }

    private void SeeYongHuXieYiDetail()
    {
        Application.OpenURL(AppConstant.YongHuXieYiUrl);
    }
}
