/// <summary>
/// Keeps lobby guide progress and the per-guide lookup tables. Each guide id is an index into three
/// parallel arrays for show events, finish events and tip text. It is also an index into a string
/// of '0' and '1' marks saved in PlayerPrefs under guide_mark. InitGuideMark must load that string
/// before any mark method is used. FinishGuide saves it and broadcasts the finished message, and
/// the Try methods send the show message only for unfinished guides.
/// </summary>
public class GuideUtil
{
    #region 业务方法
    /// <summary>
    /// An empty entry means no event; SendGuideEvent skips it.
    /// </summary>
    private static readonly string[] GUIDE_SHOW_EVENTS = new []
    {
        "",
        "guide_story",
        "guide_income",
        "guide_upgrade1",
        "guide_upgrade2",
        "guide_money",
        "guide_open1",
        "guide_open2",
        "guide_staff1",
        "guide_staff2",
        "guide_achive1",
        "",
        "guide_prestige1",
        "guide_prestige2",
        "",
        "",
        "guide_firm",
    };

    private static readonly string[] GUIDE_FINISH_EVENTS = new []
    {
        "",
        "",
        "click_income",
        "",
        "click_upgrade",
        "",
        "",
        "click_open",
        "",
        "click_staff",
        "click_achive",
        "","","","","",""
    };

    private static readonly string[] GUIDE_TIPS = new []
    {
        "",
        GameText.GUIDE_0,
        GameText.GUIDE_1,
        GameText.GUIDE_2,
        GameText.GUIDE_3,
        GameText.GUIDE_4,
        GameText.GUIDE_5,
        GameText.GUIDE_6,
        GameText.GUIDE_7,
        GameText.GUIDE_8,
        GameText.GUIDE_9,
        GameText.GUIDE_10,
        GameText.GUIDE_16,
        GameText.GUIDE_17,
        GameText.GUIDE_18,
        "",
        GameText.GUIDE_19,
    };

    /// <summary>
    /// Plain index by id value; an id beyond the table throws.
    /// </summary>
    public static string Type2Tips(GUIDE_ID id)
    {
        return GUIDE_TIPS[(int) id];
    }

    /// <summary>
    /// For example, isFinished true with index 2 sends click_income, while index 3 holds an empty
    /// name and sends nothing.
    /// </summary>
    public static void SendGuideEvent(GUIDE_ID id, bool isFinished)
    {
        var evtName = isFinished ? GUIDE_FINISH_EVENTS[(int) id] : GUIDE_SHOW_EVENTS[(int) id];

        if (string.IsNullOrEmpty(evtName))
            return;
        
        AnalysticsUtil.CollectEvent(evtName);
    }
    #endregion

    private static System.Text.StringBuilder _strGuideMarks;

    public static void InitGuideMark()
    {
        // The default value has '1' only at index 0, so with no save every other guide starts
        // unfinished.
        _strGuideMarks = new System.Text.StringBuilder(UnityEngine.PlayerPrefs.GetString("guide_mark", "10000000000000000000000000000000000000000000000000000000"));
    }

    /// <summary>
    /// A guide already marked '1' is a no-op unless forced, so repeat calls send no second message.
    /// silence still saves the mark but skips the broadcast.
    /// </summary>
    public static void FinishGuide(GUIDE_ID id, bool force = false, bool silence = false)
    {
        if (_strGuideMarks[(int) id] == '0' || force)
        {
            int index = (int)id;
            _strGuideMarks[index] = '1';
            UnityEngine.PlayerPrefs.SetString("guide_mark", _strGuideMarks.ToString());
            
            if (!silence)
            {
                Message.Send(MsgType.LOBBY_GUIDE_FINISHED, id);
            }
        }
    }

    /// <summary>
    /// Changes only the in-memory mark; it reaches PlayerPrefs the next time FinishGuide saves the
    /// string.
    /// </summary>
    public static void CleanGuide(GUIDE_ID id)
    {
        int index = (int) id;
        _strGuideMarks[index] = '0';
    }
    
    public static bool HasFinished(GUIDE_ID id)
    {
        return _strGuideMarks[(int) id] == '1';
    }

    public static bool HasAllGuideFinished()
    {
        // Only the marks of the guide ids count; the saved string is longer than the id list.
        return _strGuideMarks.ToString(0, System.Enum.GetValues(typeof(GUIDE_ID)).Length).IndexOf('0') == -1;
    }

    /// <summary>
    /// The show message reaches GuideManager, which opens the window unless one of this id is
    /// already open.
    /// </summary>
    public static void TryShowDialogGuide(GUIDE_ID id)
    {
        if (HasFinished(id))
            return;
        
        Message.Send(MsgType.LOBBY_SHOW_GUIDE, id);
    }

    public static void TryShowClkGuide(IGuideTgt tgt)
    {
        if (HasFinished(tgt.guideType))
            return;
        
        Message.Send(MsgType.LOBBY_SHOW_GUIDE, tgt);
    }
}
