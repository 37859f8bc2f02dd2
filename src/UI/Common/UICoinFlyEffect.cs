/*
 * Binds the Common package's CoinFlyEffect item and exposes its tEffect transition; GetTransition
 * yields null if no transition has that name.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UICoinFlyEffect : GComponent
    {
        public Transition tEffect;
        public const string URL = "ui://qkml7bqkqvs76c";

        public static UICoinFlyEffect CreateInstance()
        {
            return (UICoinFlyEffect)UIPackage.CreateObject("Common", "CoinFlyEffect");
        }

        public UICoinFlyEffect()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tEffect = GetTransition("tEffect");
        }
    }
}
