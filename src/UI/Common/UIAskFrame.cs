/*
 * Binds the Common package's AskFrame item, exposing its background, content text and the cancel
 * and confirm buttons as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UIAskFrame : GComponent
    {
        public GImage comBG;
        public GTextField txtContent;
        public GButton btnCancel;
        public GButton btnConfirm;
        public const string URL = "ui://qkml7bqkcs1y4";

        public static UIAskFrame CreateInstance()
        {
            return (UIAskFrame)UIPackage.CreateObject("Common", "AskFrame");
        }

        public UIAskFrame()
        {
        }

        /// <summary>
        /// Each cast throws InvalidCastException if the named child has another type, and yields
        /// null if no child has that name.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            comBG = (GImage)GetChild("comBG");
            txtContent = (GTextField)GetChild("txtContent");
            btnCancel = (GButton)GetChild("btnCancel");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
