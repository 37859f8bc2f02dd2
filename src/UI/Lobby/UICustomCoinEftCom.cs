/*
 * A pooled coin particle effect. FetchInst returns a hidden instance from the static pool or
 * builds a new one. Play attaches it to a holder and plays the Money_FX1 prefab through the
 * wrapper for 2 seconds. When that ends, Recycle detaches the instance, hides it and puts it back
 * in the pool. The prefab is loaded once and shared by all instances.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Lobby
{
	public class UICustomCoinEftCom : GComponent
    {

		public UIPrefabEffectWrapper wrpPfbEft;
		public const string URL = "ui://q9n2033eamwji7";
        /// <summary>
        /// Loaded lazily by InitPrefabObj on the first Play and shared by every instance.
        /// </summary>
        private static GameObject objCustomMoney;
        private const float _durShing = 2f;
        /// <summary>
        /// Static and unbounded; an instance is in it only between Recycle and the next FetchInst.
        /// </summary>
        private static List<UICustomCoinEftCom> poolReuse = new List<UICustomCoinEftCom>();

        public static UICustomCoinEftCom CreateInstance()
		{
			return (UICustomCoinEftCom)UIPackage.CreateObject("Lobby", "CustomCoinEftCom");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			wrpPfbEft = (UIPrefabEffectWrapper)GetChild("wrpPfbEft");
		}

        public static UICustomCoinEftCom FetchInst()
        {
            if(poolReuse.Count == 0)
            {
               return CreateInstance();
            }

            UICustomCoinEftCom instCoin = poolReuse[0];
            // The pooled instance was hidden by Recycle, so it is made visible again here.
            poolReuse.Remove(instCoin);
            instCoin.visible = true;
            return instCoin;
        }

        private static void Recycle(UICustomCoinEftCom holder)
        {
            if (holder.parent != null) 
            {
                holder.parent.RemoveChild(holder);
            }
            holder.visible = false;
            poolReuse.Add(holder);
        }

        private static void InitPrefabObj()
        {
            if(objCustomMoney == null)
            {
                objCustomMoney = Resources.Load<GameObject>("Prefabs/Money_FX1");
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Keeps the effect from catching touches meant for the UI underneath.
            touchable = false;
        }

        public void Play(Vector2 pos,GComponent holder = null)
        {
            InitPrefabObj();

            // With no holder given, pos is taken as a global point and converted into GRoot's
            // local space. With a holder, pos is used as that holder's local position unchanged.
            if (holder == null) 
            {
                holder = GRoot.inst;
                pos = holder.GlobalToLocal(pos);
            }

            holder.AddChild(this);
            xy = pos;
            wrpPfbEft.Play(objCustomMoney, OnPlayEnd, _durShing, Vector2.one, true);
        }

        public void Play()
        {
            // Spawns at the current touch position on the stage, in global coordinates.
            Play(Stage.inst.touchPosition);
        }

        private void OnPlayEnd()
        {
            // Called by the wrapper when the 2-second effect ends.
            Recycle(this);
        }

    }
}
