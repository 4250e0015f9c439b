/*
 * Runs the visitor account flows against the game server over HTTP POST. Login looks up a user id,
 * then stores the returned save and the credentials. Sign-up chains three steps: check the
 * username, update name and password, then upload the whole local save. Every request sends a
 * DES-encoded payload, the server time in milliseconds, a random nonce, and a sign computed from
 * those three, posted through WWWMgr with 30 as the last argument. Public entry points first
 * ensure a server address through GetSvInfo and a valid user id through GetTheRealUserID. Results
 * land in shared state: the JinxHttpClien singleton's fields and the user-info service.
 */
using System;
using LitJson;
using UnityEngine;
using System.Linq;
using Core.Kernel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

/// <summary>
/// A component kept on ViewBase.gobjMgr, so its StartCoroutine calls run on that object; callers
/// reach it through SharedInstance rather than constructing it.
/// </summary>
public class JinxVisitorHttpClien : ViewBase
{
/// <summary>
/// Cached component reference, null until the first SharedInstance call fills it.
/// </summary>
private static JinxVisitorHttpClien _shareInstance = null;

    /// <summary>
    /// Looks for an existing component on gobjMgr before adding one, so repeated calls and
    /// pre-attached components resolve to the same instance; the result is cached after the first
    /// lookup.
    /// </summary>
    public static JinxVisitorHttpClien SharedInstance()
    {
        if (_shareInstance == null)
        {
            _shareInstance = ViewBase.gobjMgr.GetComponent<JinxVisitorHttpClien>();

            if (_shareInstance == null)
            {
                _shareInstance = ViewBase.gobjMgr.AddComponent<JinxVisitorHttpClien>();
            }
        }

        return _shareInstance;
    }


    /// <summary>
    /// Reads the server clock in milliseconds as a decimal string on every access; nothing is
    /// cached.
    /// </summary>
    private string times_ms
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        }
    }

    /// <summary>
    /// Resolves the user-info service through the factory on each access; the as cast yields null
    /// if the service is not a JinxUserInfoServiceImpl.
    /// </summary>
    private JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl;
        }
    }

    /// <summary>
    /// When UrlGameServer equals the loopback literal, server info is fetched first and the login
    /// post is sent only from its success callback. Its failure callback reports the CheckNetWork
    /// text.
    /// </summary>
    public void VisitorLoginData(JinxUser user, Action SuccessCallBack, Action<string> FildCallBack)
    {
        if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true ,() => {

                VisitorSendLoginDataPost(user, SuccessCallBack, FildCallBack);

            }, () => {

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });

            // Without this return the post would also go out immediately with the unrefreshed
            // address, in addition to the one sent after GetSvInfo.
            return;
        }

        VisitorSendLoginDataPost(user, SuccessCallBack, FildCallBack);
    }

    private void VisitorSendLoginDataPost(JinxUser user, Action SuccessCallBack, Action<string> FildCallBack)
    {
            WWWForm wForm = new WWWForm();
            // The user object is serialized with LitJson and then DES-encoded; the same encoded
            // string is put in the form and in allCanshu, so the sign covers exactly what is sent.
            string userJson = SecretKeyFactory.DESEnCode(JsonMapper.ToJson(user));
            List<CanShuData> allCanshu = new List<CanShuData>();
            wForm.AddField("user", userJson);
            allCanshu.Add(new CanShuData("user", userJson));
            // Uses server time rather than the device clock, so the value matches what the server
            // side keeps.
            string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
            wForm.AddField("time_ms", time_ms);
            allCanshu.Add(new CanShuData("time_ms", time_ms));
            string nonceStr = SVJiaMiTool.GetRandon32string();
            wForm.AddField("nonceStr", nonceStr);
            allCanshu.Add(new CanShuData("nonceStr", nonceStr));
            // The sign is computed over the three collected entries in insertion order (user,
            // time_ms, nonceStr); sign itself is never added to allCanshu.
            string signstr = SVJiaMiTool.GetMiYao20Mi(allCanshu);
            wForm.AddField("sign", signstr);
            // The first lambda handles a completed response and the second a request error; both
            // report through the caller's callbacks.
            WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet", wForm, (www, pars) =>
            {
                string data = www.downloadHandler.text;

                try
                {
                    // Checked on the raw text before any parsing. When it returns true,
                    // ShowYouCHEATme runs and neither SuccessCallBack nor FildCallBack is invoked.
                    if (GameGate.sharedInstance.CheckISZuoBiBao(data))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");

                        return;

                    }

                    // A plain substring test. Only a plaintext reply whose code is "fails" stops
                    // here; any other body, including one that merely contains "code", falls
                    // through to DES decoding. Exceptions in this block are only logged.
                    if (data.IndexOf("code") != -1)
                    {
                        JsonData dataJson = JsonMapper.ToObject(data);
                        JsonData codeData = dataJson == null ? null : dataJson["code"];

                        if (codeData != null && "fails".Equals(codeData.ToString()))
                        {
                            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));

                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.Log("ex===" + ex);
                }

                try
                {
                    // Decoding, parsing and reading user.id all sit inside this try, so any
                    // malformed body ends in the catch below instead of reaching SuccessCallBack.
                    data = SecretKeyFactory.DESDeCode(data);

                    JsonData dataInfo = JsonMapper.ToObject(data);

                    string userId = dataInfo["user"]["id"].ToString();

                    // ID is assigned before the validity check, so an empty or "-1" id still
                    // overwrites the shared client's ID.
                    JinxHttpClien.SharedJinxHttpClien().ID = userId;

                    // An empty or "-1" id from the server is reported with the CheckPassWord text.
                    if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckPassWord"));
                    }
                    else
                    {
                        FlurryStatisticsGame.NewbieStartGame("Login Old Account");

                        // GAMESAVE comes from the server's user_data, while User_Name and
                        // Pass_Word are copied from the request object, not the response.
                        JinxHttpClien.SharedJinxHttpClien().GAMESAVE = dataInfo["user"]["user_data"].ToString();
                        JinxHttpClien.SharedJinxHttpClien().User_Name = user.userName;
                        JinxHttpClien.SharedJinxHttpClien().Pass_Word = user.passWord;

                        // Third-party ids are copied only when non-empty, so values already held
                        // by the shared client survive a login that sends none.
                        if (!string.IsNullOrEmpty(user.third_id))
                        {
                            JinxHttpClien.SharedJinxHttpClien().thirdID = user.third_id;
                        }

                        if (!string.IsNullOrEmpty(user.third_id_01))
                        {
                            JinxHttpClien.SharedJinxHttpClien().thirdID1 = user.third_id_01;
                        }

                        SuccessCallBack?.Invoke();
                    }
                }
                catch (Exception ex)
                {
                    // The message depends on the request: if either third-party id was set,
                    // USERNAME_DOES_NOT_EXIST is reported; otherwise CheckPassWord is reported.
                    Debug.Log("Byte.ex====" + ex);

                    if (!string.IsNullOrEmpty(user.third_id) || !string.IsNullOrEmpty(user.third_id_01))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));
                    }
                    else
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckPassWord"));
                    }
                }

            }, (www, pars) =>
            {
                // Only the exact error string "Request timeout" maps to the CheckNetWork text;
                // every other transport error is reported as USERNAME_DOES_NOT_EXIST.
                if (www.error == "Request timeout")
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

                    return;
                }

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("USERNAME_DOES_NOT_EXIST"));
            }, null, 30);
    }

    /// <summary>
    /// Chooses one of three paths. If there is no valid local id (empty or "-1"), GetTheRealUserID
    /// runs first and the new id is written into the JSON "id" field. If the URL is the loopback
    /// literal, GetSvInfo runs first and the id is written the same way. Otherwise the JSON is sent
    /// unchanged.
    /// </summary>
    public void VisitorSignUp(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        string userId = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(userId)|| "-1".Equals(userId))
        {
            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true,()=> {

                JsonData data = JsonMapper.ToObject(userJsonString);
                // The id is read after GetTheRealUserID completes, so the freshly obtained id
                // replaces whatever "id" the caller's JSON carried.
                data["id"] = m_mgrUserInfo.GetJinxUserId();

                VisitorSendCheckUserPost(data.ToJson(), SuccessCallBack, FildCallBack);

            },()=> {

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

            });


            return;
        }

        if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () => {

                JsonData data = JsonMapper.ToObject(userJsonString);
                data["id"] = m_mgrUserInfo.GetJinxUserId();
                VisitorSendCheckUserPost(data.ToJson(), SuccessCallBack, FildCallBack);

            },()=>{

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

            });

            return;
        }

        // On this path the JSON keeps whatever id the caller put in it.
        VisitorSendCheckUserPost(userJsonString, SuccessCallBack , FildCallBack);
    }

    /// <summary>
    /// Returns without invoking either callback when the id is still empty or "-1", so callers get
    /// no notification in that case.
    /// </summary>
    private void VisitorSendCheckUserPost(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        string userId = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(userId)|| "-1".Equals(userId))
        {
            return;
        }

        //先查询当前账号是否已经存在
        List<CanShuData> allCanshu = new List<CanShuData>();
        WWWForm wForm = new WWWForm();
        string user = SecretKeyFactory.DESEnCode(userJsonString);

        wForm.AddField("user", user);
        allCanshu.Add(new CanShuData("user", user));
        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        wForm.AddField("time_ms", time_ms);
        allCanshu.Add(new CanShuData("time_ms", time_ms));
        string nonceStr = SVJiaMiTool.GetRandon32string();
        wForm.AddField("nonceStr", nonceStr);
        allCanshu.Add(new CanShuData("nonceStr", nonceStr));
        string signstr = SVJiaMiTool.GetMiYao20Mi(allCanshu);
        wForm.AddField("sign", signstr);



        // Posts to CheckUserServlet with the same form layout as the login lookup.
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer+ "/Jinx/servlet/CheckUserServlet", wForm, (www, pars) =>
        {
            string data = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(data))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");

                    return;

                }

                // Unlike the login lookup, the "code" indexer is not null-guarded here; any parse
                // failure goes to the catch, which reports the CheckNetWork text.
                if (data.IndexOf("code") != -1)
                {
                    JsonData dataJson = JsonMapper.ToObject(data);
                    string codeStr = dataJson["code"].ToString();

                    if ("fails".Equals(codeStr))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

                        return;
                    }
                }



                string DESDedata = SecretKeyFactory.DESDeCode(data);

                // A decoded body of exactly "0" continues to the name and password update; any
                // other decoded value is reported as Signup_USERNAMEOCCUPIED_Tips.
                if ("0".Equals(DESDedata))
                {
                    VisitorUpdateUserNameAndPwd(userJsonString, SuccessCallBack, FildCallBack);
                  
                }
                else
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("Signup_USERNAMEOCCUPIED_Tips"));
                }


            }
            catch (Exception ex)
            {
                Debug.Log("ex===" + ex);

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            }

        }, (www, pars) =>
        {
            // Every transport error, including a timeout, maps to the CheckNetWork text here.
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
        }, null, 30);
    }

    /// <summary>
    /// Reports through three outcome callbacks: hasAccount, haveNotAccount, or FailedCallBack with
    /// a raw message rather than localized text. The server-info refresh is awaited instead of
    /// passed callbacks.
    /// </summary>
    public async void VisitorCheckUserAccount(JinxUser user, Action hasAccount, Action haveNotAccount, Action<string> FailedCallBack)
    {
            if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1:80"))
            {
                bool result = await JinxHttpClien.SharedJinxHttpClien().GetSvInfoAsync();
                if (!result)
                {
                    FailedCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

                    return;
                }
            }

            WWWForm wForm = new WWWForm();
            string userJson = SecretKeyFactory.DESEnCode(JsonMapper.ToJson(user));

            List<CanShuData> allCanshu = new List<CanShuData>();
            wForm.AddField("user", userJson);
            allCanshu.Add(new CanShuData("user", userJson));
            string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
            wForm.AddField("time_ms", time_ms);
            allCanshu.Add(new CanShuData("time_ms", time_ms));
            string nonceStr = SVJiaMiTool.GetRandon32string();
            wForm.AddField("nonceStr", nonceStr);
            allCanshu.Add(new CanShuData("nonceStr", nonceStr));
            string signstr = SVJiaMiTool.GetMiYao20Mi(allCanshu);
            wForm.AddField("sign", signstr);


            WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/SelectUserIdServlet", wForm, (www, pars) =>
            {
                string data = www.downloadHandler.text;

                try
                {

                    
                    if (GameGate.sharedInstance.CheckISZuoBiBao(data))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");

                        return;

                    }

                    if (data.IndexOf("code") != -1)
                    {
                        JsonData dataJson = JsonMapper.ToObject(data);
                        string codeStr = dataJson["code"].ToString();

                        if ("fails".Equals(codeStr))
                        {
                            // Here a "fails" code means the account is absent, not a request
                            // failure.
                            haveNotAccount?.Invoke();

                            return;
                        }
                    }

                }
                catch (Exception)
                {

                }

                // Exceptions from the first block are swallowed silently, so decoding is still
                // attempted whenever that block did not return.
                try
                {
                    JsonData dataInfo = JsonMapper.ToObject(SecretKeyFactory.DESDeCode(data));

                    // A null user.id becomes an empty string, so a reply without an id is treated
                    // as no account rather than throwing.
                    string userId = dataInfo["user"]["id"] == null ? "" : dataInfo["user"]["id"].ToString();

                    if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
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
                    Debug.Log("Byte.ex===="+ex);
                    // Decode or parse failures pass the exception message straight to
                    // FailedCallBack.
                    FailedCallBack?.Invoke(ex.Message);
                }

            }, (www, pars) =>
            {
                Debug.Log("Why?????=======" + www.url);
                Debug.Log("Why?????=======" + www.error);

                FailedCallBack?.Invoke(www.error);

            }, null, 30);
    }

    /// <summary>
    /// Follows the same three paths as VisitorSignUp but starts the update as a coroutine. It is
    /// reached only after CheckUserServlet answers "0".
    /// </summary>
    private void VisitorUpdateUserNameAndPwd(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        string userId = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, () =>
            {
                JsonData data = JsonMapper.ToObject(userJsonString);
                data["id"] = m_mgrUserInfo.GetJinxUserId();

                // The coroutine runs on this component, so the update starts only while the
                // component is able to run coroutines.
                StartCoroutine(VisitorSendUpdateUserNameAndPwdoPost(data.ToJson(), SuccessCallBack, FildCallBack));

            }, () =>
            {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });


            return;
        }

        if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
            {

                JsonData data = JsonMapper.ToObject(userJsonString);
                data["id"] = m_mgrUserInfo.GetJinxUserId();

                StartCoroutine(VisitorSendUpdateUserNameAndPwdoPost(data.ToJson(), SuccessCallBack, FildCallBack));

            }, () =>
            {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });

            return;
        }


        StartCoroutine(VisitorSendUpdateUserNameAndPwdoPost(userJsonString, SuccessCallBack, FildCallBack));
    }

    /// <summary>
    /// Apart from the guard's yield break the body never yields, so the whole method runs during
    /// StartCoroutine. The response arrives later through the WWWMgr callbacks.
    /// </summary>
    IEnumerator VisitorSendUpdateUserNameAndPwdoPost(string userJsonString, Action SuccessCallBack, Action<string> FildCallBack)
    {
        string userId = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            yield break;
        }


        //先修改之前的用户名和密码

        List<CanShuData> allCanshu = new List<CanShuData>();
        WWWForm wForm = new WWWForm();
        string user = SecretKeyFactory.DESEnCode(userJsonString);
        wForm.AddField("user", user);
        allCanshu.Add(new CanShuData("user", user));
        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        wForm.AddField("time_ms", time_ms);
        allCanshu.Add(new CanShuData("time_ms", time_ms));
        string nonceStr = SVJiaMiTool.GetRandon32string();
        wForm.AddField("nonceStr", nonceStr);
        allCanshu.Add(new CanShuData("nonceStr", nonceStr));
        string signstr = SVJiaMiTool.GetMiYao20Mi(allCanshu);
        wForm.AddField("sign", signstr);


        // Posts the encoded user JSON to UpdateUserInfoServlet; the response decides whether the
        // save upload follows.
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/servlet/UpdateUserInfoServlet", wForm, (www, pars) =>
        {

            string data = www.downloadHandler.text;
            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(data))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");

                    return;

                }

                if (data.IndexOf("code") != -1)
                {
                    JsonData dataJson = JsonMapper.ToObject(data);
                    string codeStr = dataJson["code"].ToString();

                    if ("fails".Equals(codeStr))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

                        return;
                    }
                }

                string DESDedata = SecretKeyFactory.DESDeCode(data);

                // Any decoded body other than "0" counts as success here. For example, "1" stores
                // the JSON locally and chains to the insert, while "0" reports the CheckNetWork
                // text.
                if (DESDedata != "0")
                {
                    // Local user info is replaced with the submitted JSON before the insert step
                    // chained next.
                    m_mgrUserInfo.SetJinxUserInfo(userJsonString);
                    //再将用户注册信息存到新账户里边去
                    VisitotInsertUserData(SuccessCallBack, FildCallBack);
                    
                }
                else
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                }


            }
            catch (Exception ex)
            {
                Debug.Log("ex===" + ex);

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            }

        }, (www, pars) =>
        {
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
        }, null,30);
    }

    /// <summary>
    /// Public, so it can also be called on its own. It uses the same id and server checks as the
    /// other entry points before starting the upload coroutine.
    /// </summary>
    public void VisitotInsertUserData( Action SuccessCallBack, Action<string> FildCallBack)
    {
        string userId = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(userId) ||userId=="-1")
        {
            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, () =>
            {
                StartCoroutine(VisitorSendInsertUserDataPost(SuccessCallBack, FildCallBack));

            }, () =>
            {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });


            return;
        }

        if (EncryptServiceImpl.sharedInstance.UrlGameServer == "http://127.0.0.1:80")
        {
            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
            {

                StartCoroutine(VisitorSendInsertUserDataPost(SuccessCallBack, FildCallBack));

            }, () => {
                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            });

            return;
        }

        StartCoroutine(VisitorSendInsertUserDataPost(SuccessCallBack, FildCallBack));
    }

    /// <summary>
    /// Builds a fresh JinxUser from the current id, the full serialized SunnyPlayerPrefs output and
    /// strChnid as the language, so the upload carries the entire local save.
    /// </summary>
    IEnumerator VisitorSendInsertUserDataPost(Action SuccessCallBack, Action<string> FildCallBack)
    {
        string userId = m_mgrUserInfo.GetJinxUserId();

        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            yield break;
        }

        JinxUser jinxUser = new JinxUser();
        string gamedata = PreviewLabs.SunnyPlayerPrefs.GetSerializedOutput();

        jinxUser.userId = userId;
        jinxUser.userData = gamedata;
        jinxUser.userLanguage = GameGate.sharedInstance.strChnid;

        string userJsonString = JsonMapper.ToJson(jinxUser);

        List<CanShuData> allCanshu = new List<CanShuData>();
        WWWForm wForm = new WWWForm();
        string userDatas = SecretKeyFactory.DESEnCode(userJsonString);
        // This request uses the field name "userData" in both the form and the signed list, unlike
        // the other requests, which use "user".
        wForm.AddField("userData", userDatas);
        allCanshu.Add(new CanShuData("userData", userDatas));
        string time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();
        wForm.AddField("time_ms", time_ms);
        allCanshu.Add(new CanShuData("time_ms", time_ms));
        string nonceStr = SVJiaMiTool.GetRandon32string();
        wForm.AddField("nonceStr", nonceStr);
        allCanshu.Add(new CanShuData("nonceStr", nonceStr));
        string signstr = SVJiaMiTool.GetMiYao20Mi(allCanshu);
        wForm.AddField("sign", signstr);


        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer+ "/Jinx/servlet/InsertUserDataServlet", wForm, (www, pars) =>
        {
            string data = www.downloadHandler.text;

            try
            {
                if (GameGate.sharedInstance.CheckISZuoBiBao(data))
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");

                    return;

                }

                if (data.IndexOf("code") != -1)
                {
                    JsonData dataJson = JsonMapper.ToObject(data);
                    string codeStr = dataJson["code"].ToString();

                    // This check compares against "false" rather than "fails", so a body whose
                    // code is "fails" is not stopped here and goes on to DES decoding.
                    if ("false".Equals(codeStr))
                    {
                        FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));

                        return;
                    }
                }

                //设置本地账号信息
                string DESDedata = SecretKeyFactory.DESDeCode(data);

                // A non-empty decoded body other than "-1" is success. ID and GAMESAVE are then
                // set from the uploaded values, so the shared client mirrors what was sent without
                // fetching it again.
                if (!string.IsNullOrEmpty(DESDedata) && DESDedata != "-1")
                {
                    JinxHttpClien.SharedJinxHttpClien().ID = jinxUser.userId;
                    JinxHttpClien.SharedJinxHttpClien().GAMESAVE = jinxUser.userData;

                    SuccessCallBack?.Invoke();
                }
                else
                {
                    FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
                }

            }
            catch (Exception ex)
            {
                Debug.Log("ex====" + ex);

                FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
            }

        }, (www, pars) =>
        {
            // Any transport error maps to the CheckNetWork text; SuccessCallBack is not invoked.
            FildCallBack?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"));
        }, null, 30);
    }
}
