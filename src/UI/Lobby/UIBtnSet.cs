/*
 * Button wrapper for the Lobby BtnSet item, exposing its ctrlState controller and txtTitle text
 * field once built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnSet : GButton
    {
        public Controller ctrlState;
        public GTextField txtTitle;
        public const string URL = "ui://q9n2033etzer1e";

        public static UIBtnSet CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnSet)UIPackage.CreateObject("Lobby", "BtnSet");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlState = base.GetController("ctrlState");
            this.txtTitle = (GTextField)base.GetChild("txtTitle");
        }
    }
}
