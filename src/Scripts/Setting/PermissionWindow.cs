/*
 * Shows a one-time permission notice before running a given action. If local data says the notice
 * is no longer needed, the action runs at once. Otherwise it runs after Comfirm, which also clears
 * the flag so later calls skip the window.
 */
using Logic;
using System;
using BrireRel;
using UnityEngine;

public class PermissionWindow : MonoBehaviour
{
    private Action mOnComfirm;

    public void ShowPermissionWindow(Action onComfirm)
    {
        bool need = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().NeedShowPermissionWindow();
        if (need)
        {
            mOnComfirm = onComfirm;
            gameObject.SetActive(true);
        }
        else
        {
            onComfirm?.Invoke();
        }
    }

    public void HidePermissionWindow()
    {
        gameObject.SetActive(false);
    }

    private void Comfirm()
    {
        
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetNeedShowPermissionWindow(false);
        HidePermissionWindow();
        mOnComfirm?.Invoke();
    }
}
