/*
 * Defines a nail position component with a style controller and two images, and a wheel holding
 * twelve of them as gpPos0 to gpPos11. The wheel publishes itself through the static inst when
 * built from resource and clears it on Dispose. It gathers the twelve positions into lstNailPos in
 * index order, so callers can loop over them instead of naming each field.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
		/// <summary>
	/// Ui nail pos.
	/// </summary>
	public class UINailPos : GComponent {
		public Controller ctrlStyle;
		public GImage imgType1;
		public GImage imgType2;
		public const string URL = "ui://q9n2033e11pjkdo1z";

		public static UINailPos CreateInstance() {
			return (UINailPos)UIPackage.CreateObject("Lobby", "NailPos");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.ctrlStyle = GetController("ctrlStyle");
			this.imgType1 = (GImage)GetChild("imgType1");
			this.imgType2 = (GImage)GetChild("imgType2");
		}
	}

	/// <summary>
	/// Ui nail wheel com.
	/// </summary>
	public class UINailWheelCom : GComponent {
		public UINailPos gpPos0;
		public UINailPos gpPos1;
		public UINailPos gpPos2;
		public UINailPos gpPos3;
		public UINailPos gpPos4;
		public UINailPos gpPos5;
		public UINailPos gpPos6;
		public UINailPos gpPos7;
		public UINailPos gpPos8;
		public UINailPos gpPos9;
		public UINailPos gpPos10;
		public UINailPos gpPos11;
		public const string URL = "ui://q9n2033e11pjkdo25";

		/// <summary>
		/// Set to the most recently constructed wheel; Dispose resets it to null.
		/// </summary>
		public static UINailWheelCom inst{get;private set;}
		/// <summary>
		/// Null until ConstructFromResource; entry i holds gpPos i.
		/// </summary>
		public UINailPos[] lstNailPos{get;private set;}

		public static UINailWheelCom CreateInstance() {
			return (UINailWheelCom)UIPackage.CreateObject("Lobby", "NailWheelCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.gpPos0 = (UINailPos)GetChild("gpPos0");
			this.gpPos1 = (UINailPos)GetChild("gpPos1");
			this.gpPos2 = (UINailPos)GetChild("gpPos2");
			this.gpPos3 = (UINailPos)GetChild("gpPos3");
			this.gpPos4 = (UINailPos)GetChild("gpPos4");
			this.gpPos5 = (UINailPos)GetChild("gpPos5");
			this.gpPos6 = (UINailPos)GetChild("gpPos6");
			this.gpPos7 = (UINailPos)GetChild("gpPos7");
			this.gpPos8 = (UINailPos)GetChild("gpPos8");
			this.gpPos9 = (UINailPos)GetChild("gpPos9");
			this.gpPos10 = (UINailPos)GetChild("gpPos10");
			this.gpPos11 = (UINailPos)GetChild("gpPos11");
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			inst = this;
			// base.ConstructFromResource builds the children and calls ConstructFromXML, so the
			// gpPos fields are bound by this point.
			this.lstNailPos = new UINailPos[]{gpPos0,gpPos1,gpPos2,gpPos3,gpPos4
			,gpPos5,gpPos6,gpPos7,gpPos8,gpPos9,gpPos10,gpPos11};
		}

		public override void Dispose()
		{
			inst = null;
			base.Dispose();
		}

	}
}
