using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Reward effect played where a prison bag (ctrlBag page 4) lands in the dragger challenge.
    /// Instances come from a static pool, like UIBombExplosionCom.
    /// </summary>
    public partial class UIPrisonRwdCom : GComponent
    {
        public Transition tlRwd;

        public const string URL = "ui://q9n2033exgeokdo2n";

        private static List<UIPrisonRwdCom> _poolReuse = new List<UIPrisonRwdCom>();

        public static UIPrisonRwdCom CreateInstance()
        {
            return (UIPrisonRwdCom)UIPackage.CreateObject("Lobby", "PrisonRwdCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tlRwd = GetTransition("tlRwd");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Never takes touches, so it cannot block what lies beneath.
            touchable = false;
        }

        /// <summary>
        /// Takes the oldest pooled effect, or builds one when the pool is empty.
        /// </summary>
        public static UIPrisonRwdCom FetchInst()
        {
            if (_poolReuse.Count == 0)
            {
                return CreateInstance();
            }

            UIPrisonRwdCom res = _poolReuse[0];
            _poolReuse.RemoveAt(0);
            res.visible = true;
            return res;
        }

        /// <summary>
        /// Shows the effect on GRoot at a global position; it returns to the pool when tlRwd ends.
        /// </summary>
        public void Play(Vector2 posGlobal)
        {
            GRoot.inst.AddChild(this);
            xy = GRoot.inst.GlobalToLocal(posGlobal);
            tlRwd.Play(OnPlayEnd);
        }

        private void OnPlayEnd()
        {
            if (parent != null)
            {
                parent.RemoveChild(this);
            }
            visible = false;
            _poolReuse.Add(this);
        }
    }
}
