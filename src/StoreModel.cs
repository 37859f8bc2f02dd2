/*
 * Singleton that tracks the latest subscription expiry as UTC seconds, persists it in PlayerPrefs
 * and announces each change with SUBSCRIPTION_UPDATE. UpdateSubscriptionInfo never lowers the
 * value, and 0 means no expiry was ever recorded.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;


public sealed class StoreModel:ModelBase
{
    private static readonly StoreModel _inst = new StoreModel();

    public static StoreModel inst
    {
        get { return _inst; }
    }

    public uint subscriptionExpireTime { private set; get; }

    private StoreModel()
    {
        subscriptionExpireTime = uint.Parse(PlayerPrefs.GetString("subscription_expire_time", "0"));
    }

    public void UpdateSubscriptionInfo(List<ThirdSdk.PurchaseSubscriptData> lstSubscriptionInfo)
    {
        if (null == lstSubscriptionInfo || 0 == lstSubscriptionInfo.Count)
        {
            return;
        }
        foreach (ThirdSdk.PurchaseSubscriptData info in lstSubscriptionInfo)
        {
            if (SubInfoCache.IsSubExpired(info)) { continue; }	// 已经过期

            // Expired entries are skipped and the largest remaining expiry is kept: a stored 1000
            // with live expiries 900 and 1500 ends at 1500.
            uint u = TimeUtils.ToUtcSecond(info.ExpireDate);
            if (subscriptionExpireTime < u)
            {
                subscriptionExpireTime = u;
            }
        }

        PlayerPrefs.SetString("subscription_expire_time", subscriptionExpireTime.ToString());

        SendEvent(StoreEvent.SUBSCRIPTION_UPDATE);
    }

	public void DevExpire()
	{
		// 100 is a past time but not 0, so subscribed turns false while hasSubscribe stays true.
		subscriptionExpireTime = 100u;
		PlayerPrefs.SetString("subscription_expire_time", subscriptionExpireTime.ToString());

        SendEvent(StoreEvent.SUBSCRIPTION_UPDATE);
    }

	// 服务器时间检测是否过期
	public bool subscribed
    {
        get
        {
            if (subscriptionExpireTime > TimeUtils.UtcSecond) { return true; }
            return false;
        }
    }

	public bool hasSubscribe
	{
		get
		{
			// True for any recorded expiry, even one already past.
			if (subscriptionExpireTime != 0) { return true; }
			return false;
		}
	}
    
    public DateTime subscriptionExpireDate { get { return TimeUtils.FromEpochSeconds(subscriptionExpireTime); } }
}
