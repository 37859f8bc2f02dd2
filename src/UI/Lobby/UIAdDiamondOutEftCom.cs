/*
 * Layout for a diamond burst, holding a prefab effect wrapper, a flying amount label and a fly-in
 * transition, each bound by name. It has no pool or playback code; diamond bursts in
 * UIAdCoinOutEftCom use their own type.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAdDiamondOutEftCom : GComponent
	{
		public UIPrefabEffectWrapper wrpPfbEft;
		public GTextField lblIncomeFly;
		public Transition tlCoinFlyIn;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033eqoh5dnza";

		public static UIAdDiamondOutEftCom CreateInstance()
		{
			return (UIAdDiamondOutEftCom)UIPackage.CreateObject("Lobby", "AdDiamondOutEftCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.wrpPfbEft = (UIPrefabEffectWrapper)GetChild("wrpPfbEft");
			this.lblIncomeFly = (GTextField)GetChild("lblIncomeFly");
			this.tlCoinFlyIn = GetTransition("tlCoinFlyIn");
		}
	}
}
