/*
 * Reads and writes the user's id, the user JSON, a nickname-change flag and a data id in
 * SunnyPlayerPrefs; CheckAndResetData makes the JSON's id match the stored user id.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PreviewLabs;

public class JinxUserInfoServiceImpl : JinxUserInfoService
{
    private const string USER_ID_KEY = "JinxUserId";
    private const string USER_INFO_KEY = "JinxUserInfo";
    private const string USER_DATA_ID_KEY = "JinxUserDataId";
    private const string NICKNAME_CHANGE_KEY = "JinxNickNameIsChange";

    public bool GetUserIsLogIn()
    {
        // Exact, case-sensitive match with the text true; anything else means not signed in.
        return JinxUser.GetJinxUserByJson(false).isSign == "true";
    }

    public string GetJinxUserInfo()
    {
        return SunnyPlayerPrefs.Get<string>(USER_INFO_KEY);
    }

    public void SetJinxUserInfo(string userJson)
    {
        SunnyPlayerPrefs.Set(USER_INFO_KEY, userJson);
    }

    public bool GetNickNameIsChange()
    {
        return SunnyPlayerPrefs.Get<bool>(NICKNAME_CHANGE_KEY);
    }

    public void SetNickNameIsChange(bool isChange)
    {
        SunnyPlayerPrefs.Set(NICKNAME_CHANGE_KEY, isChange);
    }

    public string GetJinxUserId()
    {
        return SunnyPlayerPrefs.Get(USER_ID_KEY, "");
    }

    public void SetJinxUserId(string id)
    {
        SunnyPlayerPrefs.Set(USER_ID_KEY, id);
    }

    public void DeletJinxUserDataId()
    {
        SunnyPlayerPrefs.DeleteKey(USER_DATA_ID_KEY);
    }

    /// <summary>After the save's user id is reset, the stored user takes that id.</summary>
    public void CheckAndResetData()
    {
        string info = GetJinxUserInfo();
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        // Throws if the stored text is not a JSON object.
        JObject user = JObject.Parse(info);
        // A stored id of 5 against a user id of 7 saves the JSON back compact with id 7; an absent
        // id field reads as null and is filled in. Equal ids write nothing.
        if ((string)user["id"] != GetJinxUserId())
        {
            user["id"] = GetJinxUserId();
            SetJinxUserInfo(user.ToString(Formatting.None));
        }
    }
}
