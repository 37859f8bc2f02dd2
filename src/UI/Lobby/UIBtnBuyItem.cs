/*
 * Button wrapper for the Lobby BtnBuyItem item that exposes its background image as imgBG once
 * built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnBuyItem : GButton
    {
        public GImage imgBG;
        public const string URL = "ui://q9n2033elnqjc0";

        public static UIBtnBuyItem CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnBuyItem)UIPackage.CreateObject("Lobby", "BtnBuyItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.imgBG = (GImage)base.GetChild("imgBG");
        }
    }
}
