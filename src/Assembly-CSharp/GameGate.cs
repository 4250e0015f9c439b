/*
 * Boots the client and holds account-level server calls. Boot shows the permission window, then
 * StartRequ fetches the server info, saves the user part and fetches the real user id; success and
 * failure both end in Booted, which runs the stored callback once. Awake publishes the instance,
 * and the static ThidID keeps the third-party id across scene rebuilds. The other methods send a
 * signed download that reloads the scene, wipe the save for a guest log-out, and bind a third id
 * onto the stored user.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PreviewLabs;
using UnityEngine;

public class GameGate : MonoBehaviour
{
    public enum Account_SDK { None, Apple, Google, Facebook }

    public static GameGate sharedInstance;

    /// <summary>The signed-in third-party id.</summary>
    public static string ThidID = "";

    public bool isgettime;
    public bool _ISLogInoldAccount;
    public bool isGameCenter;
    public JObject _svCfg;
    private Action mOnBooted;

    /// <summary>
    /// With no chosen language this reads "jinx_android_English".
    /// </summary>
    public string strChnid => AppConstant.AppChnID + "_" + GameLanguageIP.sysLanguage;

    public string urlGate => GameLanguageIP.urlGate;

    private void Awake()
    {
        sharedInstance = this;
    }

    /// <summary>The boot: the permission window, then the server's address and the player's id.</summary>
    public void Boot(PermissionWindow permissionWindow, Action onBooted)
    {
        mOnBooted = onBooted;
        // StartRequ is handed over as the window's callback, so no request starts until the window
        // is done.
        permissionWindow.ShowPermissionWindow(StartRequ);
    }

    public void StartRequ()
    {
        JinxHttpClien http = JinxHttpClien.SharedJinxHttpClien();
        http.GetSvInfo(false, () =>
        {
            // The user part is saved before the id request, so that request reads the fresh save.
            http.GetUserPartInfo().Save();
            http.GetTheRealUserID(false, () =>
            {
                // Set only on the success path; a failed boot leaves it false.
                isgettime = true;
                Booted();
            }, BootFailed);
        }, BootFailed);
    }

    private void BootFailed()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        // A failure still runs the boot callback, after the network popup, so the caller's
        // start-up never stalls.
        Booted();
    }

    private void Booted()
    {
        Action onBooted = mOnBooted;
        // Clearing before the call means the callback runs once only, and a callback that calls
        // Boot again keeps its new callback.
        mOnBooted = null;
        onBooted?.Invoke();
    }

    public static string GetCountryFromSystem()
    {
        return RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }

    /// <summary>The server line that the player chose, else the system's region's, else the first.</summary>
    public static string GetCountryInPlayerSelfSet()
    {
        string serverName = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetServerName();
        if (!string.IsNullOrEmpty(serverName))
        {
            return serverName;
        }
        string country = GetCountryFromSystem();
        // A system region such as "US" that is not a server line falls back to the first entry of
        // ServNameList.
        return GameLanguageIP.ServNameList.Contains(country) ? country : GameLanguageIP.ServNameList[0];
    }

    /// <summary>Reads the server information: the game server's address.</summary>
    public void _ParseByStr(string svInfo, bool isRefresh)
    {
        // A bad JSON text throws; a missing "game_server" key sets the address to null.
        EncryptServiceImpl.sharedInstance.UrlGameServer = (string)JObject.Parse(svInfo)["game_server"];
    }

    public bool getCfgValBool(string key)
    {
        // A null _svCfg, a missing key or a JSON null all give false.
        return (bool?)_svCfg?[key] ?? false;
    }

    /// <summary>The server's mark of a tampered client.</summary>
    public bool CheckISZuoBiBao(string response)
    {
        // A literal substring match, so the key and value must appear with no spaces around the
        // colon.
        return response != null && response.Contains("\"code\":\"zuobibao\"");
    }

    public void ShowYouCHEATme(string reason)
    {
        Debug.LogError("Cheat: " + reason);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_Cheat_Tips");
    }

    /// <summary>Loads this user's cloud row, then reloads the scene; onFail when it can't.</summary>
    public void DownLoadUserInfo(Action onFail, bool isShowTip)
    {
        string id = ((JinxUserInfoServiceImpl)JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()).GetJinxUserId();
        WWWForm form = new WWWForm();
        // Each field goes into both the form and jinxHash; the sign is computed over jinxHash
        // only, so any field added to the form must also be added to the list before signing.
        List<CanShuData> jinxHash = new List<CanShuData>();
        form.AddField("cmd", "4");
        jinxHash.Add(new CanShuData("cmd", "4"));
        form.AddField("user_id", id);
        jinxHash.Add(new CanShuData("user_id", id));
        string nonceStr = SVJiaMiTool.GetRandon32string();
        form.AddField("nonceStr", nonceStr);
        jinxHash.Add(new CanShuData("nonceStr", nonceStr));
        form.AddField("sign", SVJiaMiTool.GetMiYao20Mi(jinxHash));
        WWWMgr.instance.StartUWRPost(urlGate, form, (www, pars) =>
        {
            try
            {
                // A parse failure or an exception in ReloadUser calls onFail and skips the scene
                // reload.
                JinxHttpClien.SharedJinxHttpClien().ReloadUser(JObject.Parse(www.downloadHandler.text), true);
            }
            catch (Exception ex)
            {
                Debug.Log("ex==" + ex);
                onFail?.Invoke();
                return;
            }
            MgrLoadScene.instance.GoLoadScene();
        }, (www, pars) => onFail?.Invoke());
    }

    /// <summary>Back to a new guest: the local save and user go, and the boot gets a new id.</summary>
    public void CFLogOut(bool isReloadScene)
    {
        SunnyPlayerPrefs.DeleteAll();
        // Prefs are wiped before the services are destroyed, so no service can write the old user
        // back afterwards.
        JinxServiceFactory.SharedJinxServiceFactory().DestoryServiceFactory();
        if (isReloadScene)
        {
            // Without the reload the current scene and its UI stay up on the old user.
            MgrLoadScene.instance.GoLoadScene();
        }
    }

    public void BindThirdID(string thirdId, string channel, Action onSuccess, Action onFail)
    {
        JinxUser user = JinxUser.GetJinxUserByJson(true);
        // For example id "123" on channel "gg" is stored as "gg_123"; the local save changes
        // before the upload, so a failed upload leaves the local change in place.
        user.SetThirdId(JinxUser.ReThridId(thirdId, channel), true);
        JinxHttpClien.SharedJinxHttpClien().UpdateUserInfo(JsonConvert.SerializeObject(user), false, onSuccess, onFail);
    }

    /// <summary>The sign-in SDK's answer: the user is signed in to a third-party account.</summary>
    public void ThirdSignInSuccess(string thirdId)
    {
        // ThidID is static, so it outlives the GameGate that GoLoadScene destroys.
        ThidID = thirdId;
    }

    public void ClearThidID()
    {
        ThidID = "";
    }

    public bool _OpenLvjing()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetNeedShowLvJing();
    }
}
