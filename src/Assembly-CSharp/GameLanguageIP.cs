using Newtonsoft.Json.Linq;
using UnityEngine;

public static class GameLanguageIP
{
    private static readonly JObject Setting = JObject.Parse(Resources.Load<TextAsset>("Config/GameSetting").text);

    /// <summary>The gate's address, from the game's settings file.</summary>
    public static string urlGate = (string)Setting["urlGate"];

    /// <summary>The server lines.</summary>
    public static string[] ServNameList = Setting["servers"].ToObject<string[]>();

    /// <summary>The language in use: the player's choice, else English.</summary>
    public static string sysLanguage
    {
        get
        {
            string language = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPlayerLanguage();
            return string.IsNullOrEmpty(language) ? "English" : language;
        }
    }
}

namespace dataconfig
{
}
