/*
 * Wraps the Lobby UpdateInfoDecCom component and caches its lblDec child. The child is cast to
 * GRichTextField, not to a plain text field, so the package item must be a rich text field.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt UpdateInfoDecCom
/// </summary>
namespace UI.Lobby
{
	public class UIUpdateInfoDecCom : FairyGUI.GComponent
    {
        public FairyGUI.GRichTextField lblDec;
        public const string URL = "ui://q9n2033elm18dnw1";

        public static UIUpdateInfoDecCom CreateInstance()
        {
            return (UIUpdateInfoDecCom)FairyGUI.UIPackage.CreateObject("Lobby", "UpdateInfoDecCom");
        }

        public UIUpdateInfoDecCom()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            lblDec = (FairyGUI.GRichTextField)this.GetChild("lblDec");
        }
    }
}
