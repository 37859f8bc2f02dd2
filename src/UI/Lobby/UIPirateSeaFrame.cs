/*
 * Typed view of the Lobby PirateSeaFrame container. It holds the sea graph, the fishing layer, the
 * video box and the boat control panel, each resolved by child name after base XML construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPirateSeaFrame : GComponent
	{
		public GGraph gpSea;
		public UIBongFishingLayer layerFishing;
		public UIFishVideoBoxCom comVideo;
		public UIPirateBoatOpFrame comOp;

		public const string URL = "ui://q9n2033exemodo14";

		public static UIPirateSeaFrame CreateInstance()
		{
			return (UIPirateSeaFrame)UIPackage.CreateObject("Lobby", "PirateSeaFrame");
		}

		public UIPirateSeaFrame()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			gpSea = (GGraph)this.GetChild("gpSea");
			layerFishing = (UIBongFishingLayer)this.GetChild("layerFishing");
			comVideo = (UIFishVideoBoxCom)this.GetChild("comVideo");
			comOp = (UIPirateBoatOpFrame)this.GetChild("comOp");
		}
	}
}
