/// <summary>
/// Voice languages: English or Chinese.
/// </summary>
public enum PeiYinType
{
    English, Chinese
}
