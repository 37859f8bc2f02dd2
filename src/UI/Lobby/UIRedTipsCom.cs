using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Red badge on buttons and city items. Its owners show or hide it and loop tlTips with
    /// Play(-1) while it is up, then Stop it.
    /// </summary>
    public partial class UIRedTipsCom : GComponent
    {
        public Transition tlTips;

        public const string URL = "ui://q9n2033eredtp1";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tlTips = GetTransition("tlTips");
        }
    }
}
