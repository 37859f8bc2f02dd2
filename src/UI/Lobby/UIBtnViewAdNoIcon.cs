/*
 * Button wrapper for the Lobby BtnViewAdNoIcon item, exposing its ctrlAd and ctrlColor controllers
 * once built; the boat and bomb-fish frames use it as a field type.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnViewAdNoIcon : GButton
    {
        public Controller ctrlAd;
        public Controller ctrlColor;
        public const string URL = "ui://q9n2033eikjgnkl";

        public static UIBtnViewAdNoIcon CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnViewAdNoIcon)UIPackage.CreateObject("Lobby", "BtnViewAdNoIcon");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlAd = base.GetController("ctrlAd");
            this.ctrlColor = base.GetController("ctrlColor");
        }
    }
}
