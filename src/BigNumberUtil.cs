using System.Collections.Generic;
using System.Numerics;

/// <summary>
/// Short texts for big numbers. Int2Str uses K, M, B, T, then aa, ab ... zz, each 1000 times the
/// last; Int2CNStr uses 万, 亿, 万亿, then 亿亿, 万亿亿 ... as Chinese composes them, each 10000
/// times the last. fullDigits is the longest digit count shown in full (-1: 3, CN 4);
/// longer values take the largest unit that fits, truncated to two decimals. keepDecimals keeps
/// both decimals ("1.50K"), without it trailing zeros drop ("1.5K", "2K"). Negatives get a leading
/// "-".
/// </summary>
public static class BigNumberUtil
{
    private static readonly string[] UNITS = BuildUnits();
    private static readonly string[] CN_UNITS = BuildCNUnits();

    public static string Int2Str(BigInteger v, bool keepDecimals = false, int fullDigits = -1)
    {
        return Format(v, keepDecimals, fullDigits < 0 ? 3 : fullDigits, 3, UNITS);
    }

    public static string Int2CNStr(BigInteger v, bool keepDecimals, int fullDigits)
    {
        return Format(v, keepDecimals, fullDigits < 0 ? 4 : fullDigits, 4, CN_UNITS);
    }

    /// <summary>
    /// Formats a plain integer string like Int2Str; text that is not an integer comes back as is.
    /// </summary>
    public static string RawStr2Str(string raw)
    {
        BigInteger v;
        return BigInteger.TryParse(raw, out v) ? Int2Str(v) : raw;
    }

    private static string Format(BigInteger v, bool keepDecimals, int fullDigits, int unitDigits, string[] units)
    {
        string sign = v.Sign < 0 ? "-" : "";
        v = BigInteger.Abs(v);
        string digits = v.ToString();
        // E.g. 1234567 has 7 digits: unit 2 (M), 1234567 * 100 / 10^6 = 123 hundredths, "1.23M".
        int idx = System.Math.Min((digits.Length - 1) / unitDigits, units.Length - 1);
        if (digits.Length <= fullDigits || idx == 0)
        {
            return sign + digits;
        }
        BigInteger hundredths = v * 100 / BigInteger.Pow(10, idx * unitDigits);
        string text = (hundredths / 100) + "." + ((int)(hundredths % 100)).ToString("00");
        if (!keepDecimals)
        {
            text = text.TrimEnd('0').TrimEnd('.');
        }
        return sign + text + units[idx];
    }

    private static string[] BuildUnits()
    {
        var lst = new List<string> { "", "K", "M", "B", "T" };
        for (char a = 'a'; a <= 'z'; a++)
        {
            for (char b = 'a'; b <= 'z'; b++)
            {
                lst.Add(a.ToString() + b);
            }
        }
        return lst.ToArray();
    }

    // Unit k stands for 10^(4k): 万 when k is odd, then one 亿 per 10^8 (k = 4 gives 亿亿).
    private static string[] BuildCNUnits()
    {
        var arr = new string[64];
        for (int k = 0; k < arr.Length; k++)
        {
            arr[k] = (k % 2 == 1 ? "万" : "") + new string('亿', k / 2);
        }
        return arr;
    }
}
