using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	/// <summary>
	/// Single toast that announces a reached achievement and doubles as the target of the tutorial
	/// step that points at it. The newest instance built replaces and disposes the previous one in
	/// the static inst, and clicking it opens the achievement window. PopTips raises it above its
	/// siblings, fills icon, name and effect, and fades it in unless it is already showing or
	/// fading in. It then fades out either when the click guide finishes or after three seconds.
	/// _curState tracks the fade cycle, so repeated pops during display only refresh the content
	/// and restart the wait.
	/// </summary>
	public class UIAchieveTipsPop : GComponent, IGuideTgt
	{
		public GGraph gpGuideArea;
		public GGraph gpGuidePos;
		public GTextField lblSName;
		public GTextField lblEft;
		public UIAchieveHeadIcon comAvt;
		public Transition tlFadeIn;
		public Transition tlFadeOut;
		public const string URL = "ui://q9n2033epovcjj";

		public static UIAchieveTipsPop CreateInstance()
		{
			return (UIAchieveTipsPop)UIPackage.CreateObject("Lobby", "AchieveTipsPop");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			gpGuideArea = (GGraph)GetChild("gpGuideArea");
			gpGuidePos = (GGraph)GetChild("gpGuidePos");
			lblSName = (GTextField)GetChild("lblSName");
			lblEft = (GTextField)GetChild("lblEft");
			comAvt = (UIAchieveHeadIcon)GetChild("comAvt");
			tlFadeIn = GetTransition("tlFadeIn");
			tlFadeOut = GetTransition("tlFadeOut");
		}

		private int _curState = 0; // 0 - 淡出完毕 1 - 淡入中 2 - 淡入完毕 3 - 淡出中

		public static UIAchieveTipsPop inst
		{
			get; private set;
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// A newer instance takes over the static slot, and disposing the old one drops its
			// timer and guide listener.
			if(inst != null)
			{
				inst.Dispose();
			}
			UIAchieveTipsPop.inst = this;
			// Any click on the toast opens the achievement window.
			this.onClick.Add(this.OnPopClick);
		}

		/// <summary>
		/// The pending fade-out timer and the guide listener are removed first, so neither can fire
		/// on a disposed object.
		/// </summary>
		public override void Dispose()
		{
			Timers.inst.Remove(OnPlayFadeOut);
			Message.RemoveListener(MsgType.LOBBY_GUIDE_FINISHED, OnGuideFinished);
			base.Dispose();
		}

		public void PopTips(AchieveInfo info)
		{
			if(info == null)
			{
				return;
			}

			if(this.parent != null)
			{
				// Moving to the last child index draws the toast above its siblings.
				this.parent.SetChildIndex(this, parent.numChildren-1);
			}
			ProcessOneAchieve(info);
		}

		private void PlayFadeIn()
		{
			this._curState = 1;
			// Keeps draw batching refreshed every frame while the transition animates the
			// children.
			this.tlFadeIn.invalidateBatchingEveryFrame = true;
			this.tlFadeIn.Play(OnFadeIn);
			this.visible = true;
		}

		private void OnFadeIn()
		{
			this._curState = 2;
		}

		private void PlayFadeOut()
		{
			this._curState = 3;
			this.tlFadeOut.invalidateBatchingEveryFrame = true;
			this.tlFadeOut.Play(OnFadeOut);
		}

		private void OnFadeOut()
		{
			this.visible = false;
		}

		private void OnPopClick(EventContext context)
		{
			WindowManager.Open(WindowId.ACHIEVE);
		}

		private void ProcessOneAchieve(AchieveInfo info)
		{
			// The achievement's sID selects the icon page directly.
			comAvt.ctrlType.selectedIndex = info.sID;

			// The global achievement has no devourer entry, so a fixed text is shown instead of a
			// devourer name.
			if(info.sID == AchieveInfoSet.GLOBAL_ACHIEVE_ID)
			{
				lblSName.text = GameText.TIPS_86;
			}
			else
			{
				lblSName.text = DevourerInfoSet.FetchInfo(info.sID).name;
			}
			lblEft.text = AchieveUtil.FetchEftDec(info, false);

			// Only when hidden or fading out is the fade-in restarted. Stopping the fade-out may
			// fire its completion and hide the toast, but PlayFadeIn sets visible afterwards.
			if(_curState == 0 || _curState == 3)
			{
				tlFadeOut.Stop();
				PlayFadeIn();
			}
			// Dropping any pending hide gives each new pop its full display time.
			Timers.inst.Remove(OnPlayFadeOut);
			// ======== 强制点击教程 可能会导致删除key
			if(CheckGuideClkAchieve())
			{
				// 监听就可以了
				Message.AddListener(MsgType.LOBBY_GUIDE_FINISHED, OnGuideFinished);
			}
			else
			{
				// Without the click guide, the toast fades out three seconds after the latest pop.
				Timers.inst.Add(3f, 1, OnPlayFadeOut);
			}

			SoundCache.Play(SoundCache.achieve);
		}

		private void OnGuideFinished(object obj)
		{
			// Completions of other guide steps are ignored, and the listener stays until this
			// step's completion arrives.
			if((GUIDE_ID)obj != GUIDE_ID.TIP_ACV_BTN)
			{
				return;
			}

			Message.RemoveListener(MsgType.LOBBY_GUIDE_FINISHED, OnGuideFinished);
			OnPlayFadeOut(null);
		}

		private void OnPlayFadeOut(object param)
		{
			Timers.inst.Remove(OnPlayFadeOut);
			PlayFadeOut();
		}

		#region implement IGuideTgt function
		public GObject objGuidePos { get { return this.gpGuidePos; } }

		public GUIDE_ID guideType { get { return GUIDE_ID.TIP_ACV_BTN; } }

		/// <summary>
		/// Knockout area for the guide: gpGuideArea's local position and size, converted to global
		/// coordinates.
		/// </summary>
		public Rect rectKnockout { get{ return this.LocalToGlobal(new Rect(this.gpGuideArea.xy, this.gpGuideArea.size)); }}

		private bool CheckGuideClkAchieve()
		{
			// The click guide is shown only while its step is unfinished, the main root is on top
			// and the achievement window can be opened; true makes the caller wait for the guide
			// instead of a timer.
			if(!GuideUtil.HasFinished(GUIDE_ID.TIP_ACV_BTN)
				&& UIStacker.MainRootOnTop()
				&& AchieveUtil.CanOpenAchieve())
			{
				GuideUtil.TryShowClkGuide(this);
				return true;
			}
			return false;
		}
		#endregion
	}
}
