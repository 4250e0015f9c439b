/*
 * Keeps five device settings, each under its own PlayerPrefs key, with the two flags stored as 1
 * or 0.
 */
using UnityEngine;

/// <summary>Device-local settings, in PlayerPrefs: they stay when the save is replaced.</summary>
public class GameDataLocal
{
    public string GetPlayerLanguage()
    {
        // Empty text until set.
        return PlayerPrefs.GetString("PlayerLanguage");
    }

    public void SetPlayerLanguage(string language)
    {
        PlayerPrefs.SetString("PlayerLanguage", language);
    }

    public PeiYinType GetPeiYinType()
    {
        // A missing key reads 0, giving the PeiYinType with value 0; the cast accepts any stored
        // int.
        return (PeiYinType)PlayerPrefs.GetInt("PeiYinType");
    }

    public void SetPeiYinType(PeiYinType peiYinType)
    {
        PlayerPrefs.SetInt("PeiYinType", (int)peiYinType);
    }

    public bool NeedShowPermissionWindow()
    {
        // A missing key counts as 1, so the window shows until it is set false; a missing
        // NeedShowLvJing counts as false.
        return PlayerPrefs.GetInt("NeedShowPermissionWindow", 1) == 1;
    }

    public void SetNeedShowPermissionWindow(bool need)
    {
        PlayerPrefs.SetInt("NeedShowPermissionWindow", need ? 1 : 0);
    }

    public string GetServerName()
    {
        return PlayerPrefs.GetString("ServerName");
    }

    public void SetServerName(string serverName)
    {
        PlayerPrefs.SetString("ServerName", serverName);
    }

    public bool GetNeedShowLvJing()
    {
        return PlayerPrefs.GetInt("NeedShowLvJing") == 1;
    }

    public void SetNeedShowLvJing(bool need)
    {
        PlayerPrefs.SetInt("NeedShowLvJing", need ? 1 : 0);
    }
}

namespace Logic
{
}
