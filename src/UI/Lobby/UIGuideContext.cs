/*
 * A label from the Lobby package with a face controller, a background image and idle, fade-in and
 * fade-out transitions; UIGuidePopCom keeps one as lblTips and sets its text through the GLabel
 * base.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIGuideContext : GLabel
    {
        public Controller ctrlFace;
        public GImage imgBg;
        public Transition tlIdle;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://q9n2033ewr4pnkx";

        public static UIGuideContext CreateInstance()
        {
            return (UIGuideContext)UIPackage.CreateObject("Lobby", "GuideContext");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlFace = GetController("ctrlFace");
            imgBg = (GImage)GetChild("imgBg");
            tlIdle = GetTransition("tlIdle");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }
    }
}
