public static class GuidePanleSFX
{
    /// <summary>The guide panel's sounds are off.</summary>
    public static bool StopALLNoise;
}
