using System.Numerics;
using FairyGUI;
using UI.Common;

/// <summary>
/// The idle-income heartbeat. Every frame it pays the businesses whose interval has passed (auto
/// collect) or piles their income up for a tap; every second it counts play time, expires the ad
/// multiplier and saves. The two static tickers let views follow the same beats.
/// </summary>
public class GrowthManager
{
    private static readonly GrowthManager _inst = new GrowthManager();

    public static event DelegateDef.calleeVoid calleeSecTicker;
    public static event DelegateDef.calleeVoid calleeRenderTicker;

    private bool _hasInit;
    private uint _secOffline;

    private GrowthManager() { }

    public static GrowthManager inst
    {
        get { return _inst; }
    }

    /// <summary>
    /// Runs on every main window init; the timers start only once.
    /// </summary>
    public void Init()
    {
        if (_hasInit)
        {
            return;
        }
        _hasInit = true;
        // The last second played was saved by the previous session; the gap is the time away.
        uint leaveUtc;
        if (uint.TryParse(UnityEngine.PlayerPrefs.GetString("leave_utc", ""), out leaveUtc) && leaveUtc < TimeUtils.UtcSecond)
        {
            _secOffline = TimeUtils.UtcSecond - leaveUtc;
        }
        Timers.inst.Add(1f, -1, OnSecTick);
        Timers.inst.AddUpdate(OnRenderTick);
    }

    /// <summary>
    /// The seconds away at start-up, handed out once.
    /// </summary>
    public uint TakeOfflineSec()
    {
        uint sec = _secOffline;
        _secOffline = 0;
        return sec;
    }

    private void OnRenderTick(object param)
    {
        var model = GameModel.instHack;
        float now = UnityEngine.Time.realtimeSinceStartup;
        BigInteger income = 0;
        foreach (var inst in model.FetchAllDevourer())
        {
            if (DevourerUtil.CanOutput(inst))
            {
                income += DevourerUtil.ProcessOutput(inst, now);
            }
        }
        model.AddCoin(income);
        calleeRenderTicker?.Invoke();
    }

    private void OnSecTick(object param)
    {
        var model = GameModel.instHack;
        model.durGameInSec++;
        RoundResetModel.inst.OnTimeTick(1);
        // Only the start-up load resets the rate otherwise, so an expired x3 ends here.
        if (GlobalDef.rateAdProfit != 1 && model.adMultiEndUtc <= TimeUtils.UtcSecond)
        {
            DevourerUtil.UpdateAdProfit(false);
        }
        model.SaveDevourers();
        RoundResetModel.inst.AutoSave();
        UnityEngine.PlayerPrefs.SetString("leave_utc", TimeUtils.UtcSecond.ToString());
        UIInScreenProbe.OnCheckTimeTicker();
        calleeSecTicker?.Invoke();
    }
}
