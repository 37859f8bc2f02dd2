/*
 * Binds the BombFishCfgFrame panel's close and action buttons, its title and its editable text
 * inputs to typed fields after FairyGUI builds it from the Lobby package. The class attaches no
 * handlers and reads no values itself, so any behaviour comes from code that uses these fields.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBombFishCfgFrame : GComponent
    {
        public GButton btnClose;
        public GTextField lblTitle;
        public UIBtnViewAdNoIcon btnFromCache;
        /// <summary>
        /// Four interval inputs indexed 0 to 3, matched by the four speed inputs below; GTextInput
        /// holds text, so whoever reads the numbers must parse them.
        /// </summary>
        public GTextInput lblFish0Itv;
        public GTextInput lblFish1Itv;
        public GTextInput lblFish2Itv;
        public GTextInput lblFish3Itv;
        public GTextInput lblFish0Speed;
        public GTextInput lblFish1Speed;
        public GTextInput lblFish2Speed;
        public GTextInput lblFish3Speed;
        /// <summary>
        /// Bomb speed, and bomb count further down, are single inputs that are not tied to a fish
        /// index.
        /// </summary>
        public GTextInput lblBombSpeed;
        public UIBtnViewAdNoIcon btnA;
        public UIBtnViewAdNoIcon btnB;
        public GTextInput lblBombCnt;
        public const string URL = "ui://q9n2033exemodo1l";

        public static UIBombFishCfgFrame CreateInstance()
        {
            return (UIBombFishCfgFrame)UIPackage.CreateObject("Lobby", "BombFishCfgFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Each cast assumes the package child has the matching type; a child of another type
            // throws InvalidCastException here.
            this.btnClose = (GButton)base.GetChild("btnClose");
            this.lblTitle = (GTextField)base.GetChild("lblTitle");
            this.btnFromCache = (UIBtnViewAdNoIcon)base.GetChild("btnFromCache");
            this.lblFish0Itv = (GTextInput)base.GetChild("lblFish0Itv");
            this.lblFish1Itv = (GTextInput)base.GetChild("lblFish1Itv");
            this.lblFish2Itv = (GTextInput)base.GetChild("lblFish2Itv");
            this.lblFish3Itv = (GTextInput)base.GetChild("lblFish3Itv");
            this.lblFish0Speed = (GTextInput)base.GetChild("lblFish0Speed");
            this.lblFish1Speed = (GTextInput)base.GetChild("lblFish1Speed");
            this.lblFish2Speed = (GTextInput)base.GetChild("lblFish2Speed");
            this.lblFish3Speed = (GTextInput)base.GetChild("lblFish3Speed");
            this.lblBombSpeed = (GTextInput)base.GetChild("lblBombSpeed");
            this.btnA = (UIBtnViewAdNoIcon)base.GetChild("btnA");
            this.btnB = (UIBtnViewAdNoIcon)base.GetChild("btnB");
            this.lblBombCnt = (GTextInput)base.GetChild("lblBombCnt");
        }
    }
}
