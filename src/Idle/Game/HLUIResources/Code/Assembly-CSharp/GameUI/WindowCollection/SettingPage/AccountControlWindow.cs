/*
 * Holds the three callbacks from InitWindow and runs the matching one when the save, log-out or
 * delete handler fires; before InitWindow each does nothing.
 */
using System;
using UnityEngine;

public class AccountControlWindow : MonoBehaviour
{
    private Action mOnSave;
    private Action mOnLogOut;
    private Action mOnDeleteAccount;

    public void InitWindow(Action onSave, Action onLogOut, Action onDeleteAccount)
    {
        mOnSave = onSave;
        mOnLogOut = onLogOut;
        mOnDeleteAccount = onDeleteAccount;
    }

    private void ClickSave()
    {
        mOnSave?.Invoke();
    }

    private void ClickLogOut()
    {
        mOnLogOut?.Invoke();
    }

    private void ClickDeleteAccount()
    {
        mOnDeleteAccount?.Invoke();
    }
}
