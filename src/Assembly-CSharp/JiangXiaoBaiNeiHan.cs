using PreviewLabs;

public static class JiangXiaoBaiNeiHan
{
    /// <summary>The module's guide is over.</summary>
    public static bool GetXiaoBaiAllWan(JiangXiaoBaiXiaoBaiModule module)
    {
        return SunnyPlayerPrefs.Get<bool>("JiangXiaoBai_" + module);
    }
}
