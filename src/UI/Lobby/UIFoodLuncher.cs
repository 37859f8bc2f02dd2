/*
 * Holds at most one loaded food item and launches it on a swipe, with a cooldown between launches.
 * Reload parks a bullet at gpFoodPos, and OnSwipeEnd fires it and empties the slot. On each
 * GrowthManager render tick, OnCheckingReload calls reqReload with this luncher while the slot is
 * empty and FeedCfg.luncherCd has passed. It repeats every tick until a bullet is stored through
 * Reload.
 */
using UnityEngine;
using FairyGUI;

namespace UI.Lobby{
    public partial class UIFoodLuncher : FairyGUI.GComponent{
        public delegate void calleeReqReload(UIFoodLuncher luncher);
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033efp4vdnwq";

        public FairyGUI.Controller ctrl;
        public FairyGUI.GLoader imgToucher;
        public FairyGUI.GGraph gpFoodPos;
        public calleeReqReload reqReload;
        
        private UIFoodItem _bullet;
        /// <summary>
        /// Realtime of the last launch; because it starts at 0, the first launch waits until
        /// realtimeSinceStartup reaches the cooldown.
        /// </summary>
        private float _lastLuncherSec;
        private SwipeGesture _swiper;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIFoodLuncher CreateInstance(){
            return (UIFoodLuncher) UIPackage.CreateObject("Lobby", "FoodLuncher");
        }
        public UIFoodLuncher() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            ctrl = GetController("ctrl");
            imgToucher = (FairyGUI.GLoader) GetChild("imgToucher");
            gpFoodPos = (FairyGUI.GGraph) GetChild("gpFoodPos");
        }

        public override void ConstructFromResource(){
            base.ConstructFromResource();
            InitControl();
        }

        public override void Dispose(){
            ReleaseControl();
            _bullet = null;
            base.Dispose();
        }

        public void Reload(UIFoodItem bullet){
            // Goes through global coordinates so the bullet lands on gpFoodPos whatever its parent
            // is; the bullet must already have a parent.
            var pos = this.LocalToGlobal(gpFoodPos.xy);
            bullet.xy = bullet.parent.GlobalToLocal(pos);
            _bullet = bullet;
        }

        private void InitControl(){
            _swiper = new SwipeGesture(imgToucher);
            _swiper.onEnd.Add(OnSwipeEnd);
            // Removing before adding keeps the handler subscribed once, even if construction runs
            // again.
            GrowthManager.calleeRenderTicker -= OnCheckingReload;
            GrowthManager.calleeRenderTicker += OnCheckingReload;
        }

        private void ReleaseControl(){
            if(_swiper != null){
                _swiper.Dispose();
            }
            GrowthManager.calleeRenderTicker -= OnCheckingReload;
            reqReload = null;
        }

        private void OnSwipeEnd(EventContext context){
            // A swipe with no bullet loaded, or during the cooldown, does nothing.
            if(_bullet == null){ return;}
            if(Time.realtimeSinceStartup - _lastLuncherSec < FeedCfg.luncherCd){ return;}
            
            // Fire gets no extra time here, so the flight lasts FeedCfg.bulletFlySec.
            _bullet.Fire();
            _bullet = null;
            _lastLuncherSec = Time.realtimeSinceStartup;
        }
        
        private void OnCheckingReload(){
            if(reqReload == null){ return;}
            if(_bullet != null){ return;}
            if(Time.realtimeSinceStartup - _lastLuncherSec < FeedCfg.luncherCd){ return;}
            reqReload?.Invoke(this);
        }
    }
}
