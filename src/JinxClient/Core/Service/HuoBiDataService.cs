/*
 * Keeps the diamond count in the SunnyPlayerPrefs save. A missing key reads 0, and each add is
 * written to the file at once.
 */
using PreviewLabs;

public class HuoBiDataService
{
    public int GetDiamondCount()
    {
        return SunnyPlayerPrefs.Get<int>("DiamondCount");
    }

    public void AddDiamondCount(int count)
    {
        SunnyPlayerPrefs.Set("DiamondCount", GetDiamondCount() + count);
    }
}
