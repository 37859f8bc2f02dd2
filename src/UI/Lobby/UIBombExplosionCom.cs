/*
 * Pools one-shot explosion effects. FetchInst reuses a hidden instance or creates a new one, and
 * Play attaches it to a parent at a position and runs tlExp. When that transition ends, the
 * instance detaches itself, hides and returns to the static pool. The effect never receives
 * touches.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;
    using System.Collections.Generic;
    using UnityEngine;

    public class UIBombExplosionCom : GComponent
    {
        public Transition tlExp;
        public const string URL = "ui://q9n2033exgeokdo2j";
        const float _durShing = 2;        

        public static UIBombExplosionCom CreateInstance()
        {
            return (UIBombExplosionCom)UIPackage.CreateObject("Lobby", "BombExplosionCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.tlExp = base.GetTransition("tlExp");
        }

        /// <summary>
        /// Takes the first pooled instance and makes it visible again; a newly created instance
        /// joins the pool only after its first Play finishes.
        /// </summary>
        public static UIBombExplosionCom FetchInst()
        {
            if ( poolReuse.Count == 0)
                return CreateInstance();

            UIBombExplosionCom res = poolReuse[0];
            poolReuse.Remove(res);

            res.visible = true;

            return res;
        }

        static void Recycle(UIBombExplosionCom holder)
        {
            if (holder.parent != null)
            {
                holder.parent.RemoveChild(holder);
            }

            holder.visible = false;
            poolReuse.Add(holder);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // Keeps the effect from catching taps meant for the UI underneath it.
            base.touchable = false;
        }

        public void  Play(Vector2 pos, GComponent holder = null)
        {
            // Without a holder, the effect goes on GRoot and pos is read as a global point, then
            // converted into GRoot's local space; with a holder, pos is used as given in that
            // holder's space.
            if(holder == null)
            {
                holder = GRoot.inst;
                pos = holder.GlobalToLocal(pos);
            }

            holder.AddChild(this);
            base.xy = pos;
            this.tlExp.Play(OnPlayEnd);
        }

        public void  Play()
        {
            // Places the effect at the stage's last touch position.
            Play(Stage.inst.touchPosition, null);
        }

        void  OnPlayEnd()
        {
            Recycle(this);
        }

        static List<UIBombExplosionCom> poolReuse = new List<UIBombExplosionCom>();
        static GameObject objCustomMoney;
    }
}
