public static class StringUtil
{
    /// <summary>
    /// Same contract as string.Format.
    /// </summary>
    public static string Format(string fmt, params object[] args)
    {
        return string.Format(fmt, args);
    }
}
