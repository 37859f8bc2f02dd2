/*
 * Button wrapper for the Lobby BtnCostDiamond item that exposes its t0 transition once built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnCostDiamond : GButton
    {
        public Transition t0;
        public const string URL = "ui://q9n2033efp4vdnxe";

        public static UIBtnCostDiamond CreateInstance()
        {
            return (UIBtnCostDiamond)UIPackage.CreateObject("Lobby", "BtnCostDiamond");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Looks the transition up by name; nothing here plays it.
            this.t0 = base.GetTransition("t0");
        }
    }
}
