/// <summary>
/// A static class with one method, RestGuideStep, whose body is empty.
/// </summary>
public static class JinxGuideComService
{
    public static void RestGuideStep()
    {
    }
}
