/// <summary>One signed field of a request.</summary>
public class CanShuData
{
    public string key;
    public string value;

    public CanShuData(string key, string value)
    {
        this.key = key;
        this.value = value;
    }
}
