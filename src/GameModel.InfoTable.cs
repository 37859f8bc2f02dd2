/*
 * Loads the devourer definition table from the JSON text asset cfg/devourer_tmp into two static
 * collections: a lookup by id and a list of ids in file order. Init must run before any fetch or
 * random pick, and it clears both collections first, so calling it again reloads the table instead
 * of adding duplicates. RandomExpendId uses each entry's firmRatio as a weight for a random pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DevourerInfo 
{
	public int id;
	public float itvOutput;			//撸币间隔
	public string outBase;			//基础收益
	//特殊能力
	public string customBase;
	//参数
	public int customParam;
	//名字
	public string name;
	//声望解锁
	public string strUnlockReputation;
	//次收益筹码
	public string strUnlockCost;
	public int firmRatio;
}

[Serializable]
public class DevourerInfoSet 
{
	/// <summary>
	/// Number of definitions loaded by the last Init call.
	/// </summary>
	public static int totalCnt;

	public DevourerInfo[] devourerInfos;

	static Dictionary<int, DevourerInfo> _dictDevourerTmp = new Dictionary<int, DevourerInfo>();
	static List<int> _lstId = new List<int>();

	//初始化信息表
	public static void Init() {
		_dictDevourerTmp.Clear();
		_lstId.Clear();
		string jsonStr = (Resources.Load("cfg/devourer_tmp") as TextAsset).text;
		if (String.IsNullOrEmpty(jsonStr)) {
			return;
		}

		DevourerInfoSet set = JsonUtility.FromJson<DevourerInfoSet>(jsonStr);
		if (set != null) {
			foreach (DevourerInfo info in set.devourerInfos) {
				// Dictionary.Add throws if the table repeats an id.
				_dictDevourerTmp.Add(info.id, info);
                _lstId.Add(info.id);
            }
		}
		totalCnt = _dictDevourerTmp.Count;
	}

	//查出信息
	public static DevourerInfo FetchInfo(int id) {
		if (!_dictDevourerTmp.ContainsKey(id)) {
			return null;
		}
		return _dictDevourerTmp[id];
	}

	public static List<int> FetchIdLst() {
		return _lstId;
	}

	/// <summary>
	/// 随机获取一个外送员，用于商务消费
	/// </summary>
	/// <returns></returns>
	public static int RandomExpendId() {
        // The roll is in [0, 10000000). Weights are added up in list order, and the first id whose
        // running total passes the roll wins. For example, with weights 3000000 and 7000000, a
        // roll of 4000000 passes the first total (3000000) but is under the second (10000000), so
        // the second id is picked.
        int rateRdm = UnityEngine.Random.Range(0,10000000);
		DevourerInfo tmpInfo;
		int addExpectRateStep = 0;
		for (int i = 0; i < _lstId.Count; i++) {
			tmpInfo = _dictDevourerTmp[_lstId[i]];
			addExpectRateStep += tmpInfo.firmRatio;
			if (rateRdm < addExpectRateStep) {
				return _lstId[i];
			}
		}
		// Reached when the weights add up to no more than the roll, so rolls past the total fall
		// back to the first id.
		return _lstId[0];
	}
}
