using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Content of the running quiz (QUIZ_GOING): time left and the question board.
    /// </summary>
    public partial class UIQuizGoingFrame : GComponent
    {
        public GButton btnClose;
        public GTextField lblTimeLeft;
        public UIQuizBoardCom comBoard;

        public const string URL = "ui://q9n2033equiz03";

        public static UIQuizGoingFrame CreateInstance()
        {
            return (UIQuizGoingFrame)UIPackage.CreateObject("Lobby", "QuizGoingFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnClose = (GButton)GetChild("btnClose");
            lblTimeLeft = (GTextField)GetChild("lblTimeLeft");
            comBoard = (UIQuizBoardCom)GetChild("comBoard");
        }
    }
}
