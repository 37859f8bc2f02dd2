/*
 * Spawns fish on a repeating timer. InitLuncher picks a FISH_TYPE, which indexes both the interval
 * and speed tables, so its values must stay within 0 to 3. Each tick pulls a fish from
 * UIPirateSeaWorld, reloads it with its speed and type, places it at this launcher's position and
 * fires it. The shared static timeScale shortens the interval and raises the speed together.
 */
namespace UI.Lobby
{
	using FairyGUI;
	using FairyGUI.Utils;
	using System.Collections.Generic;
	using System.Numerics;
	using UnityEngine;

	public class UIFishLuncher : GComponent
	{
		public static readonly float[] arrSpeed = new float[] { 60, 50, 40, 50 };
		public static readonly float[] arrLuncherIvt = new float[] { 4, 5, 6, 10 };


		private FISH_TYPE _type;

		public static float timeScale = 1;

		public GGraph gpLuncherPos;
		public const string URL = "ui://q9n2033exemodo1a";

		public static UIFishLuncher CreateInstance()
		{
			return (UIFishLuncher)UIPackage.CreateObject("Lobby", "FishLuncher");
		}

		public UIFishLuncher()
		{

		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			gpLuncherPos = (GGraph)GetChild("gpLuncherPos");
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
		}

        public override void Dispose()
        {
			Timers.inst.Remove(OnBirthFish);
			base.Dispose();
        }

        public void InitLuncher(FISH_TYPE type)
		{
			_type = type;
			UpdateIvt();
		}

		public void UpdateIvt()
		{
			Timers.inst.Remove(OnBirthFish);
			// Removing first keeps a single repeating timer. For example, type 3 with timeScale 2
			// spawns every 10/2 = 5 seconds at speed 50*2 = 100. Call this again after changing
			// timeScale.
			Timers.inst.Add(arrLuncherIvt[(int)_type] / timeScale, -1, OnBirthFish);
		}

		private void OnBirthFish(object param)
		{
			var fish = UIPirateSeaWorld.inst.FetchFish();
			fish.Reload(arrSpeed[(int)_type] * timeScale, _type);

			fish.xy = this.xy;

			// kick off
			fish.OnFire();
		}
	}
}
