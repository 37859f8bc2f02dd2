/*
 * Binds the Game package's SignetCollectItem item, a component whose only exposed child is the
 * image imgItem.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UISignetCollectItem : GComponent
    {
        public GImage imgItem;
        public const string URL = "ui://36y9pv8trusb2g";

        public static UISignetCollectItem CreateInstance()
        {
            return (UISignetCollectItem)UIPackage.CreateObject("Game", "SignetCollectItem");
        }

        public UISignetCollectItem()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgItem = (GImage)GetChild("imgItem");
        }
    }
}
