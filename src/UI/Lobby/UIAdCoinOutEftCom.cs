/*
 * Pooled effect that bursts coins or diamonds from a screen point toward the matching currency
 * counter, with a flying amount label and a sound for each kind. Play attaches the instance to a
 * holder, loads the prefab for its kind into a static cache on first use and starts it in the
 * wrapper. It also aims the particles at the counter's global position and schedules a shake of
 * that counter 0.8 seconds later. When the wrapper calls OnPlayEnd, the instance detaches, hides
 * and returns to the static pool that FetchInst draws from.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using UI.Common;

namespace UI.Lobby
{
	public class UIAdCoinOutEftCom : GComponent
	{
		public UIPrefabEffectWrapper wrpPfbEft;
		public GTextField lblIncomeFly;
		public Transition tlCoinFlyIn;
		public const string URL = "ui://q9n2033edakhjm";

		public static UIAdCoinOutEftCom CreateInstance()
		{
			return (UIAdCoinOutEftCom)UIPackage.CreateObject("Lobby", "AdCoinOutEftCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.wrpPfbEft = (UIPrefabEffectWrapper)GetChild("wrpPfbEft");
			this.lblIncomeFly = (GTextField)GetChild("lblIncomeFly");
			this.tlCoinFlyIn = GetTransition("tlCoinFlyIn");
		}

		#region 池的重用
		/// <summary>
		/// Shared by all instances; holds detached, hidden effects ready to be played again.
		/// </summary>
		private static List<UIAdCoinOutEftCom> poolReuse = new List<UIAdCoinOutEftCom>();
		public static UIAdCoinOutEftCom FetchInst()
		{
			// With an empty pool a new instance is built from the package; otherwise the first
			// pooled one is taken out and made visible again.
			if(poolReuse.Count == 0)
			{
				return CreateInstance();
			}
			UIAdCoinOutEftCom inst = poolReuse[0];
			poolReuse.Remove(inst);
			inst.visible = true;
			return inst;
		}
		private static void Recycle(UIAdCoinOutEftCom holder)
		{
			// Detaching before pooling means a reused instance is added to a fresh holder in Play.
			if(holder.parent != null)
			{
				holder.parent.RemoveChild(holder);
			}
			holder.visible = false;
			poolReuse.Add(holder);
		}
		#endregion 池的重用

		#region 特效负载
		private static GameObject objCustomMoney;
		private static GameObject objLessMoney;
		private static GameObject objMoney;
		private static GameObject objDiamond;
		/// <summary>
		/// Each kind's prefab is loaded from Resources only while its static field is still null,
		/// and is then kept for later plays.
		/// </summary>
		private static void InitPrefabObj(COIN_OUT_EFT_TYPE type)
		{
			switch(type)
			{
			case COIN_OUT_EFT_TYPE.FLY_AD:
				if(objCustomMoney == null)
				{
					objCustomMoney = (GameObject)Resources.Load("Prefabs/Money_FX2");
				}
				break;

			case COIN_OUT_EFT_TYPE.DIAMOND:
				if(objDiamond == null)
				{
					objDiamond = (GameObject)Resources.Load("Prefabs/Diamond_FX1");
				}
				break;

			case COIN_OUT_EFT_TYPE.NORMAL:
				if(objMoney == null)
				{
					objMoney = (GameObject)Resources.Load("Prefabs/Money_FX3");
				}
				break;

			case COIN_OUT_EFT_TYPE.LESS:
				if(objLessMoney == null)
				{
					objLessMoney = (GameObject)Resources.Load("Prefabs/Money_FX4");
				}
				break;
			}
		}
		#endregion 特效负载

		private const float _durShing = 2f;
		private const float DELAY_SHAKE_COIN = 0.8f; // 抖动时机
		/// <summary>
		/// Remembered so the delayed shake knows which counter to animate.
		/// </summary>
		private COIN_OUT_EFT_TYPE _type;

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// 不需要处理内部触摸
			this.touchable = false;
		}

		/// <summary>
		/// 播放广告吐金币效果
		/// </summary>
		/// <param name="pos">Position.</param>
		public void Play(Vector2 pos, string strCoin, COIN_OUT_EFT_TYPE type = COIN_OUT_EFT_TYPE.FLY_AD, GComponent holder = null)
		{
			this._type = type;
			this.lblIncomeFly.text = strCoin;

			// prefab
			InitPrefabObj(type);
			// Without a holder, pos is treated as global and converted into GRoot's local space; a
			// given holder takes pos as already local to it.
			if(holder == null)
			{
				holder = GRoot.inst;
				pos = holder.GlobalToLocal(pos);
			}
			holder.AddChild(this);
			this.xy = pos;

			// param
			var wrp = this.wrpPfbEft;

			GameObject prefab;
			// outside
			switch(type)
			{
			case COIN_OUT_EFT_TYPE.FLY_AD:
				prefab = objCustomMoney;
				SoundCache.Play(SoundCache.glod);
				break;
			case COIN_OUT_EFT_TYPE.NORMAL:
				prefab = objMoney;
				SoundCache.Play(SoundCache.glod2);
				break;
			case COIN_OUT_EFT_TYPE.LESS:
				prefab = objLessMoney;
				SoundCache.Play(SoundCache.glod3);
				break;
			case COIN_OUT_EFT_TYPE.DIAMOND:
				prefab = objDiamond;
				SoundCache.Play(SoundCache.diamond);
				break;
			// Any other kind falls back to the ad coin prefab and plays no sound.
			default:
				prefab = objCustomMoney;
				break;
			}
			// inside
			Vector2 posTarget = Vector2.zero;
			// Diamonds fly to the diamond counter; every other kind flies to the coin counter.
			if(type == COIN_OUT_EFT_TYPE.DIAMOND)
			{
				posTarget = UIDiamondCom.posGlobal;
			}
			else
			{
				posTarget = UICoinCom.posGlobal;
			}
			// OnPlayEnd is passed to the wrapper so the instance is recycled when the wrapper
			// calls it.
			wrp.Play(prefab,
			         OnPlayEnd, _durShing, Vector2.one);

			// The end-position fixer inside the spawned object receives the counter's global
			// position as its target.
			var go = wrp.FetchNativeObject();
			var fixer = go.GetComponentInChildren<ParticleEndPosFixer>();
			fixer.target = posTarget;

			// effect
			tlCoinFlyIn.Play();

			// Removing first leaves one pending shake per instance when Play is called again
			// within 0.8 seconds.
			Timers.inst.Remove(OnShakeCoinCom);
			Timers.inst.Add(DELAY_SHAKE_COIN, 1, OnShakeCoinCom);
		}

		private void OnShakeCoinCom(object param)
		{
			// The diamond counter may be absent, so it is checked; the coin path uses
			// UICoinCom.topCom directly.
			if(this._type == COIN_OUT_EFT_TYPE.DIAMOND)
			{
				if(UIDiamondCom.inst != null)
				{
					UIDiamondCom.inst.tlFlyIn.Play();
				}
			}
			else
			{
				// coin
				UICoinCom.topCom.tlFlyIn.Play();
			}
		}

		private void OnPlayEnd()
		{
			Recycle(this);
		}
	}
}
