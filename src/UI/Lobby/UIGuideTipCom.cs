/*
 * Binds the GuideTipCom component from the Lobby package, exposing its background image, title
 * text field and fade-in and fade-out transitions, each looked up by name once ConstructFromXML
 * has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIGuideTipCom : GComponent
    {
        public GImage imgBg;
        public GTextField title;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://q9n2033eq658dnog";

        public static UIGuideTipCom CreateInstance()
        {
            return (UIGuideTipCom)UIPackage.CreateObject("Lobby", "GuideTipCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgBg = (GImage)GetChild("imgBg");
            title = (GTextField)GetChild("title");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }
    }
}
