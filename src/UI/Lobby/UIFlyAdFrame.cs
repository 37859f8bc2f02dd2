/*
 * Flies a drone across the frame now and then and pays out when it is tapped. A repeating
 * 20-second timer starts each flight while the feature is active. A flight lazily creates the
 * drone model, picks its look, tweens it from one edge to the other and sets the reward to 30
 * seconds of current output. A tap either opens the ad reward window or pays coins directly, then
 * hides the drone and restarts the 20-second wait, just as the end of a flight does.
 */
namespace UI.Lobby
{
	using FairyGUI;
	using FairyGUI.Utils;
	using System;
	using System.Collections.Generic;
	using System.Numerics;
	using UnityEngine;

	using DG.Tweening;

	public class UIFlyAdFrame : GComponent
	{
		public UIFlyAdHolder holderFlyAd;
		public const string URL = "ui://q9n2033edakhjl";

		private const float FLY_DUR = 6f;

		private static int cntReward;

		private BigInteger _bRwd;
		private bool _isActive;
		private GoWrapper _wrapper;
		private GameObject _instFlyer;

		private bool _isAd;

		public static UIFlyAdFrame CreateInstance()
		{
			return (UIFlyAdFrame)UIPackage.CreateObject("Lobby", "FlyAdFrame");
		}

		public UIFlyAdFrame()
		{

		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			holderFlyAd = (UIFlyAdHolder)GetChild("holderFlyAd");
		}
		
		public static UIFlyAdFrame inst { get; private set; }

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			inst = this;

			holderFlyAd.onClick.Add(this.OnFlyAdClick);
			CheckActive();
		}
		
		public override void Dispose()
		{
			Timers.inst.Remove(OnNextTicker);
			// A flight still running would reset the ticker on completion.
			if (_tweenPos != null)
			{
				_tweenPos.Kill();
			}
			inst = null;
			base.Dispose();
		}

		public void CheckActive()
        {
			// Active once any ipoRounds have passed or the devourer count reaches
			// GlobalDef.AD_FLY_OPEN_SCENE.
			_isActive = GameModel.instHack.ipoRounds > 0 || GameModel.instHack.FetchAllDevourer().Count >= GlobalDef.AD_FLY_OPEN_SCENE;
			ResetTicker();
		}

		private void ResetTicker()
        {
			float delay = 20f;

			Timers.inst.Remove(OnNextTicker);
			Timers.inst.Add(delay, -1, OnNextTicker);
        }

		private void OnNextTicker(object param)
        {
			// The timer keeps repeating while inactive, so flights begin on the first tick after
			// _isActive turns true.
			if (!_isActive)
			{
				return;
			}

			InitFly();
			InitOutLook();

			visible = true;

			float x0, x1;
			// Half the time the drone enters from the right edge and leaves past the left,
			// otherwise the reverse. SetUpdate(true) runs the 6-second linear tween independently
			// of Unity's time scale.
			if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
            {
				x0 = base.width;
				x1 = -holderFlyAd.width;
            }
            else
            {
				x0 = -holderFlyAd.width;
				x1 = base.width;
			}

			holderFlyAd.x = x0;
			_tweenPos = DOTween.To(() => { return holderFlyAd.x; }, (upPos) => { holderFlyAd.x = upPos; }, x1, FLY_DUR).SetEase(Ease.Linear).OnComplete(OnFlyEnd).SetUpdate(true);

			_bRwd = DevourerUtil.CalCurOutputsInSec(true) * 30;
			GameUtil.OnAdFlyOut();

			AnalysticsUtil.CollectEvent(_isAd ? "uav_flyin_ads" : "uav_flyin_common");

			ADTrader.inst.Load("scn_video_drone");
		}

		private void OnFlyEnd()
        {
			visible = false;
			ResetTicker();
		}

		private Tweener _tweenPos;

		public static UnityEngine.Vector2 posFlyClick { get; private set; }
        private void OnFlyAdClick(EventContext context)
        {
			AnalysticsUtil.CollectEvent(_isAd ? "uav_click_ads" : "uav_click_common");

			posFlyClick = context.inputEvent.position;

            if (_isAd)
            {
				WindowManager.Open(WindowId.AD_MULTI_RWD_ASK, _bRwd);
			}
            else
            {
				OnAdRewardOnce();

				UIAdCoinOutEftCom.FetchInst().Play(posFlyClick, StringUtil.Format(GameText.TIPS_65, BigNumberUtil.Int2Str(_bRwd)), COIN_OUT_EFT_TYPE.NORMAL);
				GameModel.inst.AddCoin(_bRwd);
			}

			OnFlyEnd();

			// A tap opens the rating page only when exactly one ipoRounds has passed.
			if (GameModel.instHack.ipoRounds == 1)
			{
				RateUsWindow.OpenScorePage();
			}
        }

		public static void OnAdRewardOnce()
        {
			cntReward++;
        }

        private void InitFly()
        {
            if (_wrapper != null)
            {
				return;
            }

			var goOri = Resources.Load<GameObject>("Prefabs/wurenji");

			_instFlyer = UnityEngine.Object.Instantiate(goOri);
			_instFlyer.transform.localScale = new UnityEngine.Vector3(100, 100, 100);
            if (_wrapper == null)
            {
				_wrapper = new GoWrapper(_instFlyer);
				holderFlyAd.gpFlyAd.SetNativeObject(_wrapper);
			}
		}

		private void InitOutLook()
        {
			if (_instFlyer == null)
            {
				return;
            }

			// An ad flight happens only when cntReward is 3, 7, 11 and so on, since (n+1) % 4 must
			// be 0 and zero is excluded; for example, 3+1 = 4. cntReward grows through
			// OnAdRewardOnce, which direct payouts call.
			_isAd = cntReward != 0 && (cntReward + 1) % 4 == 0;

			var goBg = _instFlyer.transform.Find("wurenji1").Find("baoguo0");
			goBg.Find("money").gameObject.SetActive(_isAd);
			goBg.Find("baoguo").gameObject.SetActive(!_isAd);
			goBg.Find("RedBag").gameObject.SetActive(false);
		}
	}
}
