/*
 * Handles an expansion system. The diamond balance is kept in PlayerPrefs "diamond_cnt", and an
 * ExpendInfo record is saved with LitJson under "expend_infos". The record holds the expand and
 * ad-reward counts, city slots, firm levels and two per-city status strings. Init must run before
 * the other members: it loads the record, copies the status strings into StringBuilders and sets
 * instHack. Levelling, placing or removing a firm rebuilds the static EXPEND_MULTI_VALUE table and
 * sends EXPEND_MULTI_CHANGE when any entry differs. ExpendUtil holds the cost and reward formulas
 * and the unlock checks, which read CityInfoSet config and this model through instHack.
 */
using System.Linq;
using System.Numerics;
using System.Text;
using super;
using UnityEngine;

/// <summary>
/// 扩张模型
/// </summary>
public class ExpendModel
{
    #region 基础

    private static readonly ExpendModel _inst;
    private ExpendInfo _infoExpend;
    private StringBuilder _strbCityImpression;
    private StringBuilder _strbCityClicked;

    static ExpendModel()
    {
        _inst = new ExpendModel();
    }

    private ExpendModel()
    {
    }

    public static ExpendModel inst { get => _inst; }

    #endregion
    public int cntDiamond { get; private set; }

    public static int[] EXPEND_MULTI_VALUE;
    
    /// <summary>
    /// Static handle set by Init and used by ExpendUtil; it stays null until Init runs.
    /// </summary>
    public static ExpendModel instHack;

    public void Init()
    {
        instHack = this;
        _infoExpend = ExpendInfo.FetchCache();
        _strbCityImpression = new StringBuilder(_infoExpend.strCityImpression);
        _strbCityClicked = new StringBuilder(_infoExpend.strCityClicked);
        cntDiamond = PlayerPrefs.GetInt("diamond_cnt", 0);
        // One slot per devourer id plus one, so each firm id indexes its slot directly.
        // CanFirmBeSet treats ids below 1 as invalid.
        EXPEND_MULTI_VALUE = new int[DevourerInfoSet.FetchIdLst().Count + 1];
        
        // Sent with a delta of 0, so listeners get a notice after the balance is loaded without a
        // change being reported.
        Message.Send(MsgType.DIAMOND_CHANGE, 0);
        
        ValidateExpendMultiValue();
    }

    /// <summary>
    /// A firm that is missing or not placed in a city counts as 1. A placed firm counts its
    /// eftValue; for example, firm 2 at level 3 gives 3 * 12 = 36. The firms array is indexed by
    /// the same positions as the table.
    /// </summary>
    private void ValidateExpendMultiValue()
    {
        var multiValueChanged = false;
        FirmItem firm;
        for (int i = 0; i < EXPEND_MULTI_VALUE.Length; i++)
        {
            firm = _infoExpend.firms[i];
            int value = 1;
            if (firm!=null && firm.city != CITY_TYPE.NONE)
            {
                value = firm.eftValue;
            }      
            if (EXPEND_MULTI_VALUE[i] != value)
            {
                EXPEND_MULTI_VALUE[i] = value;
                multiValueChanged = true;
            }
        }
        if (multiValueChanged)
        {
            Message.Send(MsgType.EXPEND_MULTI_CHANGE, null);
        }
    }

    #region 资源修改

    public void AddDiamond(int cnt)
    {
        // Zero or negative counts are ignored, so this method never lowers the balance.
        if (cnt <= 0)
        {
            return;
        }
        cntDiamond += cnt;
        PlayerPrefs.SetInt("diamond_cnt", cntDiamond);
        Message.Send(MsgType.DIAMOND_CHANGE, cnt);
    }

    public void ConsumeDiamond(int value)
    {
        // Subtracts first and undoes it on a negative result. With a balance of 50, consuming 80
        // gives -30, which is restored to 50 and logged, with nothing saved or sent.
        cntDiamond -= value;
        if (cntDiamond < 0)
        {
            cntDiamond += value;
            Debug.LogError("Consume Coin Error!!!");
            return;
        }
        PlayerPrefs.SetInt("diamond_cnt", cntDiamond);
        Message.Send(MsgType.DIAMOND_CHANGE, -1 * value);
    }

    #endregion

    #region 扩张

    /// <summary>
    /// The ad count is incremented and saved before the diamonds are added. The next
    /// FetchRwdAd2Diamond call therefore already sees the higher count.
    /// </summary>
    public void OnAd2DiamondOnce(int rwdValue)
    {
        _infoExpend.cntAd2Diamond++;
        AutoSave();
        AddDiamond(rwdValue);
    }
    

    public int FetchRwdAd2Diamond()
    {
        return ExpendUtil.CalAd2DiamondRwd(_infoExpend.cntAd2Diamond);
    }

    public int FetchNextExpendCost()
    {
        return ExpendUtil.CalExpendCost(_infoExpend.cntExpend);
    }

    /// <summary>
    /// Every call raises cntExpend, which raises the next FetchNextExpendCost. The first level
    /// creates the firm, and its effect is lv * LV_PARAMS[id]; for example, id 1 at lv 2 gives 32.
    /// The message is sent before the table is rebuilt and saved.
    /// </summary>
    public void OnExpendOnce(int id)
    {
        _infoExpend.cntExpend++;
        var firm = _infoExpend.firms[id];
        if (firm == null)
        {
            firm = new FirmItem();
            _infoExpend.firms[id] = firm;
        }
        firm.lv++;
        firm.eftValue= ExpendUtil.CalFirmMultiEft(id, firm.lv);
        Message.Send(MsgType.EXPEND_FIRM_EXTRECT, id);
        ValidateExpendMultiValue();
        AutoSave();
    }

    /// <summary>
    /// Records the placement on both sides, in firm.city and in the city's ad or free slot. Expects
    /// firms[id] and citys[newCity] to exist, which means a firm expanded at least once and an
    /// unlocked city.
    /// </summary>
    public void OnFirmSet(CITY_TYPE newCity, int id, bool inAdSlot)
    {
        var firm = _infoExpend.firms[id];
        var city = _infoExpend.citys[(int)newCity];
        
        firm.city = newCity;
        if (inAdSlot)
        {
            city.firmAd = id;
        }
        else
        {
            city.firmFree = id;
        }
        Message.Send(MsgType.EXPEND_SET_FIRM, id);
        
        ValidateExpendMultiValue();
        AutoSave();
    }
    /// <summary>
    /// Does nothing for a firm not placed in a city. Otherwise it clears whichever slot of that
    /// city holds the id, setting it to 0.
    /// </summary>
    public void OnFirmUnSet( int id)
    {
        var firm = _infoExpend.firms[id];
        var beforeCity = firm.city;
        if (beforeCity == CITY_TYPE.NONE)
        {
            return;
        }
        var city = _infoExpend.citys[(int)beforeCity];
        // 注销信息
        firm.city = CITY_TYPE.NONE;
        // 移除
        if (city.firmAd == id)
        {
            city.firmAd = 0;
        }
        else if (city.firmFree == id)
        {
            city.firmFree = 0;
        }
        Message.Send(MsgType.EXPEND_UNSET_FIRM, id);
        
        ValidateExpendMultiValue();
        AutoSave();
    }

    /// <summary>
    /// A new city starts with firmAd -1 and firmFree 0. In both status strings the city's character
    /// becomes '1', which the tip checks read as unlocked but not yet seen or clicked; '2' means
    /// acknowledged.
    /// </summary>
    public void OnCityUnlocked(CITY_TYPE type)
    {
        int index = (int) type;
        var city = _infoExpend.citys[index];
        if (city == null)
        {
            _infoExpend.citys[index] = new CityInst()
            {
                type = type,
                firmAd = -1, firmFree = 0
            };
        }
        else
        {
            city.type = type;
        }

        _strbCityClicked[index] = '1';
        _strbCityImpression[index] = '1';
        _infoExpend.strCityClicked = _strbCityClicked.ToString();
        _infoExpend.strCityImpression = _strbCityImpression.ToString();
        AutoSave();
    }

    public bool HasUnlockCity(CITY_TYPE type)
    {
        return HasUnlockCity((int) type);
    }

    public bool HasUnlockCity(int typeInt)
    {
        return ExpendUtil.HasUnlockCity(_infoExpend.citys[typeInt]);
    }

    /// <summary>
    /// Returns false before Init instead of failing.
    /// </summary>
    public bool HasCityUnlocked()
    {
        if (_infoExpend == null || _infoExpend.citys.Length==0)
        {
            return false;
        }

        foreach (var cityInst in _infoExpend.citys)
        {
            if (ExpendUtil.HasUnlockCity(cityInst))
            {
                return true;
            }
        }

        return false;
    }

    // 与游戏逻辑无关的数据更新完直接落库
    public void AutoSave()
    {
        ExpendInfo.Save(_infoExpend);
    }
    
    public CityInst FetchCityInst(CITY_TYPE type)
    {
        return _infoExpend.citys[(int) type];
    }

    public int FetchFirmLv(int id)
    {
        return _infoExpend.firms[id] == null ? 0 : _infoExpend.firms[id].lv;
    }

    public bool CanFirmBeSet(int id)
    {
        if (id < 1)
        {
            return false;
        }
        var firm = _infoExpend.firms[id];
        return firm != null && firm.city == CITY_TYPE.NONE;
    }
    
    public bool HasIdleFirm()
    {
        foreach (var firm in _infoExpend.firms)
        {
            if (firm == null )
            {
                continue;
            }
            if (firm.city == CITY_TYPE.NONE)
            {
                return true;
            }
        }

        return false;
    }

    public FirmItem FetchFirmItem(int sceneId)
    {
        return _infoExpend.firms[sceneId];
    }

    /// <summary>
    /// True only for the lowest-index locked city, starting at index 1. With cities 1 and 2
    /// unlocked and 3 locked, only type 3 returns true.
    /// </summary>
    public bool NeedShowUnlockPop(CITY_TYPE type)
    {
        for (int i = 1; i < _infoExpend.citys.Length; i++)
        {
            if (_infoExpend.citys[i]==null || _infoExpend.citys[i].type == CITY_TYPE.NONE)
            {
                return i == (int)type;
            }
        }

        return false;
    }

    /// <summary>
    /// The literal "022222" is the fully acknowledged state and returns early. Otherwise any '1' in
    /// positions 1 up to MAX-1 means an unlocked city not yet seen.
    /// </summary>
    public bool NeedTipCityExpend()
    {
        if (_infoExpend.strCityImpression == "022222")
        {
            return false;
        }
        for (int i = 1; i < (int)CITY_TYPE.MAX; i++)
        {
            if (_strbCityImpression[i] == '1')
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Marks every unlocked city as seen. The change stays in memory until a later AutoSave writes
    /// the record.
    /// </summary>
    public void AllCityImpressioned()
    {
        for (int i = 0; i < (int)CITY_TYPE.MAX; i++)
        {
            if (HasUnlockCity(i))
            {
                _strbCityImpression[i] = '2';
            }
        }
        if (_infoExpend.strCityImpression!=_strbCityImpression.ToString())
        {
            _infoExpend.strCityImpression = _strbCityImpression.ToString();
        }
    }


    public bool NeedTipCityClick(CITY_TYPE type)
    {
        return _strbCityClicked[(int)type] == '1';
    }
    
    /// <summary>
    /// Already-clicked cities are left as they are. The update is not saved here; it is written by
    /// the next AutoSave.
    /// </summary>
    public void OnCityClicked(CITY_TYPE type)
    {
        if (_strbCityClicked[(int)type] == '2')
        {
            return;
        }

        _strbCityClicked[(int) type] = '2';
        _infoExpend.strCityClicked = _strbCityClicked.ToString();
    }

    #endregion
}

[System.Serializable]
internal class CityInfoSet
{
    public CityInfo[] cityInfos;

    public static int totalCnt { get; private set; }

    public static CityInfo[] infos { get; private set; }

    private static bool hasInit = false;

    public static void Init()
    {
        if (hasInit)
        {
            return;
        }

        // Loads "cfg/city_tmp" from Resources once; later calls return early because of hasInit.
        infos = JsonUtility.FromJson<CityInfoSet>((Resources.Load("cfg/city_tmp") as TextAsset)
            .text).cityInfos;
        totalCnt = infos.Length;
        hasInit = true;
    }

    public static BigInteger FetchUnlockValue(CITY_TYPE type)
    {
        // Moves from type to config position by subtracting one, so type 1 reads infos[0].
        var index = (int) type - 1;
        return BigInteger.Parse(infos[index].unlockValue);
    }
}

[System.Serializable]
public class CityInfo
{
    public CITY_TYPE id;
    public string unlockValue;
}

#region 扩张需要保存的数据

[System.Serializable]
public class ExpendInfo
{
    public int cntExpend;
    public int cntAd2Diamond;
    public string strCityImpression = "000000";
    public string strCityClicked = "000000";
    public CityInst[] citys;
    public FirmItem[] firms;

    public static ExpendInfo FetchCache()
    {
        var jsonStr = PlayerPrefs.GetString("expend_infos", "");
        if (jsonStr == "")
        {
            // A fresh record has citys sized to CITY_TYPE.MAX and firms sized to devourer id count
            // plus one, matching EXPEND_MULTI_VALUE.
            return new ExpendInfo()
            {
                cntExpend = 0,
                citys = new CityInst[(int)CITY_TYPE.MAX],
                firms = new FirmItem[DevourerInfoSet.FetchIdLst().Count+1]
            };
        }
        else
        {
            return LitJson.JsonMapper.ToObject<ExpendInfo>(jsonStr);
        }
    }
    
    public static void Save(ExpendInfo data)
    {
        if (data == null)
        {
            return;
        }
        var jsonStr = LitJson.JsonMapper.ToJson(data);
        PlayerPrefs.SetString("expend_infos", jsonStr);
    }
}

[System.Serializable]
public class CityInst
{
    public CITY_TYPE type;
    public int firmFree;
    public int firmAd;
}

[System.Serializable]
public class FirmItem
{
    // 所属的区域
    public CITY_TYPE city;
    // 当前养成等级
    public int lv;
    // 当前倍率加成值
    public int eftValue;
}
#endregion

#region 公有函数

public class ExpendUtil
{
    public static int CalAd2DiamondRwd(int cntAd)
    {
        // Computes 100 * (1 + (n+1) * 0.2), capped at 300: n=0 gives 120, n=4 gives 200, and n=20
        // hits the cap.
        return Mathf.Min((int)(100f * (1f + (cntAd+1) * 0.2f)),300);
    }

    public static int CalExpendCost(int cntExpended)
    {
        // Computes 100 * (1 + n * 0.1), capped at 300: n=0 costs 100, n=5 costs 150, and n=30 is
        // held at 300.
        return Mathf.Min((int)(100f * (1f + cntExpended * 0.1f)), 300);
    }

    public static int CalDiamondRwdOnIpo(int round)
    {
        return 100;
    }

    /// <summary>
    /// Indexed by firm id; each entry is the multiplier gained per level.
    /// </summary>
    static readonly int[] LV_PARAMS = { 1, 16, 12, 12, 10, 10, 8, 8, 6, 6, 4 };
    public static int CalFirmMultiEft(int id,int lv)
    {
        return lv * LV_PARAMS[id];
    }

    public static bool HasUnlockCity(CityInst inst)
    {
        return inst != null && inst.type != CITY_TYPE.NONE;
    }
    
    public static bool CanUseExpend()
    {
        // True when the PlayerPrefs flag is 1 or any city is unlocked. It reads instHack, so Init
        // must have run.
        return PlayerPrefs.GetInt("has_top_scene_unlocked", 0)==1 || ExpendModel.instHack.HasCityUnlocked();
    }
    
    /// <summary>
    /// 检查并触发城市解锁提示
    /// </summary>
    public static void CheckingUnlockCityTips()
    {
        if (!CanUseExpend())
        {
            return;
        }

        // Unlocks every locked city whose threshold is at most the reputation, in config order.
        // When several unlock together, only the last one goes to the tip window. With thresholds
        // 100 and 1000 and reputation 5000, both unlock and the second is shown.
        var bRpt = GameModel.instHack.bIpoReputation;
        var type = CITY_TYPE.NONE;
        for (int i = 0; i < CityInfoSet.totalCnt; i++)
        {
            var info = CityInfoSet.infos[i];
            if (!ExpendModel.instHack.HasUnlockCity(info.id) && BigInteger.Parse(info.unlockValue)<=bRpt)
            {
                type = info.id;
                ExpendModel.instHack.OnCityUnlocked(type);
            }
        }

        if (type != CITY_TYPE.NONE)
        {
            WindowManager.Open(WindowId.CITY_UNLOCK_TIP, type);
        }
    }

    /// <summary>
    /// Scans backwards and overwrites at each match, so it returns the earliest city in config
    /// order that is still locked and within reach. It does not unlock anything.
    /// </summary>
    public static CITY_TYPE FetchRpt2LastCity(BigInteger bRpt)
    {
        var finalType = CITY_TYPE.NONE;
        for (int i = CityInfoSet.totalCnt-1; i>=0; i--)
        {
            var info = CityInfoSet.infos[i];
            if (!ExpendModel.instHack.HasUnlockCity(info.id) && BigInteger.Parse(info.unlockValue)<=bRpt)
            {
                finalType = info.id;
            }
        }

        return finalType;
    }

    /// <summary>
    /// Returns NONE once every configured city is unlocked.
    /// </summary>
    public static CITY_TYPE Fetch1stLocked()
    {
        for (int i = 0; i < CityInfoSet.totalCnt; i++)
        {
            var info = CityInfoSet.infos[i];
            if (!ExpendModel.instHack.HasUnlockCity(info.id))
            {
                return info.id;
            }
        }
        return CITY_TYPE.NONE;
    }

}
#endregion
