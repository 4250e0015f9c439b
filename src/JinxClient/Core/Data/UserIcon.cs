/// <summary>
/// Names a head icon; UserIconDataService fills both fields with the sprite name.
/// </summary>
public class UserIcon
{
    public string IconName;
    public string UniqueId;
}
