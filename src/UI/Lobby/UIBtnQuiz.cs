/*
 * Quiz button that switches between an idle page with an animated red tip and a countdown page
 * showing the time until GameModel.instHack.quizEndUtc. deltaTime is set when the button is built
 * and on each LOBBY_QUIZ_JOIN message, then decremented by the GrowthManager second ticker. Every
 * change redraws the state, and Dispose removes both subscriptions.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnQuiz : GButton
    {
        public Controller ctrlState;
        public GTextField lblTimeLeft;
        public UIRedTipsCom comTips;
        public Transition tlBounceOut;
        public Transition t1;
        public const string URL = "ui://q9n2033eqafhdnub";

        /// <summary>
        /// Remaining seconds as an unsigned count, held at zero or above.
        /// </summary>
        uint deltaTime;

        public static UIBtnQuiz CreateInstance()
        {
            return (UIBtnQuiz)UIPackage.CreateObject("Lobby", "BtnQuiz");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlState = base.GetController("ctrlState");
            this.lblTimeLeft = (GTextField)base.GetChild("lblTimeLeft");
            this.comTips = (UIRedTipsCom)base.GetChild("comTips");
            this.tlBounceOut = base.GetTransition("tlBounceOut");
            this.t1 = base.GetTransition("t1");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            UpdateDeltaTime();
            RefreshTimeLeft();

            GrowthManager.calleeSecTicker += OnTimeTicker;
            Message.AddListener(MsgType.LOBBY_QUIZ_JOIN, OnQuizChange);
        }

        public override void Dispose()
        {
            // Unsubscribing before base.Dispose keeps the static ticker and the message from
            // reaching a disposed button.
            Message.RemoveListener(MsgType.LOBBY_QUIZ_JOIN, OnQuizChange);
            GrowthManager.calleeSecTicker -= OnTimeTicker;

            base.Dispose();
        }

        void OnQuizChange(object obj)
        {
            UpdateDeltaTime();

            RefreshTimeLeft();
        }

        void OnTimeTicker()
        {
            // Stops at 0 so the unsigned counter does not wrap.
            if (deltaTime > 0)
            {
                deltaTime -= 1;
            }

            RefreshTimeLeft();
        }

        void UpdateDeltaTime()
        {
            if (GameModel.instHack.quizEndUtc > TimeUtils.UtcSecond)
            {
                // Example: with the end at 5000 and now at 4700, 300 seconds remain.
                deltaTime = GameModel.instHack.quizEndUtc - TimeUtils.UtcSecond;
            }
            else
            {
                deltaTime = 0;
            }

        }

        void  RefreshTimeLeft()
        {
            // An ended quiz selects page 0 and loops the tip; otherwise page 1 shows deltaTime,
            // including at the exact end second.
            if (GameModel.instHack.quizEndUtc < TimeUtils.UtcSecond)
            {
                this.ctrlState.selectedIndex = 0;
                if (!this.comTips.tlTips.playing)
                {
                    this.comTips.tlTips.Play(-1);
                }
            }
            else
            {
                this.ctrlState.selectedIndex = 1;
                this.lblTimeLeft.text = TimeTool.FormatSecondToBestFit(deltaTime, GameText.TIPS_72);
            }
        }
    }
}
