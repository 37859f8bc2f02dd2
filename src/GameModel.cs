/*
 * Keeps the player's saved progress in one shared instance: coin balance, IPO reputation and
 * rounds, sign-in, ad and quiz timers, video counters, and the owned devourer and supervisor
 * instances. Each of these is mirrored into a PlayerPrefs key. InitCfgInfo runs once: it loads the
 * static info tables, then restores every saved value, so table lookups work while instances are
 * rebuilt. Most mutators change memory, write the matching key and send a Message for listeners.
 * Devourer changes set a dirty flag that SaveDevourers checks, while supervisor changes are
 * written at once. Level changes feed the per-devourer and global achievement rates held in
 * GlobalDef.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Numerics;
using UI.Lobby;


public class GameModel
{
	/// <summary>
	/// Created by the static initializer; the private constructor leaves inst as the only way to
	/// reach it.
	/// </summary>
	private static readonly GameModel _inst = new GameModel();

	/// <summary>
	/// Points to the same instance, but only once InitCfgInfo has run; before that it is null.
	/// </summary>
	public static GameModel instHack;

	/// <summary>
	/// Set on the first InitCfgInfo call so later calls cannot reload prefs over live state.
	/// </summary>
	private bool _hasInit;

	//撸币数
	private BigInteger _coin;

    //声望数
    public BigInteger bIpoReputation = 0;
    public float startSec;

    //安装时间戳
    private uint _installUtc;
	private bool _firstInstall;

    /// <summary>
    /// Loaded from game_dur_sec at init and written back on every SaveDevourers call, whether or
    /// not devourers changed; this class only loads and saves it.
    /// </summary>
    public int durGameInSec;

	private GameModel() {
	}

	public static GameModel inst {
        get {
            return _inst;
        }
    }

	public BigInteger coin {
		get {
			return _coin;
		}
	}

	public BigInteger coinReadOnly {
		get {
			return _coin;
		}
	}

	// Use this for initialization
	public void InitCfgInfo() {
		if (_hasInit) {
			return;
        }
        _hasInit = true;
        instHack = this;
        CLog.FireLog = false;
        AnalysticsUtil.isTest = false;
        InitDefaultInfo();
	}

    public int signet { get; private set; }
    public int signDay { get; private set; }
    public uint signUtc { get; private set; }

    public int ipoRounds { get; private set; }
    public uint ipoNextUtc { get; private set; }

    /// <summary>
    /// Coins earned since the last IPO: AddCoin raises it, ConsumeCoin leaves it alone, and
    /// OnIpoOnce sets it back to zero.
    /// </summary>
    public BigInteger bCoinThisRounds { get; private set; }

    public bool Is1stInitall {
        get {
            return _firstInstall;
        }
    }


    private void InitDefaultInfo() {

        // The info tables load first. On a fresh save, InitDevourer falls back to
        // UnlockGrowth4Init, which reads the id list and unlock costs from DevourerInfoSet.
        DevourerInfoSet.Init();
        TrainingInfoSet.Init();
        AchieveInfoSet.Init();
        AdviceSet.Init();
        CityInfoSet.Init();

        GuideUtil.InitGuideMark();
        ExpendModel.inst.Init();

        // Restores the reputation rate in GlobalDef before devourer instances are rebuilt.
        InitIpoRounds();
		InitSupervisor();
		InitDevourer();
		InitInstallUtc();
        InitAdMultiUtc();
        InitQuizUtc();
		InitCoin();
        InitGlobalAchieve();
        InitSignInfo();
        InitVideoInfo();
        //每日内的游戏时长
        InitGameDurSec();

        // Runs last so it receives the restored round count.
        RoundResetModel.inst.Init(ipoRounds);
	}


	/// <summary>
	/// Amounts of zero or less are ignored. Otherwise the amount goes into both the balance and the
	/// round total, both are saved as decimal strings, and the message carries the amount added.
	/// For example, a balance of 100 plus 50 becomes 150, and the message value is 50.
	/// </summary>
	public void AddCoin(BigInteger bValue) {
		if (bValue <= BigInteger.Zero) {
			return;
        }
        _coin += bValue;
        bCoinThisRounds += bValue;
        PlayerPrefs.SetString("coin_cnt", _coin.ToString());
        PlayerPrefs.SetString("coin_rounds", bCoinThisRounds.ToString());
        Message.Send(MsgType.COIN_CHANGE, bValue);
	}

    /// <summary>
    /// Spending leaves the round total untouched. Only a result at or above zero is saved and
    /// broadcast, with the negated amount as the message value; a larger amount leaves the balance
    /// as it was.
    /// </summary>
    public void ConsumeCoin(BigInteger value)
    {
        _coin -= value;
        if(_coin < BigInteger.Zero)
        {
            Debug.LogError("Consume Coin Error!!!");
            // For example, a balance of 30 minus 50 gives -20; adding 50 back restores 30, and the
            // method returns before saving.
            _coin += value;
            return;
        }
        PlayerPrefs.SetString("coin_cnt", _coin.ToString());
        Message.Send(MsgType.COIN_CHANGE, ((BigInteger)(-1)) * value);

    }

    /// <summary>
    /// Only the balance is zeroed; the round total is kept. The message carries the new balance
    /// (zero), not a change amount as AddCoin sends.
    /// </summary>
    public void ResetCoin() {
        _coin = BigInteger.Parse("0");
        PlayerPrefs.SetString("coin_cnt", _coin.ToString());
        Message.Send(MsgType.COIN_CHANGE, coin);
    }

	/// <summary>
	/// A missing key parses as zero. The message value is the whole loaded balance.
	/// </summary>
	void InitCoin() {
		_coin = BigInteger.Parse(PlayerPrefs.GetString("coin_cnt", "0"));
        Message.Send(MsgType.COIN_CHANGE, coin);
    }

	/// <summary>
	/// The saved global achievement level decides the global profit and CD multipliers that every
	/// devourer's achievement rates are multiplied by.
	/// </summary>
	private void InitGlobalAchieve() {
        globalAchieveLv = PlayerPrefs.GetInt("global_achieve_lv", 0);
        GlobalDef.rateAchieveProfit = AchieveUtil.CalAchieveProfitRate(AchieveInfoSet.GLOBAL_ACHIEVE_ID, globalAchieveLv);
        GlobalDef.rateAchieveCD = AchieveUtil.CalAchieveCDRate(AchieveInfoSet.GLOBAL_ACHIEVE_ID, globalAchieveLv);
    }

	/// <summary>
	/// PlayerPrefs has no unsigned setter, so the next-IPO time is stored as a string. The
	/// reputation rate is recomputed only after all saved values are in memory.
	/// </summary>
	private void InitIpoRounds() {

        ipoRounds = PlayerPrefs.GetInt("ipo_rounds", 0);
        //boss + 主播成就控制
        bIpoReputation = BigInteger.Parse(PlayerPrefs.GetString("ipo_reputation", "0"));
        bCoinThisRounds = BigInteger.Parse(PlayerPrefs.GetString("coin_rounds", "0"));
        ipoNextUtc = uint.Parse(PlayerPrefs.GetString("ipo_next_utc", "0"));
        GlobalDef.rateReputationProfit = IPOUtil.CalRptRate();
    }

    /// <summary>
    /// Starts a new round. It raises the round count, adds reputation, zeroes the round coins, and
    /// sets the next allowed time to now plus IPO_CD. It awards diamonds for the new round number,
    /// so going from round 2 to 3 awards for round 3. It then recomputes the reputation rate and
    /// broadcasts the change. With keepLv false, the coin balance is zeroed as well.
    /// </summary>
    public void OnIpoOnce(BigInteger bAppendValue,bool keepLv) {
        ipoRounds += 1;
        PlayerPrefs.SetInt("ipo_rounds", ipoRounds);

        // Taken before the addition so the effect can compare old and new reputation.
        UIIPOReputationGrowEft.lastRptCache = bIpoReputation;
        bIpoReputation += bAppendValue;
        PlayerPrefs.SetString("ipo_reputation", bIpoReputation.ToString());
        //最新一轮撸币归0
        bCoinThisRounds = 0;
        PlayerPrefs.SetString("coin_rounds",bCoinThisRounds.ToString());
        ipoNextUtc = TimeUtils.UtcSecond + GlobalDef.IPO_CD;
        PlayerPrefs.SetString("ipo_next_utc", ipoNextUtc.ToString());

        ExpendModel.instHack.AddDiamond(ExpendUtil.CalDiamondRwdOnIpo(ipoRounds));



        GlobalDef.rateReputationProfit = IPOUtil.CalRptRate();
        Message.Send(MsgType.LOBBY_IPO_PROFIT_RATE_CHANGE);

        if (!keepLv) {
            ResetCoin();
        }
    }

    /// <summary>
    /// Moves the next-IPO time to now, so the cooldown counts as over.
    /// </summary>
    public void CleanIpoCd() {
        ipoNextUtc = TimeUtils.UtcSecond;
        PlayerPrefs.SetString("ipo_next_utc", ipoNextUtc.ToString());
    }

	/// <summary>
	/// Without saved data, the day counter starts at 1 and the last sign time is 0.
	/// </summary>
	private void InitSignInfo() {
        signDay = PlayerPrefs.GetInt("sign_day", 1);
        signUtc = uint.Parse(PlayerPrefs.GetString("sign_date", "0"));
    }

    //已签到，点击进行签到
    public void SignIn() {
        // The counter cycles through 1..SIGN_MAX_DAY. If SIGN_MAX_DAY were 7, signing on day 7
        // makes it 8, which wraps to 1.
        signDay += 1;
        if (signDay > GlobalDef.SIGN_MAX_DAY) {
            signDay = 1;
        }
        PlayerPrefs.SetInt("sign_day", signDay);
        signUtc = TimeTool.GetUtcSecond();
        PlayerPrefs.SetString("sign_date", signUtc.ToString());

        Message.Send(MsgType.SIGN_CHANGE);
    }

    public bool HasSignToday()
    {
        // The stored UTC seconds are turned into a date and compared with the local current time
        // by calendar day.
        return TimeTool.IsSameDay(TimeTool.GetDatetimeFromUtcsecond(signUtc),DateTime.Now);
    }

    /// <summary>
    /// A first install is detected by the installation_utc key being absent, and the current time
    /// is stored then. The install version is saved only on that first run. The analytics version
    /// label is set only when the saved install version equals the running version, with its dots
    /// replaced by underscores.
    /// </summary>
    void InitInstallUtc() {
        if (PlayerPrefs.HasKey("installation_utc")) {
            _installUtc = uint.Parse(PlayerPrefs.GetString("installation_utc"));
            _firstInstall = false;
        } else {
            _installUtc = TimeUtils.UtcSecond;
            _firstInstall = true;
            PlayerPrefs.SetString("installation_utc", _installUtc.ToString());
        }

        string verInstall = null;

        if (_firstInstall) {
            verInstall = Application.version;
            PlayerPrefs.SetString("install_version", verInstall);
        } else if (PlayerPrefs.HasKey("install_version")) {
            verInstall = PlayerPrefs.GetString("install_version");
        }

        if (verInstall == Application.version) {
            AnalysticsUtil.strEvtVersion = verInstall.Replace(".", "_");
        }

    }
	/// <summary>
	/// A saved end time still in the future restores the ad multiplier of 3; a past one gives 1.
	/// Without the key, GlobalDef.rateAdProfit keeps whatever value it already had.
	/// </summary>
	private void InitAdMultiUtc() {
		if (PlayerPrefs.HasKey("ad_multi_utc")) {
			adMultiEndUtc = uint.Parse(PlayerPrefs.GetString("ad_multi_utc", ""));
			GlobalDef.rateAdProfit = adMultiEndUtc > TimeUtils.UtcSecond ? 3 : 1;
		}	
	}

    public void OnAdMultiEftNow() {
        // An expired boost restarts from now; a running one is extended. With 600 seconds left,
        // the new end is those 600 seconds plus AD_PROFET_SEC.
        if (adMultiEndUtc < TimeUtils.UtcSecond) {
            adMultiEndUtc = TimeUtils.UtcSecond + GlobalDef.AD_PROFET_SEC; //2h
        }
        else {
            adMultiEndUtc += GlobalDef.AD_PROFET_SEC;
        }
        PlayerPrefs.SetString("ad_multi_utc", adMultiEndUtc.ToString());
    }

    private void InitQuizUtc() {
        // Without the key, quizEndUtc stays at its default of 0, which is already in the past.
        if (PlayerPrefs.HasKey("quiz_utc")) {
            quizEndUtc = uint.Parse(PlayerPrefs.GetString("quiz_utc", ""));
		}
	}

    public void OnQuizJoinNow() {
        // The quiz window is 3600 seconds from now.
        quizEndUtc = TimeUtils.UtcSecond + 3600;
        PlayerPrefs.SetString("quiz_utc", quizEndUtc.ToString());
        Message.Send(MsgType.LOBBY_QUIZ_JOIN);
    }

    public void OnQuizJoinReset() {
        // Setting the end time to now marks the quiz as over.
        quizEndUtc = TimeUtils.UtcSecond;
        PlayerPrefs.SetString("quiz_utc", quizEndUtc.ToString());
    }

    public int globalAchieveLv { get; private set; }
    public uint adMultiEndUtc { get; private set; }
    public uint quizEndUtc { get; private set; }


    private void InitVideoInfo() {
        cntVideo4Cluster = PlayerPrefs.GetInt("video_cnt_4_cluster",0);
        cntVideoAll = PlayerPrefs.GetInt("video_cnt", 0);
    }

    private void InitGameDurSec() {
        durGameInSec = PlayerPrefs.GetInt("game_dur_sec", 0);
    }

    public int cntVideo4Cluster { get; private set; }
    public int cntVideoAll { get; private set; }

    public void OnVideoShowed(int cnt) {
        // Both counters rise by the same amount; only the cluster counter is later spent.
        cntVideo4Cluster += cnt;
        cntVideoAll += cnt;
        //自动商务
        RoundResetModel.inst.OnVideoShowedOnce();

        PlayerPrefs.SetInt("video_cnt_4_cluster", cntVideo4Cluster);
        PlayerPrefs.SetInt("video_cnt", cntVideoAll);
        Message.Send(MsgType.LOBBY_VIDEO_4_CLUSTER_CHANGE);
    }

    public void OnClusterPlayOnce() {
        //预设次数
        cntVideo4Cluster -= 5;
        PlayerPrefs.SetInt("video_cnt_4_cluster", cntVideo4Cluster);
        Message.Send(MsgType.LOBBY_VIDEO_4_CLUSTER_CHANGE);
    }

    public int InstallDay {
        // Install day counts from 1. At 90000 seconds after install, 90000/86400 ≈ 1.04, which
        // floors to 1, giving day 2; within the first 86400 seconds it is day 1.
        get { return (int)Math.Floor((Math.Abs(TimeUtils.UtcSecond - _installUtc))/86400f) + 1; }
    }

    //外送员***********
    //外送员实例
    private Dictionary<int,Devourer> _dictDevourerInst = new Dictionary<int, Devourer>();
	//隐锁未解锁英雄
	private void InitDevourer() {
		// If no save exists or it fails to parse, the free devourers are unlocked instead. A
		// parsed save replaces the dictionary and skips UnlockGrowth4Init, and a repeated id in it
		// makes Add throw.
		string jsonStr = PlayerPrefs.GetString("devourer_info");
		if (string.IsNullOrEmpty(jsonStr)) {
			UnlockGrowth4Init();
			return; 
		}
		DevourerSet instSet = JsonUtility.FromJson<DevourerSet>(jsonStr);
		
		if (instSet == null) {
			UnlockGrowth4Init();
			return;
		}
		_dictDevourerInst.Clear();
		foreach (Devourer inst in instSet.devourers) {
			_dictDevourerInst.Add(inst.id,inst);
		}
		DevourerUtil.BatchCvtInit(instSet.devourers);
    }

    public void ClearDevourer() {
        _dictDevourerInst.Clear();
    }

	//解锁所有无需花费的外送员
	public void UnlockGrowth4Init() {
		// Unlocks every table entry whose strUnlockCost parses to zero or less and that is not
		// owned yet, so a repeat call adds nothing new. Each unlock saves and broadcasts on its
		// own.
		List<int> lstId = DevourerInfoSet.FetchIdLst();
		for (int i = 0; i < lstId.Count; i++) {
			DevourerInfo tmp = DevourerInfoSet.FetchInfo(lstId[i]);
			if (BigInteger.Parse(tmp.strUnlockCost) > BigInteger.Zero) {
				continue;
			}

			if (_dictDevourerInst.ContainsKey(lstId[i])) {
				continue;
			}
			OnDevourerUnlock(lstId[i]);
		}
	}

	public Devourer FetchDevourer(int id) {
		if (!_dictDevourerInst.ContainsKey(id)) {
			return null;
		}
		return _dictDevourerInst[id];
	}

    public bool HasDevourer(int id) {
        return _dictDevourerInst.ContainsKey(id);
    }

    public List<Devourer> FetchAllDevourer() {
        // Returns a new list, but its Devourer objects are the same ones held in the dictionary.
        return _dictDevourerInst.Values.ToList();
    }
    //返回目标等级成就等级是否变化
    public bool OnDevourerLevelUp(int id,int toLv) {
        // The id must already be owned, or the indexer throws.
        Devourer tmpInst = _dictDevourerInst[id];
        tmpInst.lv = toLv;
        // The achievement level comes from the new devourer level. Only when it differs are the
        // two achievement rates recomputed, each as the devourer's own rate times the current
        // global rate.
        int tmpALv = AchieveUtil.DevisourerLv2AchieveLv(id, toLv);



        bool isChange = false;
        if(tmpInst.aLv != tmpALv) {
            isChange = true;
            //成就升级了
            tmpInst.aLv = tmpALv;
            tmpInst.bAProfitRate = AchieveUtil.CalAchieveProfitRate(id, tmpInst.aLv) * GlobalDef.rateAchieveProfit;
            tmpInst.aCdRate = AchieveUtil.CalAchieveCDRate(id, tmpInst.aLv) * GlobalDef.rateAchieveCD;
        }
        // Income and interval are recomputed on every level change, whether or not the achievement
        // level moved.
        tmpInst.bUnitIncomeBase = DevourerUtil.CalOutputCoin(id, toLv);
        tmpInst.ivtOutput = DevourerUtil.CalOutputItvSec(id);
        // The dirty flag must be set first, or SaveDevourers would skip writing.
        InvalidateDevourersPrefs();
        SaveDevourers();

        Message.Send(MsgType.LOBBY_DEVOURER_LV_UP, id);

        if (isChange) {
            Message.Send(MsgType.LOBBY_ACHIEVE_LV_UP, id);
        }

       
        // Raising one devourer can raise the lowest level of all devourers, which can change the
        // global achievement level.
        CheckGlobalAchieveChange();
        return isChange;
    }

    public void OnDevourerUnlock(int id) {
        if(id == GlobalDef.UNLOCK_CITY_SECNE_ID) {
            PlayerPrefs.SetInt("has_top_scene_unlocked", 1);
        }


		// A new devourer starts at level 1 with achievement rates equal to the current global
		// multipliers. Dictionary.Add throws if the id is already owned.
		Devourer inst = new Devourer() {
			id = id,
			lv = 1,
			bAProfitRate = GlobalDef.rateAchieveProfit,
			aCdRate = GlobalDef.rateAchieveCD,
			bUnitIncomeBase = DevourerUtil.CalOutputCoin(id, 1),
			ivtOutput = DevourerUtil.CalOutputItvSec(id)
		};
		DevourerUtil.OutputTime2Now(inst);
		_dictDevourerInst.Add(id, inst);
        InvalidateDevourersPrefs();
        SaveDevourers();

        Message.Send(MsgType.LOBBY_DEVOURER_UNLOCK, id);

        //开启的话默认手动收集时间戳
        DevourerUtil.OnCollectSceneUnlock(id);
	}

    /// <summary>
    /// Does nothing while the accumulated amount is zero or less. Otherwise it credits bUnitIncome,
    /// clears the accumulated amount and resets the output time. The instance is only marked dirty,
    /// so it is persisted on the next SaveDevourers call.
    /// </summary>
    public void OnCollectAccumulateCoin(int id) {
        Devourer inst = _dictDevourerInst[id];
        if (inst.bAccumulateCoin <= BigInteger.Zero) {
            return;
        }
        AddCoin(inst.bUnitIncome);
        inst.bAccumulateCoin = BigInteger.Zero;
        DevourerUtil.OutputTime2Now(inst);
        InvalidateDevourersPrefs();

        Message.Send(MsgType.GUIDE_CLT_INCOME_MANUALLY);
    }

    
   

	
	public void SaveDevourers() {
        // The play time is written on every call, before the dirty check.
        PlayerPrefs.SetInt("game_dur_sec", durGameInSec);

        if (!_isDataDirty) {
            return;
        }
		DevourerSet instSet = new DevourerSet() {
			devourers = _dictDevourerInst.Values.ToArray()
		};
		// The BigInteger fields are converted to their string twins before ToJson, since those
		// strings are what the JSON keeps.
		DevourerUtil.BatchCvtBig2Str(instSet.devourers);
		string jsonStr = JsonUtility.ToJson(instSet);
		PlayerPrefs.SetString("devourer_info", jsonStr);
        _isDataDirty = false;
	}

    /// <summary>
    /// Set by InvalidateDevourersPrefs and cleared after a write.
    /// </summary>
    private bool _isDataDirty;

	public void InvalidateDevourersPrefs() {
        _isDataDirty = true;
	}


	//经理******************
	//经理实例
	private void InitSupervisor() {
		// With no saved data or a failed parse, the supervisor dictionary is left as it was.
		string jsonStr = PlayerPrefs.GetString("supervisor_info");
		if (string.IsNullOrEmpty(jsonStr)) {
			return;
		}
		SupervisorSet instSet = JsonUtility.FromJson<SupervisorSet>(jsonStr);
		if (instSet == null) {
			return;
		}
		_dictSupervisor.Clear();
		foreach (Supervisor inst in instSet.supervisors) {
			_dictSupervisor.Add(inst.id, inst);
		}
	}
	/// <summary>
	/// Supervisors share ids with devourers; OnSupervisorLvUp looks up the devourer with the same
	/// id.
	/// </summary>
	public Dictionary<int, Supervisor> _dictSupervisor = new Dictionary<int, Supervisor>();



	//经理部门等级变化
	public void OnSupervisorLvUp(int id,int lv2) {
		// Creates the supervisor on its first level or updates its level. The profit rate is cut
		// to an int.
		Supervisor instMgr;
		if (_dictSupervisor.ContainsKey(id)) {
			instMgr = _dictSupervisor[id];
			instMgr.lv = lv2;
        } else {
			instMgr = new Supervisor() {
				id = id,
				lv = lv2
			};
			_dictSupervisor.Add(id, instMgr);
        }

        instMgr.incomeCdRate = SupervisorUtil.CalEftValue(id,lv2,EFFECT_TYPE.INCOME_CD_RATE);
        instMgr.incomeProfitRate = (int)SupervisorUtil.CalEftValue(id, lv2, EFFECT_TYPE.INCOME_PROFIT_RATE);

        // A devourer with this id must already be owned, or the indexer throws. Its income and
        // interval are recomputed and auto collection is switched on.
        Devourer inst = _dictDevourerInst[id];

        inst.bUnitIncomeBase = DevourerUtil.CalOutputCoin(id, inst.lv);
        inst.ivtOutput = DevourerUtil.CalOutputItvSec(id);
        inst.autoCollect = true;
        // Devourers are only marked dirty here, while supervisors are written at once by
        // SaveSpervisor.
        InvalidateDevourersPrefs();

        Message.Send(MsgType.LOBBY_SUPERVISOR_LV_UP, id);

        SaveSpervisor();

        AnalysticsUtil.CollectCharLvUp(id, lv2, instHack.durGameInSec);
    }


	public Supervisor FetchSupervisor(int id) {
		if (!_dictSupervisor.ContainsKey(id)) {
			return null;
		}
		return _dictSupervisor[id];
	}

    public List<Supervisor> FetchAllSupervisors() {
        return _dictSupervisor.Values.ToList();
    }

	public bool HasSupervisorUnlock() {
		// True once any supervisor entry exists.
		return _dictSupervisor.Keys.Count > 0;
    }

    public void ClearSupervisors() {
        _dictSupervisor.Clear();
    }

    public bool HasSupervisor(int id) {
        return _dictSupervisor.ContainsKey(id);
    }
    
	public void SaveSpervisor() {
		// Writes on every call; supervisors have no dirty flag.
		SupervisorSet instSet = new SupervisorSet() {
			supervisors = _dictSupervisor.Values.ToArray()
		};
		string jsonStr = JsonUtility.ToJson(instSet);
		PlayerPrefs.SetString("supervisor_info", jsonStr);
	}

    public void CheckGlobalAchieveChange() {
        // The global level is looked up with id 0 from the lowest level among all devourers. An
        // unchanged level returns early. Otherwise the global multipliers are refreshed, and every
        // owned devourer's achievement rates are rebuilt as its own rate times the new global
        // rate. Income and interval are also recomputed, and message value 0 stands for the global
        // level.
        int minAllDevourerLv = DevourerUtil.FetchAllDevourverMinLv();
        int allAchieveLv = AchieveUtil.DevisourerLv2AchieveLv(0, minAllDevourerLv);
        if(globalAchieveLv == allAchieveLv) {
            return;
        }
        globalAchieveLv = allAchieveLv;
        PlayerPrefs.SetInt("global_achieve_lv", allAchieveLv);
        GlobalDef.rateAchieveProfit = AchieveUtil.CalAchieveProfitRate(AchieveInfoSet.GLOBAL_ACHIEVE_ID,globalAchieveLv);
        GlobalDef.rateAchieveCD = AchieveUtil.CalAchieveCDRate(AchieveInfoSet.GLOBAL_ACHIEVE_ID, globalAchieveLv);
        
        foreach(var item in _dictDevourerInst) {
            item.Value.aCdRate = AchieveUtil.CalAchieveCDRate(item.Key, item.Value.aLv) * GlobalDef.rateAchieveCD;
            item.Value.bAProfitRate = AchieveUtil.CalAchieveProfitRate(item.Key, item.Value.aLv) * GlobalDef.rateAchieveProfit;
            item.Value.bUnitIncomeBase = DevourerUtil.CalOutputCoin(item.Key, item.Value.lv);
            item.Value.ivtOutput = DevourerUtil.CalOutputItvSec(item.Key);
        }

        Message.Send(MsgType.LOBBY_ACHIEVE_LV_UP, 0);
    }

    /// <summary>
    /// 全局成就等级与所有主播成就等级之和
    /// </summary>
    /// <returns></returns>
    public int FetchAllAchieveLv() {
        // For example, a global level of 2 with devourers at achievement levels 1 and 3 gives 6.
        int ret = globalAchieveLv;
        foreach(var item in _dictDevourerInst.Values) {
            ret += item.aLv;
        }

        return ret;
    }


    public bool HasAutoDevourer() {
        foreach(var item in _dictDevourerInst.Values) {
            // Null entries are skipped; the first devourer with auto collection on returns true.
            if(item != null && item.autoCollect) {
                return true;
            }
        }
        return false;
    }

}
