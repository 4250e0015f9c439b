/*
 * Makes 32-character random strings and MD5 request signs that do not depend on the fields' list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>The request's sign: MD5 over its fields, sorted by name, and the game's secret.</summary>
public static class SVJiaMiTool
{
    private const string Secret = "JinxSvSecret2019";
    private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

    public static string GetRandon32string()
    {
        return new string(Enumerable.Range(0, 32).Select(_ => Chars[UnityEngine.Random.Range(0, Chars.Length)]).ToArray());
    }

    public static string GetMiYao20Mi(List<CanShuData> canShu)
    {
        // Fields b=2 and a=null give a=&b=2&key= followed by the secret; ordinal order puts
        // uppercase keys before lowercase ones.
        string text = string.Join("&", canShu.OrderBy(c => c.key, StringComparer.Ordinal).Select(c => c.key + "=" + (c.value ?? ""))) + "&key=" + Secret;
        // Uppercase hex, 32 characters.
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
