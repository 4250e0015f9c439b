/*
 * Binds the player's account to a third-party account through static members and reacts to the
 * result. Success reports come in through AccountBind_SucceedForAlneNor or
 * AccountBind_SucceedForByte and meet in AccountBind_SucceedForAll. That method sets the current
 * platform and calls GameGate.BindThirdID, with SuccessDo for success and the caller's action for
 * failure. SuccessDo updates the saved user and fires the action registered with
 * SetBindThirdSuceesFun, so that action should be set before a bind completes. Failures go to
 * AccountBind_Fail, which shows a popup.
 */
using Bridge;
using System;
using UnityEngine;


public class JinxBindThirdController : MonoBehaviour
{
    public static bool isDebug;
    /// <summary>
    /// 绑定成功时执行的方法
    /// </summary>
    public static event Action UIFunction;
    /// <summary>
    /// 绑定成功时的处理
    /// </summary>
    /// <param name="SuceesFunction"></param>
    public static void SetBindThirdSuceesFun(Action SuceesFunction)
    {
        // Plain assignment replaces any action registered earlier instead of adding to it.
        UIFunction = SuceesFunction;
    }
    /// <summary>
    /// 点击"account_bind"进入
    /// </summary>
    public static void AccountBindFunction()
    {
        Log("AccountBindFunction===");
    }

    public static void AccountBind_Google()
    {
    }

    public static void AccountBind_Facebook()
    {

        Log("==CheckLogIn_Facebook==");

        BaseSDKManager<FacebookSDKManager>.ShareInstance.RetrieveLoginStatus(null);
    }

    protected static void AccountBind_Inite(GameGate.Account_SDK _sdk)
    {



    }





    /// <summary>
    ///  绑定成功后且提供服务器username和passwod时执行
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="LoginType"></param>
    protected static void AccountBind_SucceedForAlneNor(string userid, PlatformName LoginType, System.Action BindFailDo = null)
    {
        Log("==AccountBind_SucceedForAlneNor==userid===" + userid +
            "LoginType===" + LoginType);
        // The open id and login type are stored before the shared step, so they are already set
        // when the bind request is made.
        AlnenorAccountManger.SetUserOpenID(userid);
        AlnenorAccountManger.SetUserLoginType(LoginType);

        AccountBind_SucceedForAll(LoginType, BindFailDo);
    }
    /// <summary>
    /// 绑定成功但是不提供服务器username和passwod时执行
    /// </summary>
    protected static void AccountBind_SucceedForAll(PlatformName LoginType, System.Action BindFailDo = null)
    {
        // Set before the bind request, so the current platform reflects the new login type whether
        // the bind succeeds or fails.
        AppConstant.CurrentPlatformName = LoginType;
        Log("==AccountBind_SucceedForByte==LoginType====" + LoginType);

        // BindFailDo may be null and is passed through as given.
        GameGate.sharedInstance.BindThirdID(GameGate.ThidID, AppConstant.ThirdChannelName, SuccessDo, BindFailDo);
    }
    //渠道绑定页面使用该接口
    protected static void AccountBind_SucceedForByte()
    {
        Log("==AccountBind_SucceedForByte==");
        AccountBind_SucceedForAll(AppConstant.GetPlatformNameFromStr(""), null);
    }
    //绑定失败后回调提示错误信息
    protected static void AccountBind_Fail(string _ErrMsg)
    {
        Log("==AccountBind_Fail==");
        Log("==_ErrMsg==" + _ErrMsg);
        // With no reachable network, the check-network popup is shown instead of _ErrMsg.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(_ErrMsg);
        }
    }

    private static void SuccessDo()
    {
        JinxUser jinxData = JinxUser.GetJinxUserByJson(true);
        // isSign is a string, and only the exact value "false" enters this block; any other value,
        // null included, skips it.
        if (jinxData.isSign == "false")
        {
            // Set to "true" and saved before SignUpSuccGetRw, so a later successful bind does not
            // enter this block again.
            jinxData.isSign = "true";
            jinxData.Save();
            JinxHttpClien.SharedJinxHttpClien().SignUpSuccGetRw();
        }
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);
        // The action runs once and is then cleared, so each registration fires on one successful
        // bind only.
        if (UIFunction != null)
        {
            UIFunction();//绑定成功,关闭界面
            UIFunction = null;
        }
    }
    /// <summary>
    /// Slot 0 becomes the Google button and slot 1 the Facebook button, each with onClickName set
    /// to the matching method name above. Slots 2 and 3 are hidden, and null slots are skipped.
    /// </summary>
    public static void SetThirdBindBth(UISprite SprDiSanFang0, UISprite SprDiSanFang1, UISprite SprDiSanFang2, UISprite SprDiSanFang3)
    {
        if (SprDiSanFang0 != null)
        {
            SprDiSanFang0.spriteName = "googlePlay";
            SprDiSanFang0.GetComponent<MyButton>().onClickName = "AccountBind_Google";
            SprDiSanFang0.gameObject.SetActive(true);
        }
        if (SprDiSanFang1 != null)
        {
            SprDiSanFang1.spriteName = "fb";
            SprDiSanFang1.GetComponent<MyButton>().onClickName = "AccountBind_Facebook";
            SprDiSanFang1.gameObject.SetActive(true);
        }
        if (SprDiSanFang2 != null)
        {
            SprDiSanFang2.gameObject.SetActive(false);
        }
        if (SprDiSanFang3 != null)
        {
            SprDiSanFang3.gameObject.SetActive(false);
        }
    }
    public static void Log(object msg)
    {
        // isDebug is static and starts false, so nothing prints until some code sets it.
        if (msg == null || !isDebug)
        {
            return;
        }
        else
        {
            Debug.Log("== disanfang.Bind==" + msg);
        }
    }
}
