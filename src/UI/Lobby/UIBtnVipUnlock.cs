/*
 * Button wrapper for the Lobby BtnVipUnlock item that exposes its background image as imgBG once
 * built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnVipUnlock : GButton
    {
        public GImage imgBG;
        public const string URL = "ui://q9n2033enpymfc";

        public static UIBtnVipUnlock CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnVipUnlock)UIPackage.CreateObject("Lobby", "BtnVipUnlock");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.imgBG = (GImage)base.GetChild("imgBG");
        }
    }
}
