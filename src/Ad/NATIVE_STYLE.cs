namespace Ad
{
    /// <summary>
    /// Layout of a native ad shown through INativeWrapper.Show.
    /// </summary>
    public enum NATIVE_STYLE
    {
        SMALL,
        MEDIUM,
        LARGE,
    }
}
