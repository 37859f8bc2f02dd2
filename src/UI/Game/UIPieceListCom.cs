/*
 * Binds the Game package's PieceListCom item, exposing its single GList child lstHolder as a typed
 * field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPieceListCom : GComponent
    {
        public GList lstHolder;
        public const string URL = "ui://36y9pv8tnbjl7j";

        public static UIPieceListCom CreateInstance()
        {
            return (UIPieceListCom)UIPackage.CreateObject("Game", "PieceListCom");
        }

        public UIPieceListCom()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lstHolder = (GList)GetChild("lstHolder");
        }
    }
}
