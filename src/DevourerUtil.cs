/*
 * Runs each devourer's economy: timed output and collection, exponential upgrade costs, affordable
 * levels, per-second income, ad windows, and BigInteger/string conversion for saving. Cost helpers
 * memoise results in one static dictionary, with -1 as the miss sentinel. Each Devourer carries
 * its own output clock: secLastOutput on the realtime clock, utcLastOutput in UTC seconds and
 * ivtOutput as the interval. BatchCvtInit rebuilds that clock after loading, and ProcessOutput
 * advances it.
 */
using System.Numerics;

public class DevourerUtil {
    //计算以及转换
    private const string KEY_NEXT_LV_CST = "nextLvCst_{0}_{1}";
    private const string KEY_DELTA_PARAM_4_CST = "deltaParam_{0}_{1}";

    /// <summary>
    /// The two key prefixes keep next-level costs (id, lv) and series factors (id, delta) apart.
    /// Entries are overwritten in place and are not removed in this class.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, BigInteger> _dictOptiomzeCached = new System.Collections.Generic.Dictionary<string, BigInteger>();
    
    /// <summary>
    /// 为计算指数优化缓存 cst（customParam) 下一级每次倍率是cst/1k
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <param name="bValue"></param>
    private static void CachedNextLvCustom(int id, int lv, BigInteger bValue)
    {
        string key = StringUtil.Format(KEY_NEXT_LV_CST, id, lv);
        if (_dictOptiomzeCached.ContainsKey(key))
        {
            _dictOptiomzeCached[key] = bValue;
        }
        else
        {
            _dictOptiomzeCached.Add(key, bValue);
        }
    }

    private static BigInteger FetchNextLvCustom(int id, int lv)
    {
        string key = StringUtil.Format(KEY_NEXT_LV_CST, id, lv);
        if (_dictOptiomzeCached.ContainsKey(key))
        {
            return _dictOptiomzeCached[key];
        }
        return -1;
    }

    private static void CachedCstDeltaParam(int id, int delta, BigInteger bValue)
    {
        string key = StringUtil.Format(KEY_DELTA_PARAM_4_CST, id, delta);
        if (_dictOptiomzeCached.ContainsKey(key))
        {
            _dictOptiomzeCached[key] = bValue;
        }
        else
        {
            _dictOptiomzeCached.Add(key, bValue);
        }
    }

    private static BigInteger FetchCstDeltaParam(int id, int lv)
    {
        string key = StringUtil.Format(KEY_DELTA_PARAM_4_CST, id, lv);
        if (_dictOptiomzeCached.ContainsKey(key))
        {
            return _dictOptiomzeCached[key];
        }
        return -1;
    }

    public static bool CanOutput(Devourer inst)
    {
        if (inst.secLastOutput + inst.ivtOutput > UnityEngine.Time.realtimeSinceStartup)
        {
            return false;
        }

        if (inst.autoCollect)
        {
            return true;
        } else
        {
            // A hand-collected devourer holds at most one pending batch. It produces again only
            // once bAccumulateCoin is back to zero.
            return inst.bAccumulateCoin == 0;
        }
    }

    public static bool CanCollectByHand(Devourer inst)
    {
        return inst != null && inst.bAccumulateCoin > 0;
    }

    /// <summary>
    /// 处理当次提交
    /// 结算挂机时间并计算收取金币，若无自动收取获取则只实现金币提交
    /// </summary>
    /// <param name="inst"></param>
    /// <param name="curTimeInSec"></param>
    /// <returns></returns>
	public static BigInteger ProcessOutput(Devourer inst, float curTimeInSec)
    {
        BigInteger result = 0;
        if (inst.autoCollect)
        {
            // Pays every whole interval since the last output and keeps the remainder. With
            // ivtOutput 3 and 10 s elapsed, count is 3 and deltaSec is 1, so three units of income
            // are paid and secLastOutput is set 1 s before now.
            float deltaSec = curTimeInSec - inst.secLastOutput;
            int count = (int)(deltaSec / inst.ivtOutput);
            deltaSec %= inst.ivtOutput;

            inst.bAccumulateCoin = 0;
            result = inst.bUnitIncome * count; //运行效能保护，非使用超大量次数计算
            OutputTime2Now(inst, deltaSec);
        }
        else
        {
            // Manual mode banks one unit per call and returns 0.
            inst.bAccumulateCoin += inst.bUnitIncome;
            Message.Send(MsgType.LOBBY_DEVOURER_ACCUMULATE_UPDATE, inst.id);
        }

        GameModel.instHack.InvalidateDevourersPrefs();

        return result;
    }

    public static float CalOutputItvSec(int id)
    {
        // Interval = itvOutput × supervisor incomeCdRate × achievement aCdRate, with each factor
        // applied only when present. For example, 10 s × 0.5 × 0.8 = 4 s.
        float cdSec = DevourerInfoSet.FetchInfo(id).itvOutput;

        Supervisor  supervisor = GameModel.instHack.FetchSupervisor(id);
        if (supervisor != null)
        {
            cdSec *= supervisor.incomeCdRate;
        }

        Devourer inst = GameModel.instHack.FetchDevourer(id);
        if (inst != null)
        {
            cdSec *= inst.aCdRate;
        }

        return cdSec;
    }

    public static BigInteger CalLevelUpCustom(DevourerInfo info, int curLv, int tgtLv)
    {
        int delta = tgtLv - curLv;
        return CalDeltaLvCustom(info, curLv, delta);
    }

    public static BigInteger CalDeltaLvCustom(DevourerInfo info, int curLv, int delta = 1)
    {
        // Sums delta consecutive level costs as next-level cost × (1 + r + … + r^(delta−1)), where
        // r = customParam / 1000. A delta of 1 or less returns just the next-level cost.
        BigInteger bNext = CalNextLvCustom(info, curLv);
        if (delta < 2)
        {
            return bNext;
        }

        BigInteger bDelta = FetchCstDeltaParam(info.id, delta);
        // The integer form (c^d − 1000^d) / (c − 1000) / 1000^(d−1) needs customParam ≠ 1000 and
        // truncates: c 1070 and d 2 give 144900 / 70 = 2070, then 2. The factor depends only on id
        // and delta, so one cached value serves every current level.
        if (bDelta == -1)
        {
            //指数公式 sum(pow c, pow_d)
            //级比 = (k1_pow-k2_pow) / (k1-k2) / k2_pow_base
            bDelta = (BigInteger.Pow(info.customParam, delta) - BigInteger.Pow(1000, delta)) / (info.customParam - 1000) / BigInteger.Pow(1000, delta - 1);
            CachedCstDeltaParam(info.id, delta, bDelta);
        }

        return bNext * bDelta;
    }

    public static BigInteger CalNextLvCustom(DevourerInfo info, int curLv)
    {
        BigInteger bRst = FetchNextLvCustom(info.id, curLv);
        // Cost = customBase × c^(lv+1) / 1000^(lv+1), dividing once at the end. With base 100 and
        // c 1070, lv 0 gives 107 and lv 1 gives 114490000 / 1000000 = 114.
        if (bRst == -1)
        {
            bRst = BigInteger.Parse(info.customBase) * BigInteger.Pow(info.customParam, (curLv + 1)) / BigInteger.Pow(1000, (curLv + 1));
            CachedNextLvCustom(info.id, curLv, bRst);
        }

        return bRst;
    }

    public static BigInteger CalLevelUpCustom(DevourerInfo info, int curSLv, int curALv, INVEST_TYPE type)
    {
        // x10 and x100 buy fixed level counts. FIT buys as many levels as coins allow but at least
        // one, NEXT buys up to the next achievement threshold (or 10 levels), and any other type
        // buys one.
        switch (type)
        {
            case INVEST_TYPE.x10:
                return CalLevelUpCustom(info, curSLv, curSLv + 10);
            case INVEST_TYPE.x100:
                return CalLevelUpCustom(info, curSLv, curSLv + 100);
            case INVEST_TYPE.FIT:
                int tgtLv = CalMaxLvWithCurCoin(info, curSLv);
                if (tgtLv <= curSLv)
                {
                    tgtLv = curSLv + 1;
                }
                return CalLevelUpCustom(info, curSLv, tgtLv);
            case INVEST_TYPE.NEXT:
                int nextLv = CalNextLv(info.id, curSLv, curALv);
                return CalLevelUpCustom(info, curSLv, nextLv);
            default:
                return CalDeltaLvCustom(info, curSLv);
        }
    }

    /// <summary>
    /// 获取当前持有金币最多可升级等级
    /// </summary>
    /// <param name="info"></param>
    /// <param name="curLv"></param>
    /// <returns></returns>
    public static int CalMaxLvWithCurCoin(DevourerInfo info, int curLv)
    {
        return CalMaxLvWithCoin(info, curLv, GameModel.instHack.coinReadOnly);
    }

    /// <summary>
    /// 获取指定持有金币最多可升级等级
    /// </summary>
    /// <param name="info"></param>
    /// <param name="curLv"></param>
    /// <returns></returns>
    public static int CalMaxLvWithCoin(DevourerInfo info, int curLv, System.Numerics.BigInteger bCoin)
    {
        BigInteger bNext = CalNextLvCustom(info, curLv);
        // Inverts the series sum: 1000·r^n = coin × (c − 1000) / next + 1000 = bL, so n =
        // log_r(bL) − log_r(1000), truncated and added to curLv. Zero coins give bL 1000 and n 0,
        // so the result is curLv.
        BigInteger bL = (bCoin * (info.customParam - 1000) / bNext + 1000);
        double silumRatio = info.customParam * 1.0 / 1000;
        return (int)(BigInteger.Log(bL, silumRatio) - BigInteger.Log(1000, silumRatio)) + curLv;
    }

    public static int CalNextLv(int sId, int sLv, int aLv)
    {
        int nsLv = AchieveUtil.FetchNextSlv(sId, aLv);
        if (nsLv != -1)
        {
            return nsLv;
        }

        return sLv + 1 * 10;
    }

    public static BigInteger CalOutputCoin(DevourerInfo info, int curLv)
    {
        // Income = outBase × level, then × supervisor incomeProfitRate when a supervisor exists,
        // then × achievement bAProfitRate when that rate is positive. For example, 5 × 4 × 2 = 40.
        BigInteger bRst = BigInteger.Parse(info.outBase) * curLv;
        Supervisor  supervisor = GameModel.instHack.FetchSupervisor(info.id);
        if (supervisor != null)
        {
            bRst *= supervisor.incomeProfitRate;
        }

        Devourer devourer = GameModel.instHack.FetchDevourer(info.id);
        if (devourer != null && devourer.bAProfitRate > 0)
        {
            bRst *= devourer.bAProfitRate;
        }

        return bRst;
    }

    public static BigInteger CalOutputCoin(int id, int curLv)
    {
        return CalOutputCoin(DevourerInfoSet.FetchInfo(id), curLv);
    }

    public static void BatchCvtInit(System.Collections.Generic.IList<Devourer> lstDevourer)
    {
        // Run this after loading. BigInteger.Parse throws on null or malformed strings, and the
        // saved UTC time is mapped onto the realtime clock.
        foreach (Devourer instInfo in lstDevourer)
        {
            instInfo.bAccumulateCoin = BigInteger.Parse(instInfo.strAccumulateCoin);
            instInfo.bUnitIncomeBase = BigInteger.Parse(instInfo.strUnitIncomeBase);
            instInfo.bAProfitRate = BigInteger.Parse(instInfo.strAProfitRate);
            // If no time was saved, the interval starts now. Otherwise offline time counts: a save
            // 100 s ago with realtime at 5 gives secLastOutput −95, so the next ProcessOutput pays
            // for the gap.
            if (instInfo.utcLastOutput <= 0)
            {
                instInfo.utcLastOutput = TimeUtils.UtcSecond;
                instInfo.secLastOutput = UnityEngine.Time.realtimeSinceStartup;
            }
            else
            {
                float deltaSec = TimeUtils.UtcSecond - instInfo.utcLastOutput;
                instInfo.secLastOutput = UnityEngine.Time.realtimeSinceStartup - deltaSec;
            }

            instInfo.ivtOutput = CalOutputItvSec(instInfo.id);
        }
    }

    public static void BatchCvtBig2Str(System.Collections.Generic.IList<Devourer> lstDevourer)
    {
        // Copies the BigInteger fields back into their strings; run it before saving so the stored
        // text is current.
        foreach (Devourer instInfo in lstDevourer)
        {
            instInfo.strAccumulateCoin = instInfo.bAccumulateCoin.ToString();
            instInfo.strUnitIncomeBase = instInfo.bUnitIncomeBase.ToString();
            instInfo.strAProfitRate = instInfo.bAProfitRate.ToString();
        }
    }

    public static void OutputTime2Now(Devourer inst, float fixSec = 0)
    {
        inst.utcLastOutput = TimeUtils.UtcSecond;
        // fixSec backdates the realtime mark so time already spent in the next interval is kept.
        inst.secLastOutput = UnityEngine.Time.realtimeSinceStartup - fixSec;
        Message.Send(MsgType.LOBBY_DEVOURER_INCOME_RESET, inst.id);
    }

    public static BigInteger CalIncomeInSec(BigInteger bUnit, float itv)
    {
        // Computes per-second income bUnit / itv in integer fixed point, since BigInteger takes no
        // float. For itv 2.5, uItv is 2,500,000, so 100 becomes 100,000,000 / 2,500,000 = 40.
        if (itv > 1)
        {
            uint uItv;
            // Below 4294 s, the interval in millionths fits under uint's 4,294,967,295; longer
            // intervals use thousandths.
            if (4294f > itv)
            {
                uItv = (uint)(itv * 1000) * 1000;
                return bUnit * 1000 * 1000 / uItv;
            }
            else
            {
                uItv = (uint)(itv * 1000);
                return bUnit * 1000 / uItv;
            }
        }

        // For itv ≤ 1 the interval is inverted first: 0.5 gives uSec 2000, so bUnit × 2000 / 1000
        // doubles the unit.
        uint uSec = (uint)(1 / itv * 1000);
        return bUnit * uSec / 1000;
    }

	public static int FetchAllDevourverMinLv()
	{
		System.Collections.Generic.List<int> lstDevourerId = DevourerInfoSet.FetchIdLst();
		// Returns the lowest lv over configured ids except 0. It returns 0 as soon as one of them
		// isn't owned, and int.MaxValue when no id qualifies.
		int lv = int.MaxValue;

        Devourer inst;
        foreach (int id in lstDevourerId)
		{
			if (id != 0)
			{
				inst = GameModel.instHack.FetchDevourer(id);
				if (inst == null)
				{
					return 0;
				}

				if (inst.lv <= lv)
				{
					lv = inst.lv;
				}
			}
		}

		return lv;
	}

    public static BigInteger CalCurOutputsInSec(bool ignoreAdProfitMulti = true, bool autoOnly = false)
    {
        BigInteger bEarnings = 0;
        foreach (Devourer inst in GameModel.instHack.FetchAllDevourer())
        {
            if (!autoOnly || inst.autoCollect)
            {
                bEarnings += CalIncomeInSec(ignoreAdProfitMulti ? inst.bUnitIncomeWithoutAdMulti : inst.bUnitIncome, inst.ivtOutput);
            }
        }

        return bEarnings;
    }

    public static void UpdateAdProfit(bool On)
    {
        // The ad multiplier is 3 while on and 1 while off. Only turning it on calls
        // OnAdMultiEftNow, and the change message goes out either way.
        if (On)
        {
            GlobalDef.rateAdProfit = 3;
            GameModel.instHack.OnAdMultiEftNow();
        }
        else
        {
            GlobalDef.rateAdProfit = 1;
        }
        
        Message.Send(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, null);
    }

    /// <summary>
    /// 重置所有产品
    /// </summary>
    public static void ResetAllDevourers()
    {
        // The global achievement check runs after clearing and before saving.
        GameModel.instHack.ClearDevourer();
        GameModel.instHack.CheckGlobalAchieveChange();
        GameModel.instHack.SaveDevourers();
    }

    //广告提示
    public static bool TryOpenAdLvUp(Devourer inst)
    {
        // Opens only after passing a 50% roll, with devourer 3 owned and the cooldown over; true
        // means the window opened.
        if (UnityEngine.Random.Range(0, 1f) < 0.5f)
        {
            return false;
        }

        if (!GameModel.instHack.HasDevourer(3))
        {
            return false;
        }

        if (UnityEngine.Time.realtimeSinceStartup < GlobalDef.secNextAd4LvUp)
        {
            return false;
        }

        WindowManager.Open(WindowId.AD_LV_UP, inst);
        return true;
    }

    public static void OnCollectSceneUnlock(int sceneNum)
    {
        if (sceneNum > 1)
        {
            AnalysticsUtil.CollectSceneUnlock(GameModel.instHack.ipoRounds, sceneNum);
        }
    }
    private const string EVT_SECEN_UNLOCK = "r{0}_openshop{1}";

    public static void TryOpenAdEmploy(Devourer inst)
    {
        // Requires id 3 or higher, level 10 or more and no supervisor yet, plus devourer 3 owned
        // and the employ cooldown over.
        if (inst == null || inst.id < 3 || inst.lv < 10 || GameModel.instHack.HasSupervisor(inst.id))
        {
            return;
        }

        if (!GameModel.instHack.HasDevourer(3))
        {
            return;
        }

        if (UnityEngine.Time.realtimeSinceStartup < GlobalDef.secNextAd4Employ)
        {
            return;
        }

        WindowManager.Open(WindowId.AD_EMPLOY, inst.id);
    }

    public static void TryOpenAdPromot(Supervisor inst)
    {
        if (inst == null )
        {
            return;
        }

        if (UnityEngine.Time.realtimeSinceStartup < GlobalDef.secNextAd4Promot)
        {
            return;
        }

        System.Numerics.BigInteger bCost = SupervisorUtil.FetchCurCost(inst.id);
        // Offered only when coins don't exceed the next promotion cost. At max level the cost is
        // −1, so any non-negative balance returns here.
        if (GameModel.instHack.coinReadOnly > bCost)
        {
            return;
        }

        WindowManager.Open(WindowId.AD_PROMOT, inst);
    }
}
