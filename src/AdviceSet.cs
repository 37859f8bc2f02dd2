/*
 * Loads advice entries from a JSON text resource into a static dictionary keyed by id and serves
 * them by id. It also turns an entry into display text, checks whether its goal is met, and
 * records progress. AdviceSet.Init must run before FetchInfo or totalCnt return anything.
 * AdviceUtil reads Devourer and Supervisor levels from GameModel to judge completion. It keeps the
 * highest finished id in PlayerPrefs and sends a lobby message when that id rises.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AdviceSet {
    private static Dictionary<int, AdviceInfo> _dictAdvice = new Dictionary<int, AdviceInfo>();
    public static int totalCnt
    {
        get;
        private set;
    }
    private static bool hasInit;

    public static void Init()
    {
        // Loads only once, unlike the other info sets, which reload on every Init.
        if (hasInit)
        {
            return;
        }
        _dictAdvice.Clear();
        // JsonUtility fills a throwaway AdviceSet only to read its adviceInfos array; static
        // fields are not part of what it serializes.
        AdviceSet advice = JsonUtility.FromJson<AdviceSet>(((TextAsset)Resources.Load("cfg/advice_tmp")).text);
        foreach (AdviceInfo info in advice.adviceInfos)
        {
            // A duplicate id makes Add throw before hasInit is set, so a later Init clears and
            // retries the load.
            _dictAdvice.Add(info.id, info);
        }
        totalCnt = _dictAdvice.Count;
        hasInit = true;
    }

    public static AdviceInfo FetchInfo(int id)
    {
        // An unknown id gives null instead of throwing, so callers must check the result.
        if (!_dictAdvice.ContainsKey(id))
        {
            return null;
        }

        return _dictAdvice[id];
    }

   

    public AdviceInfo[] adviceInfos;
}

[System.Serializable]
public class AdviceInfo {
    public int id;
    public ADVICE_TYPE type;
    public int item;
    public int value;
}


public class AdviceUtil
{
    /// <summary>
    /// This one PlayerPrefs key holds the highest finished advice id.
    /// </summary>
    private const string KEY_ADVIVE_PROGRESS = "advice_mark";

    public static string Info2Dec(AdviceInfo info)
    {
        switch (info.type)
        {
            case ADVICE_TYPE.IVT_SCE:
                // A target of 1 uses a text with only the name; any other value passes the level
                // as well.
                if (info.value == 1)
                {
                    return string.Format(GameText.GUIDE_12, DevourerInfoSet.FetchInfo(info.item).name);
                }

                return string.Format(GameText.GUIDE_11, DevourerInfoSet.FetchInfo(info.item).name, info.value);
            case ADVICE_TYPE.IVT_SUP:
                return string.Format(GameText.GUIDE_13, DevourerInfoSet.FetchInfo(info.item).name);
            case ADVICE_TYPE.IVT_LST:
                return string.Format(GameText.GUIDE_14, info.value);
        }
        // Types without a case give an empty string.
        return "";
    }

    public static bool HasFinished(AdviceInfo info)
    {
        switch (info.type)
        {
            case ADVICE_TYPE.IVT_SCE:
                Devourer inst = GameModel.instHack.FetchDevourer(info.item);
                if (inst == null)
                {
                    return false;
                }
                // Achieved when the product level reaches value; a missing product is not
                // finished.
                return inst.lv >= info.value;
            case ADVICE_TYPE.IVT_SUP:
                Supervisor supervisor = GameModel.instHack.FetchSupervisor(info.item);
                if (supervisor == null)
                {
                    return false;
                }
                return supervisor.lv >= info.value;
            case ADVICE_TYPE.IVT_LST:
                // List hints never count as finished here; other unknown types count as finished.
                return false;
        }

        return true;
    }

    public static void FinishedAdvice(int id)
    {
        // Progress only moves forward; a lower or equal id leaves it unchanged and sends no
        // message.
        if (PlayerPrefs.GetInt(KEY_ADVIVE_PROGRESS, 0) < id)
        {
            PlayerPrefs.SetInt(KEY_ADVIVE_PROGRESS, id);
            Message.Send(MsgType.LOBBY_FINISH_ADVICE, id);
        }
    }

    public static int FetchFinishedStage()
    {
        // Returns 0 until some advice has been finished.
        return PlayerPrefs.GetInt(KEY_ADVIVE_PROGRESS, 0);
    }
}
