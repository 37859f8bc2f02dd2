using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Scene backdrop of a business row and of the supervisor-unlock frame. The ctrlState page is
    /// the scene (business) id, and the art follows it through the package's gear.
    /// </summary>
    public partial class UISceneBgCom : GComponent
    {
        public Controller ctrlState;

        public const string URL = "ui://q9n2033escnbg1";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
        }
    }
}
