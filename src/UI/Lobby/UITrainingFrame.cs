/*
 * Wraps the Lobby TrainingFrame component. It caches the lstTraining list and the btnClose button
 * after FairyGUI builds it from XML.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt TrainingFrame
/// </summary>
namespace UI.Lobby
{
	public class UITrainingFrame : FairyGUI.GComponent
    {
        public FairyGUI.GList lstTraining;
        public FairyGUI.GButton btnClose;
        public const string URL = "ui://q9n2033eamwjhe";

        public static UITrainingFrame CreateInstance()
        {
            return (UITrainingFrame)FairyGUI.UIPackage.CreateObject("Lobby", "TrainingFrame");
        }

        public UITrainingFrame()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            lstTraining = (FairyGUI.GList)this.GetChild("lstTraining");
            btnClose = (FairyGUI.GButton)this.GetChild("btnClose");
        }
    }
}
