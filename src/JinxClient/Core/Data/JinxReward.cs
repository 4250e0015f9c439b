/// <summary>
/// One reward: a type code and its count.
/// </summary>
public class JinxReward
{
    public string rewardType;
    public int rewardCount;
}
