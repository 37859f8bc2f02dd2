/*
 * Binds the Common package's AdBreakFrame item to a class that exposes its background graph and
 * description text as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UIAdBreakFrame : GComponent
    {
        public GGraph imgBg;
        public GTextField txtDesc;
        public const string URL = "ui://qkml7bqkf0aca9";

        public static UIAdBreakFrame CreateInstance()
        {
            return (UIAdBreakFrame)UIPackage.CreateObject("Common", "AdBreakFrame");
        }

        public UIAdBreakFrame()
        {
        }

        /// <summary>
        /// Base construction runs first so the children exist, then each one is cached by name; a
        /// name with no child leaves its field null.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgBg = (GGraph)GetChild("imgBg");
            txtDesc = (GTextField)GetChild("txtDesc");
        }
    }
}
