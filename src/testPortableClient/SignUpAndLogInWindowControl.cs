/*
 * Drives the account sign-up, log-in and reset panel. IniteWindow takes a UserChooseAccountType,
 * decides which sub-panels, tips and password visibility apply, and stores the warning callback.
 * TurnToLogIn and TurnToSignUp switch the mode later. Sign-up input is checked by CheckInput, and
 * RealSignUp then writes userName, passWord and isSign into the stored user-info JSON and sends it
 * with JinxHttpClien.CheckUser. DeleteAccount sends the same kind of request with a renamed user.
 * Log-in either sends credentials through ClickLogIn or, after the warning is confirmed, loads the
 * game save in LogIn.
 */
using System;
using System.Text.RegularExpressions;
using ArabicSupport;
using LitJson;
using BrireRel;
using UnityEngine;

public class SignUpAndLogInWindowControl : MonoBehaviour
{
    [SerializeField] private UIInput usernameLabel;
    [SerializeField] private UIInput passwordLabel;

    [SerializeField] private GameObject GobjSignUp;
    [SerializeField] private GameObject GobjLogIn;
    [SerializeField] private GameObject GobjResetAccount;

    [SerializeField] private GameObject DiSanfang;
    [SerializeField] private GameObject SignUpBtnInLogInPage;

    [SerializeField] private GameObject GobjTips;
    [SerializeField] private GameObject GobjWrong;
    [SerializeField] private UILabel LabTips;
    
    [SerializeField] private GameObject DiSanfangChildAlnenor;
    [SerializeField] private GameObject DiSanfangChildZijie;
    [SerializeField] private GameObject DiSanfangChildGameCenter;

    [SerializeField] private GameObject GobjChangeNewPswd;//修改新密码界面（不需要修改密码时不显示）
    [SerializeField] private GameObject GobjSignUpAndLogIn;//注册和登录界面（一直保持显示）

    [SerializeField] private GameObject ShiLing;//施令
    [SerializeField] private GameObject ShiLingWin;//施令窗口

    [SerializeField]
    private UISprite SprDiSanFang0;
    [SerializeField]
    private UISprite SprDiSanFang1;
    [SerializeField]
    private UISprite SprDiSanFang2;
    [SerializeField]
    private UISprite SprDiSanFang3;

    [SerializeField]
    private GameObject ViewPasswardBtn;
    [SerializeField]
    private GameObject HidePasswardBtn;

    [SerializeField]
    private UILabel WindowTittle;
    
    [SerializeField]
    private GameObject GobjForgetPW;

    /// <summary>
    /// Set by IniteWindow; shows a warning with a title, a body, an action to run on confirm, and a
    /// language name.
    /// </summary>
    private Action<string, string, Action, string> ShowWarningCallBack;
    private Action<bool> ShowHidePanel;

    [HideInInspector]
    public UserChooseAccountType CurChooseType;
    [HideInInspector]
    public bool IsDeleteAccount = false;
    /// <summary>
    /// Built in IniteWindow; CheckInput uses both, so IniteWindow must run before any sign-up.
    /// </summary>
    private Regex checkUserName;
    private Regex checkUserPassword;

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SETTING_UI_SHOW_PASSWORD_TIP);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SETTING_UI_HIDE_PASSWORD_TIP);
    }
    public void IniteWindow(UserChooseAccountType ChooseType, Action<string, string, Action, string> CallBack, Action<bool> showHidePanel)
    {
        CurChooseType = ChooseType;
        passwordLabel.value = "";
        usernameLabel.value = "";
        // Both fields accept only 6 to 20 ASCII letters or digits: "abc123" passes, while "abc12"
        // (5 chars) and "abc_123" fail.
        checkUserName = new Regex(@"^[A-Za-z0-9]{6,20}$");
        checkUserPassword = new Regex(@"^[A-Za-z0-9]{6,20}$");
        SetGameObjShow(GobjSignUp, ChooseType == UserChooseAccountType.SignIn);
        SetGameObjShow(GobjLogIn, (ChooseType == UserChooseAccountType.LogIn || ChooseType == UserChooseAccountType.ChangeAccount));
        // The forgot-password object also needs the "OpenLoginContactUs" config flag. In LogIn or
        // ChangeAccount mode it stays hidden while that flag is off.
        SetGameObjShow(GobjForgetPW, GameGate.sharedInstance.getCfgValBool("OpenLoginContactUs") &&(ChooseType == UserChooseAccountType.LogIn || ChooseType == UserChooseAccountType.ChangeAccount) );
        SetGameObjShow(SignUpBtnInLogInPage, (ChooseType == UserChooseAccountType.LogIn));
        SetGameObjShow(GobjResetAccount, ChooseType == UserChooseAccountType.ResetAccount);
        // Sets the character-rule tip text for the two modes that create credentials. The next
        // visibility call then hides the tips in every other mode.
        if (ChooseType == UserChooseAccountType.SignIn || ChooseType == UserChooseAccountType.ResetAccount)
        {
			ShowTheTip(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Signup_Characters_Title"));
        }
        SetGameObjShow(GobjTips, (ChooseType == UserChooseAccountType.SignIn || ChooseType == UserChooseAccountType.ResetAccount));
        SetGameObjShow(GobjChangeNewPswd, false);
        SetGameObjShow(GobjSignUpAndLogIn, true);
        SetThirdBindBth(ChooseType);
        ShowWarningCallBack = CallBack;
        ShowHidePanel = showHidePanel;
        ShowShiling();
        // The password starts visible in SignIn and ResetAccount and masked in LogIn and
        // ChangeAccount.
        RefreshPasswardInputType(ChooseType == UserChooseAccountType.SignIn || ChooseType == UserChooseAccountType.ResetAccount);

        // The ShiLing window always starts closed.
        CloseShilingWin();
    }
    private void SetGameObjShow(GameObject target, bool needShow)
    {
        target.SetActiveEx(needShow);
    }

    /// <summary>
    /// The third-party panel is hidden whatever mode is passed.
    /// </summary>
    private void SetThirdBindBth(UserChooseAccountType ChooseType)
    {
        SetGameObjShow(DiSanfang, false);
    }
    private void SetAlnenorLogTypeShow()
    {
        // Shows the first and third children of the Alnenor entry and hides the second, so the
        // entry needs at least three children.
        DiSanfangChildAlnenor.transform.GetChild(0).gameObject.SetActive(true);
        DiSanfangChildAlnenor.transform.GetChild(1).gameObject.SetActive(false);
        DiSanfangChildAlnenor.transform.GetChild(2).gameObject.SetActive(true);
    }
    /// <summary>
    /// Only confirming the localized normal-confirm warning runs LogIn. Nothing happens if
    /// IniteWindow has not stored a callback.
    /// </summary>
    public void CheckLogIn()
    {
        if (ShowWarningCallBack != null)
        {
            string Tips = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_WRNING_NormalConfirm_Tips");
            ShowWarningCallBack(Tips, "", LogIn, GameLanguageIP.sysLanguage);
        }
    }
    private void ClickLogIn()
    {
        JinxUser user = new JinxUser();
        // Trimming makes whitespace-only input count as empty, so the empty tip is shown both
        // inline and as a popup.
        string accountName = usernameLabel.value.Trim();
        string accountPs = passwordLabel.value.Trim();
        if (string.IsNullOrEmpty(accountName) || string.IsNullOrEmpty(accountPs))
        {
            string Tips = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_PasswordEmpty_Tips");
            ShowTheTip(Tips);
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(Tips);
            return;
        }
        user.userName = accountName;
        user.passWord = accountPs;
        // Both third-party ids are sent blank for a plain name-and-password login.
        user.third_id = "";
        user.third_id_01 = "";
        JinxHttpClien.SharedJinxHttpClien().LoginData(user);
    }
    public void LogIn()//确认登录
    {
        GameGate.sharedInstance._ISLogInoldAccount = true;
        JinxHttpClien.SharedJinxHttpClien().LoadGameSave();
    }

    private void ShowTheTip(string value)
    {
        LabTips.text = value;
        SetGameObjShow(GobjTips, true);
    }

    public void DeleteAccount(Action onSuccess)
    {
        try
        {
            JsonData jsonObj =
                JsonMapper.ToObject(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                    .GetJinxUserInfo());
            // Appends "Sunny" to the stored user name, e.g. "player01" becomes "player01Sunny". If
            // parsing throws, the error is only logged and onSuccess is not passed on.
            string accountName = string.Format("{0}Sunny", jsonObj["userName"]);
            jsonObj["userName"] = accountName;
            jsonObj["isSign"] = "true";
            FlurryStatisticsGame.Setting_Btn_Signup_info(0, 0, 0, 0,1);
            // Set before the request is sent and not reset in this class.
            IsDeleteAccount = true;
            JinxHttpClien.SharedJinxHttpClien().CheckUser(jsonObj.ToJson(), onSuccess);
        }
        catch (Exception ex)
        {
            Debug.Log("ex==" + ex);
        }
    }

    private void SignUp()
    {
        string errorMsg;
        // CheckInput returns true when the input is invalid.
        if (CheckInput(out errorMsg))
        {
            ShowTheTip(errorMsg);
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(errorMsg);
        }
        else
        {
            if (CurChooseType == UserChooseAccountType.SignIn)
            {
                RealSignUp();
            }
            else
            {
                string username = usernameLabel.value.Replace("'", "");
                string password = passwordLabel.value.Replace("'", "");
                string tittle = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("SettingUI_WarnningTips_ConfirmChangeAC1");
                string Contel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("SettingUI_WarnningTips_ConfirmChangeAC2");
                // Outside SignIn mode, the username and password are formatted into the localized
                // confirm text, and only confirming runs RealSignUp.
                ShowWarningCallBack(tittle, string.Format(Contel, username, password), RealSignUp, GameLanguageIP.sysLanguage);
            }
        }
    }
    /// <summary>
    /// Returns true on error, with the message for the first failed check, in this order: empty
    /// username, empty password, username rule, password rule. Values are not trimmed here, so a
    /// leading space fails the regex rather than the empty check.
    /// </summary>
    private bool CheckInput(out string errorMsg)
    {
        if (string.IsNullOrEmpty(usernameLabel.value))//判断用户名为空
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("ZhangHaoZhuCeTiShi1");
            return true;
        }
        else if (string.IsNullOrEmpty(passwordLabel.value))//判断密码为空
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("ZhangHaoZhuCeTiShi2");
            return true;
        }
        else if (!checkUserName.Match(usernameLabel.value).Success)
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("ZhangHaoZhuCeTiShi3");
            return true;
        }
        else if (!checkUserPassword.Match(passwordLabel.value).Success)
        {
            errorMsg = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("ZhangHaoZhuCeTiShi4");
            return true;
        }
        else
        {
            errorMsg = "";
            return false;
        }
    }

    private void RealSignUp()
    {
        try
        {
            // Apostrophes are stripped before the values go into the JSON. Any exception, such as
            // unparseable stored user info, is logged and nothing is sent.
            string username = usernameLabel.value.Replace("'", "");
            string password = passwordLabel.value.Replace("'", "");
            JsonData jsonObj =
                JsonMapper.ToObject(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                    .GetJinxUserInfo());
            jsonObj["userName"] = username.Replace("'", "");
            jsonObj["passWord"] = password.Replace("'", "");
            jsonObj["isSign"] = "true";
            FlurryStatisticsGame.Setting_Btn_Signup_info(0, 0, 0, 0,1);
            JinxHttpClien.SharedJinxHttpClien().CheckUser(jsonObj.ToJson());
        }
        catch (Exception ex)
        {
            Debug.Log("ex==" + ex);
        }
    }

    private void TurnToLogIn()
    {
        // Changes only the sub-panels, mode and title; the tips and password visibility keep what
        // IniteWindow set.
        SetButtonGobjShow(UserChooseAccountType.LogIn);
        CurChooseType = UserChooseAccountType.LogIn;
        WindowTittle.text =JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("NewSettingWindowTittle_LogIn");
    }

    private void TurnToSignUp()
    {
        FlurryStatisticsGame.Setting_Btn_Signup_info(0, 0, 0, 0,1);
        SetButtonGobjShow(UserChooseAccountType.SignIn);
        CurChooseType = UserChooseAccountType.SignIn;
        WindowTittle.text = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("NewSettingWindowTittle_SignUp");
    }

    /// <summary>
    /// Repeats IniteWindow's sub-panel rules for a mode chosen after the window opened.
    /// </summary>
    private void SetButtonGobjShow(UserChooseAccountType ChooseType)
    {
        SetGameObjShow(GobjSignUp, ChooseType == UserChooseAccountType.SignIn);
        SetGameObjShow(GobjLogIn, (ChooseType == UserChooseAccountType.LogIn || ChooseType == UserChooseAccountType.ChangeAccount));
        SetGameObjShow(SignUpBtnInLogInPage, (ChooseType == UserChooseAccountType.LogIn));
        SetGameObjShow(GobjResetAccount, ChooseType == UserChooseAccountType.ResetAccount);
        SetGameObjShow(GobjForgetPW, GameGate.sharedInstance.getCfgValBool("OpenLoginContactUs") && (ChooseType == UserChooseAccountType.LogIn || ChooseType == UserChooseAccountType.ChangeAccount));
    }

    #region Wrong

    private void JinxSettingUIShowPasswordTip()
    {
        SetGameObjShow(GobjWrong, true);
    }
    private void JinxSettingUIHidePasswordTip()
    {
        SetGameObjShow(GobjWrong, false);
    }

    private void ViewPassward()
    {
        RefreshPasswardInputType(true); 
    }
    private void HidePassward()
    {
        RefreshPasswardInputType(false);
    }
    private void RefreshPasswardInputType(bool IsView)
    {
        // Standard shows the text and Password masks it; UpdateLabel redraws the current value in
        // the new mode.
        passwordLabel.inputType = IsView ? UIInput.InputType.Standard : UIInput.InputType.Password;
        passwordLabel.UpdateLabel();
        // Only the button for the opposite action stays visible.
        ViewPasswardBtn.SetActive(!IsView);
        HidePasswardBtn.SetActive(IsView);
    }

    #endregion
    #region 施令

    private void ShowShilingWin()
    {
        ShiLingWin.SetActive(true);
    }

    private void CloseShilingWin()
    {
        ShiLingWin.SetActive(false);
    }

    private void ShowShiling()
    {
        // The ShiLing object is kept inactive.
        ShiLing.SetActive(false);
    }



    #endregion
}
