using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Content of QUIZ_CD: time left until the next quiz.
    /// </summary>
    public partial class UIQuizCoolDownFrame : GComponent
    {
        public GButton btnClose;
        public GTextField lblTimeLeft;

        public const string URL = "ui://q9n2033equiz06";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnClose = (GButton)GetChild("btnClose");
            lblTimeLeft = (GTextField)GetChild("lblTimeLeft");
        }
    }
}
