/*
 * Binds the Game package's PlayFrame item, exposing its guide marker, background and five nested
 * components of custom types as fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPlayFrame : GComponent
    {
        public GGraph gpGuidePos;
        public GImage imgBG;
        public UIPreviewCom imgBorder;
        public UILightFrame frmLight;
        public UIAutoMatchTipsCom comAutoMatch;
        public UIGameHead frmHead;
        public UIPlayOpBar frmPieceList;
        public const string URL = "ui://36y9pv8toeo19";

        public static UIPlayFrame CreateInstance()
        {
            return (UIPlayFrame)UIPackage.CreateObject("Game", "PlayFrame");
        }

        public UIPlayFrame()
        {
        }

        /// <summary>
        /// The casts to UIPreviewCom, UIPlayOpBar and the other custom types hold only if those
        /// classes are registered with the object factory before this frame is created; otherwise
        /// the children are built as plain components and the cast throws.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpGuidePos = (GGraph)GetChild("gpGuidePos");
            imgBG = (GImage)GetChild("imgBG");
            imgBorder = (UIPreviewCom)GetChild("imgBorder");
            frmLight = (UILightFrame)GetChild("frmLight");
            comAutoMatch = (UIAutoMatchTipsCom)GetChild("comAutoMatch");
            frmHead = (UIGameHead)GetChild("frmHead");
            frmPieceList = (UIPlayOpBar)GetChild("frmPieceList");
        }
    }
}
