/*
 * Button wrapper for the Lobby BtnViewAdSml item, exposing its ctrlState controller and tlIdle
 * transition; the boat frame's btnVideo is of this type.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnViewAdSml : GButton
    {
        public Controller ctrlState;
        public Transition tlIdle;
        public const string URL = "ui://q9n2033egnygdnmb";

        public static UIBtnViewAdSml CreateInstance()
        {
            // Creates the button through the Lobby package by item name.
            return (UIBtnViewAdSml)UIPackage.CreateObject("Lobby", "BtnViewAdSml");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlState = base.GetController("ctrlState");
            this.tlIdle = base.GetTransition("tlIdle");
        }
    }
}
