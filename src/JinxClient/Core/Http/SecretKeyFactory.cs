/*
 * Each call builds and disposes its own DES object, which runs .NET's default CBC mode with PKCS7
 * padding over UTF-8 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>DES with the game's own key; the cipher text travels as Base64.</summary>
public static class SecretKeyFactory
{
    /// <summary>
    /// Key and IV each need exactly 8 bytes, or the setters in Des throw.
    /// </summary>
    private static readonly byte[] Key = Encoding.ASCII.GetBytes("JinxGame");
    private static readonly byte[] IV = Encoding.ASCII.GetBytes("Jinx2019");

    private static DES Des()
    {
        DES des = DES.Create();
        des.Key = Key;
        des.IV = IV;
        return des;
    }

    public static string DESEnCode(string text)
    {
        using (DES des = Des())
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }
    }

    public static string DESDeCode(string text)
    {
        using (DES des = Des())
        {
            byte[] bytes = Convert.FromBase64String(text);
            // Text that is not Base64 throws FormatException; a wrong key or cut cipher text
            // usually fails the padding check with CryptographicException.
            return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }
    }
}
