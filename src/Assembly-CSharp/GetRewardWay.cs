/// <summary>
/// How a reward was obtained; only the normal way exists.
/// </summary>
public enum GetRewardWay
{
    Normal
}
