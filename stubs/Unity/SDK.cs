// Stand-ins for the SDK bridges: Facebook and Game Center sign-in, QiXun ads, Flurry analytics, the Alnenor account SDK.
// Plain stand-ins: nobody is signed in, the ad SDK knows no country, events are only logged.
using System;
using UnityEngine;

public class BaseSDKManager<T> where T : new()
{
    static T instance;
    public static T ShareInstance => instance ??= new T();
}

public class FacebookSDKManager : BaseSDKManager<FacebookSDKManager>
{
    public void RetrieveLoginStatus(Action onRetrieved)
    {
        Debug.Log("Facebook: no account is signed in");
        onRetrieved?.Invoke();
    }
}

public class SDKGameCenter
{
    public bool m_isThird;

    /// <summary>The device's id, made once and kept in PlayerPrefs.</summary>
    public string uuid
    {
        get
        {
            if (!PlayerPrefs.HasKey("SDKGameCenter_uuid")) PlayerPrefs.SetString("SDKGameCenter_uuid", Guid.NewGuid().ToString("N"));
            return PlayerPrefs.GetString("SDKGameCenter_uuid");
        }
    }

    public void SignOut(Action onSignedOut)
    {
        m_isThird = false;
        onSignedOut?.Invoke();
    }
}

public static class QiXunADManager
{
    public static string GetIPCountryFormQiXunSDK() => "";
}

public static class FlurryStatisticsGame
{
    static void Event(string name, params object[] args) => Debug.Log("Flurry " + name + " " + string.Join(",", args));
    public static void Setting_Btn_Signup_info(int a, int b, int c, int d, int e) => Event(nameof(Setting_Btn_Signup_info), a, b, c, d, e);
    public static void Diamond_Get_Way_SettingSignUp(int count) => Event(nameof(Diamond_Get_Way_SettingSignUp), count);
    public static void NewbieStartGame(string step) => Event(nameof(NewbieStartGame), step);
    public static void SetTalkingDataAccount() => Event(nameof(SetTalkingDataAccount));
    public static void Setting_Btn_UpdateName() => Event(nameof(Setting_Btn_UpdateName));
}

public static class AlnenorAccountManger
{
    public static void SetUserOpenID(string openId)
    {
    }

    public static void SetUserLoginType(Enum loginType)
    {
    }
}
