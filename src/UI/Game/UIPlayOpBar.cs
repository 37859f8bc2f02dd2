/*
 * Binds the Game package's PlayOpBar item, exposing its state controller, several images, the
 * piece list and its mask, the menu button and menu component, a flag graph, and two menu
 * transitions as fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPlayOpBar : GComponent
    {
        public Controller ctrlState;
        public GImage imgBangs;
        public GImage imgBG;
        public GImage imgLstBG;
        public GImage imgBanner;
        public UIPieceListCom comMainList;
        public UIPieceListMask lstMask;
        public GButton btnMenu;
        public UIGameMenuCom frmMenus;
        public GGraph gpFlag;
        public Transition tFadeInMenu;
        public Transition tFadeOutMenu;

        public const string URL = "ui://36y9pv8tv3mqj";

        public static UIPlayOpBar CreateInstance()
        {
            return (UIPlayOpBar)UIPackage.CreateObject("Game", "PlayOpBar");
        }

        public UIPlayOpBar()
        {
        }

        /// <summary>
        /// The children typed as UIPieceListCom, UIPieceListMask and UIGameMenuCom must be
        /// registered with the object factory before this bar is built, or their casts throw.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            imgBangs = (GImage)GetChild("imgBangs");
            imgBG = (GImage)GetChild("imgBG");
            imgLstBG = (GImage)GetChild("imgLstBG");
            imgBanner = (GImage)GetChild("imgBanner");
            comMainList = (UIPieceListCom)GetChild("comMainList");
            lstMask = (UIPieceListMask)GetChild("lstMask");
            btnMenu = (GButton)GetChild("btnMenu");
            frmMenus = (UIGameMenuCom)GetChild("frmMenus");
            gpFlag = (GGraph)GetChild("gpFlag");
            tFadeInMenu = GetTransition("tFadeInMenu");
            tFadeOutMenu = GetTransition("tFadeOutMenu");
        }
    }
}
