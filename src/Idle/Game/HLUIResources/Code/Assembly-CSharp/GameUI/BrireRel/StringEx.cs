using Core.Kernel;
using Core.Kernel.Cipher;

namespace BrireRel
{
    public static class StringEx
    {
        /// <summary>The plain text of a stored value.</summary>
        public static string LianHuaQingWenstr(this string text)
        {
            return Base64Ex.Decode(text);
        }

        /// <summary>The stored form of a plain value.</summary>
        public static string BoJiBan(this string text)
        {
            return Base64Ex.Encode(text);
        }

        public static int Parse(this string text)
        {
            return IntTool.Parse(text);
        }
    }
}
