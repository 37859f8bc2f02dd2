/*
 * Loads quiz entries once from a JSON text resource into a static dictionary keyed by id, then
 * serves id lists, lookups and random picks from it. Call Init first, since the other methods read
 * that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
[Serializable]
public class QuizInfoSet
{
    public QuizInfo[] quizInfos;

    private static Dictionary<int, QuizInfo> _dictInfo = new Dictionary<int, QuizInfo>();
    private static bool hasInit = false;
    public static int totalCnt { get; private set; }

    public static void Init()
    {
        if (hasInit)
        {
            return;
        }
        _dictInfo.Clear();
        string sText = Resources.Load<TextAsset>("cfg/quiz_tmp").text;
        QuizInfoSet infoSet = JsonUtility.FromJson<QuizInfoSet>(sText);
        foreach (var d in infoSet.quizInfos)
        {
            // A duplicate id makes Add throw, so hasInit stays false.
            _dictInfo.Add(d.id, d);
        }
        totalCnt = _dictInfo.Count;
        hasInit = true;
    }

    public static List<int> FetchAllId()
    {
        return _dictInfo.Keys.ToList();
    }

    public static QuizInfo RandomQuiz()
    {
        // The integer Range excludes its upper bound, so with 5 entries n is 0 to 4.
        int n = UnityEngine.Random.Range(0, _dictInfo.Count);
        return _dictInfo.Values.ElementAt(n);
    }

    public static QuizInfo FetchInfo(int id)
    {
        if (_dictInfo.ContainsKey(id).Equals(false))
        {
            return null;
        }
        return _dictInfo[id];
    }
}
