/// <summary>
/// Reads per-id training tables from TrainingInfoSet and the player's supervisors from
/// GameModel.instHack to compute effects, costs, availability and resets. A supervisor's lv counts
/// finished steps, so lvInfos[lv] is the next step, and having no supervisor means step 0 is next.
/// </summary>
public class SupervisorUtil {

    public static float CalEftValue(int id, int curLv, EFFECT_TYPE type)
    {
        TrainingInfo info = TrainingInfoSet.FetchInfo(id);
        float rst = 1;

        if (info != null)
        {
            // Multiplies eValue over the first curLv steps whose type matches, so cooldown steps
            // of 0.8 and 0.5 give 0.4. curLv must not exceed the step count.
            for (int i = 0; i < curLv; i++)
            {
                if (info.lvInfos[i].eType == type)
                {
                    rst *= info.lvInfos[i].eValue;
                }
            }
        }

        return rst;
    }

    public static string FetchEftDec(int id, int lv)
    {
        TrainingInfo info = TrainingInfoSet.FetchInfo(id);
        if (info == null)
        {
            return "";
        }
        // lv is 1-based, and a level past the last step gives empty text. Cooldowns show as their
        // reciprocal, so 0.5 appears as 2.
        int lvIdx = lv - 1;
        if ( lvIdx >= info.lvInfos.Length)
        {
            return "";
        }

        TrainingLvEftInfo lvInfo = info.lvInfos[lvIdx];
        if (EFFECT_TYPE.INCOME_CD_RATE == lvInfo.eType)
        {
            return string.Format(GameText.TIPS_60, 1 / lvInfo.eValue);
        }

        return string.Format(GameText.TIPS_61, lvInfo.eValue);
    }

    /// <summary>
    /// 检查产品是否存在可进修项目
    /// </summary>
    /// <returns></returns>
    public static bool CanTrainning()
    {
        GameModel model = GameModel.instHack;
        System.Numerics.BigInteger bCoin = model.coinReadOnly;
        foreach (TrainingInfo info in TrainingInfoSet.FetchAllInfo())
        {
            if (model.HasDevourer(info.id))
            {
                Supervisor supervisor = model.FetchSupervisor(info.id);
                TrainingLvEftInfo lvInfo = null;
                // Returns true when any owned devourer's next step is affordable; fully trained
                // ones are skipped.
                if (supervisor == null)
                {
                    lvInfo = info.lvInfos[0];
                }
                else if(supervisor.lv < info.lvInfos.Length)
                {
                    lvInfo = info.lvInfos[supervisor.lv];
                }

                if (lvInfo != null && lvInfo.bCost <= bCoin)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 检查是否解锁了员工1
    /// </summary>
    /// <returns></returns>
    public static bool CanUnlock1st()
    {
        GameModel model = GameModel.instHack;

        // Assumes training entry 1 exists. Unlocking it needs devourer 1 owned and enough coins
        // for that entry's first step.
        TrainingInfo crctInfo = TrainingInfoSet.FetchInfo(1);
        if (!model.HasDevourer(crctInfo.id))
        {
            return false;
        }

        return crctInfo.lvInfos[0].bCost <= model.coinReadOnly;
    }

	public static bool CanOpenTraining()
	{
		return GameModel.instHack.HasSupervisorUnlock() || CanUnlock1st();
	}

    public static void ResetAll()
    {
        // Clears the supervisors, then saves, so the emptied set is persisted.
        GameModel.instHack.ClearSupervisors();
        GameModel.instHack.SaveSpervisor();
    }

    public static System.Numerics.BigInteger FetchCurCost(int id)
    {
        Supervisor supervisor = GameModel.instHack.FetchSupervisor(id);
        TrainingInfo info = TrainingInfoSet.FetchInfo(id);
        if (supervisor == null)
        {
            return info.lvInfos[0].bCost;
        }

        // -1 marks a fully trained supervisor, and TryOpenAdPromot relies on this value.
        if (supervisor.lv >= info.lvInfos.Length)
        {
            return -1;
        }

        return info.lvInfos[supervisor.lv].bCost;
    }
}
