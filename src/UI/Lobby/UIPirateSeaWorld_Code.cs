/*
 * Runs the sea scene as a singleton. On construction it gives each launcher a fish type,
 * subscribes to GrowthManager's render ticker and puts its display object into painting mode,
 * which exposes the rendered scene as a shadow texture. Each tick moves live bombs and fish by the
 * elapsed seconds, explodes bombs that touch a fish, and recycles fish that leave the horizontal
 * bounds. FetchFish reuses pooled fish, and CycleFish returns them to the pool. DropBomb adds
 * bombs and OnBombExp takes them out. Dispose leaves painting mode, disposes pooled and live
 * objects and unsubscribes.
 */
using System.Collections.Generic;
using DelegateDef;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    public partial class UIPirateSeaWorld
    {
        /* 影子纹理更新后的回调 */
        public calleeVoid OnShadowTexUpdate;

        /* 影子纹理 */
        private NTexture _texShadow;

        /* 上次处理的时间 */
        private float _lastProcessSec;

        /* 已经进入攻击状态 */
        private List<UIFishBullet> _lstOnAttack = new List<UIFishBullet>();

        /* 缓存的 */
        private List<UIFishBullet> _lstCached = new List<UIFishBullet>();

        /* 在场景里边的炸弹 */
        private List<UIFishBomb> _lstBomb = new List<UIFishBomb>();

        /* 绘制模式的请求id */
        private int _paintId = 1024;

        /* 单例 */
        public static UIPirateSeaWorld inst { get; private set; } = null;

        /* 构造 */
        override public void ConstructFromResource()
        {
            base.ConstructFromResource();

            // Published as the reachable scene instance; Dispose resets it to null.
            inst = this;

            // 发射器初始化
            posFish0.InitLuncher(FISH_TYPE.TYPE_0);
            posFish1.InitLuncher(FISH_TYPE.TYPE_1);
            posFish2.InitLuncher(FISH_TYPE.TYPE_2);
            posFish3.InitLuncher(FISH_TYPE.TYPE_3);

            // Seeds the tick clock so the first OnRenderTicker delta is measured from
            // construction, not from game start.
            _lastProcessSec = Time.time;

            // From here on, every render tick calls OnRenderTicker. The matching unsubscribe in
            // Dispose stops ticks reaching a disposed scene.
            GrowthManager.calleeRenderTicker += OnRenderTicker;

            // 初始化影子效果
            InitShadowTex();
        }

        /* 析构 */
        override public void Dispose()
        {
            // Removes the onPaint handler and leaves painting mode under the same _paintId that
            // InitShadowTex used.
            ReleaseShadowTex();

            ReleaseView();

            GrowthManager.calleeRenderTicker -= OnRenderTicker;

            inst = null;

            base.Dispose();
        }

        /* 副作用 每次赋值 SpeedIvt 需要更新发射器 */
        public void UpdateLuncherIvt()
        {
            posFish0.UpdateIvt();
            posFish1.UpdateIvt();
            posFish2.UpdateIvt();
            posFish3.UpdateIvt();
        }

        /* 副作用 需要更新当前活着的鱼的移动速度 */
        public void UpdateFishSpeed()
        {
            foreach (UIFishBullet item in _lstOnAttack)
            {
                // The new speed is the per-type base speed in UIFishLuncher.arrSpeed, indexed by
                // the fish's type, times the global timeScale. Only fish in _lstOnAttack are
                // updated; pooled fish are not.
                item.UpdateSpeed(UIFishLuncher.arrSpeed[(int)item._type] * UIFishLuncher.timeScale);
            }
        }

        public NTexture texCached
        {
            // Stays null until the first paint callback, so callers must handle a null texture
            // until OnShadowTexUpdate has fired.
            get => _texShadow;
        }

        /* 炸弹爆炸 从场景列表中移除 */
        public void OnBombExp(UIFishBomb bomb)
        {
            // Bombs not in the list are ignored, so a repeated call for the same bomb changes
            // nothing.
            if (_lstBomb.IndexOf(bomb) != -1)
                _lstBomb.Remove(bomb);
        }

        ////////////////////////////////////////////////////////////////////////////////
        // 释放渲染内容
        private void ReleaseView()
        {

            // Pooled fish, live fish and scene bombs are each disposed, and then
            // UIFishBomb.ClearBomb is called on the bomb type.
            foreach (UIFishBullet item in _lstCached)
            {
                item.Dispose();
            }

            foreach (UIFishBullet item in _lstOnAttack)
            {
                item.Dispose();
            }

            foreach (UIFishBomb item in _lstBomb)
            {
                item.Dispose();
            }

            UIFishBomb.ClearBomb();
        }

        /* 丢出炸弹 */
        public void DropBomb()
        {
            // The bomb is fetched from UIFishBomb.FetchBomb, added, reloaded, positioned and fired
            // in that order, then recorded for ticking and hit checks.
            UIFishBomb bomb = UIFishBomb.FetchBomb();
            // Child index 0 draws the bomb behind the scene's existing children.
            AddChildAt(bomb, 0);
            bomb.Reload();
            // Converts the boat's gpPosBomb position from boat-local space to global space, then
            // into this scene's local space.
            bomb.xy = this.GlobalToLocal(UIPirateBoat.inst.LocalToGlobal(UIPirateBoat.inst.gpPosBomb.xy));
            bomb.OnFire();

            // OnRenderTicker moves and hit-tests only the bombs in this list.
            _lstBomb.Add(bomb);
        }
        ////////////////////////////////////////////////////////////////////////////////
        // 处理场景相关  炸弹运动 
        private void OnRenderTicker()
        {
            // Elapsed game seconds since the previous tick; for example, ticks at 10.00 s and
            // 10.02 s give a deltaSec of 0.02.
            float deltaSec = Time.time - _lastProcessSec;
            _lastProcessSec = Time.time;

            // Order matters: positions advance before collisions are tested, and the bounds checks
            // run on the lists as they stand after hits.
            ProcessMove(deltaSec);

            ProcessHit();

            ProcessDestory();
        }

        /* 处理每一类对象 */
        private void ProcessMove(float deltaSec)
        {
            foreach (UIFishBomb item in _lstBomb)
            {
                item.ProcessMove(deltaSec);
            }

            foreach (UIFishBullet item in _lstOnAttack)
            {
                item.ProcessMove(deltaSec);
            }
        }

        /* 计算是否击中
         * 碰撞检测(Collision detection) 包围盒，hitbox, hitArea 
         */
        private bool CheckHit(UIFishBomb bomb, UIFishBullet fish)
        {
            // A hidden fish or bomb never counts as a hit.
            if (!fish.visible || !bomb.visible)
                return false;

            // Overlaps with allowInverse set to true also accepts rects with negative width or
            // height.
            return bomb.rectHitArea.Overlaps(fish.rectHitArea, true);
        }


        private List<UIFishBomb> lstBombExp = new List<UIFishBomb>(); // 炸掉了 出自与该处
        private void ProcessHit()
        {
            // Cleared on entry as well as at the end, so no bomb from an earlier frame carries
            // into this one.
            lstBombExp.Clear();
            int bombIdx;
            int fishIdx;
            // Phase one queues each bomb at most once, on the first live fish its hit area
            // overlaps; the break skips the remaining fish.
            for (bombIdx = 0; bombIdx < _lstBomb.Count; bombIdx++)
            {
                for (fishIdx = 0; fishIdx < _lstOnAttack.Count; fishIdx++)
                {
                    if (CheckHit(_lstBomb[bombIdx], _lstOnAttack[fishIdx]))
                    {
                        lstBombExp.Add(_lstBomb[bombIdx]);
                        break;
                    }
                }
            }
            // No bomb touched a fish this frame, so nothing explodes.
            if (lstBombExp.Count < 1)
                return;

            // 核爆开始
            foreach (UIFishBomb bomb in lstBombExp)
            {
                // Phase two: each queued bomb gets OnHit. Every live fish whose hit area overlaps
                // that bomb's explosion area is hit and returned to the pool.
                bomb.OnHit();
                // Iterates backwards because CycleFish removes fish from _lstOnAttack; a forward
                // loop would skip the fish after each removed one.
                for (int i = _lstOnAttack.Count - 1; i >= 0; i--)
                {
                    if (bomb.rectExpArea.Overlaps(_lstOnAttack[i].rectHitArea, true))
                    {
                        // 这个区域肯定是被 水炸弹击中
                        _lstOnAttack[i].OnHit();
                        CycleFish(_lstOnAttack[i]);
                    }
                }
            }
            lstBombExp.Clear(); // 两个循环中间用
        }

        /* 每一帧尝试销毁 */
        private void ProcessDestory()
        {
            // 鱼
            for (int i = _lstOnAttack.Count - 1; i >= 0; i--)
            {
                var fish = _lstOnAttack[i];
                // A fish whose x lies outside 0 to width is treated as gone. The backward loop
                // again tolerates removal by CycleFish.
                if (fish.x < 0 || fish.x > this.width)
                {
                    fish.OnDisappear();
                    CycleFish(fish);
                }
            }

            // 炸弹
            for (int i = _lstBomb.Count - 1; i >= 0; i--)
            {
                var bomb = _lstBomb[i];

                // Only the bottom edge is tested. A bomb below the scene height gets OnDisappear,
                // but this loop does not touch _lstBomb; OnBombExp is the method that removes
                // bombs from it.
                if (bomb.y > this.height)
                {
                    bomb.OnDisappear();
                }
            }
        }
        ////////////////////////////////////////////////////////////////////////////////
        // 鱼的缓存操作
        public UIFishBullet FetchFish()
        {
            UIFishBullet fish;
            // Reuses the oldest pooled fish when one exists: index 0 is taken out, and CycleFish
            // appends at the end. Otherwise it creates a new fish that ignores touches.
            if (_lstCached.Count > 0)
            {
                fish = _lstCached[0];
                _lstCached.Remove(fish);
            }
            else
            {
                fish = UIFishBullet.CreateInstance();
                fish.touchable = false;
            }

            // A fetched fish goes to child index 0 and joins the live list, so from the next tick
            // it is moved, hit-tested and bounds-checked.
            AddChildAt(fish, 0);
            _lstOnAttack.Add(fish);

            return fish;
        }

        private void CycleFish(UIFishBullet item)
        {
            // Moves the fish from the live list to the pool; nothing here changes its place in the
            // display list.
            _lstOnAttack.Remove(item);
            _lstCached.Add(item);
        }

        ////////////////////////////////////////////////////////////////////////////////
        // 发射
        private void TryBirthFish(GGraph gpBirth)
        {

        }
        ////////////////////////////////////////////////////////////////////////////////
        // 影子读取相关
        private void InitShadowTex()
        {
            _texShadow = null;
            // Painting mode renders the display object into a texture that OnRenderImage picks up.
            // _paintId tags the request so LeavePaintingMode releases the same one.
            displayObject.EnterPaintingMode(_paintId, null);
            displayObject.onPaint += OnRenderImage; // 两个回调可以叠加
        }

        private void ReleaseShadowTex()
        {
            displayObject.onPaint -= OnRenderImage;
            displayObject.LeavePaintingMode(_paintId);
        }

        private void OnRenderImage()
        {
            // Returns at once on a disposed component.
            if (isDisposed)
                return;

            var rt = (RenderTexture)displayObject.paintingGraphics.texture.nativeTexture;

            // If the render texture is the same as last time, nothing is rebuilt and no callback
            // fires, so OnShadowTexUpdate fires only when the native texture changes.
            if (_texShadow != null && _texShadow.nativeTexture == rt)
                return;

            // The first texture creates the NTexture. Later textures are swapped in with Reload,
            // so the object returned by texCached stays the same.
            if (_texShadow == null)
                _texShadow = new NTexture(rt);
            else
                _texShadow.Reload(rt, null);

            // 渲染完成之后的回调
            if (OnShadowTexUpdate != null)
                OnShadowTexUpdate();
        }
    }
}
