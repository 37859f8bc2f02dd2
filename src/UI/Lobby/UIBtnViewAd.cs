/*
 * Button wrapper for the Lobby BtnViewAd item, exposing its ctrlState controller and t0 transition
 * once built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnViewAd : GButton
    {
        public Controller ctrlState;
        public Transition t0;
        public const string URL = "ui://q9n2033egl8t65";

        public static UIBtnViewAd CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnViewAd)UIPackage.CreateObject("Lobby", "BtnViewAd");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlState = base.GetController("ctrlState");
            this.t0 = base.GetTransition("t0");
        }
    }
}
