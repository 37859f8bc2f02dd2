/// <summary>
/// Starts the third-party SDKs once the lobby is up.
/// </summary>
public class ThirdInit
{
    private static readonly ThirdInit _inst = new ThirdInit();

    private ThirdInit() { }

    public static ThirdInit inst
    {
        get { return _inst; }
    }

    public void Init(DelegateDef.calleeVoid onOver)
    {
        // The store's subscriptions reach the analytics cache and the model, which sends
        // SUBSCRIPTION_UPDATE.
        var lstSubscription = ThirdSdk.ThirdSDK.inst.QuerySubscriptions();
        SubInfoCache.AnalysticsAndCache(lstSubscription);
        StoreModel.inst.UpdateSubscriptionInfo(lstSubscription);
        onOver?.Invoke();
    }
}
