/*
 * Saves the given guide index under GuideIndex in SunnyPlayerPrefs.
 */
using PreviewLabs;

public class NewbieGuideService
{
    public void SetGuideIndex(int index)
    {
        SunnyPlayerPrefs.Set("GuideIndex", index);
    }
}
