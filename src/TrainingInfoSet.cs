/*
 * Loads training definitions from the cfg/training_tmp JSON resource into a static dictionary
 * keyed by id and a list of ids, attaching each entry's level effects with parsed costs. Init must
 * run before any lookup. It clears both collections first, so calling it again reloads rather than
 * appends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class TrainingInfoSet {

    public static void Init()
    {
        _dictTrainingTmp.Clear();
        _lstId.Clear();
        TrainingInfoSet training = JsonUtility.FromJson<TrainingInfoSet>(((TextAsset)Resources.Load("cfg/training_tmp")).text);
        foreach (TrainingInfo info in training.trainingInfos)
        {
            // Dialog text is split into lines at each #CUT# marker, and empty pieces are kept.
            info.arrDialog = info.words.Split(new string[] { "#CUT#" }, StringSplitOptions.None);
            // Steps keep their JSON order, and callers read index i as level i + 1.
            info.lvInfos = training.lvEffects
                .Where(e => e.id == info.id)
                .ToArray();

            TrainingLvEftInfo.BatchInit(info.lvInfos);

            // A repeated id makes Dictionary.Add throw.
            _dictTrainingTmp.Add(info.id, info);
            _lstId.Add(info.id);
        }
    }

    private static Dictionary<int, TrainingInfo> _dictTrainingTmp = new Dictionary<int, TrainingInfo>();
    public static TrainingInfo FetchInfo(int id)
    {
        if (!_dictTrainingTmp.ContainsKey(id))
        {
            return null;
        }
        return _dictTrainingTmp[id];
    }

    public static List<TrainingInfo> FetchAllInfo()
    {
        // Returns a fresh list, while FetchIdLst hands out the live one.
        return _dictTrainingTmp.Values.ToList();
    }

    private static List<int> _lstId = new List<int>();
    public static List<int> FetchIdLst()
    {
        return _lstId;
    }

    public TrainingInfo[] trainingInfos;
    public TrainingLvEftInfo[] lvEffects;
}

[System.Serializable]
public class TrainingLvEftInfo {

    public static void BatchInit(IList<TrainingLvEftInfo> lstInfo)
    {
        foreach (TrainingLvEftInfo info in lstInfo)
        {
            // bCost stays zero until this parse runs, and Parse throws on malformed text.
            info.bCost = System.Numerics.BigInteger.Parse(info.cost);
        }
    }

    public int id;
    public int lv;
    public string cost;
    public System.Numerics.BigInteger  bCost;
    public EFFECT_TYPE  eType;
    public float eValue;
}
