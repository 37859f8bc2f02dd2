/*
 * Binds the Common package's CoinFlyFrame item: one CoinFlyEffect child, eight FlyCoinCom children
 * named cvs0 to cvs7, and the tFly transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UICoinFlyFrame : GComponent
    {
        public UICoinFlyEffect effectBom;
        public UIFlyCoinCom cvs0;
        public UIFlyCoinCom cvs1;
        public UIFlyCoinCom cvs2;
        public UIFlyCoinCom cvs3;
        public UIFlyCoinCom cvs4;
        public UIFlyCoinCom cvs5;
        public UIFlyCoinCom cvs6;
        public UIFlyCoinCom cvs7;
        public Transition tFly;
        public const string URL = "ui://qkml7bqkpwer68";

        public static UICoinFlyFrame CreateInstance()
        {
            return (UICoinFlyFrame)UIPackage.CreateObject("Common", "CoinFlyFrame");
        }

        public UICoinFlyFrame()
        {
        }

        /// <summary>
        /// These child casts succeed only if CommonBinder has registered UICoinFlyEffect and
        /// UIFlyCoinCom before the frame is built; unregistered children are created as plain
        /// components and the cast throws.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            effectBom = (UICoinFlyEffect)GetChild("effectBom");
            cvs0 = (UIFlyCoinCom)GetChild("cvs0");
            cvs1 = (UIFlyCoinCom)GetChild("cvs1");
            cvs2 = (UIFlyCoinCom)GetChild("cvs2");
            cvs3 = (UIFlyCoinCom)GetChild("cvs3");
            cvs4 = (UIFlyCoinCom)GetChild("cvs4");
            cvs5 = (UIFlyCoinCom)GetChild("cvs5");
            cvs6 = (UIFlyCoinCom)GetChild("cvs6");
            cvs7 = (UIFlyCoinCom)GetChild("cvs7");
            tFly = GetTransition("tFly");
        }
    }
}
