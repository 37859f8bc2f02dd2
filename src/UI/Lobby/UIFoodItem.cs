/*
 * Moves one food item upward along y with a tween and reports once whether it struck the diner.
 * Reload picks the look and hit count from the static _type and stores the end callback, so it
 * must run before Fire. Fire starts a linear tween toward y -150. On each update CheckingHit tests
 * the item's hit area against UIDinerItem.inst. The first overlap kills the tween and reports
 * true, while a flight that finishes reports false.
 */
using System;
using UnityEngine;
using FairyGUI;
using DG.Tweening;

namespace UI.Lobby{
    public partial class UIFoodItem : FairyGUI.GComponent{
        public delegate void calleeHit(bool isHit, UIFoodItem item);
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033efp4vdnwn";

        /// <summary>
        /// Shared by every instance; set it before Reload, since UpdateOutlook reads it there.
        /// </summary>
        public static FOOD_TYPE _type;

        public FairyGUI.Controller ctrlFood;
        public FairyGUI.GGraph gpHitArea;
        public FairyGUI.GLoader imgFood;

        private Tweener _tlMove;
        private calleeHit _onEnd;
        private Rect _rectHitArea = Rect.zero;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIFoodItem CreateInstance(){
            return (UIFoodItem) UIPackage.CreateObject("Lobby", "FoodItem");
        }
        public UIFoodItem() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            ctrlFood = GetController("ctrlFood");
            gpHitArea = (FairyGUI.GGraph) GetChild("gpHitArea");
            imgFood = (FairyGUI.GLoader) GetChild("imgFood");
        }
        #region Custom
        public int cntOnHit{ get; private set; }
        
        public void Reload(calleeHit calleeEnd){
            UpdateOutlook();
            _onEnd = calleeEnd;
        }

        /// <summary>
        /// fixDeltaTime is added to FeedCfg.bulletFlySec, so a positive value lengthens the flight
        /// and a negative one shortens it. OnHit kills the tween, which keeps OnComplete from
        /// running, so _onEnd gets one call per flight.
        /// </summary>
        public void Fire(float fixDeltaTime = 0){
            _tlMove = DOTween.To(
                            () => {
                                return this.y;
                            }, (value) => {
                                this.y = value;
                            },
                            -150f, FeedCfg.bulletFlySec + fixDeltaTime)
                            .SetEase(Ease.Linear)
                            .OnUpdate(OnFlyUpdate)
                            .OnComplete(OnFlyEnd);
        }

        private void OnFlyEnd(){
            Stop();
            _onEnd.Invoke(false, this);
        }

        private void OnFlyUpdate(){
            CheckingHit();
        }

        private void OnHit(){
            Stop();
            _onEnd.Invoke(true, this);
        }

        public void Stop(){
            if(_tlMove != null){
                _tlMove.Kill();
            }
        }

        /// <summary>
        /// Random.Range with ints excludes its upper bound, so TYPE_1 picks controller index 1 to 7
        /// and TYPE_2 picks 8 to 10. Any other _type leaves the controller and cntOnHit as they
        /// were.
        /// </summary>
        private void UpdateOutlook(){
            switch(_type){
                case FOOD_TYPE.TYPE_0:
                    ctrlFood.selectedIndex = 0;
                    cntOnHit = 1;
                    break;
                
                case FOOD_TYPE.TYPE_1:
                    ctrlFood.selectedIndex = UnityEngine.Random.Range(1, 8);
                    cntOnHit = 3;
                    break;
                
                case FOOD_TYPE.TYPE_2:
                    ctrlFood.selectedIndex = UnityEngine.Random.Range(8, 11);
                    cntOnHit = 7;
                    break;
            }
        }

        private void CheckingHit(){
            // Cheap vertical rejection: if the diner lies wholly above or below the hit area's
            // band, the rect conversion and overlap test are skipped.
            if(UIDinerItem.inst.y > this.y + gpHitArea.height || UIDinerItem.inst.y + UIDinerItem.inst.height < this.y){
                return;
            }

            _rectHitArea.Set(gpHitArea.x, gpHitArea.y, gpHitArea.width, gpHitArea.height);
            // Converts the hit area to global space so it compares with the diner's rectArea; the
            // overlap test passes true, so rects with negative width or height still count.
            _rectHitArea = this.LocalToGlobal(_rectHitArea);
            if(UIDinerItem.inst.rectArea.Overlaps(_rectHitArea, true)){
                OnHit();
            }
        }
        #endregion
    }
}
