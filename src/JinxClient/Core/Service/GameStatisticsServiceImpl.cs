/*
 * Keeps player gender, a follow flag, a special-level-map number and the last save time in
 * SunnyPlayerPrefs, and maps genders to icon names and colors.
 */
using System;
using PreviewLabs;
using UnityEngine;

public class GameStatisticsServiceImpl
{
    public const string SAVEDATA_TIME_KEY_NEW = "SaveDataTimeNew";

    public JinxGender GetPlayerGender()
    {
        return (JinxGender)SunnyPlayerPrefs.Get<int>("PlayerGender");
    }

    public void SetPlayerGender(JinxGender gender)
    {
        SunnyPlayerPrefs.Set("PlayerGender", (int)gender);
        // Set on every gender write, so GetIsChangeGender reports true once any gender has been
        // chosen, even the one already stored.
        SunnyPlayerPrefs.Set("IsChangeGender", true);
    }

    public bool GetIsChangeGender()
    {
        return SunnyPlayerPrefs.Get<bool>("IsChangeGender");
    }

    public string GetGenderIconName(JinxGender gender)
    {
        // The lowercased enum name after gender_; GetGenderIconColor knows only gender_male and
        // gender_female and gives white for any other name.
        return "gender_" + gender.ToString().ToLowerInvariant();
    }

    public Color32 GetGenderIconColor(string iconName)
    {
        switch (iconName)
        {
            case "gender_male":
                return new Color32(88, 186, 255, 255);
            case "gender_female":
                return new Color32(255, 120, 120, 255);
            default:
                return new Color32(255, 255, 255, 255);
        }
    }

    public bool GetISFollowUS()
    {
        return SunnyPlayerPrefs.Get<bool>("ISFollowUS");
    }

    public void SetISFollowUS(bool isFollowUS)
    {
        SunnyPlayerPrefs.Set("ISFollowUS", isFollowUS);
    }

    public int GetIsOpenSpecialLevelMapNomber()
    {
        return SunnyPlayerPrefs.Get<int>("SpecialLevelMapNomber");
    }

    public void SetIsOpenSpecialLevelMapNomber(int nomber)
    {
        SunnyPlayerPrefs.Set("SpecialLevelMapNomber", nomber);
    }

    public void SetSaveDataTimes()
    {
        // Stored as UTC DateTime ticks, 10,000 per millisecond; rebuild it with new
        // DateTime(ticks, DateTimeKind.Utc).
        SunnyPlayerPrefs.Set(SAVEDATA_TIME_KEY_NEW, DateTime.UtcNow.Ticks);
    }

    public long GetSaveDataTimesTicks()
    {
        return SunnyPlayerPrefs.Get<long>(SAVEDATA_TIME_KEY_NEW);
    }
}
