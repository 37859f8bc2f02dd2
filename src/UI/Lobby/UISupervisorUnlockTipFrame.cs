/*
 * Wraps the Lobby SupervisorUnlockTipFrame component. After XML construction it caches the close
 * button, the comAvt avatar, the btnConfirm button, the comName image, the lblDec text and the
 * LightAni transition as public fields.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt SupervisorUnlockTipFrame
/// </summary>
namespace UI.Lobby
{
	public class UISupervisorUnlockTipFrame : FairyGUI.GComponent
    {
        public FairyGUI.GButton btnClose;
        public UIAvtCom comAvt;
        public UIBtnViewAdNoIcon btnConfirm;
        public UIAvtNameImg comName;
        public FairyGUI.GTextField lblDec;
        public FairyGUI.Transition LightAni;
        public const string URL = "ui://q9n2033ei59xkdo2w";

        public static UISupervisorUnlockTipFrame CreateInstance()
        {
            return (UISupervisorUnlockTipFrame)FairyGUI.UIPackage.CreateObject("Lobby", "SupervisorUnlockTipFrame");
        }

        public UISupervisorUnlockTipFrame()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            btnClose = (FairyGUI.GButton)this.GetChild("btnClose");
            comAvt = (UIAvtCom)this.GetChild("comAvt");
            // btnConfirm and comName are cast to the project classes UIBtnViewAdNoIcon and
            // UIAvtNameImg, so those package items must be created as those classes or the casts
            // throw.
            btnConfirm = (UIBtnViewAdNoIcon)this.GetChild("btnConfirm");
            comName = (UIAvtNameImg)this.GetChild("comName");
            lblDec = (FairyGUI.GTextField)this.GetChild("lblDec");
            LightAni = this.GetTransition("LightAni");
        }
    }
}
