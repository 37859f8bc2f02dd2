using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Content of FishingWindow, the shrimp-fishing counterpart of UIPirateSeaFrame. The trap and
    /// the haul pile are bound here so their .inst singletons exist while the window is open; the
    /// boat's pile (UIShrimpInBoart) sits inside layerFishing.comBoat.
    /// </summary>
    public partial class UISeaFrame : GComponent
    {
        public GGraph gpSea;
        public UIFishingLayer layerFishing;
        public UIShrimpTrapCom comTrap;
        public UIShrimpItemsNew comShrimps;
        public UIBoatOpFrame comOp;

        public const string URL = "ui://q9n2033eqoh5dnz9";

        public static UISeaFrame CreateInstance()
        {
            return (UISeaFrame)UIPackage.CreateObject("Lobby", "SeaFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpSea = (GGraph)GetChild("gpSea");
            layerFishing = (UIFishingLayer)GetChild("layerFishing");
            comTrap = (UIShrimpTrapCom)GetChild("comTrap");
            comShrimps = (UIShrimpItemsNew)GetChild("comShrimps");
            comOp = (UIBoatOpFrame)GetChild("comOp");
        }
    }
}
