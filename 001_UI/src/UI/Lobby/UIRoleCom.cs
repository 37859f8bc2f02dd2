using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Plain holder for a character animation, wrapped into gpAnmWrapper.
    /// </summary>
    public partial class UIRoleCom : GComponent
    {
        public GGraph gpAnmWrapper;

        public const string URL = "ui://q9n2033erole01";

        public static UIRoleCom CreateInstance()
        {
            return (UIRoleCom)UIPackage.CreateObject("Lobby", "RoleCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpAnmWrapper = (GGraph)GetChild("gpAnmWrapper");
        }
    }
}
