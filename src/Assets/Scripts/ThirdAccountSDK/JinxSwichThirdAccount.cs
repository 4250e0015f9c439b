/*
 * Handles the result of switching to a third-party account. On success it records the new platform
 * and then logs in with a user that carries only a third-party id. On failure it shows a network
 * or error popup. ComfirmLogIn runs only after CurrentPlatformName is set, and Log prints only
 * when isDebug is true.
 */
using System;
using UnityEngine;


public class JinxSwichThirdAccount : MonoBehaviour
{
    bool isDebug;
    void SwitchAccountSuccess(PlatformName appConstant_PlatformName)
    {
        AppConstant.CurrentPlatformName = appConstant_PlatformName;
        Log("== AppConstant.CurrentPlatformName==" + AppConstant.CurrentPlatformName);
        ComfirmLogIn();
    }

    void SwitchAccountFail(string ErrMsg)
    {
        Log("== SwichAccountFail==" + ErrMsg);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ErrMsg);
        }
    }

    public void CheckLogInApple()
    {
        Log("==CheckLogIn_Apple==");
    }
    public void CheckLogInGoogle()
    {
    }
    public void CheckLogInFacebook()
    {
        Log("==CheckLogIn_Facebook==");

        BaseSDKManager<FacebookSDKManager>.ShareInstance.RetrieveLoginStatus(null);
    }

    private void ComfirmLogIn()
    {
        JinxUser user = new JinxUser();
        user.userName = "";
        user.passWord = "";
        // With an empty channel name, third_id is left unset and the login goes out with an empty
        // user name and password only.
        if (!String.IsNullOrEmpty(AppConstant.ThirdChannelName))
        {
            user.third_id = JinxUser.ReThridId(GameGate.ThidID, AppConstant.ThirdChannelName);
            Log("==  user.third_id==" + user.third_id);
        }
        JinxHttpClien.SharedJinxHttpClien().LoginData(user);
    }

    private void Log(object msg)
    {
        if (msg == null || isDebug == false)
        {
            return;
        }
        else
        {
            Debug.Log("== disanfang.Bind.LoginAccount==" + msg);
        }
    }

}
