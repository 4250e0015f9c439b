/// <summary>
/// Holds one goods id's YueKaState, as YueKaDataManager builds it from the save.
/// </summary>
public class YueKaConfig
{
    public YueKaState State;
}
