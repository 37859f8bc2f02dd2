/*
 * Binds the Lobby package's AchieveItem component to typed fields and fills one row of the
 * achievement list for a single devourer id. InitInfo reads the player's devourer instance and the
 * static info tables, then shows the devourer's name, head icon, current achievement level,
 * progress toward the next level and that level's effect text. When no entry exists for the next
 * level, the row switches to a maxed-out display instead.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAchieveItem : GComponent
	{
		public Controller ctrlState;
		public UIAchieveHeadIcon imgAvt;
		public GImage imgPg;
		public GTextField lblName;
		public UIAchieveLvLbl lblCur;
		public UIAchieveLvLbl lblNext;
		public GTextField lblPg;
		public GTextField lblEffect;
		public const string URL = "ui://q9n2033eoqflie";

		public static UIAchieveItem CreateInstance()
		{
			return (UIAchieveItem)UIPackage.CreateObject("Lobby", "AchieveItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			ctrlState = GetController("ctrlState");
			imgAvt = (UIAchieveHeadIcon)GetChild("imgAvt");
			imgPg = (GImage)GetChild("imgPg");

			lblName = (GTextField)GetChild("lblName");
			lblCur = (UIAchieveLvLbl)GetChild("lblCur");
			lblNext = (UIAchieveLvLbl)GetChild("lblNext");
			lblPg = (GTextField)GetChild("lblPg");
			lblEffect = (GTextField)GetChild("lblEffect");
		}

		public void InitInfo(int id)
		{
			var inst = GameModel.instHack.FetchDevourer(id);

			var devInfo = DevourerInfoSet.FetchInfo(id);
			lblName.text = devInfo.name;
			// The id is used directly as the head icon controller's page index.
			imgAvt.ctrlType.selectedIndex = id;

			int sclv = 0;
			int aLv = 0;
			// A devourer the player does not have yet is shown with level 0 and achievement level
			// 0.
			if (inst != null)
			{
				sclv = inst.lv;
				aLv = inst.aLv;
			}
			lblCur.text = aLv.ToString();

			// Looks up the next achievement level; null means the current level is the last one in
			// the table.
			var info = AchieveInfoSet.FetchAchieveInfo(id, aLv + 1);
			if(info == null)
			{
				this.lblPg.text = "MAX";
				this.imgPg.fillAmount = 1f;
				this.lblEffect.text = "";
				this.lblNext.text = "∞";
				return;
			}
			this.lblPg.text = string.Format("{0}/{1}", sclv, info.sLv);
			// Multiplying by 1f forces float division: level 4 against a required 10 gives 0.4
			// rather than integer 0.
			imgPg.fillAmount = 1f * sclv / info.sLv;
			lblEffect.text = AchieveUtil.FetchEftDec(info, false);
			lblNext.text = (aLv + 1).ToString();
		}
	}
}
