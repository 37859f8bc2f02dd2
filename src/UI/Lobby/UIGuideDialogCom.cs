/*
 * Binds the GuideDialogCom component from the Lobby package, giving callers its content text field
 * and its fade-in and fade-out transitions, each fetched by name once the XML has been
 * constructed.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIGuideDialogCom : GComponent
    {
        public GTextField lblContent;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://q9n2033ewr4pnl3";

        public static UIGuideDialogCom CreateInstance()
        {
            return (UIGuideDialogCom)UIPackage.CreateObject("Lobby", "GuideDialogCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lblContent = (GTextField)GetChild("lblContent");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }
    }
}
