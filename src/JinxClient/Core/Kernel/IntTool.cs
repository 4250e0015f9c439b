namespace Core.Kernel
{
    public static class IntTool
    {
        /// <summary>The number in the text, 0 for bad text.</summary>
        public static int Parse(string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}
