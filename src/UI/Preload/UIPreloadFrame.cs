/*
 * FairyGUI component class for the Preload package's PreloadFrame item, exposing its tFadeOut
 * transition.
 */
using FairyGUI;

namespace UI.Preload
{
    public class UIPreloadFrame : GComponent
    {
        public Transition tFadeOut;
        public const string URL = "ui://q1gudxmwf75q1";

        /// <summary>
        /// The cast holds only after PreloadBinder.BindAll has registered this type.
        /// </summary>
        public static UIPreloadFrame CreateInstance()
        {
            return (UIPreloadFrame)UIPackage.CreateObject("Preload", "PreloadFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Transitions exist only once base construction has read the XML.
            tFadeOut = GetTransition("tFadeOut");
        }
    }
}
