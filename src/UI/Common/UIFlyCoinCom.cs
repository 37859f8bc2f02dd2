/*
 * Binds the Common package's FlyCoinCom item, a component whose only exposed child is its coin
 * image.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UIFlyCoinCom : GComponent
    {
        public GImage imgCoin;
        public const string URL = "ui://qkml7bqkpwer66";

        public static UIFlyCoinCom CreateInstance()
        {
            return (UIFlyCoinCom)UIPackage.CreateObject("Common", "FlyCoinCom");
        }

        public UIFlyCoinCom()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgCoin = (GImage)GetChild("imgCoin");
        }
    }
}
