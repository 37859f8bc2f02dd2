/*
 * Wraps the Lobby SweepFinger component. It caches the gpPos graph and the imgFinger image after
 * FairyGUI builds it from XML. DG.Tweening is imported, but this class makes no calls to it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// FairyGUISuporterWgt SweepFinger
/// </summary>
namespace UI.Lobby
{
	public class UISweepFinger : FairyGUI.GComponent
    {
        public FairyGUI.GGraph gpPos;
        public FairyGUI.GImage imgFinger;
        public const string URL = "ui://q9n2033epnyqdnvy";

        public static UISweepFinger CreateInstance()
        {
            return (UISweepFinger)FairyGUI.UIPackage.CreateObject("Lobby", "SweepFinger");
        }

        public UISweepFinger()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            gpPos = (FairyGUI.GGraph)this.GetChild("gpPos");
            imgFinger = (FairyGUI.GImage)this.GetChild("imgFinger");
        }
    }
}
