public static class JinxGuideComService
{
    public static int CurGuideStep;

    public static void RestGuideStep()
    {
        CurGuideStep = 0;
    }
}
