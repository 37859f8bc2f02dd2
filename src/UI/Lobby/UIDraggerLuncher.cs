/*
 * Wraps the luncher component and reports where its posLuncher marker sits in the coordinate space
 * of this component's parent.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIDraggerLuncher : GComponent {
		public GGraph posLuncher;
		public Transition tlIdle;
		public Transition tlFire;
		public const string URL = "ui://q9n2033e11pjkdo22";
		
		private Vector2 _posGlobal;

		public static UIDraggerLuncher CreateInstance() {
			return (UIDraggerLuncher) UIPackage.CreateObject("Lobby", "DraggerLuncher");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			posLuncher = (GGraph)GetChild("posLuncher");
			tlIdle = GetTransition("tlIdle");
			tlFire = GetTransition("tlFire");
		}

		/// <summary>
		/// The marker's local xy is converted to global and then into the parent's local space. The
		/// result is cached, and a zero vector counts as not yet cached. The first call needs a
		/// parent, and later moves of the component are not reflected.
		/// </summary>
		public Vector2 FetchLuncherPos() {
			if (_posGlobal == Vector2.zero) {
				_posGlobal = this.LocalToGlobal(posLuncher.xy);
				_posGlobal = this.parent.GlobalToLocal(_posGlobal);
			}
			return _posGlobal;
		}
	}
}
