/// <summary>
/// Pairs a PeiYinType with the text key of its shown name.
/// </summary>
public class PeiYinData
{
    public string ShowNameKey;
    public PeiYinType CurPeiYinType;
}
