/*
 * Binds the quit question's tip text and its cancel and confirm buttons by name when FairyGUI
 * builds the component; this class adds no click handlers of its own.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Asks whether to leave a running quiz.
    /// </summary>
    public partial class UIQuizQuitAskFrame : GComponent
    {
        public GTextField lblTips;
        public GButton btnCancel;
        public GButton btnConfirm;

        public const string URL = "ui://q9n2033equiz05";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lblTips = (GTextField)GetChild("lblTips");
            btnCancel = (GButton)GetChild("btnCancel");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
