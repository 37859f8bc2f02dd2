/*
 * Binds the GuideAdClusterCom component from the Lobby package, exposing its sweep finger, skip
 * loader and sweep, fade-out and fade-in transitions as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIGuideAdClusterCom : GComponent
    {
        public UISweepFinger imgFinger;
        public GLoader btnSkip;
        public Transition tlSweep;
        public Transition tlFadeOut;
        public Transition tlFadeIn;
        public const string URL = "ui://q9n2033epnyqdnvx";

        public static UIGuideAdClusterCom CreateInstance()
        {
            return (UIGuideAdClusterCom)UIPackage.CreateObject("Lobby", "GuideAdClusterCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Each explicit cast throws if the child with that name has a different type.
            imgFinger = (UISweepFinger)GetChild("imgFinger");
            btnSkip = (GLoader)GetChild("btnSkip");
            tlSweep = GetTransition("tlSweep");
            tlFadeOut = GetTransition("tlFadeOut");
            tlFadeIn = GetTransition("tlFadeIn");
        }
    }
}
