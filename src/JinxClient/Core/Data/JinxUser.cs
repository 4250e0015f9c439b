/*
 * Keeps the account as JSON through the user-info service: GetJinxUserByJson reads it, or a blank
 * user, the setters change fields, and Save writes the whole object back. Third-party ids are
 * stored as channel_id strings in two slots, matched by the text before the first underscore.
 */
using Newtonsoft.Json;

/// <summary>The account; its field names are the JSON keys that the clients and the server use.</summary>
public class JinxUser
{
    public string id;
    public string userId;
    public string userName;
    public string passWord;
    public string nickName;
    public string picString;
    public string isSign;
    public string third_id;
    public string third_id_01;
    public string userData;
    public string userLanguage;

    /// <summary>
    /// The service must be JinxUserInfoServiceImpl, or the cast throws.
    /// </summary>
    private static JinxUserInfoServiceImpl UserInfoService => (JinxUserInfoServiceImpl)JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();

    /// <summary>The stored user, with the save's user id when withId.</summary>
    public static JinxUser GetJinxUserByJson(bool withId)
    {
        string info = UserInfoService.GetJinxUserInfo();
        // An empty save gives a new user with every field null.
        JinxUser user = string.IsNullOrEmpty(info) ? new JinxUser() : JsonConvert.DeserializeObject<JinxUser>(info);
        if (withId)
        {
            user.id = UserInfoService.GetJinxUserId();
        }
        return user;
    }

    public void Save()
    {
        UserInfoService.SetJinxUserInfo(JsonConvert.SerializeObject(this));
    }

    /// <summary>A third id "channel_id" goes into third_id, or into third_id_01 when third_id holds another channel's.</summary>
    public void SetThirdId(string thirdId, bool isSave)
    {
        if (string.IsNullOrEmpty(thirdId))
        {
            return;
        }
        // For example with third_id "gg_1", "fb_2" goes to third_id_01 and "gg_3" replaces
        // third_id; any id from a channel other than third_id's overwrites third_id_01.
        if (string.IsNullOrEmpty(third_id) || Channel(third_id) == Channel(thirdId))
        {
            third_id = thirdId;
        }
        else
        {
            third_id_01 = thirdId;
        }
        if (isSave)
        {
            Save();
        }
    }

    public bool IsBindThirdIdBy(string channel)
    {
        // A null or empty channel is never bound.
        return !string.IsNullOrEmpty(channel) && (Channel(third_id) == channel || Channel(third_id_01) == channel);
    }

    private static string Channel(string thirdId)
    {
        // For example "gg_123" gives "gg", and "gg_a_b" also gives "gg".
        return string.IsNullOrEmpty(thirdId) ? "" : thirdId.Split('_')[0];
    }

    public static string ReThridId(string id, string channel)
    {
        // An empty id gives an empty string, which SetThirdId ignores.
        return string.IsNullOrEmpty(id) ? "" : channel + "_" + id;
    }

    public static void SaveJinxUserPassWord(string userName, string passWord)
    {
        // Loads the user with the save's id, overwrites the name and password, and saves the whole
        // object.
        JinxUser user = GetJinxUserByJson(true);
        user.userName = userName;
        user.passWord = passWord;
        user.Save();
    }
}
