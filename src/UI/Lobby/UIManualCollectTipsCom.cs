/*
 * Acts as a guide target for the CLK_INCOME guide. It exposes gpGuidePos as the object to point at
 * and the gpGuideArea rectangle, in global coordinates, as the area to leave uncovered.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	/// <summary>
	/// Ui manual collect tips com.
	/// </summary>
	public class UIManualCollectTipsCom : GComponent, IGuideTgt {
		public GGraph gpGuideArea;
		public GGraph gpGuidePos;
		public Transition tlIdle;
		public const string URL = "ui://q9n2033eamwji8";

		public static UIManualCollectTipsCom CreateInstance() {
			return (UIManualCollectTipsCom)UIPackage.CreateObject("Lobby", "ManualCollectTipsCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.gpGuideArea = (GGraph)GetChild("gpGuideArea");
			this.gpGuidePos = (GGraph)GetChild("gpGuidePos");
			this.tlIdle = GetTransition("tlIdle");
		}

		public GObject objGuidePos
		{
			get
			{
				return this.gpGuidePos;
			}
		}

		public GUIDE_ID guideType
		{
			get 
			{
				return GUIDE_ID.CLK_INCOME;
			}
		}
		public Rect rectKnockout
		{
			get
			{
				// Built from the area graph's local position and size, then mapped through
				// LocalToGlobal, so it follows this component wherever it sits on screen.
				return this.LocalToGlobal(new Rect(this.gpGuideArea.xy,this.gpGuideArea.size));
			}
		}
	}
}
