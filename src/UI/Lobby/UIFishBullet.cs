/*
 * Represents one fish that swims horizontally and plays a coin effect when hit. Reload sets speed
 * and type, derives the direction from the type and mirrors the art. OnFire shows the fish and
 * starts a looping transition chosen from the type and a random roll. ProcessMove advances x each
 * tick and refreshes a global hit rectangle from the inner fish item's hit area. OnHit hides the
 * fish and, by type, plays a coin-out effect at its global position and adds a coin block to
 * UIPirateBoat.inst.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFishBullet : GComponent {
		public UIFishItem itemFish;
		public Transition tlBuoy0;
		public Transition tlBuoy1;
		public Transition tlBuoy3;
		public Transition tlBuoy2;
		public Transition tlIdle;
		public const string URL = "ui://q9n2033exemodo1b";
		/// <summary>
		/// Zeroed in CreateDisplayObject, so it stays empty until the first ProcessMove.
		/// </summary>
		public Rect rectHitArea;
		
		private float _speed;
		private int _direction;
		public FISH_TYPE _type;
		private Transition _tlCached;

		public static UIFishBullet CreateInstance() {
			return (UIFishBullet) UIPackage.CreateObject("Lobby", "FishBullet");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			itemFish = (UIFishItem)GetChild("itemFish");
			tlBuoy0 = GetTransition("tlBuoy0");
			tlBuoy1 = GetTransition("tlBuoy1");
			tlBuoy3 = GetTransition("tlBuoy3");
			tlBuoy2 = GetTransition("tlBuoy2");
			tlIdle = GetTransition("tlIdle");
		}

		protected override void CreateDisplayObject() {
			base.CreateDisplayObject();
			rectHitArea = Rect.zero;
		}

		public void Reload(float speed, FISH_TYPE type) {
			_speed = speed;
			_type = type;
			// TYPE_0 and TYPE_2 move right (+1) and the rest move left (-1). scaleX is the
			// negative of the direction, so moving right gives scaleX -1 and flips the art.
			_direction = type == FISH_TYPE.TYPE_0 || type == FISH_TYPE.TYPE_2 ? 1 : -1;
			scaleX = _direction * -1;
			// The type's enum value selects the fish page, so the page order must match FISH_TYPE.
			itemFish.ctrlFish.selectedIndex = (int)_type;
		}

		public void OnFire() {
			visible = true;
			// One roll both picks the transition and becomes Play's delay, so start times vary
			// between 0 and 1 second.
			float idleRdom = Random.Range(0f, 1f);
			// Stops the previous looping transition so a reused fish does not run two at once.
			if (_tlCached != null) {
				_tlCached.Stop();
			}

			// TYPE_0 always plays its buoy transition, while other types use tlIdle when the roll
			// is below 0.5. Type 2 with roll 0.3 plays tlIdle, and with roll 0.7 it plays tlBuoy2.
			if (_type != FISH_TYPE.TYPE_0 && idleRdom < 0.5f) {
				_tlCached = tlIdle;
			} else {
				// The name is built from the type number, so a tlBuoy transition must exist for
				// each type that reaches this line.
				_tlCached = GetTransition("tlBuoy" + (int)_type);
			}
			// Makes FairyGUI redo batching on each frame of this transition while the fish's
			// children animate.
			_tlCached.invalidateBatchingEveryFrame = true;
			_tlCached.Play(-1, idleRdom, null);
		}
		
		public void ProcessMove(float ivtSec) {
			// Worked: speed 200, a 0.02 s tick and direction -1 decrease x by 4.
			this.x += _speed * ivtSec * _direction;
			
			rectHitArea.Set(itemFish.gpHitArea.x, itemFish.gpHitArea.y, itemFish.gpHitArea.width, itemFish.gpHitArea.height);
			rectHitArea = LocalToGlobal(rectHitArea);
		}
		
		public void UpdateSpeed(float speed) {
			_speed = speed;
		}

		public void OnHit() {
			visible = false;
			// The effect is placed by converting this fish's xy from parent space to global.
			// TYPE_3 passes true to AppendCoinBlock while the others use its default, and a type
			// not listed only hides the fish.
			switch (_type) {
				case FISH_TYPE.TYPE_0:
					UIAdCoinOutEftCom.FetchInst().Play(this.parent.LocalToGlobal(this.xy), "", COIN_OUT_EFT_TYPE.LESS);
					UIPirateBoat.inst.AppendCoinBlock();
					break;
				case FISH_TYPE.TYPE_1:
					UIAdCoinOutEftCom.FetchInst().Play(this.parent.LocalToGlobal(this.xy), "", COIN_OUT_EFT_TYPE.NORMAL);
					UIPirateBoat.inst.AppendCoinBlock();
					break;
				case FISH_TYPE.TYPE_2:
					UIAdCoinOutEftCom.FetchInst().Play(this.parent.LocalToGlobal(this.xy), "", COIN_OUT_EFT_TYPE.FLY_AD);
					UIPirateBoat.inst.AppendCoinBlock();
					break;
				case FISH_TYPE.TYPE_3:
					UIAdCoinOutEftCom.FetchInst().Play(this.parent.LocalToGlobal(this.xy), "", COIN_OUT_EFT_TYPE.DIAMOND);
					UIPirateBoat.inst.AppendCoinBlock(true);
					break;
			}
		}

		public void OnDisappear() {
			visible = false;
		}
	}
}
