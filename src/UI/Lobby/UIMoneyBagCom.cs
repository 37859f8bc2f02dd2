/*
 * Keeps a money bag's hit rectangle and resolves drops onto it. ConstructFromResource copies
 * gpHitArea's bounds into _rectHitArea and copies them again whenever ctrlBag changes page, so the
 * rectangle follows the graph on every page. CheckHit maps a global drag position into local
 * space. On a hit it plays the coin effect for page 1 or passes any other page to
 * UIBagDropCom.OnDrop, and then hides the bag.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	/// <summary>
	/// Ui money bag com.
	/// </summary>
	public class UIMoneyBagCom : GComponent {
		public Controller ctrlBag;
		public GGraph gpHitArea;
		public Transition tlIdle;
		public const string URL = "ui://q9n2033e11pjkdo1t";

		public static int[] lstStates = new int[]{1,2,1,3,1,4,1,2,1,3,1,4};
		/// <summary>
		/// Hit bounds in this component's local coordinates, matching the space CheckHit converts
		/// into.
		/// </summary>
		private Rect _rectHitArea;

		public static UIMoneyBagCom CreateInstance() {
			return (UIMoneyBagCom)UIPackage.CreateObject("Lobby", "MoneyBagCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.ctrlBag = GetController("ctrlBag");
			this.gpHitArea = (GGraph)GetChild("gpHitArea");
			this.tlIdle = GetTransition("tlIdle");
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this._rectHitArea = new Rect(this.gpHitArea.x,this.gpHitArea.y,this.gpHitArea.width,this.gpHitArea.height);
			// Keeps _rectHitArea in step with gpHitArea after each page change.
			this.ctrlBag.onChanged.Add(OnStateChange);
		}
		/// <summary>
		/// Inits the state.
		/// </summary>
		/// <param name="state">State.</param>
		public void InitState(int state)
		{ 
			// When the index differs from the current page, the controller fires onChanged, which
			// refreshes the hit rectangle.
			this.ctrlBag.selectedIndex = state;
		}

		void OnStateChange(EventContext context)
		{
			this._rectHitArea.Set(this.gpHitArea.x,this.gpHitArea.y,this.gpHitArea.width,this.gpHitArea.height);
		}
		/// <summary>
		/// Checks whether the dragged position hits the bag.
		/// </summary>
		/// <returns><c>true</c>, if the bag was hit, <c>false</c> otherwise.</returns>
		/// <param name="posDrager">Position drager.</param>
		public bool CheckHit(Vector2 posDrager)
		{
			// Drag positions arrive in global space, and the rectangle is local.
			Vector2 posBag = this.GlobalToLocal(posDrager);
			if(this._rectHitArea.Contains(posBag))
			{
				// The bag is shown while the drop effect starts; after a hit it always ends
				// hidden.
				this.visible = true;
				if (this.ctrlBag.selectedIndex == 1)
				{
					UICustomCoinEftCom.FetchInst().Play(posDrager);
				}
				else
				{
					// Passes the page index, parent and this position so the drop can appear where
					// the bag was.
					UIBagDropCom.OnDrop(this.ctrlBag.selectedIndex,this.parent,this.xy);
				}
				this.visible = false;
				return true;
			}
			return false;
		}
	}
}
