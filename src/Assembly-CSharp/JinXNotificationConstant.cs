/// <summary>Notifications reach an observer by SendMessage of their name: an observed name is its handler's.</summary>
public static class JinXNotificationConstant
{
    public const string JINX_SETTING_UI_ChangeNickName = "ChangeNickName";
    public const string JINX_SETTING_RETURN_BTN_PAGE = "ReturnToButtonPage";
    public const string JINX_SETTING_UI_SHOW_PASSWORD_TIP = "JinxSettingUIShowPasswordTip";
    public const string JINX_SETTING_UI_HIDE_PASSWORD_TIP = "JinxSettingUIHidePasswordTip";
    public const string REFRESH_HEADICON = "RefreshHeadIcon";
    public const string JINX_HOME_REFRESH_NICKNAME = "RefreshNickName";
}

namespace Jinx_Rule_And_Data_Define
{
}

namespace Jinx_CommonV2_Defines
{
}
