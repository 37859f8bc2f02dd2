/*
 * Shows a countdown as a fill amount. SetItv restarts a linear tween of imgNextOutput.fillAmount
 * from 0 to 1 over the given seconds and calls calleeTicker when it finishes. Each call replaces
 * the running tween. With no loops set, the ticker fires once per SetItv call, so the next
 * interval needs another SetItv.
 */
using DG.Tweening;
using UnityEngine;
using FairyGUI;

namespace UI.Lobby{
    public partial class UIGrowthClock : FairyGUI.GComponent{
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033eiq6gfs";

        public FairyGUI.GImage imgNextOutput;
        public DelegateDef.calleeVoid calleeTicker;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIGrowthClock CreateInstance(){
            return (UIGrowthClock) UIPackage.CreateObject("Lobby", "GrowthClock");
        }
        public UIGrowthClock() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            imgNextOutput = (FairyGUI.GImage) GetChild("imgNextOutput");
        }

        /// <summary>
        /// Killing the tween first keeps its completion callback from reaching calleeTicker after
        /// disposal.
        /// </summary>
        public override void Dispose(){
            KillTween();
            calleeTicker = null;
            base.Dispose();
        }

        private float _itvSec;
        private Tween _twClock;

        public void SetItv(float itv){
            // Killing the old tween keeps two tweens from driving fillAmount at once.
            KillTween();
            _itvSec = itv;
            imgNextOutput.fillAmount = 0;
            _twClock = DOTween.To(
                    () => {
                        return imgNextOutput.fillAmount;
                    }, (value) => {
                        imgNextOutput.fillAmount = value;
                    }, 
                    1f, _itvSec)
                .SetEase(Ease.Linear)
                .OnStepComplete(OnClockTicker);
        }

        private void KillTween(){
            if(_twClock != null){
                _twClock.Kill();
            }
            _twClock = null;
        }

        private void OnClockTicker(){
            calleeTicker?.Invoke();
        }
    }
}
