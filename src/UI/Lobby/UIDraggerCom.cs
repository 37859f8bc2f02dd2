/*
 * Drives one projectile that moves upward by a static speed scaled by a static slow-motion factor
 * shared by all instances. OnFire shows it and marks it moving. When the reward wheel's angular
 * velocity is above 100, it also selects state page 3 and schedules a slowdown tween. A caller
 * passes elapsed seconds to ProcessMove each tick, and OnHit stops movement and plays the hit
 * transition.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIDraggerCom : GComponent {
		/// <summary>
		/// Multiplies the distance in ProcessMove. Because it is static, a change made for one
		/// instance affects every instance.
		/// </summary>
		public static float bulletTime = 1f;
		public static float speed = 1200f;

		public Controller ctrlState;
		public Transition tlOnHit;
		public const string URL = "ui://q9n2033e11pjkdo1q";
		
		public bool isMoving { get; private set; }

		public static UIDraggerCom CreateInstance() {
			return (UIDraggerCom) UIPackage.CreateObject("Lobby", "DraggerCom");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			tlOnHit = GetTransition("tlOnHit");
		}

		protected override void CreateDisplayObject() {
			base.CreateDisplayObject();
		}

		public void OnFire() {
			visible = true;
			isMoving = true;
			bulletTime = 1f;

			if (UIRwdWheelCom.aglVelocity > 100f) {
				// Worked: with speed 1200 the delay is 300/1200 = 0.25 s and the factor is 70/1200
				// ≈ 0.058. After a quarter second the projectile moves at about 70 units per
				// second for the tween's one second, then OnComplete restores 1.
				float delayTime = 300f / UIDraggerCom.speed;
				float lastTime = 70f / UIDraggerCom.speed;
				ctrlState.selectedIndex = 3;
				
				DOTween.To(() => {
					return 0f;
				}, (float value) => {
					UIDraggerCom.bulletTime = lastTime;
				}, 1f, 1f).SetDelay(delayTime).SetEase(Ease.Linear).OnComplete(()=> {
					UIDraggerCom.bulletTime = 1f;
				});
			}
		}

		public void ProcessMove(float ivtSec) {
			// Subtracting from y moves the projectile up the screen, because FairyGUI's y grows
			// downward.
			this.y -= UIDraggerCom.speed * ivtSec * UIDraggerCom.bulletTime;
		}
		
		public void OnHit() {
			// Only page 3, the one OnFire sets for a fast wheel, is turned into page 2. Any other
			// page is left as it is.
			if (ctrlState.selectedIndex == 3) {
				ctrlState.selectedIndex = 2;
			}
			tlOnHit.Play();
			isMoving = false;
		}
	}
}
