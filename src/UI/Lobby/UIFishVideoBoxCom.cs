/*
 * Shows a treasure-box bubble offering diamonds for watching the scn_video_diamond rewarded ad.
 * ShowUp fades the box in; OnShowUp then shows the dialog, enables touch and schedules a 15-second
 * auto hide. A click plays the ad, and its close callback grants the reward if allowed, then hides
 * the box through the same path as the timeout. The diamond amount is fixed when the box appears.
 */
namespace UI.Lobby
{
	using System.Collections.Generic;
	using System.Numerics;
	using UnityEngine;
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFishVideoBoxCom : GComponent
	{
		public static UIFishVideoBoxCom inst { get; private set; }

		public Controller ctrlState;
		public GLabel lblDialog;
		public UIAdIcon imgVideo;
		public Transition tlFadeIn;
		public Transition tlFadeOut;
		public Transition tlDialog;
		public const string URL = "ui://q9n2033er2t3do0b";

		private int _rwdDiamond;
		public static UIFishVideoBoxCom CreateInstance()
		{
			return (UIFishVideoBoxCom)UIPackage.CreateObject("Lobby", "FishVideoBoxCom");
		}

		public UIFishVideoBoxCom()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			ctrlState = GetController("ctrlState");
			lblDialog = (GLabel)GetChild("lblDialog");
			imgVideo = (UIAdIcon)GetChild("imgVideo");
			tlFadeIn = GetTransition("tlFadeIn");
			tlFadeOut = GetTransition("tlFadeOut");
			tlDialog = GetTransition("tlDialog");
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			inst = this;
			visible = false;
			// The box stays hidden and untouchable until ShowUp and its fade-in finish, so clicks
			// before then do nothing.
			touchable = false;

			onClick.Add(OnVideoClick);
		}
		
		public override void Dispose()
		{
			Timers.inst.Remove(OnDelayHide);
			inst = null;
			base.Dispose();
		}

		public void ShowUp()
        {
			// Skips if already showing, so a second call cannot restart the sequence or refetch
			// the reward.
			if (visible || !ADTrader.inst.IsAvaiable("scn_video_diamond"))
            {
				return;
            }

			visible = true;
			ADTrader.inst.Load("scn_video_diamond");

			_rwdDiamond = ExpendModel.instHack.FetchRwdAd2Diamond();

			ctrlState.selectedIndex = 0;
			tlFadeIn.invalidateBatchingEveryFrame = true;
			tlFadeIn.Play(OnShowUp);
        }

		private void OnShowUp()
        {
			lblDialog.text = string.Format("大郎~这个宝箱[color=#FF00FF][size=28](钻石x{0})[/size][/color]是你落下的吗", _rwdDiamond);

			tlDialog.invalidateBatchingEveryFrame = true;
			tlDialog.Play();

			ctrlState.selectedIndex = 1;

			Timers.inst.Add(15f, 1, OnDelayHide);

			touchable = true;
        }

		private void OnDelayHide(object param)
        {
			// Removing here cancels the pending 15-second timer when the hide comes from the ad
			// closing instead.
			Timers.inst.Remove(OnDelayHide);
			ctrlState.selectedIndex = 2;
			tlFadeOut.Play(() => { visible = false; });

			touchable = false;
        }

        private void OnVideoClick(EventContext context)
        {
            if (ADTrader.inst.IsAvaiable("scn_video_diamond"))
            {
				// video open
				ADTrader.inst.Show("scn_video_diamond", OnVideoClose);
			}
            else
            {
				// When the ad is not ready, a click only requests a load and the box stays up.
				ADTrader.inst.Load("scn_video_diamond");
			}
		}

		private void OnVideoClose(bool canRwd)
        {
			// Requests the next ad before handling the reward, whatever canRwd is.
			ADTrader.inst.Load("scn_video_diamond");
			if (canRwd)
            {
				UIAdCoinOutEftCom.FetchInst().Play(LocalToGlobal(imgVideo.xy), string.Format(GameText.TIPS_65, _rwdDiamond), COIN_OUT_EFT_TYPE.DIAMOND);
				ExpendModel.instHack.OnAd2DiamondOnce(_rwdDiamond);
			}
			OnDelayHide(null);
		}
	}
}
