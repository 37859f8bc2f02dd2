using System.Collections.Generic;
using Analytics;
using UnityEngine;

/// <summary>
/// Game events for the analytics SDK. Each event carries its parameters, plus "version" while
/// strEvtVersion is set (the app still runs its install version). With isTest set, events are
/// only written to the log.
/// </summary>
public static class AnalysticsUtil
{
    public static bool isTest;
    public static string strEvtVersion;

    public static void CollectEvent(string evt)
    {
        Send(evt);
    }

    public static void CollectCityExpendShow(int cityType)
    {
        Send("city_expend_show", "city", cityType);
    }

    public static void CollectSold(bool hasAdRwd)
    {
        Send("sold", "ad_rwd", hasAdRwd);
    }

    /// <summary>
    /// Named like DevourerUtil's EVT_SECEN_UNLOCK: round 2, scene 3 gives "r2_openshop3".
    /// </summary>
    public static void CollectSceneUnlock(int ipoRounds, int sceneNum)
    {
        Send(string.Format("r{0}_openshop{1}", ipoRounds, sceneNum));
    }

    /// <summary>
    /// data may be null when the round has no record.
    /// </summary>
    public static void CollectSoldInfo(int round, RoundData data)
    {
        if (data == null)
        {
            Send("sold_info", "round", round);
            return;
        }
        Send("sold_info", "round", round, "total_sec", data.totalSec, "video", data.cntVideo,
            "lv_1st", data.lv1stScene, "utc_sale", data.utcSale);
    }

    public static void CollectCharLvUp(int id, int lv, int durGameInSec)
    {
        Send("char_lv_up", "id", id, "lv", lv, "game_sec", durGameInSec);
    }

    // rank: 1 week card, 2 month card; price in whole currency units, 0 when free.
    public static void OnSubNew(int rank, bool isFree, int price)
    {
        Send("sub_new", "rank", rank, "free", isFree, "price", price);
    }

    public static void OnSubRenew(int rank, bool freeToPaid, int price)
    {
        Send("sub_renew", "rank", rank, "free_to_paid", freeToPaid, "price", price);
    }

    public static void OnSubExpired(int rank, bool isFree, bool isCancelled)
    {
        Send("sub_expired", "rank", rank, "free", isFree, "cancelled", isCancelled);
    }

    /// <summary>
    /// keyValues alternate parameter names and values.
    /// </summary>
    private static void Send(string evt, params object[] keyValues)
    {
        var dict = new Dictionary<string, object>();
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
        {
            dict[(string)keyValues[i]] = keyValues[i + 1];
        }
        if (!string.IsNullOrEmpty(strEvtVersion))
        {
            dict["version"] = strEvtVersion;
        }
        if (isTest)
        {
            Debug.Log("[test event] " + evt);
            return;
        }
        AnalyticsClient.LogEvent(evt, dict);
    }
}
