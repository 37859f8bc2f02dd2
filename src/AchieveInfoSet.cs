/*
 * Loads achievements from the cfg/achieve_tmp JSON resource and groups them by sID: one group for
 * id 0 and one for each id from DevourerInfoSet. Init must run before any lookup, because the
 * lookups only read the static dictionary it fills. Each group keeps the JSON order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class AchieveInfoSet {
    private static Dictionary<int, AchieveInfo[]> _dictAchieves = new Dictionary<int, AchieveInfo[]>();
    public static int TOTAL_CNT = 0;
    public const int GLOBAL_ACHIEVE_ID = 0;

    public static void Init()
    {
        _dictAchieves.Clear();
        AchieveInfoSet achieve = JsonUtility.FromJson<AchieveInfoSet>(((TextAsset)Resources.Load("cfg/achieve_tmp")).text);
        _dictAchieves.Add(GLOBAL_ACHIEVE_ID, achieve.acvInfos
                .Where(e => e.sID == GLOBAL_ACHIEVE_ID)
                .ToArray());

        foreach (int id in DevourerInfoSet.FetchIdLst())
        {
            _dictAchieves.Add(id, achieve.acvInfos
                .Where(e => e.sID == id)
                .ToArray());
        }

        foreach (AchieveInfo[] infos in _dictAchieves.Values)
        {
            TOTAL_CNT += infos.Length;
        }
    }

    public static AchieveInfo[] FetchAchieves(int sId)
    {
        // An unknown id returns null rather than throwing, so callers must check the result.
        if (!_dictAchieves.ContainsKey(sId))
        {
            return null;
        }

        return _dictAchieves[sId];
    }

    /// <summary>
    /// 返回当前成就等级信息 
    /// </summary>
    /// <param name="lv">成就lv 或产品lv，当为产品等级时下一更高等级，</param>
    /// <returns></returns>
    public static AchieveInfo FetchAchieveInfo(int sId, int lv)
    {
        AchieveInfo[] infos = _dictAchieves[sId];
        // Levels are 1-based, so lv 1 maps to index 0; lv 0 or a level past the last entry gives
        // null. An sId that Init did not load throws from the dictionary indexer.
        int idx = lv - 1;
        if (idx < 0 || infos.Length <= idx)
        {
            return null;
        }

        return infos[idx];
    }

    public AchieveInfo[] acvInfos;
}
