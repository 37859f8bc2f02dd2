/*
 * Binds the children of the Lobby package's DraggerChallengeFrame component to typed fields, so
 * other code can reach its reward wheel, luncher, twelve money bags, nail wheel, ad component,
 * speed and rotation inputs and tips label. CreateInstance builds the component through
 * UIPackage.CreateObject, and FairyGUI calls ConstructFromXML during that build, which fills every
 * field in one pass. Each field is a cast of GetChild by name. A child missing from the package
 * leaves its field null, and a child of another class makes the cast throw.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIDraggerChallengeFrame : GComponent {
		public GLoader imgLobbyBack;
		public UIRwdWheelCom comRwdWheel;
		public UIDraggerLuncher comLuncher;
		public GButton btnClose;
		public UIMoneyBagCom bag0;
		public UIMoneyBagCom bag1;
		public UIMoneyBagCom bag2;
		public UIMoneyBagCom bag3;
		public UIMoneyBagCom bag4;
		public UIMoneyBagCom bag5;
		public UIMoneyBagCom bag6;
		public UIMoneyBagCom bag7;
		public UIMoneyBagCom bag8;
		public UIMoneyBagCom bag9;
		public UIMoneyBagCom bag10;
		public UIMoneyBagCom bag11;
		public UINailWheelCom comNails;
		public UIDraggerAdCom btnAd4Dragger;
		public GTextInput lblSpeed;
		public GTextInput lblRot;
		public GTextField lblTips;
		/// <summary>
		/// Package address of this component's item.
		/// </summary>
		public const string URL = "ui://q9n2033e11pjkdo1w";

		public static UIDraggerChallengeFrame CreateInstance() {
			// The cast succeeds only when the package item is created as this class.
			return (UIDraggerChallengeFrame) UIPackage.CreateObject("Lobby", "DraggerChallengeFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			// The base call must come first because it creates the children that the GetChild
			// lookups below search.
			base.ConstructFromXML(xml);
			
			imgLobbyBack = (GLoader)GetChild("imgLobbyBack");
			comRwdWheel = (UIRwdWheelCom)GetChild("comRwdWheel");
			comLuncher = (UIDraggerLuncher)GetChild("comLuncher");
			btnClose = (GButton)GetChild("btnClose");
			// The twelve bags are bound one field per name, so code that walks them has to name
			// each field from bag0 to bag11.
			bag0 = (UIMoneyBagCom)GetChild("bag0");
			bag1 = (UIMoneyBagCom)GetChild("bag1");
			bag2 = (UIMoneyBagCom)GetChild("bag2");
			bag3 = (UIMoneyBagCom)GetChild("bag3");
			bag4 = (UIMoneyBagCom)GetChild("bag4");
			bag5 = (UIMoneyBagCom)GetChild("bag5");
			bag6 = (UIMoneyBagCom)GetChild("bag6");
			bag7 = (UIMoneyBagCom)GetChild("bag7");
			bag8 = (UIMoneyBagCom)GetChild("bag8");
			bag9 = (UIMoneyBagCom)GetChild("bag9");
			bag10 = (UIMoneyBagCom)GetChild("bag10");
			bag11 = (UIMoneyBagCom)GetChild("bag11");
			comNails = (UINailWheelCom)GetChild("comNails");
			btnAd4Dragger = (UIDraggerAdCom)GetChild("btnAd4Dragger");
			lblSpeed = (GTextInput)GetChild("lblSpeed");
			lblRot = (GTextInput)GetChild("lblRot");
			lblTips = (GTextField)GetChild("lblTips");
		}
	}
}
