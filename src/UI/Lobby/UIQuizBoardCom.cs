/*
 * Binds the quiz board's children to typed fields when FairyGUI builds it from the package, so
 * callers can set the question number, the question text and the four answer items directly.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Question board: the question number, the question text and its four answers.
    /// </summary>
    public partial class UIQuizBoardCom : GComponent
    {
        public GTextField lblIndex;
        public GTextField lblQuiz;
        public UIQuizOptionItem opt1;
        public UIQuizOptionItem opt2;
        public UIQuizOptionItem opt3;
        public UIQuizOptionItem opt4;

        public const string URL = "ui://q9n2033equiz02";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Lookups go by child name; a renamed child leaves its field null, and a child of
            // another type makes the cast throw.
            lblIndex = (GTextField)GetChild("lblIndex");
            lblQuiz = (GTextField)GetChild("lblQuiz");
            opt1 = (UIQuizOptionItem)GetChild("opt1");
            opt2 = (UIQuizOptionItem)GetChild("opt2");
            opt3 = (UIQuizOptionItem)GetChild("opt3");
            opt4 = (UIQuizOptionItem)GetChild("opt4");
        }
    }
}
