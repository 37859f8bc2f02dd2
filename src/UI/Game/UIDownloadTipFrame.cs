/*
 * Wraps the Game package's DownloadTipFrame component. After XML construction it exposes the
 * ctrlState controller, the imgIcon loader, the btnDown button, the lblProgress text field, the
 * imgLogo image and the t0 transition as public fields, each found by its child name.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt DownloadTipFrame
/// </summary>
namespace UI.Game
{
	public class UIDownloadTipFrame : FairyGUI.GComponent
    {
        public FairyGUI.Controller ctrlState;
        public FairyGUI.GLoader imgIcon;
        public FairyGUI.GButton btnDown;
        public FairyGUI.GTextField lblProgress;
        public FairyGUI.GImage imgLogo;
        public FairyGUI.Transition t0;
        public const string URL = "ui://36y9pv8tsrrco";

        public static UIDownloadTipFrame CreateInstance()
        {
            return (UIDownloadTipFrame)FairyGUI.UIPackage.CreateObject("Game", "DownloadTipFrame");
        }

        public UIDownloadTipFrame()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            ctrlState = this.GetController("ctrlState");
            imgIcon = (FairyGUI.GLoader)this.GetChild("imgIcon");
            btnDown = (FairyGUI.GButton)this.GetChild("btnDown");
            // lblProgress is cast to a plain GTextField, so the package item must be that kind of
            // object or the cast throws.
            lblProgress = (FairyGUI.GTextField)this.GetChild("lblProgress");
            imgLogo = (FairyGUI.GImage)this.GetChild("imgLogo");
            t0 = this.GetTransition("t0");
        }
    }
}
