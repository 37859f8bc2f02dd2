/*
 * Binds the lobby's main frame and its parts: the growth list, the coin button, the invest, ad,
 * cluster and quiz buttons, the bottom bar, the achievement popup and the flying ad frame. It also
 * binds a cutout-screen controller and two fade-in transitions. CreateInstance builds the
 * Lobby/MainFrame object, and ConstructFromXML then resolves each child by name into a typed
 * field.
 */
using FairyGUI;
using DG.Tweening;
using UnityEngine;
using TouchScript;
using FairyGUI.Utils;
using LitJson;
using UI.IPO;

namespace UI.Lobby
{
	public class UIMainFrame : GComponent
	{
		public Controller ctrlCutoutScreen;
		public GComponent comViewRect;
		public UIGrowthLstCom comGrowth;
		public GButton comCoin;
		public UIBtnLvUpCntChoise btnInvest;
		public UIBtnAdMultiRate btnAd;
		public UIBtnCluster btnCluster;
		public UIBtnQuiz btnQuiz;
		public UIMainBottomBar barBottom;
		public UIAchieveTipsPop comAchievePop;
		public UIFlyAdFrame comAdFly;
		public Transition tlUIFadeInFromBottom;
		public Transition tlUIFadeInFromCoin;
		public const string URL = "ui://q9n2033ems4y77";

		public static UIMainFrame CreateInstance()
		{
			return (UIMainFrame)UIPackage.CreateObject("Lobby", "MainFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.ctrlCutoutScreen = GetController("ctrlCutoutScreen");
			this.comViewRect = (GComponent)GetChild("comViewRect");
			// Casts to custom classes succeed only when the package child is built as that
			// extension class.
			this.comGrowth = (UIGrowthLstCom)GetChild("comGrowth");
			this.comCoin = (GButton)GetChild("comCoin");
			this.btnInvest = (UIBtnLvUpCntChoise)GetChild("btnInvest");
			this.btnAd = (UIBtnAdMultiRate)GetChild("btnAd");
			this.btnCluster = (UIBtnCluster)GetChild("btnCluster");
			this.btnQuiz = (UIBtnQuiz)GetChild("btnQuiz");
			this.barBottom = (UIMainBottomBar)GetChild("barBottom");
			this.comAchievePop = (UIAchieveTipsPop)GetChild("comAchievePop");
			this.comAdFly = (UIFlyAdFrame)GetChild("comAdFly");
			this.tlUIFadeInFromBottom = GetTransition("tlUIFadeInFromBottom");
			this.tlUIFadeInFromCoin = GetTransition("tlUIFadeInFromCoin");
		}
	}
}
