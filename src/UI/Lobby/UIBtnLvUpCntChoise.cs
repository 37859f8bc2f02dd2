/*
 * Button wrapper for the Lobby BtnLvUpCntChoise item, exposing its ctrlType controller and
 * tlBounceOut transition once built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnLvUpCntChoise : GButton
    {
        public Controller ctrlType;
        public Transition tlBounceOut;
        public const string URL = "ui://q9n2033eiq6gh1";

        public static UIBtnLvUpCntChoise CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnLvUpCntChoise)UIPackage.CreateObject("Lobby", "BtnLvUpCntChoise");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlType = base.GetController("ctrlType");
            this.tlBounceOut = base.GetTransition("tlBounceOut");
        }
    }
}
