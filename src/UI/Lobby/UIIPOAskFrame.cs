/*
 * Binds the IPOAskFrame component from the Lobby package: a state controller, a tips text field
 * and two next-rate text fields, a close button, two ad-view buttons of custom classes and a sale
 * transition, all fetched by name after XML construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIIPOAskFrame : GComponent
    {
        public Controller ctrlState;
        public GTextField lblTips;
        public GButton btnClose;
        public UIBtnViewAdNoIcon btnIpo;
        public UIBtnViewAdSml btnWatchAd;
        public GTextField lblRateNext;
        public GTextField lblRateAdNext;
        public Transition tlSale;
        public const string URL = "ui://q9n2033ei6tednn2";

        public static UIIPOAskFrame CreateInstance()
        {
            return (UIIPOAskFrame)UIPackage.CreateObject("Lobby", "IPOAskFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            lblTips = (GTextField)GetChild("lblTips");
            btnClose = (GButton)GetChild("btnClose");
            // These casts throw unless the objects created for these children are instances of
            // UIBtnViewAdNoIcon and UIBtnViewAdSml.
            btnIpo = (UIBtnViewAdNoIcon)GetChild("btnIpo");
            btnWatchAd = (UIBtnViewAdSml)GetChild("btnWatchAd");
            lblRateNext = (GTextField)GetChild("lblRateNext");
            lblRateAdNext = (GTextField)GetChild("lblRateAdNext");
            tlSale = GetTransition("tlSale");
        }
    }
}
