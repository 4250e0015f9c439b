/*
 * Stores two login choices as callbacks and runs the matching one from each private handler. A
 * choice left unset does nothing when its handler runs.
 */
using UnityEngine;


public class MooncakeChooseLoginWindow : WindowManagerBase
{
    private System.Action mOnChooseSunnyLogin;
    private System.Action mOnChooseMCLogin;

    public void SetChooseLoginCallback(System.Action onChooseSunnyLogin, System.Action onChooseMCLogin)
    {
        this.mOnChooseSunnyLogin = onChooseSunnyLogin;
        this.mOnChooseMCLogin = onChooseMCLogin;
    }

    private void OnChooseMonnCakeLogin()
    {
        this.mOnChooseMCLogin?.Invoke();
    }

    private void OnChooseBrireRelLogin()
    {
        this.mOnChooseSunnyLogin?.Invoke();
    }
}
