/// <summary>
/// Sign-in platforms; each name other than none doubles as its channel string.
/// </summary>
public enum PlatformName
{
    none, apple, gg, fb
}
