using PreviewLabs;

public class ZuoLuoDataService
{
    /// <summary>The weapon data were tampered with: a weapon level no player can reach.</summary>
    public bool GetisTuFei()
    {
        return SunnyPlayerPrefs.Get<int>("WeaponLevel") >= 99999;
    }
}
