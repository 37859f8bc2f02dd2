using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// One star of the rating. ctrlState: 0 off, 1 on.
    /// </summary>
    public partial class UIRateUsStar : GComponent
    {
        public Controller ctrlState;

        public const string URL = "ui://q9n2033erate02";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
        }
    }
}
