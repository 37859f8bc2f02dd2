/*
 * Shows one devourer's income and the countdown to its next output. InitInfo binds the Devourer,
 * subscribes UpdateCd to GrowthManager's per-second ticker and subscribes UpdateCdBar to its
 * render ticker. The message listeners added in ConstructFromResource redraw the income text when
 * profit rates or multipliers change. The countdown text and the fill bar both compute time left
 * as secLastOutput plus ivtOutput minus Time.realtimeSinceStartup. Dispose removes the ticker
 * subscriptions and listeners and clears the devourer, so late callbacks return early.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UIIncomeBar : GComponent
    {
        public Controller ctrlState;
        public GImage imgCd;
        public UIIncomeQuickEft eftQuick;
        public GTextField lblIncome;
        public GTextField lblNextTime;
        public GTextField lblIncomeFly;
        public Transition tlIncomeFlyout;
        public Transition tlIncomeBounce;
        public const string URL = "ui://q9n2033eiq6gfx";

        public static UIIncomeBar CreateInstance()
        {
            return (UIIncomeBar)UIPackage.CreateObject("Lobby", "IncomeBar");
        }

        /// <summary>
        /// Null until InitInfo; every callback that can fire before then or after Dispose checks
        /// it.
        /// </summary>
        private Devourer _inst;

        public UIIncomeBar()
        {

        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            imgCd = (GImage)GetChild("imgCd");
            eftQuick = (UIIncomeQuickEft)GetChild("eftQuick");
            lblIncome = (GTextField)GetChild("lblIncome");
            lblNextTime = (GTextField)GetChild("lblNextTime");
            lblIncomeFly = (GTextField)GetChild("lblIncomeFly");
            tlIncomeFlyout = GetTransition("tlIncomeFlyout");
            tlIncomeBounce = GetTransition("tlIncomeBounce");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // -------- listener --------
            Message.AddListener(MsgType.LOBBY_DEVOURER_INCOME_RESET, OnCdReset);
            Message.AddListener(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, OnAdProfitRateChange);
            Message.AddListener(MsgType.LOBBY_IPO_PROFIT_RATE_CHANGE, OnAdProfitRateChange);
            Message.AddListener(MsgType.LOBBY_ACHIEVE_LV_UP, OnAchievedProfitRateChange);
            Message.AddListener(MsgType.EXPEND_MULTI_CHANGE, OnExpendMultiChanged);
        }

        public override void Dispose()
        {
            GrowthManager.calleeSecTicker -= UpdateCd;
            GrowthManager.calleeRenderTicker -= UpdateCdBar;

            _inst = null;
            // -------- listener --------
            Message.RemoveListener(MsgType.EXPEND_MULTI_CHANGE, OnExpendMultiChanged);
            Message.RemoveListener(MsgType.LOBBY_ACHIEVE_LV_UP, OnAchievedProfitRateChange);
            Message.RemoveListener(MsgType.LOBBY_IPO_PROFIT_RATE_CHANGE, OnAdProfitRateChange);
            Message.RemoveListener(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, OnAdProfitRateChange);
            Message.RemoveListener(MsgType.LOBBY_DEVOURER_INCOME_RESET, OnCdReset);

            base.Dispose();
        }

        public void InitInfo(Devourer inst)
        {
            _inst = inst;

            GrowthManager.calleeSecTicker -= UpdateCd; //防重複訂閱
            GrowthManager.calleeSecTicker += UpdateCd;
            GrowthManager.calleeRenderTicker -= UpdateCdBar;
            GrowthManager.calleeRenderTicker += UpdateCdBar;

            // Text and countdown are drawn at once instead of waiting for the first tick; the fill
            // bar waits for the render ticker.
            UpdateInfo();
            UpdateCd();
        }

        public void OnCollected()
        {
            UpdateCd();
            UpdateCdBar();
        }

        // private ---------------------------------------------
        private void UpdateInfo()
        {
            string lblStr = "";
            bool trigger;
            // Intervals under 0.25 s switch to a per-second rate, shown as CalIncomeInSec output
            // with TIPS_64, controller state 1 and the looping quick effect. Slower devourers show
            // bUnitIncome with TIPS_59, state 0 and no effect.
            if (_inst.ivtOutput < 0.25f)
            {
                lblStr = BigNumberUtil.Int2Str(DevourerUtil.CalIncomeInSec(_inst.bUnitIncome, _inst.ivtOutput), true, 5);
                lblStr = StringUtil.Format(GameText.TIPS_64, lblStr);
                trigger = lblIncome.text != lblStr;
                lblIncome.text = lblStr;
                ctrlState.selectedIndex = 1;
                eftQuick.visible = true;
                // Checked so that repeated refreshes don't restart the loop; Play(-1, ...) repeats
                // the transition without end.
                if (!eftQuick.t0.playing)
                {
                    eftQuick.t0.Play(-1, 0, null);
                }
            }
            else
            {
                lblStr = BigNumberUtil.Int2Str(_inst.bUnitIncome, true, 5);
                lblStr = StringUtil.Format(GameText.TIPS_59, lblStr);
                trigger = lblIncome.text != lblStr;
                lblIncome.text = lblStr;
                ctrlState.selectedIndex = 0;
                eftQuick.visible = false;
                eftQuick.t0.Stop();
            }
            // The bounce plays only when the text actually changed, so a refresh that yields the
            // same value leaves the label still.
            if (trigger)
            {
                tlIncomeBounce.Play();
            }
        }

        /// <summary>
        /// Example: secLastOutput 100, ivtOutput 30 and a current time of 112 leave 18 seconds,
        /// shown through FormatSecondToHMS.
        /// </summary>
        private void UpdateCd()
        {
            if (_inst == null || isDisposed)
            {
                return;
            }
            float lastTime = _inst.secLastOutput + _inst.ivtOutput - Time.realtimeSinceStartup;
            if (lastTime > 60f)
            {
                lblNextTime.text = TimeTool.FormatSecondToHMS((uint)lastTime, "{0}:{1}:{2}");
            }
            // A due or overdue output shows zero and returns before the uint cast, so a negative
            // remainder is never converted.
            if (lastTime <= 0f)
            {
                lblNextTime.text = TimeTool.FormatSecondToHMS(0u, "{0}:{1}:{2}");
                return;
            }
            lblNextTime.text = TimeTool.FormatSecondToHMS((uint)lastTime, "{0}:{1}:{2}");
        }

        /// <summary>
        /// The fill grows from 0 to 1 over the interval: with ivtOutput 30 and 18 s left,
        /// percentRemain is 0.6 and fillAmount is 0.4; once the output is overdue, the bar stays
        /// full.
        /// </summary>
        private void UpdateCdBar()
        {
            if (_inst == null || isDisposed)
                return;

            float percentRemain = (_inst.secLastOutput + _inst.ivtOutput - Time.realtimeSinceStartup) / _inst.ivtOutput;
            if (percentRemain < 0f)
            {
                imgCd.fillAmount = 1f;
                return;
            }
            imgCd.fillAmount = 1 - percentRemain;
        }

        private void OnCdReset(object obj)
        {
            // The message carries a devourer id; bars for other devourers ignore it.
            if (_inst == null || _inst.id != (int)obj)
                return;
            OnCollected();
        }

        private void OnAdProfitRateChange(object obj)
        {
            if (_inst == null) return;
            UpdateInfo();
        }

        private void OnExpendMultiChanged(object obj)
        {
            if (_inst == null)
                return;
            UpdateInfo();
        }

        private void OnAchievedProfitRateChange(object obj)
        {
            if (_inst == null)
                return;
            var uid = (int)obj;

            // An id of 0 is accepted as well as this bar's own id, so such a message refreshes
            // every bound bar.
            if (uid == 0 || uid == _inst.id)
                UpdateInfo();
        }
    }
}
