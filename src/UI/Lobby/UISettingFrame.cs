using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Content of the SETTING window: the sound-effect switch (a BtnSet, ctrlState 0 on, 1 muted)
    /// and the version text.
    /// </summary>
    public partial class UISettingFrame : GComponent
    {
        public GButton btnClose;
        public UIBtnSet btnSfx;
        public GTextField lblVersion;

        public const string URL = "ui://q9n2033etzer1f";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnClose = (GButton)GetChild("btnClose");
            btnSfx = (UIBtnSet)GetChild("btnSfx");
            lblVersion = (GTextField)GetChild("lblVersion");
        }
    }
}
