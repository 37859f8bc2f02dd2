/*
 * Wraps the Game package's GameMenuCom component. After XML construction it caches the imgBg
 * background, the btnExit, btnSfx and btnMusic buttons, and the imgLine1 and imgLine2 images as
 * public fields, found by child name.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt GameMenuCom
/// </summary>
namespace UI.Game
{
	public class UIGameMenuCom : FairyGUI.GComponent
    {
        public FairyGUI.GImage imgBg;
        public FairyGUI.GButton btnExit;
        public FairyGUI.GImage imgLine1;
        public FairyGUI.GButton btnSfx;
        public FairyGUI.GImage imgLine2;
        public FairyGUI.GButton btnMusic;
        public const string URL = "ui://36y9pv8tu68ox";

        public static UIGameMenuCom CreateInstance()
        {
            return (UIGameMenuCom)FairyGUI.UIPackage.CreateObject("Game", "GameMenuCom");
        }

        public UIGameMenuCom()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // A child name missing from the package gives null here, not an error. The failure
            // only shows later, when the field is used.
            imgBg = (FairyGUI.GImage)this.GetChild("imgBg");
            btnExit = (FairyGUI.GButton)this.GetChild("btnExit");
            imgLine1 = (FairyGUI.GImage)this.GetChild("imgLine1");
            btnSfx = (FairyGUI.GButton)this.GetChild("btnSfx");
            imgLine2 = (FairyGUI.GImage)this.GetChild("imgLine2");
            btnMusic = (FairyGUI.GButton)this.GetChild("btnMusic");
        }
    }
}
