/// <summary>
/// Card state; views show the badge for any value but None.
/// </summary>
public enum YueKaState
{
    None, Active
}
