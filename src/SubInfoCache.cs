/*
 * Keeps a snapshot of each subscription's product id, expiry and free flag in PlayerPrefs, and
 * compares it with the store's records to report new, renewed and expired subscriptions to
 * analytics. AnalysticsAndCache then replaces the whole snapshot list with the current records, so
 * a product missing from a call is dropped from the cache. StoreModel also calls IsSubExpired to
 * skip expired entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SubInfoCache
{
    private const string KEY_PREFS = "sub_local_info";

    public List<SubLocalInfo> lstInfo;

    private static SubInfoCache FetchInfo()
    {
        // A missing key or empty value yields null; the caller then starts from an empty cache
        // whose null lstInfo FetchLocalInfo treats as no match.
        if (!PlayerPrefs.HasKey(KEY_PREFS)) { return null; }
        string content = PlayerPrefs.GetString(KEY_PREFS, "");
        if (string.IsNullOrEmpty(content)) { return null; }

        return JsonUtility.FromJson<SubInfoCache>(content);
    }
    public static void Save(SubInfoCache cache)
    {
        string content = JsonUtility.ToJson(cache);
        PlayerPrefs.SetString(KEY_PREFS, content);
    }

    private static SubLocalInfo FetchLocalInfo(string id, SubInfoCache cache)
    {
        if (null == cache.lstInfo) { return null; }
        foreach (var info in cache.lstInfo)
        {
            if (null == info) { continue; }
            if (info.id == id)
            {
                return info;
            }
        }
        return null;
    }

    public static void AnalysticsAndCache(List<ThirdSdk.PurchaseSubscriptData> lstSubscriptionInfo)
    {
        SubInfoCache cache = FetchInfo();
        if (null == cache)
        {
            cache = new SubInfoCache();
        }

        SubLocalInfo local;
        SubLocalInfo last;
        int rankSub;

        List<SubLocalInfo> lstLocalInfo = new List<SubLocalInfo>();

        foreach (var rmt in lstSubscriptionInfo)
        {
            last = FetchLocalInfo(rmt.ProductId, cache);	// 被统计过，所以是last
            rankSub = SubProductId2Rank(rmt.ProductId);		// 转换为rank

            // The checks run in order: no snapshot means new, a later remote expiry means renewal,
            // and the expired branch is reached only when the expiry did not move later, such as
            // the free flag flipping on an expiry already past.
            if (SubLocalInfo.IsNew(last, rmt))
            {
                // Free periods report price 0; otherwise decimal.ToInt32 truncates the store
                // price, so 4.99 reports 4.
                AnalysticsUtil.OnSubNew(rankSub, rmt.IsFree, rmt.IsFree ? 0 : decimal.ToInt32(ThirdSdk.ThirdSDK.inst.GetIapPriceDetailInfo(rmt.ProductId).Price));
            }
            else if (SubLocalInfo.IsRenew(last, rmt))
            {
                // The second argument is true when the snapshot was a free trial and the new
                // period is paid.
                AnalysticsUtil.OnSubRenew(rankSub, last.isFree && !rmt.IsFree, rmt.IsFree ? 0 : decimal.ToInt32(ThirdSdk.ThirdSDK.inst.GetIapPriceDetailInfo(rmt.ProductId).Price));
            }
            else if (SubLocalInfo.IsDataChange(last, rmt) && IsSubExpired(rmt))
            {
                AnalysticsUtil.OnSubExpired(rankSub, rmt.IsFree, rmt.IsCancelled);
            }
            local = SubLocalInfo.Rmt2Local(rmt);
            lstLocalInfo.Add(local);
        }
        cache.lstInfo = lstLocalInfo;
        Save(cache);
    }

    private static int SubProductId2Rank(string id)
    {
        if (id == IAPProductId.SUBSCRIPTION_WEEK) { return 1; }
        return 2;
    }

    public static bool IsSubExpired(ThirdSdk.PurchaseSubscriptData info)
    {
        if (null == info) { return true; }
        // A null record counts as expired, and an expiry equal to now is not yet expired.
        return DateTime.Compare(info.ExpireDate.ToLocalTime(), DateTime.Now.ToLocalTime()) < 0;
    }
}

[Serializable]
public class SubLocalInfo
{
    public string id;
    public uint expTime;
    public bool isFree;

    public static bool IsNew(SubLocalInfo local, ThirdSdk.PurchaseSubscriptData rmt)
    {
        if (null == rmt) { return false; }

        if (null == local) { return true; }
        return false;
    }

    public static bool IsRenew(SubLocalInfo local, ThirdSdk.PurchaseSubscriptData rmt)
    {
        if (null == local || null == rmt) { return false; }

        if (local.expTime < TimeUtils.ToUtcSecond(rmt.ExpireDate))
        {
            return true;
        }
        return false;

    }

    public static bool IsDataChange(SubLocalInfo local, ThirdSdk.PurchaseSubscriptData rmt)
    {
        if (null == rmt) { return false; }
        if (null == local && null != rmt) return true;
        return local.isFree != rmt.IsFree || local.expTime != TimeUtils.ToUtcSecond(rmt.ExpireDate);
    }

    public static SubLocalInfo Rmt2Local(ThirdSdk.PurchaseSubscriptData rmt)
    {
        return new SubLocalInfo() { id = rmt.ProductId, expTime = TimeUtils.ToUtcSecond(rmt.ExpireDate), isFree = rmt.IsFree };
    }
}
