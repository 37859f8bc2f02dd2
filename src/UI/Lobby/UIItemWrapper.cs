/*
 * Holds at most one item inside this component, fetched through a callback either at once or after
 * a delay. DelayWrap stores the fetcher and, directly or through a one-shot timer, runs
 * OnDelayAddItem. That method removes any previous item, fetches a new IWrapperItem, moves its
 * object into the wrapper, then calls the item's OnAdd2Wrapper and onItemAdded. RemoveExItem runs
 * the matching OnRemovedWrapper, and Dispose clears the item, the pending timer and both
 * callbacks.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	/// <summary>
	/// Content the wrapper can host: obj is the display object added as a child, and the two hooks
	/// run right after adding and right after removing.
	/// </summary>
	public interface IWrapperItem {
		/// <summary>
		/// 持有的对象
		/// </summary>
		/// <value></value>
		GObject obj {get;}
		/// <summary>
		/// Shuold invoke when add item to wrapper
		/// </summary>
		void OnAdd2Wrapper();
		/// <summary>
		/// Shuold invoke when removed item to wrapper
		/// </summary>
		void OnRemovedWrapper();
	}


	/// <summary>
	/// item 里包wrapper存储基本信息
	/// wrapper会持有item
	/// </summary>
	public class UIItemWrapper : GComponent {

		/// <summary>
		/// Receives the wrapper itself and must return an item with a non-null obj, because
		/// OnDelayAddItem uses both directly.
		/// </summary>
		public delegate IWrapperItem calleeFetchItemInst(UIItemWrapper wrapper);

		public GGraph gpPioneer;
		public const string URL = "ui://q9n2033ec7gndnnd";

		/// <summary>
		/// wrapper需要添加item时的回调 
		/// 可以添加修饰
		/// </summary>
		public DelegateDef.calleeVoid onItemAdded;
		private IWrapperItem _item;
		public int index = -1;
		private float _delayWrapSec;
		private calleeFetchItemInst calleeFetchInst;

		public static UIItemWrapper CreateInstance() {
			return (UIItemWrapper)UIPackage.CreateObject("Lobby", "ItemWrapper");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.gpPioneer = (GGraph)GetChild("gpPioneer");
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// Removes and disposes the placeholder graph, so the wrapped item is the only content.
			this.RemoveChild(this.gpPioneer,true);
		}

		public override void Dispose()
		{
			// Detach the item first so its OnRemovedWrapper runs and it is not disposed along with
			// the wrapper's children.
			this.RemoveExItem();
			// Cancel any pending delayed add so it cannot fire on a disposed wrapper.
			Timers.inst.Remove(OnDelayAddItem);
			this.onItemAdded = null;
			this.calleeFetchInst = null;
			base.Dispose();
		}

		public T GetItem<T>() where T : class
		{
			if(this._item == null)
			{
				return default(T);
			}
			// Returns null when the held item is not a T.
			return this._item as T;
		}
		/// <summary>
		/// Should dynamic fetch from pool here
		/// </summary>
		/// <param name="delaySec">Delay in seconds.</param>
		/// <param name="fetcher">Fetches the item instance.</param>
		public void DelayWrap(float delaySec, calleeFetchItemInst fetcher)
		{
			this._delayWrapSec = delaySec;
			this.calleeFetchInst = fetcher;
			// A new call replaces a pending one, so only the latest fetcher and delay take effect.
			Timers.inst.Remove(OnDelayAddItem);
			// A zero or negative delay adds the item synchronously, before DelayWrap returns.
			if(delaySec <= 0)
			{
				this.OnDelayAddItem();
			}
			else
			{
				// Repeat count 1, so the add runs once.
				Timers.inst.Add(this._delayWrapSec, 1, OnDelayAddItem);
			}
		}

		private void OnDelayAddItem(object param = null)
		{
			this.RemoveExItem();
			this._item = this.calleeFetchInst(this);

			// If the object still sits in another container, detach it there without disposing so
			// it can move here.
			if(this._item.obj.parent != null && this._item.obj.parent != this)
			{
				this._item.obj.parent.RemoveChild(this._item.obj,false);
			}
			this.AddChild(this._item.obj);
			// The item's own hook runs before the wrapper's onItemAdded callback.
			this._item.OnAdd2Wrapper();
			if (this.onItemAdded != null)
			{
				this.onItemAdded();
			}
		}

		void RemoveExItem()
		{
			if(this._item != null)
			{
				// Removed without disposing, since the object comes from the fetcher and may be
				// reused.
				this.RemoveChild(this._item.obj);
				this._item.OnRemovedWrapper();
			}
			this._item = null;
		}
	}
}
