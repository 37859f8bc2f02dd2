/*
 * Runs the Lobby trap sequence. Trap plays tlTraping. When it ends, a DOTween counter rises from 1
 * to 7 and falls back, showing that many of the seven trap images and passing each value to
 * UIShrimpInTrapCom. Receiving stops the counter, flashes the image for the current count, copies
 * the catch into UIShrimpItemsNew, and plays tlDrag toward the UIFishBoat push point. When tlDrag
 * ends, the catch goes to UIShrimpInBoart, or to UIFishMan.OnEmpty when nothing was caught.
 * UIBoatOpFrame stops taking touches during the drop and during the drag of a nonzero catch.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// FairyGUISuporterWgt ShrimpTrapCom
/// </summary>
namespace UI.Lobby
{
	public class UIShrimpTrapCom : FairyGUI.GComponent
    {
        public FairyGUI.Controller ctrlState;
        public FairyGUI.GImage img7;
        public FairyGUI.GImage img6;
        public FairyGUI.GImage img5;
        public FairyGUI.GImage img4;
        public FairyGUI.GImage img3;
        public FairyGUI.GImage img2;
        public FairyGUI.GImage img1;
        public FairyGUI.GComponent comBuoy;
        public UIShrimpInTrapCom comShrimps;
        public FairyGUI.GTextField lblCnt;
        public FairyGUI.Transition tlTraping;
        public FairyGUI.Transition tlDrag;
        public const string URL = "ui://q9n2033er2t3do0g";

        public static UIShrimpTrapCom CreateInstance()
        {
            return (UIShrimpTrapCom)FairyGUI.UIPackage.CreateObject("Lobby", "ShrimpTrapCom");
        }

        public UIShrimpTrapCom()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            ctrlState = this.GetController("ctrlState");
            img7 = (FairyGUI.GImage)this.GetChild("img7");
            img6 = (FairyGUI.GImage)this.GetChild("img6");
            img5 = (FairyGUI.GImage)this.GetChild("img5");
            img4 = (FairyGUI.GImage)this.GetChild("img4");
            img3 = (FairyGUI.GImage)this.GetChild("img3");
            img2 = (FairyGUI.GImage)this.GetChild("img2");
            img1 = (FairyGUI.GImage)this.GetChild("img1");
            comBuoy = (FairyGUI.GComponent)this.GetChild("comBuoy");
            comShrimps = (UIShrimpInTrapCom)this.GetChild("comShrimps");
            lblCnt = (FairyGUI.GTextField)this.GetChild("lblCnt");
            tlTraping = this.GetTransition("tlTraping");
            tlDrag = this.GetTransition("tlDrag");
        }

        /// <summary>
        /// The latest constructed instance. Dispose on any instance sets it to null.
        /// </summary>
        public static UIShrimpTrapCom inst { get; private set; }
        /// <summary>
        /// These are the shared ease and one-way duration for the counter tween. The buoy resize
        /// runs for twice durSec, matching the counter's two yoyo legs.
        /// </summary>
        public static Ease easeTrap = Ease.InExpo;
        public static float durSec = 1.1f;
        DG.Tweening.Tweener _tlTrap;
        /// <summary>
        /// Holds img1 to img7 in order, so index i is shown when the count is above i.
        /// </summary>
        FairyGUI.GImage[] _arrTraps;
        int _curCnt = 0;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;
            // The array is built here, after the children exist. Showing a count of 0 hides all
            // seven images. UIShrimpInTrapCom.inst must already be set at this point, because
            // OnTrapUpdate calls it.
            _arrTraps = new FairyGUI.GImage[] { img1, img2, img3, img4, img5, img6, img7};
            _curCnt = 0;
            OnTrapUpdate();
        }

        public override void Dispose()
        {
            inst = null;
            base.Dispose();
        }

        public void Trap()
        {
            // Page 1 is the trapping state. The count is reset to 0, so no trap image shows during
            // the drop.
            this.ctrlState.selectedIndex = 1;
            UIShrimpInTrapCom.inst.RandomOutLook();
            _curCnt = 0;
            OnTrapUpdate();
            // The buoy starts at height 40 and shrinks to 0 over the full counter run.
            comBuoy.height = 40;
            tlTraping.invalidateBatchingEveryFrame = true;
            // OnTrapDroped runs when tlTraping completes. Boat input stays off until then.
            tlTraping.Play(OnTrapDroped);
            UIBoatOpFrame.inst.touchable = false;
        }

        private void OnTrapDroped()
        {
            UIBoatOpFrame.inst.touchable = true;
            // Starting at 1 makes one image show as soon as the drop ends.
            _curCnt = 1;
            OnTrapUpdate();
            // Moves _curCnt from 1 up to 7 over durSec and back down over another durSec, because
            // of two yoyo loops. Every update redraws the images, and OnComplete resets the count
            // to 0. With durSec 1.1, one full cycle takes 2.2 seconds, the same as the buoy
            // resize.
            _tlTrap = DOTween.To( ()=> { return _curCnt; }, (value)=> {
                _curCnt = value;
            }, 7, durSec).SetEase( easeTrap)
                .OnUpdate( OnTrapUpdate).SetLoops(2, LoopType.Yoyo).OnComplete(OnTrapOverTime);

            // The width is kept and only the height goes to 0.
            Vector2 toSize = new Vector2(comBuoy.width, 0f);
            comBuoy.TweenResize(toSize, durSec * 2f).SetEase(FairyGUI.EaseType.QuadIn);
        }

        private void OnTrapOverTime()
        {
            // If the counter finishes without Receiving, the count is 0, so the later result is an
            // empty catch.
            _curCnt = 0;
            OnTrapUpdate();
        }

        /// <summary>
        /// Shows each image whose index is below _curCnt, at alpha 0.1. A count of 3 shows img1 to
        /// img3. The count is also passed to UIShrimpInTrapCom.
        /// </summary>
        private void OnTrapUpdate()
        {
            for (int i = 0; i < _arrTraps.Length; i++ )
            {
                _arrTraps[i].alpha = 0.1f;
                _arrTraps[i].visible = i < _curCnt;
            }
            UIShrimpInTrapCom.inst.UpdateCnt(_curCnt);
        }

        public void Receiving()
        {
            if( _tlTrap != null)
            {
                // Kill(false) stops the counter without running its OnComplete, so _curCnt keeps
                // the value it had at this moment.
                _tlTrap.Kill(false);
            }
            //  误操作或者被拍死地处理
            int tmpIdx = _curCnt - 1;
            // With a count of 0 there is no image to flash. The empty result is still copied and
            // the drag still plays, but boat input is not switched off.
            if( tmpIdx < 0)
            {
                UI.Lobby.UIShrimpItemsNew.inst.AppendShrimp(_curCnt, UI.Lobby.UIShrimpInTrapCom.inst.arrShrimps);
                OnDrag2Boat();
                return;
            }
            // Otherwise the image at count minus one flashes. For example, a count of 4 flashes
            // img4, then the drag starts.
            PlayLit(tmpIdx);
            // This runs after tlDrag has started. Boat input stays off until OnPush2Boat turns it
            // back on.
            UIBoatOpFrame.inst.touchable = false;
        }

        private void PlayLit( int idx)
        {
            // Hides every trap image so only the one for the caught count is seen.
            for (int i = 0; i < _arrTraps.Length; i++)
            {
                _arrTraps[i].visible = false; ;
            }
            _arrTraps[idx].visible = true;
            _arrTraps[idx].alpha = 0.1f;
            // Fades up to 0.3 over 0.2 seconds. The second tween then waits 0.3 seconds and fades
            // to 0 over 0.3 seconds.
            _arrTraps[idx].TweenFade(0.3f, 0.2f).SetEase( FairyGUI.EaseType.ExpoOut);
            _arrTraps[idx].TweenFade(0f, 0.3f).SetDelay( 0.3f);
            //  将本次结果表现加入回收池
            UI.Lobby.UIShrimpItemsNew.inst.AppendShrimp(_curCnt, UI.Lobby.UIShrimpInTrapCom.inst.arrShrimps);
            OnDrag2Boat();
        }

        private void OnDrag2Boat()
        {
            // Page 2 is the drag state.
            this.ctrlState.selectedIndex = 2;
            // Maps the boat's gpPosPush point to global space and then into this component's local
            // space, where the tlDrag keyframe lives.
            Vector2 engPos = UIFishBoat.inst.LocalToGlobal( UIFishBoat.inst.gpPosPush.xy);
            engPos = this.GlobalToLocal(engPos);
            // A count of 3 shows "3t". A count of 0 leaves the label empty.
            lblCnt.text = _curCnt > 0 ? (_curCnt + "t") : "";
            // Overrides the values of the lblEndPos keyframe before tlDrag plays, so the drag ends
            // at the boat point.
            this.tlDrag.SetValue("lblEndPos", engPos.x, engPos.y);

            tlDrag.Play( OnPush2Boat);
        }

        private void OnPush2Boat()
        {
            // A count below 1 is reported as empty and is not added to the boat.
            if (_curCnt < 1)
            {
                UIFishMan.inst.OnEmpty();
            }
            else
            {
                //  将本次的收获加入到渔船上
                UI.Lobby.UIShrimpInBoart.inst.AppendShrimps(_curCnt, UI.Lobby.UIShrimpItemsNew.inst);
            }
            // Boat input comes back on in both branches.
            UIBoatOpFrame.inst.touchable = true;
        }
    }
}
