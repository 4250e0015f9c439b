/*
 * Holds the app's fixed links and channel id, and maps sign-in platforms between strings, the
 * PlatformName enum and channel names.
 */
using System;

public static class AppConstant
{
    public static string YinSiUrl = "https://www.example.com/jinx/privacy.html";
    public static string YongHuXieYiUrl = "https://www.example.com/jinx/terms.html";
    public static string AppChnID = "jinx_android";

    public static PlatformName CurrentPlatformName { get; set; }

    /// <summary>The channel of the platform signed in with; none by default.</summary>
    public static string ThirdChannelName => GetThirdChannelNameByPlatformName(CurrentPlatformName);

    public static PlatformName GetPlatformNameFromStr(string platformName)
    {
        PlatformName platform;
        // Enum.TryParse matches names with case, so "gg" gives gg but "GG" or null gives none;
        // numeric text such as "2" also parses, here to gg.
        return Enum.TryParse(platformName, out platform) ? platform : PlatformName.none;
    }

    public static string GetThirdChannelNameByPlatformName(PlatformName platformName)
    {
        // Every value but none becomes its own name, for example gg gives "gg"; none gives an
        // empty channel.
        return platformName == PlatformName.none ? "" : platformName.ToString();
    }
}

namespace Bridge
{
}
