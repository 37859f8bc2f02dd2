using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// One answer of a quiz question. ctrlState: 0 plain, 1 right answer, 2 wrong answer.
    /// </summary>
    public partial class UIQuizOptionItem : GButton
    {
        public Controller ctrlState;
        public GTextField lblOption;

        public const string URL = "ui://q9n2033equiz01";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            lblOption = (GTextField)GetChild("lblOption");
        }
    }
}
