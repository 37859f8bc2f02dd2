/*
 * Holds the quick-output effect from the Lobby package: an image and a transition t0, which
 * UIIncomeBar loops while a devourer's output interval is below 0.25 seconds and stops otherwise.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIIncomeQuickEft : GComponent
    {
        public GImage imgCd;
        public Transition t0;
        public const string URL = "ui://q9n2033es17zkd";

        public static UIIncomeQuickEft CreateInstance()
        {
            return (UIIncomeQuickEft)UIPackage.CreateObject("Lobby", "IncomeQuickEft");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgCd = (GImage)GetChild("imgCd");
            t0 = GetTransition("t0");
        }
    }
}
