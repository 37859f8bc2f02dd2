/*
 * Creates the HireTips component from the Lobby package and exposes its one transition, tlBounce,
 * which is fetched by name after the XML is constructed.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIHireTips : GComponent
    {
        public Transition tlBounce;
        public const string URL = "ui://q9n2033egd4ednqq";

        public static UIHireTips CreateInstance()
        {
            return (UIHireTips)UIPackage.CreateObject("Lobby", "HireTips");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tlBounce = GetTransition("tlBounce");
        }
    }
}
