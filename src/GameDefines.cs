/*
 * Game-wide definitions in the global namespace: enums naming windows, UI and lobby states,
 * messages, tutorial steps, cities, coin flows and ad buttons; constant string tables for scene,
 * UI package and language names; and small interfaces that FairyGUI objects implement for guides,
 * wrappers and full-window occlusion. Nothing here runs. Each enum takes implicit integers from 0
 * in declaration order, so inserting or reordering members renumbers all later ones.
 */
using UnityEngine;
using FairyGUI;

/// <summary>
/// Like most enums here, NONE comes first, so default(ADVICE_TYPE) and any unset field read as NONE
/// (0).
/// </summary>
public enum ADVICE_TYPE {
    NONE,
    IVT_SCE,
    IVT_SUP,
    IVT_LST,
}

public enum AD_BUTTON {
    NONE,
    STORE,
    SETTLE,
    PREVIEW,
    ITEM,
    SIGN_IN,
    GALLERY,
}

/// <summary>
/// The old name of CITY_TYPE. NEWER is a firm placed in no city, written CITY_TYPE.NONE elsewhere.
/// </summary>
public static class CITY_TRADE_TYPE {
    public const CITY_TYPE NEWER = CITY_TYPE.NONE;
}

/// <summary>
/// Values run NONE 0, BEI_JING 1 to CHENG_DU 5, MAX 6, OLD_CITY 7, WIP 8. MAX therefore equals the
/// count of members before it, NONE included, and the two non-city members sit above it.
/// </summary>
public enum CITY_TYPE {
    NONE,
    BEI_JING,
    SHANG_HAI,
    GUANG_ZHOU,
    SHEN_ZHENG,
    CHENG_DU,
    MAX,
    /// <summary>
    /// Not cities: OLD_CITY marks old zones still locked, WIP a map slot with no city data.
    /// </summary>
    OLD_CITY,
    WIP,
}

public enum COIN_IN {
    NONE,
    FINISH,
    COIN,
    SETTLE_VIDEO,
    SIGNIN,
    SIGNIN_VIDEO,
}

public enum COIN_OUT {
    NONE,
    UNLOCK,
    ITEM,
}

public enum EFFECT_TYPE {
    NONE,
    INCOME_CD_RATE,
    INCOME_PROFIT_RATE,
}

/// <summary>
/// FLY_DIRECTION has no NONE member, so its default value is LEFT (0).
/// </summary>
public enum FLY_DIRECTION {
    LEFT,
    RIGHT,
    DOWN,
}

/// <summary>
/// FadeInType and FadeOutType list matching directions in the same order, so each in-type shares
/// its integer with its out-type: ScaleIn and ScaleOut are both 1, and AlphaIn and AlphaOut are
/// both 6.
/// </summary>
public enum FadeInType {
    None,
    ScaleIn,
    UpIn,
    DownIn,
    LeftIn,
    RightIn,
    AlphaIn,
}

public enum FadeOutType {
    None,
    ScaleOut,
    UpOut,
    DownOut,
    LeftOut,
    RightOut,
    AlphaOut,
}

/// <summary>
/// How a window fits the screen: FullScreen fills it, Center centres the window at its own size.
/// </summary>
public enum FitScreen {
    None,
    FullScreen,
    Center,
}

/// <summary>
/// NONE is 0, and the sixteen steps take 1 to 16 in declaration order.
/// </summary>
public enum GUIDE_ID {
    NONE,
    DLG_FIRST,
    CLK_INCOME,
    DLG_SEC_LV_UP,
    CLK_SEC_LV_UP,
    DLG_UP_8,
    DLG_UNLOCK_SEC,
    CLK_UNLOCK_SEC,
    CLK_TRAINNIG_BTN,
    CLK_TRAINING,
    TIP_ACV_BTN,
    DLG_ACV_WIN,
    CLK_IPO_BTN,
    DLG_IPO_WIN,
    DLG_PST_UP,
    MV_SWEEP_AD,
    CLK_EXPEND_FIRM,
}

/// <summary>
/// IAPEvent is declared without an access modifier, so it is internal and only code in the same
/// assembly can name it.
/// </summary>
enum IAPEvent {
    INITIALIZED,
    HAS_IAP_UPDATE,
    PURCHASE_COMPLETE,
}

/// <summary>
/// Implemented by UI elements that a guide step can target: each reports a FairyGUI object, the
/// GUIDE_ID it answers to, and a Rect.
/// </summary>
public interface IGuideTgt {
    GObject objGuidePos { get; }
    GUIDE_ID guideType { get; }
    Rect rectKnockout { get; }
}

public enum INVEST_TYPE {
    /// <summary>
    /// x1, x10 and x100 are identifiers, not numbers: their values are 0, 1 and 2, with NEXT, FIT
    /// and MAX following as 3 to 5.
    /// </summary>
    x1,
    x10,
    x100,
    NEXT,
    FIT,
    MAX,
}

public interface IOcclusionFullWin {
    void OnOcclusUpdate(bool show);
}

/// <summary>
/// An item exposes its FairyGUI object and is told through two argument-less hooks when it is added
/// to or removed from a wrapper.
/// </summary>
public interface IWrapperItem {
    GObject obj { get; }
    void OnAdd2Wrapper();
    void OnRemovedWrapper();
}

public enum LOBBY_STATE {
    None,
    HOME,
    Mine,
    Live,
    My,
}

/// <summary>
/// Each constant is a language's name written in that language, under a locale-style field name.
/// Because they are const strings, their values are compiled into every caller.
/// </summary>
public static class LangueName {
    public const string en_US = "English";
    public const string zh_CN = "简体中文";
    public const string zh_TW = "繁體中文";
    public const string pt = "Português";
    public const string ru = "русский язык";
    public const string ja = "日本語";
    public const string es = "Español";
    public const string ko = "한국어";
    public const string id = "Indonesia";
    public const string de = "Deutsche";
    public const string ms = "Melayu";
    public const string th = "ไทย";
    public const string vi = "Tiếng việt";
    public const string ar = "العربية";
    public const string it = "Italiano";
    public const string fr = "Le français";
    public const string tr = "Türk dili";
    public const string uk = "Українська";
    public const string pl = "Polski";
}

/// <summary>
/// MsgType has no NONE member, so its default is APPLICATION_PAUSE (0). If message values are ever
/// stored or sent as integers, inserting a member shifts the meaning of every later one.
/// </summary>
public enum MsgType {
    APPLICATION_PAUSE,
    APPLICATION_FOCUS,
    ESCAPE_PRESSED,
    GAME_START,
    CLOSE_SCENE_SWITCH,
    NO_AD_UPDATE,
    LOBBY_SHOW,
    LOBBY_INITIALIZED,
    LOBBY_SWITCH_STATE,
    LOBBY_MY_PACK_APPEND,
    LOBBY_UNLOCK_WHOLE_MONTH,
    LOBBY_PICTURE_CACHED,
    LOBBY_UNLOCK_ONE_DAILY,
    LOBBY_MY_PICTURE_APPEND,
    LOBBY_MY_PICTURE_SET_APPEND,
    LOBBY_SHOW_GUIDE,
    LOBBY_GUIDE_CLOSED,
    LOBBY_GUIDE_FINISHED,
    GO_HOME,
    LOBBY_OPEN_GALLERY,
    FB_RMT_CFG_UPDATE,
    COIN_CHANGE,
    SIGN_CHANGE,
    DIAMOND_CHANGE,
    GAME_PIECE_LIST_INIT,
    GAME_COMPLETE,
    GAME_BORDER_FILTER,
    GAME_PLAY_SIZE_CHANGE,
    GAME_PLAY_POS_CHANGE,
    GAME_PIECE_SWEEP_BACK,
    GAME_PIECE_SCROLL_TOP,
    GAME_FRONT_BORDER,
    GAME_ITEM_CNT_CHANGE,
    GAME_PIECE_MATCH,
    GAME_PIECE_ANNIHILATE_END,
    GAME_PREVIEW_UPDATE,
    DEV_AUTO_MATCH_IN_MAIN,
    AD_VIDEO_STATE_CHANGE,
    LOBBY_DEVOURER_UNLOCK,
    LOBBY_DEVOURER_LV_UP,
    LOBBY_INVEST_CHANGE,
    LOBBY_SUPERVISOR_LV_UP,
    LOBBY_DEVOURER_INCOME_RESET,
    LOBBY_DEVOURER_ACCUMULATE_UPDATE,
    LOBBY_ACHIEVE_LV_UP,
    LOBBY_AD_PROFIT_RATE_CHANGE,
    LOBBY_FINISH_ADVICE,
    LOBBY_CHECKING_OFFLINE_RWD,
    LOBBY_IPO_PROFIT_RATE_CHANGE,
    LOBBY_INSTALL_STORY_END,
    LOBBY_IPO_RESET,
    LOBBY_SUPERVISOR_PLAY_BRITH,
    LOBBY_SHOW_BOTTOM_UI,
    LOBBY_SUPERVISOR_PLAY_LV_UP,
    LOBBY_AD_PLAY_LV_UP,
    LOBBY_QUIZ_JOIN,
    LOBBY_VIDEO_4_CLUSTER_CHANGE,
    EXPEND_SET_FIRM,
    EXPEND_UNSET_FIRM,
    EXPEND_MULTI_CHANGE,
    EXPEND_FIRM_EXTRECT,
    EXPEND_EXTRACT_PRICE_CHANGE,
    LOBBY_TRAINING_OPENED,
    LOBBY_ACHIEVE_OPENED,
    LOBBY_IPO_OPEN,
    GUIDE_REQ_INCOME_GUIDE,
    GUIDE_CLT_INCOME_MANUALLY,
    GUIDE_REQ_LV_UP_GUIDE,
    GUIDE_SEC_LV_UP_MANUALLY,
    GUIDE_REQ_UNLOCK_GUIDE,
    GUIDE_SEC_UNLOCK_MANUALLY,
    GUIDE_REQ_CLK_TRAINING,
    GUIDE_REQ_TRAINING_MANUALLY,
    GUIDE_REQ_CLK_IPO,
    GUIDE_REQ_FIRM_MANUALLY,
}

public enum PICTURE_SLT_DES {
    NONE,
    CLOSE,
    UNLOCK,
    VIDEO,
    JOINGAME,
    SPLIT_CLOSE,
}

public enum QUIZ_OP {
    NONE,
    OPTION_1,
    OPTION_2,
    OPTION_3,
    OPTION_4,
}

public enum SUB_OP_TYPE {
    NONE,
    ICON,
    MINE,
    FREE,
    BACK,
    SETTLE,
    PACK,
    APP_START,
    CUSTOM,
    CONTINUE,
    FEATURED,
}

/// <summary>
/// Each constant's value equals its own name, so ScenceName.Lobby is just "Lobby".
/// </summary>
public static class ScenceName {
    public const string Preload = "Preload";
    public const string Lobby = "Lobby";
    public const string JigsawPark = "JigsawPark";
}

public enum StoreEvent {
    SUBSCRIPTION_UPDATE,
}

/// <summary>
/// FairyGUI package names follow the same pattern; Preload and Lobby hold the same strings as the
/// scene names of the same name.
/// </summary>
public static class UIPackageName {
    public const string Preload = "Preload";
    public const string Common = "Common";
    public const string Lobby = "Lobby";
}

public enum UI_STATE {
    NONE,
    PRELOAD,
    HOME,
    SETTING,
    DAILY,
    STATIC,
    GAME,
    PACK,
    PICTURE,
    FLIP,
    PACK_DETAIL,
}

/// <summary>
/// WindowId has no NONE member, so default(WindowId) is SPLIT (0).
/// </summary>
public enum WindowId {
    SPLIT,
    SETTING,
    PRELOAD,
    ASK,
    CONFIRM,
    COIN_FLY,
    FLASH_TIP,
    AD_BREAK,
    MAIN,
    RATE_US,
    TRAINING,
    ACHIEVE,
    ACHIEVE_BRIEF,
    INSTALL_MOVIE,
    AD_PROFIT_ASK,
    AD_MULTI_RWD_ASK,
    FULL_GUIDE,
    OFFLINE_RWD,
    IPO,
    IPO_ASK,
    AD_LV_UP,
    IPO_RUN,
    QUIZ_GOING,
    QUIZ_CD,
    QUIZ_RWD,
    AD_FLY_CLUSTER,
    AD_FLY_CLUSTER_CFG,
    AD_FLY_CLUSTER_ASK,
    AD_FLY_CLUSTER_RWD,
    AUTO_UPDATE,
    FEED_CHALLENGE,
    FEED_CHALLENGE_RWD,
    EXPEND_MAP,
    EXPEND_CITY,
    FIRM_OP,
    CITY_UNLOCK_TIP,
    EXTRACT_FIRM,
    FISHING,
    PIRATE_FISHING,
    PIRATE_CFG,
    DRAGGER_CHALLENGE,
    AD_EMPLOY,
    AD_PROMOT,
    SUPERVISOR_UNLOCKED,
}
