/*
 * Typed view of the Lobby PrefabEffectWrapper component. gpHolder is the graph that hosts the
 * instantiated prefab through a GoWrapper.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPrefabEffectWrapper : GComponent
	{
		public GGraph gpHolder;

		public const string URL = "ui://q9n2033enbjl7o";

		public static UIPrefabEffectWrapper CreateInstance()
		{
			return (UIPrefabEffectWrapper)UIPackage.CreateObject("Lobby", "PrefabEffectWrapper");
		}

		public UIPrefabEffectWrapper()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			gpHolder = (GGraph)this.GetChild("gpHolder");
		}
	}
}
