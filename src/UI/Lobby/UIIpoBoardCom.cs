/*
 * Shows the next IPO target from IPOUtil.FetchNextTgt, the coins earned this round and a rotating
 * tip line. UpdateTgt refreshes the target, redraws the current-value labels and subscribes
 * OnUpdateCur to GrowthManager.calleeRenderTicker. The tlChange transition calls UpdateTgt again
 * through its lblChangeValue hook. A three-second repeating timer runs OnRandomTips, which flips
 * _isShowSpeed; OnUpdateCur reads that flag to show either output per second or the round total.
 */
using System;
using System.Numerics;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIIpoBoardCom : GComponent
	{
		public GTextField lblTgt;
		public GTextField lblTgtAll;
		public GTextField lblCur;
		public GTextField lblSec;
		public GTextField lblCurSec;
		public Transition tlShowUp;
		public Transition tlChange;
		public const string URL = "ui://q9n2033eqafhdntf";

		/// <summary>
		/// Target from the last UpdateTgt; the tip uses it to estimate the time needed.
		/// </summary>
		private BigInteger _bReq;
		/// <summary>
		/// Toggled on every tip tick, whichever tip branch then runs.
		/// </summary>
		private bool _isShowSpeed;

		public static UIIpoBoardCom CreateInstance()
		{
			return (UIIpoBoardCom)UIPackage.CreateObject("Lobby", "IpoBoardCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.lblTgt = (GTextField)GetChild("lblTgt");
			this.lblTgtAll = (GTextField)GetChild("lblTgtAll");
			this.lblCur = (GTextField)GetChild("lblCur");
			this.lblSec = (GTextField)GetChild("lblSec");
			this.lblCurSec = (GTextField)GetChild("lblCurSec");
			this.tlShowUp = GetTransition("tlShowUp");
			this.tlChange = GetTransition("tlChange");
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// The hook runs when tlChange reaches its lblChangeValue point, so the target is
			// refetched during that transition.
			tlChange.SetHook("lblChangeValue", OnChangeTgt);
			// Repeats every 3 seconds without end (-1); Dispose removes it.
			Timers.inst.Add(3, -1, OnRandomTips);
		}

		/// <summary>
		/// Removes the tip timer and the render ticker, so neither calls into a disposed board.
		/// </summary>
		public override void Dispose()
		{
			Timers.inst.Remove(OnRandomTips);
			GrowthManager.calleeRenderTicker -= OnUpdateCur;
			base.Dispose();
		}

		private void OnRandomTips(object param)
		{
			this._isShowSpeed = !this._isShowSpeed;
			// Half of the time the line shows the fixed tip and skips the estimate.
			if(UnityEngine.Random.Range(0f,1f) < 0.5)
			{
				this.lblSec.text = "最佳盈利方案提示";
				return;
			}
			BigInteger bCur = DevourerUtil.CalCurOutputsInSec();
			// Seconds needed to earn the target at the current rate. Zero output would make the
			// division throw, so the raw target is used instead. Example: target 9000 at 30 per
			// second gives 300.
			BigInteger bSec = bCur > 0 ? this._bReq / bCur : this._bReq;
			// Only estimates under one day (86400 seconds) are shown as a time; longer ones fall
			// back to the fixed tip.
			if (bSec < 86400)
			{
				this.lblSec.text = string.Format(GameText.TIPS_95, TimeTool.FormatSecondToFitUnit(uint.Parse(bSec.ToString()), GameText.TIME_6, 
			GameText.TIME_3, GameText.TIME_4, GameText.TIME_5));
				return;
			}
			this.lblSec.text = "最佳盈利方案提示";
		}

		private void OnChangeTgt()
		{
			this.UpdateTgt();
		}

		public void UpdateTgt(bool init = false)
		{
			this._bReq = IPOUtil.FetchNextTgt();
			this.lblTgt.text =  "赚它" + BigNumberUtil.Int2CNStr(this._bReq, false,-1);
			// The "N" format adds group separators and two decimals, and removing ".00" leaves a
			// grouped whole number, e.g. 1234567 becomes "1,234,567".
			this.lblTgtAll.text = String.Format("({0})",this._bReq.ToString("N").Replace(".00", ""));
			this.OnUpdateCur();
			// Shows a tip at once instead of waiting for the timer; this also flips _isShowSpeed.
			OnRandomTips(null);
			// 定时更新要求显示
			GrowthManager.calleeRenderTicker -= OnUpdateCur;
			GrowthManager.calleeRenderTicker += OnUpdateCur;
			// The show-up animation plays only on the first, initializing call.
			if (init)
			{
				this.tlShowUp.Play();
			}
		}

		private void OnUpdateCur()
		{
			// Speed mode hides the round total and shows the output per second.
			if (_isShowSpeed)
			{
				this.lblCur.visible = false;
				this.lblCurSec.visible = true;
				this.lblCurSec.text = String.Format(GameText.TIPS_94,
					BigNumberUtil.Int2CNStr(DevourerUtil.CalCurOutputsInSec(), false,5));
			}
			else
			{
				this.lblCur.visible = true;
				this.lblCurSec.visible = false;
				// The round total, wrapped in FairyGUI UBB color tags for the parentheses.
				this.lblCur.text = string.Format("[color=#3B403C]([/color]{0}[color=#3B403C])[/color]",GameModel.instHack.bCoinThisRounds.ToString("N").Replace(".00",""));
			}
		}
	}
}
