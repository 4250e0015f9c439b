/*
 * Detects Arabic script: true when any character lies in the block U+0600 to U+06FF.
 */
using System.Linq;

namespace BrireRel
{
    public static class ArabicCharChecker
    {
        public static bool IsArabicText(string text)
        {
            return text.Any(c => c >= '\u0600' && c <= '\u06FF');
        }
    }
}
