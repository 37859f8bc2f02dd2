/*
 * Shows a countdown to GameModel.instHack.adMultiEndUtc on an ad button. deltaTime is set from
 * that end time when the button is built and whenever LOBBY_AD_PROFIT_RATE_CHANGE fires, then
 * counted down on each GrowthManager second tick. Every change refreshes the label and the red
 * tip, and Dispose undoes both subscriptions.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnAdMultiRate : GButton
    {
        public GTextField lblTimeLeft;
        public UIRedTipsCom comTips;
        public Transition tlBounceOut;
        public const string URL = "ui://q9n2033es17zk6";

        /// <summary>
        /// Remaining seconds; being unsigned, it is kept at zero or above by the checks that set
        /// and decrement it.
        /// </summary>
        uint deltaTime;

        public static UIBtnAdMultiRate CreateInstance()
        {
            return (UIBtnAdMultiRate)UIPackage.CreateObject("Lobby", "BtnAdMultiRate");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.lblTimeLeft = (GTextField)base.GetChild("lblTimeLeft");
            this.comTips = (UIRedTipsCom)base.GetChild("comTips");
            this.tlBounceOut = base.GetTransition("tlBounceOut");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            UpdateDeltaTime();

            RefreshTimeLeft();


            GrowthManager.calleeSecTicker += OnTimeTicker;
            Message.AddListener(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, OnProfitRateChange);
        }

        public override void  Dispose()
        {
            // Unhooking here stops the static ticker and the message from calling into a disposed
            // button.
            Message.RemoveListener(MsgType.LOBBY_AD_PROFIT_RATE_CHANGE, OnProfitRateChange);

            GrowthManager.calleeSecTicker -= OnTimeTicker;

            base.Dispose();
        }

        void OnProfitRateChange(object obj)
        {
            UpdateDeltaTime();

            RefreshTimeLeft();
        }

        void OnTimeTicker()
        {
            // Skipping the decrement at 0 keeps the unsigned value from wrapping to its maximum.
            if (deltaTime > 0)
            {
                deltaTime -= 1;
            }

            RefreshTimeLeft();
        }

        void UpdateDeltaTime()
        {
            if (GameModel.instHack.adMultiEndUtc > TimeUtils.UtcSecond)
            {
                // Example: with the end at 1000 and now at 940, 60 seconds remain.
                deltaTime = GameModel.instHack.adMultiEndUtc - TimeUtils.UtcSecond;
            }
            else
            {
                deltaTime = 0;
            }
            
        }

        void  RefreshTimeLeft()
        {
            if (GlobalDef.rateAdProfit == 1)
            {
                this.lblTimeLeft.text = "";
                ShowTips(true);
                return;
            }

            // Once the end time has passed, the label clears and the tip shows; when end equals
            // now this check fails and the label shows the formatted deltaTime.
            if (GameModel.instHack.adMultiEndUtc < TimeUtils.UtcSecond)
            {
                this.lblTimeLeft.text = "";
                ShowTips(true);
                return;
            }

            this.lblTimeLeft.text = TimeTool.FormatSecondToBestFit(deltaTime, GameText.TIPS_72);
            ShowTips(false);
        }

        void ShowTips(bool value)
        {
            this.comTips.visible = value;

            if (value && !this.comTips.tlTips.playing)
            {
                // Passing -1 loops the tip transition endlessly; the playing check keeps it from
                // restarting on every tick.
                this.comTips.tlTips.Play(-1);
            }
        }
    }
}
