/*
 * Binds the InstallSlider component from the Lobby package, exposing its skip loader and four
 * transitions, each resolved by the exact name string passed to GetTransition after the XML is
 * built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIInstallSlider : GComponent
    {
        public GLoader btnSkip;
        public Transition fenjing2;
        public Transition fengjing3;
        public Transition fenjing1;
        public Transition tlSkip;
        public const string URL = "ui://q9n2033ewr4pal";

        public static UIInstallSlider CreateInstance()
        {
            return (UIInstallSlider)UIPackage.CreateObject("Lobby", "InstallSlider");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnSkip = (GLoader)GetChild("btnSkip");
            fenjing2 = GetTransition("fenjing2");
            fengjing3 = GetTransition("fengjing3");
            fenjing1 = GetTransition("fenjing1");
            tlSkip = GetTransition("tlSkip");
        }
    }
}
