using PreviewLabs;

public class ShanZhiDataService
{
    /// <summary>The equipment data were tampered with: an equipment level no player can reach.</summary>
    public bool isShaBi()
    {
        return SunnyPlayerPrefs.Get<int>("EquipLevel") >= 99999;
    }
}
