/*
 * Nickname dialog: InitNickNameWindow clears the input and stores the callback, which confirming
 * calls with the raw text, empty included.
 */
using System;
using UnityEngine;

public class ChangeNickNameWindow : MonoBehaviour
{
    [SerializeField] private UIInput NickNameInput;

    private Action<string> mOnConfirm;

    public void InitNickNameWindow(Action<string> onConfirm)
    {
        mOnConfirm = onConfirm;
        NickNameInput.value = "";
    }

    private void ConfirmChangeNickName()
    {
        mOnConfirm?.Invoke(NickNameInput.value);
    }
}
