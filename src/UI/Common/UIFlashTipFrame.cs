/*
 * Binds the Common package's FlashTipFrame item, exposing its background graph, its tip text and
 * the tFadeOut transition as fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UIFlashTipFrame : GComponent
    {
        public GGraph imgBG;
        public GTextField txtTips;
        public Transition tFadeOut;
        public const string URL = "ui://qkml7bqksrn09h";

        public static UIFlashTipFrame CreateInstance()
        {
            return (UIFlashTipFrame)UIPackage.CreateObject("Common", "FlashTipFrame");
        }

        public UIFlashTipFrame()
        {
        }

        /// <summary>
        /// A missing child or transition name leaves its field null instead of throwing.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgBG = (GGraph)GetChild("imgBG");
            txtTips = (GTextField)GetChild("txtTips");
            tFadeOut = GetTransition("tFadeOut");
        }
    }
}
