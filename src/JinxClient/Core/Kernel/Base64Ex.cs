/*
 * Converts text to and from Base64 of its UTF-8 bytes; Decode throws FormatException on text that
 * is not Base64.
 */
using System;
using System.Text;

namespace Core.Kernel.Cipher
{
    public static class Base64Ex
    {
        public static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Decode(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
    }
}
