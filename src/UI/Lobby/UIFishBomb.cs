/*
 * Pools bomb components in a static list. FetchBomb reuses the first cached bomb or creates a new
 * one, and Recycle notifies UIPirateSeaWorld.inst before returning the bomb to the pool. A fetched
 * bomb is reset by Reload to state page 0, shown by OnFire and moved downward each tick by
 * ProcessMove. OnHit switches it to page 1, plays its explosion and records the blast rectangle.
 * When the explosion ends, or on OnDisappear, the bomb hides and recycles itself, and ClearBomb
 * disposes the bombs waiting in the pool.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFishBomb : GComponent {
		public static float speed = 300f;
		
		public Controller ctrlState;
		public GGraph gpExplorArea;
		public GGraph gpHitArea;
		public Transition tlLit;
		public Transition tlExplor;
		public const string URL = "ui://q9n2033exemodo1c";
		
		/// <summary>
		/// Holds only idle bombs. Bombs in play are not in the list, so ClearBomb leaves them
		/// alone.
		/// </summary>
		private static List<UIFishBomb> _lstCached = new List<UIFishBomb>();
		public Rect rectHitArea;
		public Rect rectExpArea;

		public static UIFishBomb CreateInstance() {
			return (UIFishBomb) UIPackage.CreateObject("Lobby", "FishBomb");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			gpExplorArea = (GGraph)GetChild("gpExplorArea");
			gpHitArea = (GGraph)GetChild("gpHitArea");
			tlLit = GetTransition("tlLit");
			tlExplor = GetTransition("tlExplor");
		}

		public static UIFishBomb FetchBomb() {
			UIFishBomb ret;
			if (_lstCached.Count > 0) {
				ret = _lstCached[0];
				_lstCached.Remove(ret);
			} else {
				ret = CreateInstance();
				// Only new bombs get zeroed rectangles. A reused bomb keeps its last rectangles
				// until ProcessMove or OnHit writes them.
				ret.rectHitArea = Rect.zero;
				ret.rectExpArea = Rect.zero;
			}
			return ret;
		}

		public static void Recycle(UIFishBomb bomb) {
			UIPirateSeaWorld.inst.OnBombExp(bomb);
			_lstCached.Add(bomb);
		}

		public static void ClearBomb() {
			foreach (var e in _lstCached) {
				if (e != null) {
					e.Dispose();
				}
			}
			_lstCached.Clear();
		}
		
		public void ProcessMove(float ivtSec) {
			// Only page 0 moves. After OnHit selects page 1, the bomb stops and rectHitArea keeps
			// its last value.
			if (ctrlState.selectedIndex != 0) return;
			
			// Worked: at speed 300 and a 0.016 s tick, y grows by 4.8, moving the bomb down.
			this.y += speed * ivtSec;
			
			rectHitArea.Set(gpHitArea.x, gpHitArea.y, gpHitArea.width, gpHitArea.height);
			// Rebuilt from gpHitArea's local bounds and converted to global on each tick, so hit
			// checks compare stage coordinates.
			rectHitArea = LocalToGlobal(rectHitArea);
		}

		public void Reload() {
			ctrlState.selectedIndex = 0;
		}

		public void OnFire() {
			visible = true;
			// A times value of -1 loops the lit transition until it is stopped, with no delay.
			tlLit.Play(-1, 0, null);
		}
		
		public void OnHit() {
			ctrlState.selectedIndex = 1;
			tlExplor.Play(OnExpEnd);
			
			rectExpArea.Set(gpExplorArea.x, gpExplorArea.y, gpExplorArea.width, gpExplorArea.height);
			rectExpArea = LocalToGlobal(rectExpArea);
		}

		private void OnExpEnd() {
			visible = false;
			// Recycle calls UIPirateSeaWorld.inst.OnBombExp, so that instance must exist when the
			// explosion ends.
			Recycle(this);
		}

		public void OnDisappear() {
			OnExpEnd();
		}
	}
}
