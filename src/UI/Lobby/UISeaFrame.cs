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
        public UIFishingLayer layerFishing;
        public UIBoatOpFrame comOp;

        public const string URL = "ui://q9n2033eqoh5dnz9";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            layerFishing = (UIFishingLayer)GetChild("layerFishing");
            comOp = (UIBoatOpFrame)GetChild("comOp");
        }
    }
}
