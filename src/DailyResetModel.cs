/*
 * Keeps per-day counters for roulette plays, game joins, live poster shows and VIP opens in one
 * DailyData record, stored as JSON in PlayerPrefs under "daily_reset". Login must run first. It
 * loads the record, or creates one. When the stored date is an earlier calendar day, it zeroes the
 * counters and advances LoginDay. Before Login the read properties return defaults, but the
 * On...Once methods use the cache directly and need it loaded. Each increment saves the whole
 * record at once.
 */
using System.Diagnostics.Tracing;
using super;
using UnityEngine;

/// <summary>
/// 每日操作重置的配置项
///  这里用推拉而不是监听，用户打开游戏时自动校验是否符合重置条件
///     并且懒加载对应配置项当此项内容用到时候
/// </summary>
public class DailyResetModel
{
#region Basis

    private static readonly DailyResetModel _inst;
    private DailyData _dataCache;

    static DailyResetModel()
    {
        _inst = new DailyResetModel();
    }

    private DailyResetModel()
    {
    }

    public static DailyResetModel inst { get => _inst; }

    #endregion

    public void Login()
    {
        DailyInitData();
    }

    #region Roulette
    public int RoulettePlayCnt => _dataCache?.RoulettePlayCnt ?? 0;

    /// <summary>
    /// Before any data is loaded this reports day 1, the same value as the field initializer.
    /// </summary>
    public int LoginDay => _dataCache?.LoginDay ?? 1;

    #endregion

    #region 加入游戏次数

    public int JoinGameCnt => _dataCache?.JoinGameCnt ?? 0;

    public void OnRoulettePlayOnce()
    {
        _dataCache.RoulettePlayCnt++;
        DailyData.Save(_dataCache);
    }
    
    public void OnJoinGameOnce()
    {
        _dataCache.JoinGameCnt++;
        DailyData.Save(_dataCache);
    }
    
    #endregion

    #region 显示过直播海报次数

    public int ShowLivePosterCnt => _dataCache?.ShowLivePostCnt ?? 0;

    public void OnShowLivePosterOnce()
    {
        _dataCache.ShowLivePostCnt++;
        DailyData.Save(_dataCache);
    }
    
        
    #endregion

    #region VIP开启次数
    public int VipOpenCnt => _dataCache?.VipOpenCnt ?? 0;

    public void OnVipOpenOnce()
    {
        _dataCache.VipOpenCnt++;
        DailyData.Save(_dataCache);
    }
    #endregion
    #region 数据层

    private void DailyInitData()
    {
        _dataCache = DailyData.FetchCache();
        if (_dataCache == null)
        {
            _dataCache = new DailyData();
            // A new record gets deltaDays 0, so LoginDay stays 1 and only the time stamp and
            // zeroed counters are set.
            _dataCache.Reset();
            DailyData.Save(_dataCache);
        }
        else
        {
            CheckDayChange();
        }
    }

    /// <summary>
    /// Compares dates with the time of day removed. A stamp at 23:50 and an opening at 00:10 the
    /// next day give deltaDays 1. A three-day gap adds 3 to LoginDay. LastLoginUtc changes only
    /// inside Reset, so it marks the last reset, not every login.
    /// </summary>
    private void CheckDayChange()
    {
        var lastDateTime = TimeUtils.FromEpochSeconds(_dataCache.LastLoginUtc);
        // 抹掉时分秒
        var lastDate = new System.DateTime(lastDateTime.Year, lastDateTime.Month, lastDateTime.Day);
        // 打开日期-登陆日期=登陆天数
        System.TimeSpan timeSpan = System.DateTime.Today - lastDate;
        var deltaDays = timeSpan.Days;
        // 天数大于0则更换
        if (deltaDays > 0 )
        {
            _dataCache.Reset(deltaDays);
            DailyData.Save(_dataCache);
        }
    }

    #endregion
}

[System.Serializable]
internal class DailyData
{
    public uint LastLoginUtc;   // 上次操作时间
    //------------每日上限------------
    public int LoginDay=1;
    public int RoulettePlayCnt;
    public int JoinGameCnt;
    public int ShowLivePostCnt;
    public int VipOpenCnt;

    public static void Save(DailyData data)
    {
        var jsonStr = JsonUtility.ToJson(data);
        PlayerPrefs.SetString("daily_reset", jsonStr);
    }

    public static DailyData FetchCache()
    {
        var jsonStr = PlayerPrefs.GetString("daily_reset", "");
        // An empty string means nothing has been stored yet, and the caller then builds a fresh
        // record.
        if (jsonStr == "")
        {
            return null;
        }
        else
        {
            return JsonUtility.FromJson<DailyData>(jsonStr);
        }
    }

    public void Reset(int deltaDays = 0)
    {
        // LoginDay grows by calendar days elapsed, not by logins: opening on days 1 and 4 gives 4.
        LoginDay += deltaDays;
        LastLoginUtc = TimeUtils.UtcSecond;
        RoulettePlayCnt = 0;
        JoinGameCnt = 0;
        ShowLivePostCnt = 0;
        VipOpenCnt = 0;
    }
}
