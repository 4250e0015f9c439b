/*
 * Holds the PeiYinType saved in GameDataLocal, read when the service is built and again by
 * ReloadAudioSource; PlayYinXiao writes the sound name and volume to the log.
 */
using UnityEngine;

public class AudioService
{
    /// <summary>The voice whose clips are loaded.</summary>
    public PeiYinType CurPeiYinType { get; private set; } = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();

    public void PlayYinXiao(string soundName, float volume)
    {
        Debug.Log("Sound " + soundName + " volume " + volume);
    }

    public void ReloadAudioSource()
    {
        CurPeiYinType = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();
    }
}
