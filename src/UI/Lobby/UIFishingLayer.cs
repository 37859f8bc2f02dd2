/*
 * Binds the fishing scene's children and transitions to fields when built from the package: the
 * boat, rescued figure, sea graph, net, and the sink, fade-in, move-out and down transitions. It
 * exposes the latest built instance through the static inst, which Dispose clears. It holds no
 * logic of its own.
 */
namespace UI.Lobby
{
	using System.Numerics;
	using UnityEngine;
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFishingLayer : GComponent
	{
		public static UIFishingLayer inst { get; private set; }

		public UIFishBoat comBoat;
		public UIFishManRescuedCom comRescued;
		public GGraph gpSea;
		public UIFishingNet comFinishing;
		public Transition tlSink;
		public Transition tlFadeIn;
		public Transition tlMoveOut;
		public Transition tlDown;
		public const string URL = "ui://q9n2033eqoh5dnz8";

		public static UIFishingLayer CreateInstance()
		{
			return (UIFishingLayer)UIPackage.CreateObject("Lobby", "FishingLayer");
		}

		public UIFishingLayer()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			comBoat = (UIFishBoat)GetChild("comBoat");
			comRescued = (UIFishManRescuedCom)GetChild("comRescued");
			gpSea = (GGraph)GetChild("gpSea");
			comFinishing = (UIFishingNet)GetChild("comFinishing");
			tlSink = GetTransition("tlSink");
			tlFadeIn = GetTransition("tlFadeIn");
			tlMoveOut = GetTransition("tlMoveOut");
			tlDown = GetTransition("tlDown");
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			// inst is set only here and cleared in Dispose, so it is null before construction and
			// after disposal.
			inst = this;
		}
		
		public override void Dispose()
		{
			inst = null;
			base.Dispose();
		}
	}
}
