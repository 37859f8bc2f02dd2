/// <summary>
/// Store product ids for a weekly and a monthly subscription and four coin packs; SUB_ID_LIST holds
/// the week id then the month id, and FREE_TRIAL_DAYS has one entry of 3 for each.
/// </summary>
public static class IAPProductId
{
    public const string SUBSCRIPTION_WEEK = "com.alvivik.app.jigsaw.weekcard01";	// 周卡
    public const string SUBSCRIPTION_MONTH = "com.alvivik.app.jigsaw.monthcard01";	// 月卡

    public const string COIN_400 = "com.alvivik.app.jigsaw.coin_400";
    public const string COIN_2200 = "com.alvivik.app.jigsaw.coin_2200";
    public const string COIN_5500 = "com.alvivik.app.jigsaw.coin_5500";
    public const string COIN_12000 = "com.alvivik.app.jigsaw.coin_12000";

    public static readonly int[] FREE_TRIAL_DAYS = {3, 3};
    public static readonly string[] SUB_ID_LIST = {SUBSCRIPTION_WEEK, SUBSCRIPTION_MONTH};
}
