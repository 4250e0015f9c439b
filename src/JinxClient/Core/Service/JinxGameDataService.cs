using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class JinxGameDataService
{
    private static JObject languageTable;

    private static JObject LanguageTable
    {
        get
        {
            if (languageTable == null)
            {
                languageTable = JObject.Parse(Resources.Load<TextAsset>("Data/Language").text);
            }
            return languageTable;
        }
    }

    /// <summary>The text of the key in the language (the current one by default); the key itself when the table lacks it.</summary>
    public string GetLanguage(string key, string language = null)
    {
        return (string)LanguageTable[language ?? GameLanguageIP.sysLanguage]?[key] ?? key;
    }

    public List<LanguageData> GetLanguageDataList()
    {
        return LanguageTable.Properties().Select(p => new LanguageData { LanguageName = p.Name, ShowName = (string)p.Value["LanguageShowName"] }).ToList();
    }
}
