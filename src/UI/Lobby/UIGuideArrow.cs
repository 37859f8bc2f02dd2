/*
 * Creates the GuideArrow component from the Lobby package and exposes its one transition, t0,
 * which is looked up by name after the XML is constructed.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIGuideArrow : GComponent
    {
        public Transition t0;
        public const string URL = "ui://q9n2033ewr4pnkz";

        public static UIGuideArrow CreateInstance()
        {
            return (UIGuideArrow)UIPackage.CreateObject("Lobby", "GuideArrow");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            t0 = GetTransition("t0");
        }
    }
}
