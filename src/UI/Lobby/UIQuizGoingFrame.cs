using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Content of the running quiz (QUIZ_GOING): the question board and the quit question above it.
    /// </summary>
    public partial class UIQuizGoingFrame : GComponent
    {
        public GButton btnClose;
        public UIQuizBoardCom comBoard;
        public UIQuizQuitAskFrame comQuitAsk;

        public const string URL = "ui://q9n2033equiz03";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnClose = (GButton)GetChild("btnClose");
            comBoard = (UIQuizBoardCom)GetChild("comBoard");
            comQuitAsk = (UIQuizQuitAskFrame)GetChild("comQuitAsk");
        }
    }
}
