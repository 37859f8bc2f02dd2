using System;
using BigInteger = System.Numerics.BigInteger;
using UnityEngine;
using GameLogic;
using ThirdSdk;

/// <summary>
/// Serializable so JsonUtility and Unity serialization can fill the public fields.
/// </summary>
[Serializable]
public class QuizInfo
{
	public int id;
	public string quiz;
	public QUIZ_OP option;
}

/// <summary>
/// Process-wide settings held in statics. Nothing here is written to storage, so runtime values
/// reset on every launch.
/// </summary>
public class GlobalDef
{
	// The angle the jigsaw raises when rotating the hand
	public static float DELTA_ANGLE = -90;
	public static int NeighborCount = 4;

	public static string Jigsaw;

	public static int PieceW;							// The width of each picture blocks
	public static int PieceH;							// The height of each picture block
	public static int HCnt;								// Number of Horizontal
	public static int VCnt;								// Number of Vertical

	public static int illuW;							// Width of picture
	public static int illuH;							// Height of picture

	// Drag the sensitivity, the smaller the number the slower it is. fast 1.0f
	public static float FingerMoveSensitivity = 0.1f;

	public static int TotalCnt;							// The total number of picture blocks

	public static Vector3 orignalOffset;							// the upper left fist red child jigsaw offset
	public static Vector2 posPictureInWorld = Vector2.zero;

	public static float fitUISizeRatio = 1f;						// 为适应IPad等屏幕缩放比例
	public static int ScreenCutoutSize = 0;							//为适应异形屏顶部覆盖

	public static float PieceSizeOnUI = 100;						// The actual size of a picture block in the interface is the size of a picture block in the Unity model.
	public static float PieceHolderSize = 80;


	public static Vector2 sizePiece;
	public static Vector2 sizeOnUI;
	public static Rect rectRange;

	public static Vector2Int stageTexSize;

	public static bool ShowPreview;

	public static bool BatchSweepSound = false;
	public static bool BatchSweepSoundPlayed = false;

	public const float MOVE_DURATION = 0.25f;

	public const float ROTATE_DURATION = 0.2f;
	public static bool LockOrent;
	public static bool Is1stTimeShowHomePage = true;

	public static int LIVE_THEME_ID = 56;

	public static int CurPictureId;

	public static float LastAutoPopVipSec;

	public static bool useAliyun;

	public static Transform playStage;

	public const float SHADOW_NORM_Z = 800f;
	
	public static Vector3 scale4UI;

	public static Vector3 posFirstPiece;

	public static int idxLastStyle;
	public const int DEFAUT_THEME_ID = 1;

	// 签到
	public const int SIGN_MAX_DAY = 7;
	/// <summary>
	/// One reward per sign-in day, seven entries for SIGN_MAX_DAY = 7. Keep the length and the
	/// constant in step. readonly fixes only the array reference; its elements can still be
	/// overwritten.
	/// </summary>
	public static readonly int[] SIGN_REWARD = new[] {5, 10, 1, 5, 1, 1, 15};

	public static bool back2JoinNext;

	// 是否需要集资
	public const bool FIT_COST = false;

	public const int LV_SGMT = 25;

	public static int rateAdProfit = 1;
	/// <summary>
	/// BigInteger is unbounded, so multiplying by these rates cannot overflow as int or long could.
	/// </summary>
	public static BigInteger rateReputationProfit = 1;

	public static BigInteger rateAchieveProfit = 1;

	public static float rateAchieveCD = 1;

	// 投资
	public static INVEST_TYPE typeInvest;

	// 止盈的冷却
	public const float INCOME_DISPLAY_CD_MIN = 0.5f;

	// 对外显示的收益，跳动的时间间隔
	public const float INCOME_TICKER_ITV = 0.1f;

	// 离线收益[分钟]
	public const int OFFLINE_MIN_SEC = 30;

	// 离线收益的广告倍数
	public const int MULTI_OFFLINE_AD = 5;

	// 当前界面一直显示底栏
	public static bool isShowBottom;

	public static bool isPause;
	
	public static float secNextAd4LvUp;
	
	public static bool isTrainingOpen;
	
	public static int cntScene = 10;
	
	public const int EXPEND_OPEN_RPT = 300;

	/// <summary>
	/// 2 * 60 * 60 = 7200 seconds, two hours.
	/// </summary>
	public const int AD_PROFET_SEC = 2 * 60 * 60;

	/// <summary>
	/// 180 * 60 = 10800; read as seconds this is three hours.
	/// </summary>
	public const int IPO_CD = 180 * 60;


	// scene
	// 新鲜化
	public const int AD_FLY_OPEN_SCENE = 4;
	// Multi 收益广告开启场景
	public const int AD_MULTI_OPEN_SCENE = 6;
	// LVUP广告开启场景
	public const int AD_LVUP_OPEN_SCENE = 3;
	// EMPLOY广告开启场景
	public const int AD_EMPLOY_OPEN_SCENE = 3;

	public const int UNLOCK_CITY_SECNE_ID = 10;
	
	public static float secNextAd4Employ;
	public static float secNextAd4Promot;
	
	// AD IVT
	public static float AD_LV_UP_IVT = 90;
	public static float AD_EMPLOY_IVT = 90;
	public static float AD_PROMOT_IVT = 120;

	
	// Answer
	public static readonly int[] QUIZ_RWD_MULTI = {5, 15, 30, 60};
	
	// beta
	public static bool isBetaPlayer = false;
}
