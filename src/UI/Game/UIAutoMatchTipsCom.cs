/*
 * Wraps the Game package's AutoMatchTipsCom component. After the XML is read, it keeps the
 * imgMasks loader and the tlFadeIn and tlFadeOut transitions in public fields, so callers can use
 * them without looking them up by name.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt AutoMatchTipsCom
/// </summary>
namespace UI.Game
{
	public class UIAutoMatchTipsCom : FairyGUI.GComponent
    {
        public FairyGUI.GLoader imgMasks;
        public FairyGUI.Transition tlFadeIn;
        public FairyGUI.Transition tlFadeOut;
        /// <summary>
        /// This is the package resource address. CreateInstance does not use it; it builds the
        /// object from the package and item names.
        /// </summary>
        public const string URL = "ui://36y9pv8tovzy7f";

        public static UIAutoMatchTipsCom CreateInstance()
        {
            return (UIAutoMatchTipsCom)FairyGUI.UIPackage.CreateObject("Game", "AutoMatchTipsCom");
        }

        public UIAutoMatchTipsCom()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            imgMasks = (FairyGUI.GLoader)this.GetChild("imgMasks");
            tlFadeIn = this.GetTransition("tlFadeIn");
            tlFadeOut = this.GetTransition("tlFadeOut");
        }
    }
}
