/*
 * Button wrapper for the Lobby BtnAdFree item that exposes its background image as imgBG once
 * built.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnAdFree : GButton
    {
        public GImage imgBG;
        public const string URL = "ui://q9n2033elnqjbz";

        public static UIBtnAdFree CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnAdFree)UIPackage.CreateObject("Lobby", "BtnAdFree");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.imgBG = (GImage)base.GetChild("imgBG");
        }
    }
}
