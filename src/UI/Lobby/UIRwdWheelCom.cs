using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// The spinning reward wheel of the dragger challenge. It turns by aglVelocity every render
    /// tick; NailWheelCom copies its rotation, so both items share size, position and a centred
    /// pivot. A thrown dragger that reaches the gpHitArea circle sticks in the wheel.
    /// </summary>
    public partial class UIRwdWheelCom : GComponent
    {
        public GGraph gpHitArea;

        public const string URL = "ui://q9n2033e11pjkdo30";

        /// <summary>
        /// Degrees per second, clockwise. Static, so UIDraggerCom can read it to decide on slow
        /// motion (above 100).
        /// </summary>
        public static float aglVelocity = 90f;

        /// <summary>
        /// Null before construction and after dispose.
        /// </summary>
        public static UIRwdWheelCom inst { get; private set; }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpHitArea = (GGraph)GetChild("gpHitArea");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;
            GrowthManager.calleeRenderTicker -= OnRenderTick;
            GrowthManager.calleeRenderTicker += OnRenderTick;
        }

        public override void Dispose()
        {
            GrowthManager.calleeRenderTicker -= OnRenderTick;
            inst = null;
            base.Dispose();
        }

        public void UpdateRotSpeed(float speed)
        {
            aglVelocity = speed;
        }

        private void OnRenderTick()
        {
            // Kept within 0..360 so the angle never loses precision.
            rotation = (rotation + aglVelocity * Time.smoothDeltaTime) % 360f;
        }

        /// <summary>
        /// posGlobal is the dragger's tip in global space. Inside the gpHitArea circle the dragger
        /// stops (OnHit) and is moved into the wheel, keeping its place on screen, so it turns
        /// with the wheel from then on. Returns whether it hit.
        /// </summary>
        public bool CheckDraggerHit(UIDraggerCom dragger, Vector2 posGlobal)
        {
            if (!dragger.isMoving)
            {
                return false;
            }

            Vector2 pos = GlobalToLocal(posGlobal);
            float radius = gpHitArea.width * 0.5f;
            Vector2 center = new Vector2(gpHitArea.x + radius, gpHitArea.y + radius);
            if ((pos - center).sqrMagnitude > radius * radius)
            {
                return false;
            }

            dragger.OnHit();
            AddChild(dragger);
            dragger.xy = pos;
            // Undo the wheel's current turn so the dragger still points the way it flew.
            dragger.rotation = -rotation;
            return true;
        }
    }
}
