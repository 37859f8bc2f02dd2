using System;

/// <summary>
/// Unix time in whole seconds (uint), the clock of every saved timestamp.
/// </summary>
public static class TimeUtils
{
    public static uint UtcSecond
    {
        get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    /// <summary>
    /// A Local or Unspecified time is read as local time. Times outside the uint range are clamped
    /// (before 1970 gives 0).
    /// </summary>
    public static uint ToUtcSecond(DateTime dt)
    {
        long sec = new DateTimeOffset(dt.ToUniversalTime()).ToUnixTimeSeconds();
        return (uint)Math.Max(0L, Math.Min(uint.MaxValue, sec));
    }

    /// <summary>
    /// Local time, so calendar fields compare with DateTime.Today.
    /// </summary>
    public static DateTime FromEpochSeconds(uint sec)
    {
        return DateTimeOffset.FromUnixTimeSeconds(sec).LocalDateTime;
    }
}
