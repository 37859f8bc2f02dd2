/// <summary>
/// JSON-serializable list of supervisors, each holding its level and its computed cooldown and
/// profit rates.
/// </summary>
[System.Serializable]
public class SupervisorSet {

    public Supervisor[] supervisors;
}

/// <summary>
/// 子对象，序列化用
/// </summary>
[System.Serializable]
public class Supervisor
{
    public int id;
    public int lv;

    //存储子元素計算後的結構
    public float incomeCdRate;
    public int incomeProfitRate;
}
