/*
 * Shows a bomb count as "X" followed by the number. The static inst points at the most recently
 * built instance and is cleared on Dispose. The count starts at 3 when the component is built from
 * the resource. AppendBomb and UseBombOnce change the count and always refresh the label.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIDraggerItemCom : GComponent {
		public GTextField lblCnt;
		public const string URL = "ui://q9n2033epy1mkdo2a";
		
		public static UIDraggerItemCom inst { get; private set; }
		public int cntBomb { get; private set; }

		public static UIDraggerItemCom CreateInstance() {
			return (UIDraggerItemCom) UIPackage.CreateObject("Lobby", "DraggerItemCom");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			lblCnt = (GTextField)GetChild("lblCnt");
		}

		public override void ConstructFromResource() {
			base.ConstructFromResource();
			inst = this;

			cntBomb = 3;
			updateCnt();
		}

		public override void Dispose() {
			inst = null;
			base.Dispose();
		}

		/// <summary>
		/// Adds cnt as given, with no check on its sign.
		/// </summary>
		public void AppendBomb(int cnt) {
			cntBomb += cnt;
			updateCnt();
		}

		public void UseBombOnce() {
			// The count never goes below zero. At 0 the call only refreshes the label.
			if (cntBomb > 0) {
				cntBomb--;
			}
			updateCnt();
		}
		
		private void updateCnt() {
			lblCnt.text = "X" + cntBomb;
		}
	}
}
