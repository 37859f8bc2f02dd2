/*
 * A diamond counter button. The static inst property holds the most recently constructed instance
 * until Dispose clears it. posGlobal holds the world position of gpFlyInPos and is refreshed on
 * size and position changes and when the button first reaches the stage. That first stage entry
 * also draws the count from ExpendModel and subscribes to DIAMOND_CHANGE.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UIDiamondCom : GButton {


		public Controller ctrlType;
		public GGraph gpFlyInPos;
		public GImage imgBG;
		public GImage imgCoin;
		public GTextField lblCoin;
		public Transition tlFlyIn;
		public Transition tlBounceOut;
		public const string URL = "ui://q9n2033efp4vdnxa";

		public static UIDiamondCom CreateInstance() {
			return (UIDiamondCom)UIPackage.CreateObject("Lobby", "DiamondCom");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlType = GetController("ctrlType");
			gpFlyInPos = (GGraph)GetChild("gpFlyInPos");
			imgBG = (GImage)GetChild("imgBG");
			imgCoin = (GImage)GetChild("imgCoin");
			lblCoin = (GTextField)GetChild("lblCoin");
			tlFlyIn = GetTransition("tlFlyIn");
			tlBounceOut = GetTransition("tlBounceOut");
		}
        public static UIDiamondCom inst { get; private set; }
        /// <summary>
        /// A world-space position readable without an instance; it keeps its last value after
        /// Dispose.
        /// </summary>
        public static Vector3 posGlobal = Vector3.zero;


        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;

            onAddedToStage.Add(OnAddedToStage);

            onSizeChanged.Add(OnChangePos);
            onPositionChanged.Add(OnChangePos);
        }

        public override void Dispose()
        {
            ReleaseControl();
            inst = null;
            base.Dispose();
        }

        private void OnChangePos(EventContext context)
        {
            // Reads the Unity transform of the fly-in marker, so the value is in world space, not
            // FairyGUI coordinates.
            posGlobal = gpFlyInPos.displayObject.gameObject.transform.position;
        }

        private void OnAddedToStage(EventContext context)
        {
            // The handler removes itself so that InitControl, and with it the message listener,
            // runs only once even if the button is added to the stage again.
            onAddedToStage.Remove(OnAddedToStage);
            InitView();
            InitControl();

            posGlobal = gpFlyInPos.displayObject.gameObject.transform.position;
        }

        private void InitView()
        {
            // Passing null is fine because the handler ignores its argument and reads cntDiamond
            // from the model.
            OnDiamondChange(null);
        }

        private void InitControl()
        {
            onClick.Add(OnClick);
            Message.AddListener(MsgType.DIAMOND_CHANGE, OnDiamondChange);
        }

        private void ReleaseControl()
        {
            Message.RemoveListener(MsgType.DIAMOND_CHANGE, OnDiamondChange);
        }

        private void OnClick(EventContext context)
        { 
        }

        private void OnDiamondChange(object obj)
        {
            lblCoin.text = ExpendModel.instHack.cntDiamond.ToString();
        }

	}
}
