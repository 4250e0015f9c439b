/// <summary>
/// Player gender; None is the gender page's default start.
/// </summary>
public enum JinxGender
{
    None, Male, Female
}
