/*
 * Binds the Game package's PieceListMask item, exposing its upper and lower images as typed fields
 * for callers to use.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPieceListMask : GComponent
    {
        public GImage imgUp;
        public GImage imgDown;
        public const string URL = "ui://36y9pv8tubl670";

        public static UIPieceListMask CreateInstance()
        {
            return (UIPieceListMask)UIPackage.CreateObject("Game", "PieceListMask");
        }

        public UIPieceListMask()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgUp = (GImage)GetChild("imgUp");
            imgDown = (GImage)GetChild("imgDown");
        }
    }
}
