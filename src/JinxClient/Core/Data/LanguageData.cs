/// <summary>
/// Pairs a language table's key with the name shown for that language.
/// </summary>
public class LanguageData
{
    public string LanguageName;
    public string ShowName;
}
