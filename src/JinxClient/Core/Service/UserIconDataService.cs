/*
 * Looks up default icon names, wraps sprite names as UserIcon, and keeps the equipped icon id and
 * icon flags in SunnyPlayerPrefs.
 */
using System.Collections.Generic;
using PreviewLabs;

public class UserIconDataService
{
    public string GetMoRenICON(int index = 0)
    {
        // Index 0 is the first default icon; an index outside the list throws
        // ArgumentOutOfRangeException.
        return BrireRel.SingleTon<UserIconConfigService>.ShareSingleTon.GetMorenUserIconList()[index];
    }

    public UserIcon GetUserIconBySpriteName(string spriteName)
    {
        // Uses the sprite name as both name and unique id.
        return new UserIcon { IconName = spriteName, UniqueId = spriteName };
    }

    public void SetCurEquipedUserIconId(string iconId)
    {
        SunnyPlayerPrefs.Set("CurEquipedUserIconId", iconId);
    }

    public bool GetEntryChangeUseIcon()
    {
        return SunnyPlayerPrefs.Get<bool>("EntryChangeUseIcon");
    }

    public void SetEntryChangeUseIcon(bool value)
    {
        SunnyPlayerPrefs.Set("EntryChangeUseIcon", value);
    }

    /// <summary>Some icon was unlocked and not yet seen.</summary>
    public bool GetAllUserIconHaveNew()
    {
        return SunnyPlayerPrefs.Get("NewUserIcons", new List<string>()).Count > 0;
    }
}
