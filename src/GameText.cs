/// <summary>
/// Interface texts. Each {n} is an argument its callers pass. Not const, so a language model can
/// refill them before first use (GuideUtil copies the GUIDE_* texts when its type initialises).
/// </summary>
public static class GameText
{
    /// <summary>
    /// A confirmation with no placeholders, so it is shown as it stands and needs no arguments.
    /// </summary>
    public static readonly string COMMON_7 = "确定要退出游戏吗？";
    // Videos watched / needed.
    public static readonly string COMMON_10 = "{0}/{1}";

    // {0} quiz text, {1} option label; picked by quiz id % 3.
    public static readonly string[] DIALOG_TMPS =
    {
        "{0} 我猜是{1}！",
        "听说“{0}”的答案是{1}。",
        "{0} 选{1}准没错！",
    };
    // Indexed by QUIZ_OP: NONE, OPTION_1..4.
    public static readonly string[] DIALOG_OP = { "", "A", "B", "C", "D" };

    // Quiz: {0} question number, {1} question count.
    public static readonly string QUIZ_1 = "第{0}/{1}题";
    /// <summary>
    /// A warning before leaving a quiz early: leaving now loses this round's quiz reward. It takes
    /// no arguments.
    /// </summary>
    public static readonly string QUIZ_2 = "现在离开将拿不到本次答题的奖励，确定离开吗？";
    /// <summary>
    /// Shown when not a single quiz answer was correct. It takes no arguments.
    /// </summary>
    public static readonly string QUIZ_3 = "一题都没答对，下次再来吧！";

    // Guide tips by GUIDE_ID (GuideUtil.GUIDE_TIPS).
    public static readonly string GUIDE_0 = "欢迎来到你的商业帝国！先从第一家店开始赚钱吧。";
    public static readonly string GUIDE_1 = "点击收取店铺赚到的金币。";
    public static readonly string GUIDE_2 = "金币够了，升级店铺能赚得更多。";
    public static readonly string GUIDE_3 = "点击升级店铺。";
    public static readonly string GUIDE_4 = "继续升级，店铺收益会越来越高。";
    public static readonly string GUIDE_5 = "可以开第二家店了！";
    public static readonly string GUIDE_6 = "点击解锁新店铺。";
    public static readonly string GUIDE_7 = "点击这里去雇用经理。";
    public static readonly string GUIDE_8 = "雇用经理，店铺会自动收钱。";
    public static readonly string GUIDE_9 = "完成成就可以获得收益加成。";
    public static readonly string GUIDE_10 = "这里可以查看所有成就和奖励。";
    // Advice: {0} product name, {1} level.
    public static readonly string GUIDE_11 = "把{0}升到{1}级";
    /// <summary>
    /// {0} is the name of the business to unlock, as in GUIDE_11.
    /// </summary>
    public static readonly string GUIDE_12 = "解锁{0}";
    public static readonly string GUIDE_13 = "为{0}雇用经理";
    /// <summary>
    /// Its only argument is a level that every business must reach.
    /// </summary>
    public static readonly string GUIDE_14 = "把所有店铺升到{0}级";
    public static readonly string GUIDE_15 = "点击这里领取成就奖励。";
    public static readonly string GUIDE_16 = "赚够了钱，点击这里上市。";
    public static readonly string GUIDE_17 = "上市会重置店铺，但能获得声望，提高以后的收益。";
    public static readonly string GUIDE_18 = "声望越高，收益倍率越高！";
    public static readonly string GUIDE_19 = "点击把公司派驻到城市。";

    // Unit templates for TimeTool: hour, minute, second, day.
    public static readonly string TIME_3 = "{0}小时";
    /// <summary>
    /// The minute unit, one of TimeTool's four unit templates; each takes the count as {0}.
    /// </summary>
    public static readonly string TIME_4 = "{0}分";
    public static readonly string TIME_5 = "{0}秒";
    public static readonly string TIME_6 = "{0}天";

    /// <summary>
    /// The message for too few coins; TIPS_111 is the one for diamonds.
    /// </summary>
    public static readonly string TIPS_5 = "金币不足";
    public static readonly string TIPS_22 = "网络连接失败，请检查网络后重试";
    public static readonly string TIPS_59 = "{0}/次";
    /// <summary>
    /// {0:0.##} prints at most two decimals and drops trailing zeros: 1.5 gives "速度x1.5", 2 gives
    /// "速度x2" and 1.256 gives "速度x1.26".
    /// </summary>
    public static readonly string TIPS_60 = "速度x{0:0.##}";
    public static readonly string TIPS_61 = "收益x{0:0.##}";
    public static readonly string TIPS_62 = "尚未雇用经理";
    public static readonly string TIPS_63 = "Lv.{0}";
    public static readonly string TIPS_64 = "{0}/秒";
    public static readonly string TIPS_65 = "+{0}";
    public static readonly string TIPS_67 = "所有店铺达到{0}级";
    public static readonly string TIPS_68 = "所有店铺{0}";
    /// <summary>
    /// The arguments print in reverse order: string.Format(TIPS_69, "A", "B") gives "BA".
    /// </summary>
    public static readonly string TIPS_69 = "{1}{0}";
    // Duration formats for TimeTool.FormatSecondToBestFit; TIPS_72 also wraps a duration text.
    public static readonly string TIPS_71 = "{0}";
    public static readonly string TIPS_72 = "剩余{0}";
    public static readonly string TIPS_73 = "收益x3";
    public static readonly string TIPS_74 = "视频准备中";
    public static readonly string TIPS_75 = "延长2小时";
    public static readonly string TIPS_76 = "暂未开放";
    public static readonly string TIPS_77 = "累计赚取{0}即可上市";
    public static readonly string TIPS_80 = "上市后获得{0}声望";
    public static readonly string TIPS_81 = "本轮已赚{0}，还不能上市";
    public static readonly string TIPS_82 = "赚的钱还不够，暂时不能上市";
    public static readonly string TIPS_83 = "需要{0}声望";
    /// <summary>
    /// {0} is a duration text for the time spent offline.
    /// </summary>
    public static readonly string TIPS_85 = "离线{0}";
    public static readonly string TIPS_86 = "全部店铺";
    public static readonly string TIPS_87 = "先开一家{0}，再来找我吧！";
    public static readonly string TIPS_88 = "有我在，店铺会越开越好！";
    public static readonly string TIPS_89 = "+{0}级";
    public static readonly string TIPS_90 = "总收益x{0}";
    public static readonly string TIPS_91 = "上市获得声望，提高收益";
    public static readonly string TIPS_92 = "声望收益x{0}";
    public static readonly string TIPS_94 = "每秒赚{0}";
    public static readonly string TIPS_95 = "预计{0}后可上市";
    /// <summary>
    /// {0} is the army's head count; the run ends once all of them have gone out.
    /// </summary>
    public static readonly string TIPS_101 = "大军共{0}名，全部出击后结束";
    public static readonly string TIPS_102 = "大军持续出击，时间到后结束";
    public static readonly string TIPS_103 = "+{0}级";
    public static readonly string TIPS_104 = "{0}当前Lv.{1}";
    /// <summary>
    /// Same 0.## rule as TIPS_60: 3 gives "所有店铺速度x3" and 2.5 gives "所有店铺速度x2.5".
    /// </summary>
    public static readonly string TIPS_105 = "所有店铺速度x{0:0.##}";
    public static readonly string TIPS_106 = "所有店铺收益x{0:0.##}";
    public static readonly string TIPS_107 = "发现新版本，快来体验吧！";
    public static readonly string TIPS_108 = "大小：{0}";
    public static readonly string TIPS_109 = "还有空闲的公司，派驻到这里吧";
    public static readonly string TIPS_110 = "暂无空闲的公司";
    public static readonly string TIPS_111 = "钻石不足";
    public static readonly string TIPS_112 = "下一级收益x{0}";
    public static readonly string TIPS_113 = "这座城市没有空位了";
    public static readonly string TIPS_114 = "{0}已解锁！";
    public static readonly string TIPS_115 = "当前收益x{0}";
    public static readonly string TIPS_116 = "需要{0}声望解锁";
    public static readonly string TIPS_117 = "收益x{0}";
    /// <summary>
    /// {0} is shown first, then {1} in parentheses after a plus sign: 3 and 1 give "收益x3（+1）".
    /// </summary>
    public static readonly string TIPS_118 = "收益x{0}（+{1}）";
    /// <summary>
    /// {0} is the prestige and {1} the diamonds gained by going public.
    /// </summary>
    public static readonly string TIPS_120 = "上市后获得{0}声望和{1}钻石";
    /// <summary>
    /// Two levels, {0} before the arrow and {1} after it: 4 and 5 give "Lv.4 → Lv.5".
    /// </summary>
    public static readonly string TIPS_122 = "Lv.{0} → Lv.{1}";
    /// <summary>
    /// {0} is the prestige needed to reach the next city.
    /// </summary>
    public static readonly string TIPS_123 = "下一座城市需要{0}声望";
    public static readonly string TIPS_124 = "先开发完现有的城市吧";
    public static readonly string TIPS_125 = "扩张功能尚未解锁";
}
