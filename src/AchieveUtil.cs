/// <summary>
/// Derives achievement state from the per-id tables in AchieveInfoSet, reading each table in order
/// as ascending levels and product-level thresholds. From these it gets the achievement level for a
/// product level, stacked profit and cooldown multipliers, progress ratios, next thresholds and
/// effect text.
/// </summary>
public class AchieveUtil {
    
    public static int DevisourerLv2AchieveLv(int id, int lv)
    {
        AchieveInfo[] achieveInfos = AchieveInfoSet.FetchAchieves(id);
        int achieveLv = 0;
        // Returns the lv of the last entry whose threshold sLv is at most lv, or 0 if the first
        // threshold isn't reached. For example, thresholds 25, 50 and 100 with lv 60 give the
        // second entry's lv.
        foreach (AchieveInfo achieveInfo in achieveInfos)
        {
            if (achieveInfo.sLv > lv)
            {
                break;
            }

            achieveLv = achieveInfo.lv;
        }

        return achieveLv;
    }

    public static System.Numerics.BigInteger CalAchieveProfitRate(int id, int alv)
    {
        AchieveInfo[] achieveInfos = AchieveInfoSet.FetchAchieves(id);
        System.Numerics.BigInteger rst = 1;
        foreach (AchieveInfo achieveInfo in achieveInfos)
        {
            if (achieveInfo.lv > alv)
            {
                break;
            }

			if (achieveInfo.eType == EFFECT_TYPE.INCOME_PROFIT_RATE)
            {
                // eValue is truncated to int before multiplying. Unlocked profit entries of 2 and
                // 3 give a rate of 6, and none gives 1.
                rst *= (int)achieveInfo.eValue;
            }
        }

        return rst;
    }

    public static float CalAchieveCDRate(int id, int curLv)
    {
        AchieveInfo[] infos = AchieveInfoSet.FetchAchieves(id);
        float rst = 1;

        if (infos != null)
        {
            // Uses the first curLv entries by position, so curLv must not exceed the table length.
            // Values multiply, so 0.8 and 0.5 give 0.4.
            for (int i = 0; i < curLv; i++)
            {
				if (infos[i].eType == EFFECT_TYPE.INCOME_CD_RATE)
                {
                    rst *= infos[i].eValue;
                }
            }
        }

        return rst;
    }

    public static bool CanOpenAchieve()
    {
        if (GameModel.instHack.ipoRounds > 0)
        {
            return true;
        }

        foreach (Devourer inst in GameModel.instHack.FetchAllDevourer())
        {
            if (inst.aLv > 0)
            {
                return true;
            }
        }

        return false;
    }


    public static float FetchNextRatio(int sId, int curSLv, int curAlv)
    {
        AchieveInfo[] infos = AchieveInfoSet.FetchAchieves(sId);
        int curIdx = curAlv - 1;
        int idx = curAlv;
        // Once every achievement is reached, progress reports as full.
        if (idx >= infos.Length)
        {
            return 1f;
        }

        AchieveInfo tgt = infos[idx];

        // With no achievement yet, progress is measured from level 0. Otherwise, a previous
        // threshold of 25, a next threshold of 50 and product level 40 give (40 − 25) / (50 − 25)
        // = 0.6.
        if (curIdx < 0)
        {
            return 1.0f * curSLv / tgt.sLv;
        }

        AchieveInfo pre = infos[curIdx];

        return 1.0f * (curSLv - pre.sLv) / (tgt.sLv - pre.sLv);
    }

    public static string FetchEftDec(AchieveInfo info, bool isAllEft = false)
    {
        if (info == null)
        {
            return "";
        }

        if (EFFECT_TYPE.INCOME_CD_RATE == info.eType)
        {
            // Cooldown multipliers are shown as their reciprocal speed-up, so 0.5 appears as 2.
            return string.Format(isAllEft ? GameText.TIPS_105 : GameText.TIPS_60, 1 / info.eValue);
        }

        return string.Format(isAllEft ? GameText.TIPS_106 : GameText.TIPS_61, info.eValue);
    }

    /// <summary>
    /// 获取产品等级下一个达成成就所需条件
    /// </summary>
    /// <param name="sId"></param>
    /// <param name="curAlv"></param>
    /// <returns></returns>
    public static int FetchNextSlv(int sId, int curAlv)
    {
        AchieveInfo[] infos = AchieveInfoSet.FetchAchieves(sId);

        int idx = curAlv;
        // -1 signals that every achievement for this id is already reached.
        if (idx >= infos.Length)
        {
            return -1;
        }

        return infos[idx].sLv;
    }
}
