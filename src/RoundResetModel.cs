/*
 * Keeps per-round statistics in PlayerPrefs as JSON. Init loads the saved RoundDataSet and selects
 * or creates the record for the current round. Time ticks and video views add to that record, and
 * OnCurSold stamps the sale, moves on to the next round, saves, and reports the finished round.
 * Init must run first, because OnCurSold and FetchRoundData use the cache without a null check,
 * while OnTimeTick and OnVideoShowedOnce return early before Init. CacheUtil is a separate generic
 * PlayerPrefs JSON helper.
 */
using GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CacheUtil
{
    public static T FetchInPrefsCache<T>(string keyPrefs, bool forceInst) where T : class, new()
    {
        string content = PlayerPrefs.GetString(keyPrefs, "");
        // A missing or empty value gives a new T when forceInst is set and null otherwise;
        // Save2PrefsCache stores null as an empty string, so it reads back the same way.
        if (string.IsNullOrEmpty(content))
        {
            if (forceInst)
            {
                return new T();
            }
            return null;
        }
        return JsonUtility.FromJson<T>(content);
    }

    public static void Save2PrefsCache(string keyPrefs, object obj)
    {
        string content = null == obj ? "" : JsonUtility.ToJson(obj);
        PlayerPrefs.SetString(keyPrefs, content);
    }
}

// 本轮售卖的局部数据容器，注意不要真实的ticker时间
public class RoundResetModel
{
	private static readonly RoundResetModel _inst = new RoundResetModel();
	public static RoundResetModel instHack;

	private RoundDataSet _dataCache;

	private RoundData _dataCurRound;



	static RoundResetModel()
	{
	}

	private RoundResetModel()
	{

	}

	public static RoundResetModel inst
	{
		get
		{
			return _inst;
		}
	}

	public void Init(int curRound)
	{
		instHack = this;

		_dataCache = RoundDataSet.FetchCache();

		ValidateCurData(curRound);
	}

	void ValidateCurData(int round)
	{
		// The round number is used as the list index: with 3 records, round 2 reuses index 2 and
		// round 3 appends a new record.
		int idx = round;
		if(_dataCache.lstRoundData.Count > idx)
		{
			_dataCurRound = _dataCache.lstRoundData[idx];
			if(null == _dataCurRound)
			{
				_dataCurRound = new RoundData(){round = round};
				_dataCache.lstRoundData[idx] = _dataCurRound;
			}
		}
		else
		{
			_dataCurRound = new RoundData(){round = round};
			_dataCache.lstRoundData.Add(_dataCurRound);
		}
	}

	/// <summary>
	/// 当前轮次卖出，开份新数据，区分没有的round数据
	/// </summary>
	public void OnCurSold(int lv1st)
	{
		// 统计采集
		int round = _dataCurRound.round;
		_dataCurRound.utcSale = TimeUtils.UtcSecond;
		_dataCurRound.lv1stScene = lv1st;

		// The finished round number was captured above because this call replaces _dataCurRound
		// with the next round's record.
		ValidateCurData(_dataCurRound.round + 1);

		AutoSave();

		AnalysticsUtil.CollectSoldInfo(round, FetchRoundData(round));
	}

	public void OnTimeTick(int deltaSec = 1)
	{
		if (null == _dataCurRound) { return; }

		_dataCurRound.totalSec += deltaSec;
	}
	
	public void OnVideoShowedOnce()
	{
		if (null == _dataCurRound) { return; }
		
		_dataCurRound.cntVideo++;
	}

	public void AutoSave()
	{
		if (null == _dataCache) { return; }

		RoundDataSet.Save(_dataCache);
	}
	
	public RoundData FetchRoundData(int round)
	{
		int idx = round;
		
		if (_dataCache.lstRoundData.Count > idx) return _dataCache.lstRoundData[idx];
		return null;
	}
}

[Serializable]
class RoundDataSet
{
	private const string KEY_PREFS = @"round_infos";

	public List<RoundData> lstRoundData;

	public static void Save(RoundDataSet data)
	{
		string content = JsonUtility.ToJson(data);
		PlayerPrefs.SetString(KEY_PREFS, content);
	}

	public static RoundDataSet FetchCache()
	{
		string content = PlayerPrefs.GetString(KEY_PREFS, "");
		if (content == "")
		{
			// A fresh set carries an empty list, so callers can read lstRoundData without a null
			// check.
			return new RoundDataSet(){lstRoundData = new List<RoundData>()};
		}
		return JsonUtility.FromJson<RoundDataSet>(content);
	}
}

[Serializable]
public class RoundData
{
	public int round;

	public int totalSec;
	public int cntVideo;
	public int lv1stScene;
	public uint utcSale;
}
