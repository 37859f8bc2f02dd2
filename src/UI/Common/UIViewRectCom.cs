using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Common
{
    public class UIViewRectCom : GComponent
    {
        public GGraph gpLT;
        public GGraph gpRB;
        public const string URL = "ui://qkml7bqkhiuoa7";

        public static UIViewRectCom CreateInstance()
        {
            return (UIViewRectCom)UIPackage.CreateObject("Common", "ViewRectCom");
        }

        public UIViewRectCom()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            gpLT = (GGraph)GetChild("gpLT");
            gpRB = (GGraph)GetChild("gpRB");
        }

        /// <summary>
        /// World-space rect spanned by the gpLT and gpRB markers, recomputed on every read.
        /// </summary>
        public Rect rectViewPort
        {
            get
            {
                // The Vector2 cast drops z, so only x and y of the two markers shape the rect. World
                // y runs up while the screen's runs down, so the y bounds are taken as min and max.
                var pLT = (Vector2)this.gpLT.displayObject.cachedTransform.position;
                var pRB = (Vector2)this.gpRB.displayObject.cachedTransform.position;
                return Rect.MinMaxRect(pLT.x, Mathf.Min(pLT.y, pRB.y), pRB.x, Mathf.Max(pLT.y, pRB.y));
            }
        }
    }
}
