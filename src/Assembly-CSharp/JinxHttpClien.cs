/*
 * Sends account and save requests to the game server and gate, and turns their replies into
 * popups, settings-UI updates and local save changes. Saving, inserting, name checks and profile
 * updates share one route: a public entry gets a user id through GetTheRealUserID when the stored
 * one is empty or "-1", refreshes server info through GetSvInfo when UrlGameServer equals the
 * loopback literal compared in the code, and then starts a Send...Post. Each post fills a WWWForm
 * and a parallel CanShuData list, signs the list with SVJiaMiTool.GetMiYao20Mi and posts through
 * WWWMgr.StartUWRPost. Replies go to GameGate.CheckISZuoBiBao first, then to a plain-JSON "code"
 * check, and only then to SecretKeyFactory.DESDeCode. Login keeps the server account in GAMESAVE,
 * ID, User_Name, Pass_Word, thirdID and thirdID1 until FirstLoadGameSave writes it into
 * SunnyPlayerPrefs and the user info service. The static tbPlayer table holds only saves in the
 * older text format, filled by Deserialize_old and read by GetLong.
 */
using System.Collections;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jinx_Rule_And_Data_Define;
using Jinx_CommonV2_Defines;
using Core.Kernel;
using Core.Kernel.Cipher;
using BrireRel;
using PreviewLabs;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

/// <summary>
/// Reply handling runs inside WWWMgr callbacks after the request completes, so the public methods
/// return before any popup, logout or save change happens, and callers must rely on the passed
/// callbacks for results.
/// </summary>
public class JinxHttpClien : ViewBase
{
    /// <summary>
    /// Deserialize_old replaces this table with a new one on every call, so GetLong reads only the
    /// most recently parsed old-format string; the table stays empty until that happens.
    /// </summary>
    static Hashtable tbPlayer = new Hashtable();//配置表
    #region 单例模式
    private static JinxHttpClien _shareInstance;
    /// <summary>
    /// Returns one shared component: a live cached reference is reused, otherwise an existing
    /// JinxHttpClien on gobjMgr is looked up and, failing that, one is added.
    /// </summary>
    public static JinxHttpClien SharedJinxHttpClien()
    {
        // Unity's overloaded null test also treats a destroyed component as null, so a destroyed
        // instance is replaced on the next call rather than returned.
        if (_shareInstance == null)
        {
            _shareInstance = gobjMgr.GetComponent<JinxHttpClien>();
            if (_shareInstance == null)
            { _shareInstance = gobjMgr.AddComponent<JinxHttpClien>(); }

        }
        return _shareInstance;
    }
    #endregion
    /// <summary>
    /// Set by UpdateUserInfo and consumed once by ChangeNameSuccessCallBack or
    /// ChageNameFailCallBack, which clear the field after invoking it; a second UpdateUserInfo
    /// before the first reply arrives overwrites the pair.
    /// </summary>
    private System.Action _MChageNameSuccessCallBack;
    private System.Action _MChageNameFailCallBack;
    /// <summary>
    /// Fetched from SettingUIManager on every access instead of being cached, so reply handlers use
    /// whatever controller exists when they run.
    /// </summary>
    private SettingUiController settingUiController
    {
        get { return SettingUIManager.ShareSettingUIManager.GetSettingUiController(); }
    }
    #region 登录注册
    /// <summary>
    /// gameSave
    /// </summary>
    public string GAMESAVE
    {
        // Raw user_data text from a successful SendLoginDataPost or from ReloadUser; LoadGameSave
        // and FirstLoadGameSave feed it to SunnyPlayerPrefs, and CleanGAMESAVE resets it to the
        // empty string rather than null.
        get;
        set;
    }
    /// <summary>
    /// userID
    /// </summary>
    public string ID
    {
        // Assigned from the server reply in CheckUserAccount and SendLoginDataPost before the
        // reply is judged, so a miss leaves "-1" or an empty value here; FirstLoadGameSave pushes
        // it to the user info service only when it is not null.
        get;
        set;
    }
    /// <summary>
    /// Username
    /// </summary>
    public string User_Name
    {
        // Filled with Pass_Word on a successful login; FirstLoadGameSave passes the pair to
        // JinxUser.SaveJinxUserPassWord only when both are non-empty.
        get;
        set;
    }
    /// <summary>
    /// Password
    /// </summary>
    public string Pass_Word
    {
        get;
        set;
    }
    /// <summary>
    /// thirdID
    /// </summary>
    public string thirdID
    {
        // Copied from the login request only when its third_id is non-empty, so a value from an
        // earlier login stays until CleanGAMESAVE sets it to null.
        get;
        set;
    }
    /// <summary>
    /// thirdID1
    /// </summary>
    public string thirdID1
    {
        // Same rule as thirdID, applied to the request's third_id_01.
        get;
        set;
    }
    /// <summary>
    /// Resolved through the service factory on every access; the as-cast gives null if the factory
    /// returns a different implementation, and callers here dereference it without a check.
    /// </summary>
    JinxUserInfoServiceImpl m_mgrUserInfo { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl; } }
    HuoBiDataService HuoBiDataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); } }
    /// <summary>
    /// 游戏语言
    /// </summary>
    string userLanguage { get => GameGate.sharedInstance.strChnid; }
    /// <summary>
    /// 写入云存档
    /// </summary>
    public void InsertUserData(System.Action onSuccess = null)
    {
        var id = m_mgrUserInfo.GetJinxUserId();

        // No usable id means empty or "-1"; then GetTheRealUserID registers with the gate and
        // stores the new id before the insert post starts, and its failure callback shows the
        // check-network popup.
        if (string.IsNullOrEmpty(id) || id == "-1")
        {
            GetTheRealUserID(true, () => { StartCoroutine(SendInsertUserDataPost(onSuccess)); }, () => { JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork(); });
        }
        else
        {
            // The game server URL is compared with the exact loopback string; in that case
            // GetSvInfo refreshes server info first and only its success path starts the insert.
            if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
            {
                GetSvInfo(true, () =>
                {
                    StartCoroutine(SendInsertUserDataPost(onSuccess));
                }
                , () =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else
            {
                // With an id and a configured server URL the insert post starts directly, without
                // contacting the gate.
                StartCoroutine(SendInsertUserDataPost(onSuccess));
            }

        }
    }

    /// <summary>
    /// Uploads the complete serialized SunnyPlayerPrefs output, wrapped in a JinxUser and
    /// DES-encoded, to InsertUserDataServlet, then routes the reply to the delete-account,
    /// registration or reset-account flow of SignUpAndLogInWindowControl.
    /// </summary>
    IEnumerator SendInsertUserDataPost(System.Action onSuccess = null)
    {
        var userInfo = new JinxUser();

        string id = m_mgrUserInfo.GetJinxUserId();
        // The id is read again because the caller may have just obtained it through
        // GetTheRealUserID; if it is still empty or "-1" the coroutine ends without posting and
        // without any popup.
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            yield break;
        }
        // The save snapshot is taken when the coroutine runs, so prefs written after this point
        // are not part of the upload.
        string userData = SunnyPlayerPrefs.GetSerializedOutput();
        userInfo.userId = id;
        userInfo.userData = userData;
        userInfo.userLanguage = userLanguage;
        string userJSON = JsonConvert.SerializeObject(userInfo);

        // Every field goes into both the form and jinxHash in the same order; the sign is computed
        // from jinxHash alone and added to the form last, so a form field without a matching
        // jinxHash entry is not covered by the sign.
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        string userDataSecret = SecretKeyFactory.DESEnCode(userJSON);
        // Server-corrected time in milliseconds from JinxServerTimeServiceImpl, not the device
        // clock.
        string serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("userData", userDataSecret);
        jinxHash.Add(new CanShuData("userData", userDataSecret));

        form.AddField("time_ms", serverTime);
        jinxHash.Add(new CanShuData("time_ms", serverTime));

        // Random 32-character string from SVJiaMiTool, so two posts with identical data still
        // carry different nonces and signs.
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));

        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        form.AddField("sign", sign);

        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/InsertUserDataServlet", form,
                                 (www, pars) =>
                                 {
                                     // Every branch below hides loading before showing a popup,
                                     // except the CheckISZuoBiBao branch, which hands off to
                                     // GameGate.ShowYouCHEATme and returns.
                                     string responseText = www.downloadHandler.text;

                                     try
                                     {
                                         if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                         {
                                             GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                             return;
                                         }

                                         // Any reply containing the text "code" is parsed as plain
                                         // JSON; "false" means the insert was refused. A reply
                                         // with "code" that is not valid JSON throws into the
                                         // catch and also shows the check-network popup.
                                         if (responseText.IndexOf("code") != -1)
                                         {
                                             var s = JObject.Parse(responseText)["code"].ToObject<string>();
                                             if ("false".Equals(s))
                                             {
                                                 settingUiController.HideLoading();
                                                 JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                 return;
                                             }
                                         }

                                         // Without a code field the reply is expected to be a
                                         // DES-encoded user id; an empty result or "-1" is treated
                                         // as a failed insert.
                                         string backUserId = SecretKeyFactory.DESDeCode(responseText);

                                         if (!string.IsNullOrEmpty(backUserId) && backUserId != "-1")
                                         {
                                             settingUiController.HideLoading();
                         #region 判断是否为删除账号流程
                         // The delete-account flag is cleared before onSuccess runs, so that flow
                         // completes once; onSuccess is invoked only on this branch, while
                         // registration and reset ignore it.
                         if (settingUiController.SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IsDeleteAccount)
                                             {
                                                 settingUiController.SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().IsDeleteAccount = false;
                                                 onSuccess?.Invoke();
                                             }
                                             else
                                             {
                                //正常注册流程
                                if (settingUiController.SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().CurChooseType != UserChooseAccountType.ResetAccount)
                                {
                                    // Registration continues through the settings controller,
                                    // which later calls SignUpSuccCallBack for the success tip and
                                    // user info panel.
                                    SignUpSuccGetRw();
                                }
                                //类型为 重置账号流程
                                else
                                {
                                    // Reset-account success shows its localized tip, then
                                    // WaitToShowUserInfo opens the user info panel after half a
                                    // second.
                                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommoPopup_SimplePopup_Tips_ResetAccountSucc"));
                                    StartCoroutine(WaitToShowUserInfo());


                                }
                         }
                         #endregion
                         }
                                         else
                                         {
                                             settingUiController.HideLoading();
                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                         }
                                     }
                                     catch (Exception ex)
                                     {
                                         // Exceptions from JSON parsing, DES decoding or missing
                                         // UI components all end here with the same check-network
                                         // popup.
                                         Debug.Log("ex====" + ex);
                                         settingUiController.HideLoading();
                                         JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                     }
                                 },
                                 (www, pars) =>
                                 {
                                     // Transport failure hides loading and shows the check-network
                                     // popup; onSuccess is not called.
                                     settingUiController.HideLoading();
                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                 });
    }

    /// <summary>
    /// Passed to the settings controller by SignUpSuccGetRw, so it runs after that controller
    /// finishes its own sign-up step.
    /// </summary>
    public void SignUpSuccCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Singup_singinSuccess_Tips"));
        StartCoroutine(WaitToShowUserInfo());
    }
    public void SignUpSuccGetRw()
    {
        settingUiController.SignUpSuccGetRw(SignUpSuccCallBack);
    }

    /// <summary>
    /// System country reduced by GetSevShowCountryName to one of the listed codes or "other".
    /// </summary>
    private string LocalCountry()
    {
        return GetSevShowCountryName(GameGate.GetCountryFromSystem());
    }

    /// <summary>
    /// The SDK-reported IP country is sent as returned, without the reduction applied to
    /// LocalCountry.
    /// </summary>
    private string QixunCountry()
    {
      return QiXunADManager.GetIPCountryFormQiXunSDK();
    }
    /// <summary>
    /// Keeps a code only if it exactly matches one of the nine cases; anything else becomes
    /// "other". For example "JP" stays "JP", while "CN", lowercase "jp" and null all give "other",
    /// since a null string matches no case label.
    /// </summary>
    public string GetSevShowCountryName(string CountryFromSystem)
    {
        string res = "other";
        switch (CountryFromSystem)
        {
            case "US":
            case "JP":
            case "KR":
            case "GB":
            case "DE":
            case "FR":
            case "PT":
            case "ES":
            case "SA":
                res = CountryFromSystem;
                break;
        }
        return res;
    }
    /// <summary>
    /// 保存存档
    /// </summary>
    public void SaveUserData(bool islogOut, bool isShowTip = true)
    {
        // id and userJson are read before DeletJinxUserDataId runs, so every check below uses the
        // values from before that call.
        var id = m_mgrUserInfo.GetJinxUserId();
        var userJson = m_mgrUserInfo.GetJinxUserInfo();

        m_mgrUserInfo.DeletJinxUserDataId();
        // SetBattleTimes(false) runs on every SaveUserData call, before any network check.
        JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetBattleTimes(false);
        if (string.IsNullOrEmpty(id) || id == "-1")
        {
            // Without an id, the gate registration runs and the save upload follows directly,
            // skipping the server-time comparison in CheckSaveUserDataNeedDownLoadFirst.
            GetTheRealUserID(isShowTip, () =>
            {
                StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip));
            }, () =>
            {
                if (isShowTip)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
            {
                GetSvInfo(isShowTip, () =>
                {
                    // Loopback URL: after the server info refresh, the save still goes through the
                    // newer-save check.
                    CheckSaveUserDataNeedDownLoadFirst(islogOut, isShowTip);
                }, () =>
                {
                    if (isShowTip)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    }
                });
            }
            else if (!string.IsNullOrEmpty(id) && id != "-1" && Application.internetReachability != NetworkReachability.NotReachable && GameGate.sharedInstance.isgettime && userJson != null)
            {

                // Reached only when the device reports some network, GameGate.isgettime is set and
                // user info existed; if any of these fails, only the check-network popup appears,
                // and only when isShowTip is set.
                CheckSaveUserDataNeedDownLoadFirst(islogOut, isShowTip);
            }
            else
            {
                if (isShowTip)
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            }
        }
    }

    /// <summary>
    /// Before uploading, asks the gate (cmd 4) for the stored save and compares its save time with
    /// the local save time, so an upload happens only when the server copy is not newer. It stops
    /// first with ShowYouCHEATme when GetisTuFei or isShaBi returns true.
    /// </summary>
    private void CheckSaveUserDataNeedDownLoadFirst(bool islogOut, bool isShowTip)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetisTuFei())
        {
            GameGate.sharedInstance.ShowYouCHEATme("Weapon99999");
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().isShaBi())
        {
            GameGate.sharedInstance.ShowYouCHEATme("Equip99999");
            return;
        }
        if (isShowTip)
        {
            // The JuhuaShow call is made only for visible saves; every reply path below calls
            // JuhuaHide under the same isShowTip condition.
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        // This request goes to GameLanguageIP.urlGate, while GetTheRealUserID and GetSvInfoAsync
        // use GameGate.sharedInstance.urlGate.
        var id = m_mgrUserInfo.GetJinxUserId();
        form.AddField("cmd", "4");
        jinxHash.Add(new CanShuData("cmd", "4"));
        form.AddField("user_id", id);
        jinxHash.Add(new CanShuData("user_id", id));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        form.AddField("sign", sign);


        WWWMgr.instance.StartUWRPost(GameLanguageIP.urlGate, form,
                         (www, pars) =>
                         {
                             if (isShowTip)
                             {
                                 JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                             }
                             string responseText = www.downloadHandler.text;

                             // An empty reply with isShowTip shows the not-latest popup and stops;
                             // with isShowTip false it falls through, and parsing the empty text
                             // throws into the catch below, which returns without uploading.
                             if (string.IsNullOrEmpty(responseText))
                             {
                                 if (isShowTip)
                                 {
                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                                     return;
                                 }
                             }
                             if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                             {
                                 GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                 return;
                             }

                             string tempTime = "";

                             try
                             {
                                 // user_data can be JSON or the older " ; "-separated text. A '{'
                                 // at index 0 or 1 selects JSON and reads SAVEDATA_TIME_KEY_NEW;
                                 // any other position, including -1 for no brace, goes through
                                 // Deserialize_old and GetLong, which gives "0" when the key is
                                 // missing.
                                 string tempDataStr = JObject.Parse(responseText)["user_data"].ToObject<string>();

                                 int indexType = tempDataStr.IndexOf("{");

                                 if (indexType == 0 || indexType == 1)
                                 {
                                     // A missing key yields null through the ?. operator, which
                                     // leads to the empty-time branch and an immediate upload.
                                     tempTime = JObject.Parse(tempDataStr)[GameStatisticsServiceImpl.SAVEDATA_TIME_KEY_NEW]?.ToObject<string>();
                                 }
                                 else
                                 {
                                     Deserialize_old(tempDataStr);
                                     tempTime = GetLong(GameStatisticsServiceImpl.SAVEDATA_TIME_KEY_NEW).ToString();
                                 }

                             }
                             catch (Exception)
                             {
                                 // A reply without user_data, or one that fails to parse, ends the
                                 // save without uploading; the popup appears only for visible
                                 // saves.
                                 if (isShowTip)
                                 {
                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                                 }
                                 return;
                             }

                             // No server save time means the server copy cannot be newer, so the
                             // local save time is stamped before the upload starts.
                             if (string.IsNullOrEmpty(tempTime))
                             {
                                 JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetSaveDataTimes();

                                 StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip));
                             }
                             else
                         {
                             try
                             {
                                 var nTime = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetSaveDataTimesTicks();
                                 // Both times are compared as longs. Server 1000 against local 900
                                 // means the server save is newer, so nothing is uploaded and the
                                 // player is either logged out or shown the not-latest popup;
                                 // equal or smaller server times stamp the local time and upload.
                                 if (long.Parse(tempTime) > nTime)
                                 {
                                     if (islogOut)
                                     {
                                         // Logging out here discards the local changes instead of
                                         // overwriting the newer server save.
                                         settingUiController.LogOut();
                                     }
                                     else
                                     {
                                         JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                                     }
                                 }
                                 else
                                 {
                                     JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetSaveDataTimes();

                                     StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip));
                                 }
                             }
                             catch
                             {
                                 if (isShowTip)
                                 {
                                     Debug.Log("catch====" + tempTime);
                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NotZuixinDataPopoutWindow");
                                 }

                             }
                         }
                     },
                                 (www, pars) =>
                                 {
                                     // Transport failure on the check stops the save entirely;
                                     // nothing is uploaded.
                                     if (isShowTip)
                                     {
                                         JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                                         JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                     }

                                 });
    }

    /// <summary>
    /// Uploads the full serialized prefs to UpdateUserDataServlet with uuid, server time, the
    /// system-derived country and the SDK country, then logs out or shows a success tip depending
    /// on islogOut and the reply.
    /// </summary>
    IEnumerator SendSaveUserDataPost(bool islogOut, bool isShowTip)
    {
        JinxUser jinxUser = new JinxUser();
        var id = m_mgrUserInfo.GetJinxUserId();

        if (isShowTip)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }
        // Yields one frame after JuhuaShow, so the rest of the work, including the serialization
        // of the whole save, happens on the next frame.
        yield return null;

        if (!string.IsNullOrEmpty(id) && id != "-1")
        {
            string userData = SunnyPlayerPrefs.GetSerializedOutput();
            jinxUser.userId = id;
            jinxUser.userData = userData;
            jinxUser.userLanguage = userLanguage;

            string userJSON = JsonConvert.SerializeObject(jinxUser);

            WWWForm form = new WWWForm();
            List<CanShuData> jinxHashSign = new List<CanShuData>();
            form.AddField("userId", id);
            jinxHashSign.Add(new CanShuData("userId", id));
            // The uuid comes from SDKGameCenter and is read separately for the form and for
            // jinxHash, so both reads must return the same value for the sign to match.
            form.AddField("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid);
            jinxHashSign.Add(new CanShuData("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid));
            var serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
            form.AddField("time_ms", serverTime);
            jinxHashSign.Add(new CanShuData("time_ms", serverTime));
            string userDataSecret = SecretKeyFactory.DESEnCode(userJSON);
            form.AddField("userData", userDataSecret);
            jinxHashSign.Add(new CanShuData("userData", userDataSecret));

            string localCountry = LocalCountry();
            form.AddField("localCountry", localCountry);
            jinxHashSign.Add(new CanShuData("localCountry", localCountry));
            string qixunCountry = QixunCountry();
            form.AddField("country", qixunCountry);
            jinxHashSign.Add(new CanShuData("country", qixunCountry));

            var nonceStr = SVJiaMiTool.GetRandon32string();
            form.AddField("nonceStr", nonceStr);
            jinxHashSign.Add(new CanShuData("nonceStr", nonceStr));

            // localCountry, country and uuid are in jinxHash here, so this upload signs more
            // fields than the insert post does.
            string sign = SVJiaMiTool.GetMiYao20Mi(jinxHashSign);
            form.AddField("sign", sign);
            WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserDataServlet", form,
                                         (www, pars) =>
                                         {
                                             if (isShowTip)
                                             {
                                                 JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                                             }
                                             string responseText = www.downloadHandler.text;

                                             try
                                             {
                                                 // Reply codes are checked in order: the
                                                 // CheckISZuoBiBao test, then "in_black" and
                                                 // "sync_uinfo", which also end in ShowYouCHEATme,
                                                 // and "fails", which shows the check-network popup
                                                 // for visible saves.
                                                 if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                                 {
                                                     GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                                     return;
                                                 }

                                                 if (responseText.IndexOf("code") != -1)
                                                 {
                                                     var s = JObject.Parse(responseText)["code"].ToObject<string>();
                                                     if ("in_black".Equals(s))
                                                     {
                                                         GameGate.sharedInstance.ShowYouCHEATme("in_black");
                                                         return;
                                                     }
                                                     if ("sync_uinfo".Equals(s))
                                                     {
                                                         // The message passed on includes the battle-times
                                                         // counter, which SaveUserData reset to false before
                                                         // this request.
                                                         GameGate.sharedInstance.ShowYouCHEATme(string.Format("sync_uinfo==times=={0}", JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetBattleTimes()));
                                                         return;
                                                     }
                                                     if ("fails".Equals(s))
                                                     {
                                                         if (isShowTip)
                                                         {
                                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                         }

                                                         return;
                                                     }
                                                 }

                                                 string backUserId = SecretKeyFactory.DESDeCode(responseText);

                                                 // Any decoded reply other than "0" counts as saved.
                                                 // A logout then happens only when isShowTip is set,
                                                 // while a "0" reply still logs out when islogOut is
                                                 // set regardless of isShowTip.
                                                 if (backUserId != "0")
                                                 {
                                                     if (islogOut)
                                                     {
                                                         if (isShowTip)
                                                         {
                                                             settingUiController.LogOut();
                                                         }
                                                     }
                                                     else
                                                     {
                                                         if (isShowTip)
                                                         {
                                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Setting_SavedataSuccess_Tips"));
                                                         }
                                                     }
                                                 }
                                                 else
                                                 {
                                                     if (islogOut)
                                                     {
                                                         settingUiController.LogOut();
                                                     }
                                                     else
                                                     {
                                                         if (isShowTip)
                                                         {
                                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                         }
                                                     }
                                                 }
                                             }
                                             catch (Exception ex)
                                             {
                                                 // Logged at error level here, unlike the other
                                                 // handlers, which use Debug.Log for the same kind of
                                                 // exception.
                                                 Debug.LogError("ex==" + ex);
                                                 if (isShowTip)
                                                 {
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                 }
                                             }
                                         },
                                         (www, pars) =>
                                         {
                    if (isShowTip)
                                             {
                                                 JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                                                 JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                             }
                                         });
        }
        else if (isShowTip)
        {
            // No request is sent on this path; the coroutine only ends with the popup for visible
            // saves.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
    }
    #endregion
    #region 加载服务器资料
    /// <summary>
    /// 登陆资料服务器
    /// </summary>
    public void LoginData(JinxUser user)
    {

        // Unlike saving, login checks no user id first, because the posted JinxUser is looked up
        // by the server and the result decides which account is loaded.
        if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
        {
            GetSvInfo(true, () =>
            {
                SendLoginDataPost(user);
            }, () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
        else
        {
            SendLoginDataPost(user);
        }
    }
    /// <summary>
    /// 检查用户名是否已经存在
    /// </summary>
    /// <param name="user"></param>
    public async void CheckUserAccount(JinxUser user, System.Action hasAccount, System.Action haveNotAccount)
    {
        // Uses Contains instead of equality, so any URL containing the loopback host and port
        // triggers the refresh; if the refresh fails, the popup appears and neither callback is
        // called.
        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1:80"))
        {
            bool sucess = await GetSvInfoAsync();
            if (!sucess)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                return;
            }
        }


        // Same SelectUserIdServlet lookup as SendLoginDataPost, but without loading UI and
        // reporting only through hasAccount or haveNotAccount.
        string userJSON = SecretKeyFactory.DESEnCode(JsonConvert.SerializeObject(user));
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        form.AddField("user", userJSON);
        jinxHash.Add(new CanShuData("user", userJSON));
        string serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", serverTime);
        jinxHash.Add(new CanShuData("time_ms", serverTime));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));

        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);

        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet";

        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(url, form,
        (www, pars) =>
        {
            string responseText = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }

                // A "fails" code means no such account. Errors in this first block are swallowed
                // on purpose so the reply still gets the DES decode attempt below.
                if (responseText.IndexOf("code") != -1)
                {
                    var tempToken = JObject.Parse(responseText)["code"];
                    if (tempToken != null)
                    {
                        var s = tempToken.ToObject<string>();
                        if ("fails".Equals(s))
                        {
                            haveNotAccount?.Invoke();
                            return;
                        }
                    }

                }
            }
            catch (Exception)
            {
            }


            try
            {
                // The decoded reply must contain user.id. ID is assigned before the check, so it
                // holds "-1" or an empty string after a miss; any decode or key error also counts
                // as no account.
                var backUserJson = JObject.Parse(SecretKeyFactory.DESDeCode(responseText))["user"];

                string backUserId = backUserJson["id"].ToObject<string>();
                ID = backUserId;
                if (string.IsNullOrEmpty(backUserId) || backUserId == "-1")
                {
                    haveNotAccount?.Invoke();
                }
                else
                {
                    hasAccount?.Invoke();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Byte.ex====" + ex);
                haveNotAccount?.Invoke();
            }

        }, (www, pars) =>
        {

            // Transport failures are logged with URL and error and reported as no account, so
            // callers cannot tell a network error from a missing user.
            Debug.Log("Why?????=======" + www.url);
            Debug.Log("Why?????=======" + www.error);

            haveNotAccount?.Invoke();
        });



    }
    /// <summary>
    /// Looks up the posted credentials or third-party ids; on a match for a different account it
    /// keeps that account's save and credentials in the properties for LoadGameSave, silently
    /// uploads the current local save, and hands control back to
    /// SignUpAndLogInWindowControl.CheckLogIn.
    /// </summary>
    void SendLoginDataPost(JinxUser user)
    {

        string userJSON = SecretKeyFactory.DESEnCode(JsonConvert.SerializeObject(user));
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        form.AddField("user", userJSON);
        jinxHash.Add(new CanShuData("user", userJSON));
        string serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", serverTime);
        jinxHash.Add(new CanShuData("time_ms", serverTime));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        // Loading is shown after the sign is built; both reply handlers hide it as their first
        // step.
        settingUiController.ShowLoading();

        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet";

        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(url, form,
        (www, pars) =>
        {
            settingUiController.HideLoading();
            string responseText = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                    return;
                }

                // A "fails" code means the server found no user for these credentials, so the
                // missing-user message is shown.
                if (responseText.IndexOf("code") != -1)
                {
                    var tempToken = JObject.Parse(responseText)["code"];
                    if (tempToken != null)
                    {
                        var s = tempToken.ToObject<string>();
                        if ("fails".Equals(s))
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));
                            return;
                        }
                    }

                }
            }
            catch (Exception)
            {
            }


            try
            {
                // The whole reply is DES-decoded and parsed; the account data sits under its user
                // key, with id and user_data inside.
                JObject backUserJson = JObject.Parse(SecretKeyFactory.DESDeCode(responseText));



                var backUserJson1 = backUserJson["user"];
                string backUserId = backUserJson1["id"].ToObject<string>();
                ID = backUserId;

                if (string.IsNullOrEmpty(backUserId) || backUserId == "-1")
                {
                    // A miss for a third-party login goes through ClickLogOut; a miss for a name
                    // and password login shows the check-password tip instead.
                    if (!string.IsNullOrEmpty(user.third_id) || !string.IsNullOrEmpty(user.third_id_01))
                    {
                        settingUiController.ClickLogOut();
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckPassWord"));

                    }
                }
                else if (backUserId == m_mgrUserInfo.GetJinxUserId())
                {
                    // Logging into the account that is already active is refused and nothing is
                    // loaded.
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("LOGIN_FAILED_SAMEACCOUNT"));

                    return;
                }
                else
                {
                    // JToken.ToString on a string token returns the raw text without JSON quotes,
                    // so GAMESAVE receives the serialized save exactly as the server stored it.
                    GAMESAVE = backUserJson1["user_data"].ToString();
                    User_Name = user.userName;
                    Pass_Word = user.passWord;
                    if (!string.IsNullOrEmpty(user.third_id))
                    {
                        thirdID = user.third_id;
                    }
                    if (!string.IsNullOrEmpty(user.third_id_01))
                    {
                        thirdID1 = user.third_id_01;
                    }
                    // Uploads the current local account before switching, with isShowTip false, so
                    // the save popups are suppressed; the request runs in the background while
                    // CheckLogIn proceeds.
                    SaveUserData(false, false);
                    settingUiController.SignUpAndLogInPage.GetComponent<SignUpAndLogInWindowControl>().CheckLogIn();


                }
            }
            catch (Exception ex)
            {
                // Decode errors get the same split as a miss, but third-party logins see the
                // missing-user message here instead of a logout.
                Debug.Log("ex===" + ex);
                if (!string.IsNullOrEmpty(user.third_id) || !string.IsNullOrEmpty(user.third_id_01))
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));

                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckPassWord"));

                }
            }
        },
        (www, pars) =>
        {
            settingUiController.HideLoading();
            // Only the exact error text "Request timeout" shows the check-network popup; any other
            // transport error is reported as a missing user.
            if (www.error == "Request timeout")
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();

            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));

            }
        });

    }
    public void CleanGAMESAVE()
    {
        // GAMESAVE becomes the empty string while the other fields become null; FirstLoadGameSave
        // tests ID against null but the credentials against IsNullOrEmpty.
        GAMESAVE = "";
        User_Name = null;
        Pass_Word = null;
        thirdID1 = null;
        thirdID = null;
    }
    public void LoadGameSave(bool goLoadScene = true)
    {
        // Order matters: GAMESAVE is parsed first, _ClearData then wipes SunnyPlayerPrefs and
        // related state, and FirstLoadGameSave feeds GAMESAVE in again through SetSerializedInput
        // after the wipe.
        SunnyPlayerPrefs.ParseSerializedInput(GAMESAVE);
        _ClearData();
        FirstLoadGameSave();

        if (goLoadScene)
        {
            // The scene load comes last, after the services have been torn down and the user data
            // reset.
            MgrLoadScene.instance.GoLoadScene();
        }

    }
    /// <summary>
    /// Same steps as LoadGameSave(false).
    /// </summary>
    public void LoadGameSaveNotGoLoadScene()
    {
        SunnyPlayerPrefs.ParseSerializedInput(GAMESAVE);
        _ClearData();
        FirstLoadGameSave();

    }
    /// <summary>
    /// Applies the held login state: GAMESAVE goes to SunnyPlayerPrefs, ID to the user info
    /// service, credentials and third ids to the stored JinxUser. It then destroys the service
    /// factory, data binder factory, EventAdWingChecker and TaskService object before
    /// CheckAndResetData.
    /// </summary>
    public void FirstLoadGameSave()
    {
        SunnyPlayerPrefs.SetSerializedInput(GAMESAVE);
        if (ID != null)
        {
            m_mgrUserInfo.SetJinxUserId(ID);
        }

        // Loaded after SetJinxUserId, so it reflects the newly applied save and id.
        var jinxUser = JinxUser.GetJinxUserByJson(true);

        if (!string.IsNullOrEmpty(User_Name) && !string.IsNullOrEmpty(Pass_Word))
        {
            JinxUser.SaveJinxUserPassWord(User_Name, Pass_Word);

        }
        if (!string.IsNullOrEmpty(thirdID))
        {
            // thirdID and thirdID1 both go through SetThirdId with false; the stored JinxUser
            // decides how the two ids are kept.
            jinxUser.SetThirdId(thirdID, false);

        }
        if (!string.IsNullOrEmpty(thirdID1))
        {
            jinxUser.SetThirdId(thirdID1, false);

        }
        // isSign becomes "true" when the current channel's third id built from GameGate.ThidID is
        // non-empty; it is never reset to "false" here.
        if (!string.IsNullOrEmpty(JinxUser.ReThridId(GameGate.ThidID, AppConstant.ThirdChannelName)))
        {
            jinxUser.isSign = "true";
        }
        // The factories are destroyed after the user fields are written; any service accessed
        // afterwards, including m_mgrUserInfo below, goes through the factory again.
        JinxServiceFactory.SharedJinxServiceFactory().DestoryServiceFactory();
        DataBinderFactory.SharedDataBinderFactory().DestoryDataBinderFactory();
        EventAdWingChecker.DestroyObj();//存档重设UID后，把计时器清除
        GameObject.Destroy(TaskService.SharedTaskService.GetObj());
        m_mgrUserInfo.CheckAndResetData();//存档重设UID后，把背包重设
    }
    /// <summary>
    /// 处理其他用户id不一样的问题
    /// </summary>
    void _ClearData()
    {
        SunnyPlayerPrefs.DeleteAll();
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserService().DeleteUserPlayerprefsOpenKey();
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(-1);
        // Written right after DeleteAll, so this flag survives the wipe it marks.
        SunnyPlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY", true, true);
        JinxEventServiceImpl.ClearsharedInstance();
        JinxGuideComService.RestGuideStep();
    }
    #endregion
    /// <summary>
    /// 新增比较用户名数据方法
    /// </summary>
    public void CheckUser(string userJsonString, System.Action onSuccess = null)
    {
        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            // On the id-fetch and loopback routes, the JSON's id is replaced with the current user
            // id before posting; on the direct route the string is posted as given.
            GetTheRealUserID(true, () =>
            {
                JObject userJson = JObject.Parse(userJsonString);
                userJson["id"] = m_mgrUserInfo.GetJinxUserId();

                SendCheckUserPost(userJson.ToString(), onSuccess);
            }, () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
            {
                GetSvInfo(true, () =>
                {
                    JObject userJson = JObject.Parse(userJsonString);
                    userJson["id"] = m_mgrUserInfo.GetJinxUserId();

                    SendCheckUserPost(userJson.ToString(), onSuccess);
                }, () =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else
            {
                SendCheckUserPost(userJsonString, onSuccess);
            }
        }
    }

    /// <summary>
    /// Asks CheckUserServlet whether the name in the JSON is taken. Any decoded reply other than
    /// "0" means taken and shows the occupied tip; "0" passes the same JSON and onSuccess to
    /// UpdateUserNameAndPwd.
    /// </summary>
    void SendCheckUserPost(string userJsonString, System.Action onSuccess = null)
    {
        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            // Returns without a popup or loading state when there is still no usable id.
            return;
        }

        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        var userJSON = SecretKeyFactory.DESEnCode(userJsonString);
        form.AddField("user", userJSON);
        jinxHash.Add(new CanShuData("user", userJSON));
        var serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", serverTime);
        jinxHash.Add(new CanShuData("time_ms", serverTime));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);

        form.AddField("sign", sign);
        // Loading stays visible on the "0" path; the later UpdateUserInfoServlet and
        // InsertUserData handlers are the ones that hide it.
        settingUiController.ShowLoading();

        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/CheckUserServlet";

        WWWMgr.instance.StartUWRPost(url, form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;
                         try
                                         {
                                             if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                             {
                                                 GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                                 return;
                                             }


                                             if (responseText.IndexOf("code") != -1)
                                             {
                                                 // Only "fails" is handled here; other code values
                                                 // fall through to the DES decode, which then decides
                                                 // taken or free.
                                                 string s = JObject.Parse(responseText)["code"].ToObject<string>();
                                                 if ("fails".Equals(s))
                                                 {
                                                     settingUiController.HideLoading();
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                     return;
                                                 }
                                             }

                                             if (SecretKeyFactory.DESDeCode(responseText) != "0")
                                             {
                                                 settingUiController.HideLoading();
                                                 JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Signup_USERNAMEOCCUPIED_Tips"));
                                             }
                                             else
                                             {
                                                 UpdateUserNameAndPwd(userJsonString, onSuccess);
                                             }
                                         }
                                         catch (Exception ex)
                                         {
                                             Debug.Log("ex===" + ex);
                                             settingUiController.HideLoading();
                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                         }
                                     },
                                     (www, pars) =>
                                     {
                                         settingUiController.HideLoading();
                                         JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                     });

    }
    /// <summary>
    /// 修改用户登录 昵称 名字 密码
    /// </summary>
    public void UpdateUserInfo(string userJson, bool isInSetting, System.Action _ChageNameSuccessCallBack = null, System.Action _ChageNameFailCallBack = null)
    {

        // The change-name callbacks are stored before the id check, so the reply handlers can fire
        // them later. On the direct route the JSON is sent unchanged; the other two routes
        // overwrite its id with the current user id.
        var id = m_mgrUserInfo.GetJinxUserId();
        _MChageNameSuccessCallBack = _ChageNameSuccessCallBack;
        _MChageNameFailCallBack = _ChageNameFailCallBack;
        if (!string.IsNullOrEmpty(id) && id != "-1")
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
            {
                GetSvInfo(true, () =>
                {
                    JObject userJsonObj = JObject.Parse(userJson);
                    userJsonObj["id"] = m_mgrUserInfo.GetJinxUserId();
                    StartCoroutine(SendUpdateUserInfoPost(userJsonObj.ToString(), isInSetting));
                }, () =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else
            {
                StartCoroutine(SendUpdateUserInfoPost(userJson, isInSetting));
            }
        }
        else
        {
            GetTheRealUserID(true, () =>
            {
                JObject userJsonObj = JObject.Parse(userJson);
                userJsonObj["id"] = m_mgrUserInfo.GetJinxUserId();

                StartCoroutine(SendUpdateUserInfoPost(userJsonObj.ToString(), isInSetting));

            },
            () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
    }

    /// <summary>
    /// Invokes the stored success callback once and clears it, so a repeated call does nothing
    /// until UpdateUserInfo stores a new one.
    /// </summary>
    private void ChangeNameSuccessCallBack()
    {
        if (_MChageNameSuccessCallBack != null)
        {
            _MChageNameSuccessCallBack();
            _MChageNameSuccessCallBack = null;
        }
    }
    /// <summary>
    /// Same one-shot rule for the failure callback; firing one callback leaves the other stored.
    /// </summary>
    private void ChageNameFailCallBack()
    {
        if (_MChageNameFailCallBack != null)
        {
            _MChageNameFailCallBack();
            _MChageNameFailCallBack = null;
        }
    }
    /// <summary>
    /// Posts the edited user JSON to UpdateUserPicServlet and maps the decoded integer reply: 1
    /// stores the JSON as user info and, when isInSetting, refreshes the settings view; 2 shows the
    /// duplicate-name tip; 4 and 5 show the sensitive-word tip; anything else shows the
    /// check-network popup.
    /// </summary>
    IEnumerator SendUpdateUserInfoPost(string userJson, bool isInSetting)
    {
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserPicServlet";

        JObject tempUserJson = JObject.Parse(userJson);
        // Defaults for the settings view: the first default icon and the name "GUEST", replaced
        // only when the JSON carries picString or nickName.
        string picString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0);
        string playerName = "GUEST";

        string userId = m_mgrUserInfo.GetJinxUserId();
        // The JSON is parsed before this id check, so malformed JSON stops the coroutine even when
        // there is no usable id.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            yield break;
        }
        if (tempUserJson != null)
        {
            if (tempUserJson["picString"] != null)
            {
                picString = tempUserJson["picString"].ToObject<string>();
            }

            if (tempUserJson["nickName"] != null)
            {
                playerName = tempUserJson["nickName"].ToObject<string>();
            }
        }


        var userJSON = SecretKeyFactory.DESEnCode(userJson);
        form.AddField("user", userJSON);
        jinxHash.Add(new CanShuData("user", userJSON));
        var serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", serverTime);
        jinxHash.Add(new CanShuData("time_ms", serverTime));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);


        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(url, form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;
                         try
                                         {
                                             if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                             {
                                                 GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                                 return;
                                             }

                                             if (responseText.IndexOf("code") != -1)
                                             {
                                                 string s = JObject.Parse(responseText)["code"].ToObject<string>();
                                                 if ("fails".Equals(s))
                                                 {
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                     ChageNameFailCallBack();
                                                     return;
                                                 }
                                             }

                                             // The decoded text is read as an integer code; e.g. a
                                             // decoded "2" selects the duplicate-name branch.
                                             int iCode = IntTool.Parse(SecretKeyFactory.DESDeCode(responseText));
                                             switch (iCode)
                                             {
                                                 case 1:
                                                     // The JSON is stored locally only after the server
                                                     // accepted it, so rejected changes leave the local
                                                     // user info untouched.
                                                     m_mgrUserInfo.SetJinxUserInfo(userJson);
                                                     if (isInSetting)
                                                     {
                                                         settingUiController.UpdateUserInfo(playerName, picString);

                                                     }
                                                     ChangeNameSuccessCallBack();
                                                     break;
                                                 case 2:// 2重名
                                                     string tishiStr = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("ChongmingTips");
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tishiStr);
                                                     ChageNameFailCallBack();
                                                     break;
                                                 // Codes 4 and 5 share the sensitive-word tip.
                                                 case 4:
                                                 case 5:
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Simptips_HavaSenstiveWord");
                                                     ChageNameFailCallBack();
                                                     break;
                                                 // Every outcome other than 1 calls the fail
                                                 // callback, so a waiting caller is released on each
                                                 // reply path.
                                                 default:
                                                     ChageNameFailCallBack();
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                     break;
                                             }
                                         }
                                         catch (Exception ex)
                                         {
                                             Debug.Log("ex===" + ex);
                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                             ChageNameFailCallBack();
                                         }
                                     },
                                     (www, pars) =>
                                     {
                                         JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                         ChageNameFailCallBack();
                                     });
    }
    /// <summary>
    /// 获取用户登录头像和用户昵称
    /// </summary>
    public JinxUser GetUserPartInfo()
    {
        JinxUser jinxUser = JinxUser.GetJinxUserByJson(true);
        //通用
        string userName = "";
        string playerName = "";
        string userId = m_mgrUserInfo.GetJinxUserId();
        string thirdUserId = AppConstant.ThirdChannelName;
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            if (string.IsNullOrEmpty(userName))
            {
                // Random.Range with int arguments excludes the upper bound, so each digit is 0 to
                // 9.
                int n1 = UnityEngine.Random.Range(0, 10);
                int n2 = UnityEngine.Random.Range(0, 10);
                int n3 = UnityEngine.Random.Range(0, 10);
                int n4 = UnityEngine.Random.Range(0, 10);
                int n5 = UnityEngine.Random.Range(0, 10);
                int n6 = UnityEngine.Random.Range(0, 10);
                int n7 = UnityEngine.Random.Range(0, 10);

                userName = string.Format("Guest{0}{1}{2}{3}{4}{5}{6}", n1, n2, n3, n4, n5, n6, n7);
            }

            if (string.IsNullOrEmpty(playerName))
            {
                playerName = userName;
            }


            userId = "";


            // The Base64 form of the guest name becomes nickName; the plain name is passed as the
            // value _NewUser uses for name and password on third-party SDK sessions.
            jinxUser = _NewUser(Base64Ex.Encode(userName), playerName, jinxUser);
            //加三方
            if (!playerName.Contains("Guest") || !string.IsNullOrEmpty(thirdUserId))
            {
                // playerName always contains "Guest" on this path, so this runs exactly when
                // AppConstant.ThirdChannelName is non-empty.
                jinxUser.third_id = JinxUser.ReThridId(playerName, thirdUserId);
            }

            // The empty id lets the server assign one; _GameSvInfoJson writes the returned id
            // back.
            jinxUser.id = userId;


        }
        else
        {
            //老用户更新没有字段的信息
            if (jinxUser.picString == null)
            {
                //随机头像
                List<string> tempListHeadIcon = BrireRel.SingleTon<UserIconConfigService>.ShareSingleTon.GetMorenUserIconList();
                // The icon index ranges over the whole list because int Random.Range excludes
                // Count; the list must not be empty.
                jinxUser.picString = tempListHeadIcon[UnityEngine.Random.Range(0, tempListHeadIcon.Count)];
            }

            //用户名不为第三方id,不做修改,以服务器获取为准
            if (string.IsNullOrEmpty(jinxUser.userName))
            {
                // playerName is still empty on this branch, so a null or empty userName or
                // passWord is set to the empty string, not to a generated name.
                jinxUser.userName = playerName;
            }
            if (string.IsNullOrEmpty(jinxUser.passWord))
            {
                jinxUser.passWord = playerName;
            }

            // A null isSign becomes "false", and any non-empty third_id then forces "true", so a
            // bound user is marked signed even if the stored value said otherwise.
            if (jinxUser.isSign == null)
            {
                jinxUser.isSign = "false";
            }

            //加第三方id
            if (!string.IsNullOrEmpty(jinxUser.third_id))
            {
                jinxUser.isSign = "true";
            }
            jinxUser.id = userId;
            // Binds the third id built from GameGate.ThidID only when the user is not already
            // bound for this channel, so an existing binding is kept.
            if (!jinxUser.IsBindThirdIdBy(thirdUserId))
            {
                jinxUser.SetThirdId(JinxUser.ReThridId(GameGate.ThidID, thirdUserId), false);
            }
        }
        return jinxUser;
    }

    /// <summary>
    /// Switches to the server account when isSync is true or when the server user_data string is
    /// longer than the local serialized save; length alone decides, e.g. 5000 server characters
    /// against 4800 local ones forces a sync. An empty user_name wipes local data and restarts
    /// through GameGate.StartRequ.
    /// </summary>
    public void ReloadUser(JObject joUser, bool isSync = false)
    {
        var uid = joUser["id"].ToString();
        var iUserId = m_mgrUserInfo.GetJinxUserId();
        bool isSyncAccountSaveData = false;
        if (!string.IsNullOrEmpty(uid))
        {
            var saveStr = SunnyPlayerPrefs.GetSerializedOutput();
            // An empty uid skips the length comparison, so only the isSync argument can trigger a
            // switch.
            if (joUser["user_data"].ToString().Length > saveStr.Length)
            {
                isSyncAccountSaveData = true;
            }
        }

        isSync = isSync | isSyncAccountSaveData;
        if (isSync)
        {
            // The server save is parsed before _ClearData only for a named account;
            // FirstLoadGameSave applies GAMESAVE again after the wipe.
            if (!string.IsNullOrEmpty(joUser["user_name"].ToString()))
            {
                SunnyPlayerPrefs.ParseSerializedInput(joUser["user_data"].ToString());
            }
            _ClearData();
            if (string.IsNullOrEmpty(joUser["user_name"].ToString()))
            {
                GameGate.sharedInstance.StartRequ();
            }
            else
            {
                GAMESAVE = joUser["user_data"].ToString();
                ID = uid;
                FirstLoadGameSave();
                FlurryStatisticsGame.SetTalkingDataAccount();
                // Flushed last, after FirstLoadGameSave and the account update, so the switched
                // save is written out in one step.
                SunnyPlayerPrefs.Flush();
            }
        }
    }

    /// <summary>
    /// GUEST
    /// 更新用户名和密码
    /// </summary>
    public void UpdateUserNameAndPwd(string userJsonString, System.Action onSuccess = null)
    {

        // Same three routes as CheckUser; only the id-fetch and loopback routes rewrite the JSON's
        // id.
        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            GetTheRealUserID(true, () =>
            {
                JObject userJson = JObject.Parse(userJsonString);
                userJson["id"] = m_mgrUserInfo.GetJinxUserId();
                StartCoroutine(SendUpdateUserNameAndPwdoPost(userJson.ToString(), onSuccess));
            }, () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            });
        }
        else
        {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
            {
                GetSvInfo(true, () =>
                {
                    JObject userJson = JObject.Parse(userJsonString);
                    userJson["id"] = m_mgrUserInfo.GetJinxUserId();
                    StartCoroutine(SendUpdateUserNameAndPwdoPost(userJson.ToString(), onSuccess));
                }, () =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                });
            }
            else
            {
                StartCoroutine(SendUpdateUserNameAndPwdoPost(userJsonString, onSuccess));
            }
        }
    }

    /// <summary>
    /// Sends the new credentials to UpdateUserInfoServlet. On a decoded reply other than "0" it
    /// refreshes the settings view, stores the JSON as user info, updates the statistics account
    /// and calls InsertUserData with onSuccess, so the credential change is followed by a full save
    /// insert.
    /// </summary>
    IEnumerator SendUpdateUserNameAndPwdoPost(string userJsonString, System.Action onSuccess = null)
    {
        var id = m_mgrUserInfo.GetJinxUserId();
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            // Ends without a popup; loading shown earlier by SendCheckUserPost is not hidden on
            // this path.
            yield break;
        }

        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        var userJSON = SecretKeyFactory.DESEnCode(userJsonString);
        form.AddField("user", userJSON);
        jinxHash.Add(new CanShuData("user", userJSON));
        var serverTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        form.AddField("time_ms", serverTime);
        jinxHash.Add(new CanShuData("time_ms", serverTime));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));
        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        string url = EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserInfoServlet";
        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(url, form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;
                         try
                                         {
                                             if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                             {
                                                 GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                                 return;
                                             }

                                             JObject temp = null;
                                             if (responseText.IndexOf("code") != -1)
                                             {
                                                 temp = JObject.Parse(responseText);
                                                 string s = temp["code"].ToObject<string>();
                                                 if ("fails".Equals(s))
                                                 {
                                                     settingUiController.HideLoading();
                                                     JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                                     return;
                                                 }
                                             }

                                             // "0" means the update was rejected; any other
                                             // decoded value counts as accepted.
                                             if (SecretKeyFactory.DESDeCode(responseText) != "0")
                                             {
                                                 // Name and picture come from the request JSON, not
                                                 // from the reply; JToken.ToString gives raw text for
                                                 // string values.
                                                 temp = JObject.Parse(userJsonString);
                                                 string picString = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0);
                                                 string playerName = "GUEST";

                                                 if (temp != null)
                                                 {
                                                     if (temp["picString"] != null)
                                                     {
                                                         picString = temp["picString"].ToString();
                                                     }

                                                     if (temp["nickName"] != null)
                                                     {
                                                         playerName = temp["nickName"].ToString();
                                                     }
                                                 }
                                                 settingUiController.UpdateUserInfo(playerName, picString);
                                                 m_mgrUserInfo.SetJinxUserInfo(userJsonString);
                                                 FlurryStatisticsGame.SetTalkingDataAccount();

                                                 // InsertUserData re-checks the id and server URL
                                                 // itself, so it may contact the gate again before
                                                 // uploading.
                                                 InsertUserData(onSuccess);
                                             }
                                             else
                                             {
                                                 settingUiController.HideLoading();
                                                 JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                             }
                                         }
                                         catch (Exception ex)
                                         {
                                             Debug.Log("ex===" + ex);
                                             settingUiController.HideLoading();
                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                         }
                                     },
                                     (www, pars) =>
                                     {
                                         settingUiController.HideLoading();
                                         JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                                     });

    }

    IEnumerator WaitToShowUserInfo()
    {

        // WaitForSeconds uses scaled time, so the delay stretches while Time.timeScale is lowered
        // and never ends while it is zero.
        yield return new WaitForSeconds(0.5f);

        settingUiController.ShowUserInfo();
    }
    /// <summary>
    /// 创建新用户
    /// 用户名
    /// 密码
    /// </summary>
    JinxUser _NewUser(string _nickName, string _unique, JinxUser user)
    {

        // Fills the given user in place and returns the same object: a random default icon,
        // _nickName as nickname, and _unique as name and password only when the SDK reports
        // m_isThird, blank otherwise. isSign is "false" on both branches, and userData and both
        // third ids are cleared.
        List<string> tempList = BrireRel.SingleTon<UserIconConfigService>.ShareSingleTon.GetMorenUserIconList();
        user.picString = tempList[UnityEngine.Random.Range(0, tempList.Count)];
        user.nickName = _nickName;
        user.userName = _unique;
        user.passWord = _unique;

        if (SingtonBasics<SDKGameCenter>.sharedInstance.m_isThird)
        {
            user.isSign = "false";
        }
        else
        {
            user.isSign = "false";
            user.userName = "";
            user.passWord = "";
        }
        user.userData = "";

        user.userLanguage = userLanguage;
        // Called for every new guest built here, with true, while SaveUserData resets it to false.
        JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetBattleTimes(true);
        user.third_id = "";
        user.third_id_01 = "";

        return user;
    }
    /// <summary>
    /// True only when function "s011" is open and the event list is not currently downloading.
    /// GetTheRealUserID reads it when sending and _GameSvInfoJson reads it again on reply, so the
    /// two reads can differ.
    /// </summary>
    private bool _isUnlockEvent
    {
        get
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s011") && !JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetDownLoadingEventListStatus())
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 获取服务器生成的游戏ID(网络不通的情况请求完游戏服务器信息后在检测)
    /// </summary>
    /// <param name="isShowTip"></param>
    /// <param name="_Successcallback"></param>
    /// <param name="_Failcallback"></param>
    public void GetTheRealUserID(bool isShowTip, System.Action _Successcallback, System.Action _Failcallback)
    {

        // Sends cmd 2 to the gate with the stored JinxUser DES-encoded, plus channel, uuid,
        // country, language and its user_id, which may be empty or "-1"; _GameSvInfoJson then
        // stores the id the server returns and runs one of the callbacks.
        if (isShowTip)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }
        string tempChnid = GameGate.sharedInstance.strChnid;
        JinxUser jinxUser = JinxUser.GetJinxUserByJson(true);
        string userJsonString = JsonConvert.SerializeObject(jinxUser);
        // The system language passes through JinxMessageServiceImpl.EmailLanguageCheck before
        // sending.
        string sysLanguage = JinxMessageServiceImpl.EmailLanguageCheck(GameLanguageIP.sysLanguage);
        string country = GetSevShowCountryName(GameGate.GetCountryFromSystem());
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        form.AddField("cmd", "2");
        jinxHash.Add(new CanShuData("cmd", "2"));
        form.AddField("chnid", tempChnid);
        jinxHash.Add(new CanShuData("chnid", tempChnid));
        // bool.ToString with a format provider still yields "True" or "False"; the same string
        // must go into the form and jinxHash for the sign to match.
        form.AddField("isUnlockEvent", _isUnlockEvent.ToString(JinxServerTimeServiceImpl.cultureInfo));
        jinxHash.Add(new CanShuData("isUnlockEvent", _isUnlockEvent.ToString(JinxServerTimeServiceImpl.cultureInfo)));
        string userJSON = SecretKeyFactory.DESEnCode(userJsonString);
        form.AddField("user", userJSON);
        jinxHash.Add(new CanShuData("user", userJSON));
        form.AddField("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid);
        jinxHash.Add(new CanShuData("uuid", SingtonBasics<SDKGameCenter>.sharedInstance.uuid));
        form.AddField("country", country);
        jinxHash.Add(new CanShuData("country", country));
        form.AddField("user_id", jinxUser.id);
        jinxHash.Add(new CanShuData("user_id", jinxUser.id));
        form.AddField("language", sysLanguage);
        jinxHash.Add(new CanShuData("language", sysLanguage));
        long _now = DateTime.UtcNow.Ticks;
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));

        //分平台
        form.AddField("channel", AppConstant.AppChnID);
        jinxHash.Add(new CanShuData("channel", AppConstant.AppChnID));

        // channel is added after nonceStr, so it is still covered by the sign, which is built from
        // all entries in jinxHash.
        string sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        form.AddField("sign", sign);
        string url = GameGate.sharedInstance.urlGate;

        WWWMgr.instance.StartUWRPost(url, form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;

                                     if (isShowTip)
                                         {
                                             JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                                         }
                         if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                         {
                                             GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                             return;
                                         }
                                         // Only replies that pass the CheckISZuoBiBao test reach
                                         // the parser, which decides between the two callbacks.
                                         _GameSvInfoJson(responseText, jinxUser, _now, _Successcallback, _Failcallback);
                                     },
                                     (www, pars) =>
                                     {
                                     if (isShowTip)
                                         {
                                             JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                                         }
                         if (isShowTip)
                                         {
                                             JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();

                                         }
                                     });
    }


    /// <summary>
    /// Applies a cmd 2 reply in order: optional sv_info, server time and zone, next rank refresh
    /// time, config, the DES-encoded user, emails, and event lists when _isUnlockEvent is true. Any
    /// missing required key or failed decode throws into _Failcallback, while steps already applied
    /// stay applied.
    /// </summary>
    private void _GameSvInfoJson(string strJson, JinxUser user, long _now, System.Action _Successcallback, System.Action _Failcallback)
    {
        try
        {
            var temp = JObject.Parse(strJson);
            // sv_info is optional; sv_time, sv_zth, next_normal, user and emails are read without
            // null checks and throw if absent.
            if (temp["sv_info"] != null)
            {
                GameGate.sharedInstance._ParseByStr(temp["sv_info"].ToString(), true);
            }

            string serverGameTime = temp["sv_time"].ToObject<string>();
            int serverZone = (int)temp["sv_zth"];
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetSvTime(serverGameTime, serverZone);
            long rankTime = 0;
            // NumberStyles.None accepts digits only, so "1700" gives 1700, while "-5" or " 12"
            // fail and leave rankTime at 0.
            long.TryParse(temp["next_normal"].ToObject<string>(), NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out rankTime);
            JinxServerTimeServiceImpl.SharedJinxServerTimeService.SetRefreshRankTime(rankTime, false);

            // The as-cast stores null when config is missing or not an object, instead of
            // throwing.
            GameGate.sharedInstance._svCfg = temp["config"] as JObject;


            JObject serviceUser = JObject.Parse(SecretKeyFactory.DESDeCode(temp["user"].ToObject<string>()));

            //新用户的话需要重新保存玩家的ID
            if (string.IsNullOrEmpty(user.id) || "-1".Equals(user.id))
            {
                user.id = serviceUser["id"].ToObject<string>();
                m_mgrUserInfo.SetJinxUserId(user.id);
                user.Save();
            }
            //昵称,可以不用传
            if (serviceUser["nick_name"] != null && serviceUser["nick_name"].ToObject<string>() != "")
            {
                user.nickName = serviceUser["nick_name"].ToObject<string>();
            }
            if (serviceUser["third_id"] != null && serviceUser["third_id"].ToObject<string>() != "")
            {
                user.third_id = serviceUser["third_id"].ToObject<string>();
            }
            if (serviceUser["third_id_01"] != null && serviceUser["third_id_01"].ToObject<string>() != "")
            {
                user.third_id_01 = serviceUser["third_id_01"].ToObject<string>();

            }

            user.Save();

            //邮件
            serviceUser = JObject.Parse(SecretKeyFactory.DESDeCode(temp["emails"].ToObject<string>()));
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().ResetAllMsg(serviceUser);

            if (_isUnlockEvent)
            {


                //所有活动数据
                serviceUser = JObject.Parse(SecretKeyFactory.DESDeCode(temp["allEvt"].ToObject<string>()));
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetAllEventList(serviceUser);

                //参加的活动数据
                serviceUser = JObject.Parse(SecretKeyFactory.DESDeCode(temp["joinedEvt"].ToObject<string>()));
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetUserJoinedEvtResults(serviceUser);

            }

            InputManager.InHomeSceneCheckAndSaveShouGanValue();
            // Success is reported only after the ShouGan value check, so callers start their
            // follow-up post after every earlier step succeeded.
            _Successcallback();
        }
        catch (System.Exception e)
        {
            Debug.LogError("==  error == " + e);
            _Failcallback();
        }
    }


    /// <summary>
    /// 处理getUserID后回调的函数
    /// </summary>
    /// <param name="type"></param>
    void GetUseridCallBack(int type, bool islogOut, bool isShowTip, string userJson, bool isInSetting, JinxUser user = null)
    {
        // Maps a type code to the follow-up post: 0 save, 1 insert without onSuccess, 2 info
        // update, 3 name check without onSuccess, 4 login, 5 credential update without onSuccess.
        // For 2, 3 and 5 the JSON's id is overwritten with the current user id; other codes do
        // nothing.
        switch (type)
        {
            default:
                break;
            case 0:
                StartCoroutine(SendSaveUserDataPost(islogOut, isShowTip));
                break;
            case 1:
                StartCoroutine(SendInsertUserDataPost());
                break;
            case 2:
                JObject userJsonObj = JObject.Parse(userJson);
                userJsonObj["id"] = m_mgrUserInfo.GetJinxUserId();

                StartCoroutine(SendUpdateUserInfoPost(userJsonObj.ToString(), isInSetting));
                break;
            case 3:
                JObject userNameJson = JObject.Parse(userJson);
                userNameJson["id"] = m_mgrUserInfo.GetJinxUserId();

                SendCheckUserPost(userNameJson.ToString());
                break;
            case 4:
                SendLoginDataPost(user);
                break;
            case 5:
                JObject userPassJson = JObject.Parse(userJson);
                userPassJson["id"] = m_mgrUserInfo.GetJinxUserId();

                StartCoroutine(SendUpdateUserNameAndPwdoPost(userPassJson.ToString()));
                break;
        }
    }
    /// <summary>
    /// Wraps the callback-based cmd 1 request in a TaskCompletionSource so callers can await it. A
    /// reply that passes the CheckISZuoBiBao test goes to GameGate._ParseByStr and completes the
    /// task with true; a transport failure completes it with false.
    /// </summary>
    public Task<bool> GetSvInfoAsync()
    {
        bool isSuccess = false;
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();
        form.AddField("cmd", "1");
        jinxHash.Add(new CanShuData("cmd", "1"));
        form.AddField("chnid", GameGate.sharedInstance.strChnid);
        jinxHash.Add(new CanShuData("chnid", GameGate.sharedInstance.strChnid));
        var nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));

        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        form.AddField("sign", sign);

        string url = GameGate.sharedInstance.urlGate;

        // The task completes from WWWMgr's callback, so code awaiting it continues in that
        // callback's context.
        TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
        WWWMgr.instance.StartUWRPost(url, form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;
                         if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                         {
                                             GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                             return;
                                         }
                                         // The whole reply text is handed to _ParseByStr;
                                         // GetTheRealUserID instead passes only its sv_info field.
                                         GameGate.sharedInstance._ParseByStr(responseText, true);
                                         isSuccess = true;
                                         task.SetResult(isSuccess);
                                     },
                                     (www, pars) =>
                                     {
                                         isSuccess = false;
                                         task.SetResult(isSuccess);
                                     });

        return task.Task;

    }
    /// <summary>
    /// 获取服务器信息
    /// </summary>
    /// <param name="isShowTips"></param>
    /// <param name="_Successcallback"></param>
    /// <param name="_Failcallback"></param>
    public async void GetSvInfo(bool isShowTips, System.Action _Successcallback, System.Action _Failcallback)
    {
        // Awaits GetSvInfoAsync between JuhuaShow and JuhuaHide and maps the bool to one callback.
        // As async void, it returns to its caller at the await, so code after a GetSvInfo call
        // runs before either callback.
        if (isShowTips)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        }
        bool sucess = await GetSvInfoAsync();
        if (isShowTips)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        }
        if (sucess)
        {
            _Successcallback?.Invoke();
        }
        else
        {
            _Failcallback?.Invoke();
        }
    }

    /// <summary>
    /// post杀死boss总数  
    /// </summary>
    public void PostKillBossCount(System.Action<bool> OnFinishPost)
    {
        // Posts cmd 10008 to the JinxGame servlet with only a nonce and sign. OnFinishPost
        // receives true only when the reply's code is the string "true"; empty replies, other
        // codes, parse errors and transport failures give false.
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();

        form.AddField("cmd", "10008");
        jinxHash.Add(new CanShuData("cmd", "10008"));

        string nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));

        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/JinxGame", form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;

                         if (string.IsNullOrEmpty(responseText))
                                         {
                                             Debug.LogError("回传的数据为空");
                                             OnFinishPost?.Invoke(false);
                                             return;
                                         }

                                         try
                                         {
                                             if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                             {
                                                 GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                                 return;
                                             }

                                             // A reply without a code field makes ToObject fail,
                                             // which the catch below turns into false.
                                             var s1 = JObject.Parse(responseText)["code"].ToObject<string>();
                                             if (s1.Equals("true"))
                                             {
                                                 OnFinishPost?.Invoke(true);
                                             }
                                             else
                                             {
                                                 OnFinishPost?.Invoke(false);
                                             }
                                         }
                                         catch (Exception ex)
                                         {
                                             Debug.LogError("Exception===" + ex.Message);
                                             OnFinishPost?.Invoke(false);
                                         }

                                     },
                                     (www, pars) =>
                                     {
                                         Debug.Log("_error======= [" + www.url + "] = [" + www.error + "]");
                                         OnFinishPost?.Invoke(false);
                                     });
    }
    public void GetKillBossCount(System.Action<int> OnFinishPost)
    {
        // Requests cmd 10009 and reports the reply's val as an int. -1 marks empty replies,
        // exceptions and transport failures, so callers can tell them apart from a real count of
        // 0.
        WWWForm form = new WWWForm();
        List<CanShuData> jinxHash = new List<CanShuData>();

        form.AddField("cmd", "10009");
        jinxHash.Add(new CanShuData("cmd", "10009"));

        string nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));

        var sign = SVJiaMiTool.GetMiYao20Mi(jinxHash);
        form.AddField("sign", sign);
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/JinxGame", form,
                                     (www, pars) =>
                                     {
                                         string responseText = www.downloadHandler.text;

                         if (string.IsNullOrEmpty(responseText))
                                         {
                                      Debug.LogError("回传的数据为空");
                                      OnFinishPost?.Invoke(-1);
                                             return;
                                         }

                                         try
                                         {
                                             if (GameGate.sharedInstance.CheckISZuoBiBao(responseText))
                                             {
                                                 GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
                                                 return;
                                             }


                                             int sum = 0;
                                             var v = JObject.Parse(responseText);
                                             // A parsed reply without val reports 0 rather than
                                             // -1.
                                             if (v != null && v["val"] != null)
                                             {
                                                 sum = v["val"].ToObject<int>();
                                             }

                                             OnFinishPost?.Invoke(sum);
                                         }
                                         catch (Exception ex)
                                         {
                                             Debug.LogError("Exception===" + ex.Message);
                                             OnFinishPost?.Invoke(-1);
                                         }

                                     },
                                     (www, pars) =>
                                     {
                                         Debug.Log("_error======= [" + www.url + "] = [" + www.error + "]");
                                         OnFinishPost?.Invoke(-1);
                                     });
    }
    #region Old存档读取
    /// <summary>
    /// Parses the older save text: entries split on " ; " with empty ones dropped, each entry split
    /// on " : " into key, value and type name. Key and value are unescaped with
    /// DeEscapeNonSeperators for ';' and ':'. For example "coins : 12 : System.Int32" stores key
    /// "coins" with a boxed int 12.
    /// </summary>
    static void Deserialize_old(string Old)
    {
        tbPlayer = new Hashtable();
        string[] line = Old.Split(new string[] { " ; " }, StringSplitOptions.RemoveEmptyEntries);
        string[] replacements = new string[] { ";", ":" };
        for (int i = 0; i < line.Length; i++)
        {
            // An entry with fewer than three parts throws on the index, and a repeated key throws
            // in Hashtable.Add, so a malformed old save aborts the whole parse.
            string[] oneData = line[i].Split(new string[] { " : " }, StringSplitOptions.None);//oneData[0]-->key;oneData[1]-->value;oneData[2]-->useType
            tbPlayer.Add(SunnyPlayerPrefs.DeEscapeNonSeperators(oneData[0], replacements), GetTypeValue(oneData[2], SunnyPlayerPrefs.DeEscapeNonSeperators(oneData[1], replacements)));
        }
    }

    /// <summary>
    /// Converts a value by its full .NET type name. Only String, Int32, Boolean, Single and Int64
    /// are known; any other name stores null under the key. Convert uses the current culture, so
    /// "1.5" as System.Single depends on the decimal separator.
    /// </summary>
    static object GetTypeValue(string typeName, string value)
    {
        if (typeName == "System.String")
        {
            return value.ToString();
        }
        else if (typeName == "System.Int32")
        {
            return Convert.ToInt32(value);
        }
        else if (typeName == "System.Boolean")
        {
            return Convert.ToBoolean(value);
        }
        else if (typeName == "System.Single")
        {
            return Convert.ToSingle(value);
        }
        else if (typeName == "System.Int64")
        {
            return Convert.ToInt64(value);
        }
        return null;
    }
    #endregion
    #region long
    /// <summary>
    /// Unboxes the stored value as long, which works only for entries typed System.Int64; a boxed
    /// int from System.Int32 throws InvalidCastException here. A missing key returns 0.
    /// </summary>
    public static long GetLong(string key)
    {
        if (tbPlayer.ContainsKey(key))
        {
            return (long)tbPlayer[key];
        }
        return 0;
    }
    #endregion
}
