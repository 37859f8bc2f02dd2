using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Quiz reward frame (QUIZ_RWD): the reward value and a confirm button.
    /// </summary>
    public partial class UIQuizRwdFrame : GComponent
    {
        public GButton btnClose;
        public GTextField lblRwdValue;
        public GButton btnConfirm;

        public const string URL = "ui://q9n2033equiz04";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnClose = (GButton)GetChild("btnClose");
            lblRwdValue = (GTextField)GetChild("lblRwdValue");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
