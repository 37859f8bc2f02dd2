using System;

/// <summary>
/// Clock helpers and duration texts. Unit texts come from GameText.TIME_6/3/4/5 (day, hour,
/// minute, second), each a "{0}" template such as "{0}小时".
/// </summary>
public static class TimeTool
{
    public static uint GetUtcSecond()
    {
        return TimeUtils.UtcSecond;
    }

    public static DateTime GetDatetimeFromUtcsecond(uint sec)
    {
        return TimeUtils.FromEpochSeconds(sec);
    }

    public static bool IsSameDay(DateTime a, DateTime b)
    {
        return a.Date == b.Date;
    }

    /// <summary>
    /// The two largest non-zero units, filled into fmt as {0}: 3725 s with "剩余{0}" gives
    /// "剩余1小时2分", 45 s gives "剩余45秒".
    /// </summary>
    public static string FormatSecondToBestFit(uint sec, string fmt)
    {
        uint[] parts = { sec / 86400, sec / 3600 % 24, sec / 60 % 60, sec % 60 };
        string[] units = { GameText.TIME_6, GameText.TIME_3, GameText.TIME_4, GameText.TIME_5 };
        int i = 0;
        while (i < 3 && parts[i] == 0)
        {
            i++;
        }
        string text = string.Format(units[i], parts[i]);
        if (i < 3 && parts[i + 1] > 0)
        {
            text += string.Format(units[i + 1], parts[i + 1]);
        }
        return string.Format(fmt, text);
    }

    /// <summary>
    /// The duration in the largest unit that fits, rounded down: 7300 s gives "2小时", 59 s "59秒".
    /// </summary>
    public static string FormatSecondToFitUnit(uint sec, string dayFmt, string hourFmt, string minFmt, string secFmt)
    {
        if (sec >= 86400) { return string.Format(dayFmt, sec / 86400); }
        if (sec >= 3600) { return string.Format(hourFmt, sec / 3600); }
        if (sec >= 60) { return string.Format(minFmt, sec / 60); }
        return string.Format(secFmt, sec);
    }

    /// <summary>
    /// Hours, minutes and seconds as 2-digit texts: 3725 s gives "01:02:05". Hours are not
    /// wrapped into days.
    /// </summary>
    public static string FormatSecondToHMS(uint sec, string fmt = "{0}:{1}:{2}")
    {
        return string.Format(fmt, (sec / 3600).ToString("00"), (sec / 60 % 60).ToString("00"), (sec % 60).ToString("00"));
    }
}
