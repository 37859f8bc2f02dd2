/*
 * Wraps the Game package's GameHead component. After XML construction it caches two images,
 * imgBangs and imgBG, and five buttons: btnPreview, btnBorder, btnSweepBack, comCoin and
 * btnAutoMatch. Each is found by its exact child name.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt GameHead
/// </summary>
namespace UI.Game
{
	public class UIGameHead : FairyGUI.GComponent
    {
        public FairyGUI.GImage imgBangs;
        public FairyGUI.GImage imgBG;
        public FairyGUI.GButton btnPreview;
        public FairyGUI.GButton btnBorder;
        public FairyGUI.GButton btnSweepBack;
        public FairyGUI.GButton comCoin;
        public FairyGUI.GButton btnAutoMatch;
        public const string URL = "ui://36y9pv8thv9p2t";

        public static UIGameHead CreateInstance()
        {
            return (UIGameHead)FairyGUI.UIPackage.CreateObject("Game", "GameHead");
        }

        public UIGameHead()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            imgBangs = (FairyGUI.GImage)this.GetChild("imgBangs");
            imgBG = (FairyGUI.GImage)this.GetChild("imgBG");
            btnPreview = (FairyGUI.GButton)this.GetChild("btnPreview");
            btnBorder = (FairyGUI.GButton)this.GetChild("btnBorder");
            btnSweepBack = (FairyGUI.GButton)this.GetChild("btnSweepBack");
            // comCoin lacks the btn prefix but is still cast to GButton, so the package item must
            // be a button for this line to succeed.
            comCoin = (FairyGUI.GButton)this.GetChild("comCoin");
            btnAutoMatch = (FairyGUI.GButton)this.GetChild("btnAutoMatch");
        }
    }
}
