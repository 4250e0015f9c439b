/*
 * Shows the chosen app icon name from PlayerPrefs, "Default" when unset; a choice asks through the
 * handed-in warning and stores the name only if its confirm action runs.
 */
using System;
using UnityEngine;

public class SettingPageChangeAppIcon : MonoBehaviour
{
    private const string APP_ICON_KEY = "AppIcon";

    [SerializeField] private UILabel LabCurAppIcon;

    private Action<string, string, Action, string> mShowWarning;

    public void InitAppIconManager(Action<string, string, Action, string> showWarning)
    {
        mShowWarning = showWarning;
        LabCurAppIcon.text = PlayerPrefs.GetString(APP_ICON_KEY, "Default");
    }

    private void ChooseAppIcon(string iconName)
    {
        string tips = JinxServiceFactory.SharedJinxServiceFactory().GetJinxGameDataService().GetLanguage("ChangeAppIcon_Confirm");
        // Passes the tips text, the icon name, the confirm action and an empty string;
        // InitAppIconManager must run first.
        mShowWarning(tips, iconName, () =>
        {
            PlayerPrefs.SetString(APP_ICON_KEY, iconName);
            LabCurAppIcon.text = iconName;
        }, "");
    }
}
