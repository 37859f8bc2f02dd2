/*
 * Holds the serializable per-devourer player state that GameModel stores as JSON through
 * DevourerSet. Each BigInteger field has a string twin. GameModel's save path converts to these
 * strings before writing, and its load path passes the loaded array to DevourerUtil afterwards.
 */
using LitJson;
using System;
using System.Numerics;
using UnityEngine;

[Serializable]
public class Devourer 
{
	public int id;
	public int lv;		//当前等级
	public float secLastOutput;
    public uint utcLastOutput;
    public float aCdRate = 1;   //成就CD加速比例
    public int aLv;         //成就等级
    public BigInteger bAccumulateCoin;      //累计撸币数
    public string strAccumulateCoin;
    public BigInteger bAProfitRate;        //成就收益
    public string strAProfitRate;

	public bool autoCollect;	//是否自动撸币开关

	/// <summary>
	/// Income for one collection: the base value times the ad multiplier, the reputation multiplier
	/// and the expend multiplier for this id. The property below is the same product without the ad
	/// multiplier.
	/// </summary>
	public BigInteger bUnitIncome {
        get {
            return bUnitIncomeBase * GlobalDef.rateAdProfit * GlobalDef.rateReputationProfit * ExpendModel.EXPEND_MULTI_VALUE[id];
        }
    }
    public BigInteger bUnitIncomeWithoutAdMulti
    {
        get
        {
            return bUnitIncomeBase * GlobalDef.rateReputationProfit * ExpendModel.EXPEND_MULTI_VALUE[id];
        }
    }
    public BigInteger bUnitIncomeBase;		//基础单次 （不包含奖励广告倍数加成）
	public string strUnitIncomeBase;

	public float ivtOutput;			//撸币时间间隔
}

[Serializable]
public class DevourerSet 
{
	public Devourer[] devourers;
}
