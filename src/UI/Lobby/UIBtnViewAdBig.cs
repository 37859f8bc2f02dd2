/*
 * Button wrapper for the Lobby BtnViewAdBig item, exposing its ctrlState controller and t0
 * transition once built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnViewAdBig : GButton
    {
        public Controller ctrlState;
        public Transition t0;
        public const string URL = "ui://q9n2033ebqd1dnrf";

        public static UIBtnViewAdBig CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnViewAdBig)UIPackage.CreateObject("Lobby", "BtnViewAdBig");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlState = base.GetController("ctrlState");
            this.t0 = base.GetTransition("t0");
        }
    }
}
