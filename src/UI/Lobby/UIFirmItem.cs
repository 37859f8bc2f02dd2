/*
 * Shows one firm slot for a scene and serves as a guide target through IGuideTgt. UpdateInfo
 * selects level page 1, records the scene id, picks the icon page by that id and formats the level
 * that ExpendModel reports. The guide members return the gpGuidePos marker, the CLK_EXPEND_FIRM
 * guide id and the gpGuideArea rectangle in global coordinates.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFirmItem : GComponent, IGuideTgt  {
		public Controller ctrlLevel;
		public Controller ctrlIcon;
		public GGraph gpGuideArea;
		public GGraph gpGuidePos;
		public GLoader gpPos;
		public UIAchieveHeadIcon iconScene;
		public GTextField lblLv;
		public const string URL = "ui://q9n2033efp4vdnx8";
		public int sceneId { get; private set; }

		public static UIFirmItem CreateInstance() {
			return (UIFirmItem) UIPackage.CreateObject("Lobby", "FirmItem");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlLevel = GetController("ctrlLevel");
			ctrlIcon = GetController("ctrlIcon");
			gpGuideArea = (GGraph)GetChild("gpGuideArea");
			gpGuidePos = (GGraph)GetChild("gpGuidePos");
			gpPos = (GLoader)GetChild("gpPos");
			iconScene = (UIAchieveHeadIcon)GetChild("iconScene");
			lblLv = (GTextField)GetChild("lblLv");
		}
		
		public void UpdateInfo(int id) {
			ctrlLevel.selectedIndex = 1;
			sceneId = id;

			// The scene id is used directly as a page index, so ids must fall within the pages of
			// iconScene's ctrlType.
			iconScene.ctrlType.selectedIndex = id;
			lblLv.text = StringUtil.Format(GameText.TIPS_63, ExpendModel.instHack.FetchFirmLv(id));
		}

		/// <summary>
		/// Returns gpPos in global stage coordinates, not in the parent's space.
		/// </summary>
		public Vector2 FetchPos() {
			return LocalToGlobal(gpPos.xy);
		}

		public GObject objGuidePos {
			get {
				return gpGuidePos;
			}
		}

		public GUIDE_ID guideType {
			get {
				return GUIDE_ID.CLK_EXPEND_FIRM;
			}
		}

		/// <summary>
		/// Rebuilt on every read from gpGuideArea's local position and size, so it follows the item
		/// when it moves.
		/// </summary>
		public Rect rectKnockout {
			get {
				return LocalToGlobal(new Rect(gpGuideArea.xy, gpGuideArea.size));
			}
		}
	}
}
