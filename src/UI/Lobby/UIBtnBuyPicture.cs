/*
 * Button wrapper for the Lobby BtnBuyPicture item, exposing its ctrlRot controller and its
 * background image once built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnBuyPicture : GButton
    {
        public Controller ctrlRot;
        public GImage imgBG;
        public const string URL = "ui://q9n2033egzkf7s";

        public static UIBtnBuyPicture CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnBuyPicture)UIPackage.CreateObject("Lobby", "BtnBuyPicture");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlRot = base.GetController("ctrlRot");
            this.imgBG = (GImage)base.GetChild("imgBG");
        }
    }
}
