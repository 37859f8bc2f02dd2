/*
 * Animates a reputation counter that climbs from the static lastRptCache toward
 * GameModel.instHack.bIpoReputation in GlobalDef.cntScene steps. SimulateOneByOne tweens the
 * integer _playCnt from 0 to cntScene. On each frame OnPlayCntUpdate calls PlayChangeOnce, but
 * only when the step number has changed, so each step replays tlChangeValue once. PlayChangeOnce
 * carries the previous shown value between calls in _bCacheLast and _strLastNum. The static inst
 * points at the live effect from construction until Dispose.
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;
using System.Numerics;

namespace UI.Lobby {
	public class UIIPOReputationGrowEft : GComponent {
		public UIAchieveHeadIcon iconScene;
		public GTextField lblCoin;
		public GTextField lblDelta;
		public Transition tlChangeValue;
		public Transition tlFly2Bottom;
		public const string URL = "ui://q9n2033ekss1dnsp";

		/// <summary>
		/// Current step, from 0 up to GlobalDef.cntScene; it sets both the interpolation fraction
		/// and the icon page.
		/// </summary>
		public int _playCnt;
		/// <summary>
		/// Last step that was played; -1 makes sure the first update always plays.
		/// </summary>
		private int _playedCached;
		/// <summary>
		/// Null until the first PlayChangeOnce, which seeds it from lastRptCache; afterwards it
		/// holds the text of the value shown before the next step.
		/// </summary>
		private string _strLastNum;
		private BigInteger _bCacheLast;
		/// <summary>
		/// Start value of the climb, shared by all instances and read on every step.
		/// </summary>
		public static BigInteger lastRptCache;
		public static UIIPOReputationGrowEft inst;

		public static UIIPOReputationGrowEft CreateInstance() {
			return (UIIPOReputationGrowEft)UIPackage.CreateObject("Lobby", "IPOReputationGrowEft");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.iconScene = (UIAchieveHeadIcon)GetChild("iconScene");
			this.lblCoin = (GTextField)GetChild("lblCoin");
			this.lblDelta = (GTextField)GetChild("lblDelta");
			this.tlChangeValue = GetTransition("tlChangeValue");
			this.tlFly2Bottom = GetTransition("tlFly2Bottom");
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			inst = this;
		}

		public override void Dispose()
		{
			inst = null;
			base.Dispose();
		}

		public void SimulateOneByOne()
		{
			this._playCnt = 0;
			this._playedCached = -1;
			// DOTween writes an int through the setter, so _playCnt only takes whole values.
			// InQuad spaces the early steps further apart than the later ones.
			DOTween.To(() => _playCnt, val => this._playCnt = val, GlobalDef.cntScene,UIAnmCfg.GROWTH_ITEM_FADE_DUR).SetEase(Ease.InQuad).OnUpdate(OnPlayCntUpdate); 
		}

		void OnPlayCntUpdate(){
			// The tween updates every frame but the integer often stays the same, so those frames
			// are skipped.
			if (this._playedCached == this._playCnt)
			{
				return;
			}
			this._playedCached = this._playCnt;
			this.PlayChangeOnce();
		}

		public void PlayChangeOnce()
		{
			this.visible = true;
			if (string.IsNullOrEmpty(this._strLastNum))
			{
				this._bCacheLast = lastRptCache;
				this._strLastNum = BigNumberUtil.Int2Str(lastRptCache,false, 5);
			}
			lblCoin.text = this._strLastNum;
			BigInteger bDelta = GameModel.instHack.bIpoReputation - lastRptCache;
			// Counts the icon page down as steps advance, never below 1. With cntScene 5, step 2
			// selects page 3 and step 5 stays on 1.
			this.iconScene.ctrlType.selectedIndex = Mathf.Max(GlobalDef.cntScene - this._playCnt,1);
			// Integer interpolation that multiplies before dividing, which keeps precision.
			// Example: start 100, target 160, cntScene 3, step 2 gives 100 + 2*60/3 = 140.
			BigInteger bCurShow = lastRptCache + ((BigInteger)this._playCnt) * bDelta / ((BigInteger)GlobalDef.cntScene) ;
			this._strLastNum = BigNumberUtil.Int2Str(bCurShow, false, 5);
			BigInteger bChangeShow = bCurShow - this._bCacheLast;
			this._bCacheLast = bCurShow;
			// The delta label changes only on gains; a zero or negative step keeps its previous
			// text.
			if (bChangeShow > 0)
			{
				this.lblDelta.text = "+" + BigNumberUtil.Int2Str(bChangeShow, false, 5);
			}
			// Stop any running playback so quick steps restart the transition instead of
			// overlapping.
			if (this.tlChangeValue.playing)
			{
				this.tlChangeValue.Stop();
			}
			this.tlChangeValue.SetValue("lblChanged", this._strLastNum);
			this.tlChangeValue.Play();
		}

		public void PlayLvUp(UnityEngine.Vector2 posEnd, FairyGUI.PlayCompleteCallback callEnd)
		{
			// The transition needs local coordinates, while posEnd arrives in global space.
			// callEnd runs when the fly finishes.
			posEnd = this.GlobalToLocal(posEnd);
			this.tlFly2Bottom.SetValue("lblEndPos", posEnd.x, posEnd.y);
			this.tlFly2Bottom.Play(callEnd);
		}
	}
}
