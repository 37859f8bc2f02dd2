/*
 * Binds the lobby BoatOpFrame component's controllers, buttons, label, loader and transitions to
 * fields, and exposes the live frame through the static inst property. Once built from resources,
 * it listens to ctrlOp so every op-state change re-checks whether btnVideo is shown, and it runs
 * that check once straight away. The video button's visibility depends on UIFishBuoyItemCom.inst,
 * so it is only as current as the last ctrlOp change or the last outside call to UpdateVideoBtn.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UIBoatOpFrame : GComponent
    {
        public Controller ctrlState;
        public Controller ctrlOp;
        public UIBtnViewAdNoIcon btnNeting;
        public GImage imgBoatRoll;
        public UIBtnViewAdNoIcon btnBack;
        public GTextField lblCurWight;
        public UIBtnViewAdNoIcon btnDrag;
        public UIBtnViewAdSml btnVideo;
        public UIFishBuoyItemCom comBuoyCnt;
        public GLoader gpSetting;
        public Transition tlRoll;
        public Transition tlFadeIn;
        /// <summary>
        /// FairyGUI resource URL of this component's package item.
        /// </summary>
        public const string URL = "ui://q9n2033er2t3dnzt";

        public static UIBoatOpFrame CreateInstance()
        {
            // Creates the frame through the Lobby package so FairyGUI builds the named children
            // that ConstructFromXML then looks up.
            return (UIBoatOpFrame)UIPackage.CreateObject("Lobby", "BoatOpFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlState = base.GetController("ctrlState");
            this.ctrlOp = base.GetController("ctrlOp");
            this.btnNeting = (UIBtnViewAdNoIcon)base.GetChild("btnNeting");
            this.imgBoatRoll = (GImage)base.GetChild("imgBoatRoll");
            this.btnBack = (UIBtnViewAdNoIcon)base.GetChild("btnBack");
            this.lblCurWight = (GTextField)base.GetChild("lblCurWight");
            this.btnDrag = (UIBtnViewAdNoIcon)base.GetChild("btnDrag");
            this.btnVideo = (UIBtnViewAdSml)base.GetChild("btnVideo");
            this.comBuoyCnt = (UIFishBuoyItemCom)base.GetChild("comBuoyCnt");
            this.gpSetting = (GLoader)base.GetChild("gpSetting");
            this.tlRoll = base.GetTransition("tlRoll");
            this.tlFadeIn = base.GetTransition("tlFadeIn");
        }

        /// <summary>
        /// Set when the frame is built from resources and cleared on Dispose; if several frames are
        /// alive, it holds the one built most recently.
        /// </summary>
        public static UIBoatOpFrame inst { get; private set;}

        public override void  ConstructFromResource()
        {
            base.ConstructFromResource();

            inst = this;
            // Relies on ctrlOp having been bound by ConstructFromXML; a null controller here would
            // throw.
            ctrlOp.onChanged.Add(OnStateChange);

            // The handler ignores its context, so null is passed; this sets btnVideo's visibility
            // before ctrlOp ever changes.
            OnStateChange(null);
        }

        public override void Dispose()
        {
            inst = null;

            base.Dispose();
        }

        void OnStateChange(EventContext context)
        {
            UpdateVideoBtn();
        }

        public void  UpdateVideoBtn()
        {
            if(UIFishBuoyItemCom.inst != null)
            {
                // Shown only while the buoy count is below 1: cntBuoy 0 shows it, 1 hides it.
                this.btnVideo.visible = UIFishBuoyItemCom.inst.cntBuoy < 1;
            }
            else
            {
                // With no buoy counter instance there is nothing to check, so the button stays
                // hidden.
                this.btnVideo.visible = false;
            }
        }
    }
}
