using AdNetwork;

/// <summary>
/// Ad SDK layer under ADTrader: starts the ad network, passes its readiness changes up and
/// preloads the rewarded videos when the app starts.
/// </summary>
public class AdAgent
{
    private static readonly AdAgent _inst = new AdAgent();

    public static AdAgent inst
    {
        get { return _inst; }
    }

    private bool _hasInit;

    private AdAgent()
    {
    }

    /// <summary>
    /// Safe to call again; ADTrader calls it before its first request.
    /// </summary>
    public void InitAd()
    {
        if (_hasInit)
        {
            return;
        }
        _hasInit = true;
        AdClient.onReadyChanged += ADTrader.inst.OnReadyChanged;
        AdClient.Init();
    }

    public void AppStart()
    {
        foreach (string scene in ADTrader.VIDEO_SCENES)
        {
            ADTrader.inst.Load(scene);
        }
    }
}
