/*
 * Button wrapper for the Lobby BtnAdToUnlock item that exposes its background image as imgBG once
 * built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnAdToUnlock : GButton
    {
        public GImage imgBG;
        public const string URL = "ui://q9n2033esrn09q";

        public static UIBtnAdToUnlock CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnAdToUnlock)UIPackage.CreateObject("Lobby", "BtnAdToUnlock");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.imgBG = (GImage)base.GetChild("imgBG");
        }
    }
}
