/// <summary>
/// Modules that have a guide; each name forms its save key.
/// </summary>
public enum JiangXiaoBaiXiaoBaiModule
{
    SettingPage
}
