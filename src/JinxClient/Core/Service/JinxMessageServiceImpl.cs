using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PreviewLabs;

public class JinxMessageServiceImpl
{
    /// <summary>The language of the mails: the player's, where mails are written in it, else English.</summary>
    public static string EmailLanguageCheck(string language)
    {
        return language == "Chinese" ? language : "English";
    }

    public void ResetAllMsg(JObject messages)
    {
        SunnyPlayerPrefs.Set("AllMsg", messages.ToString(Formatting.None));
    }
}
