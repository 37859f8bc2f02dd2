/*
 * Sets up the lobby BongFishingLayer. It binds the sea world, boat, sea image loader and four
 * transitions, publishes itself as inst, and copies the sea world's cached shadow texture into
 * imgSea whenever the sea world reports an update. imgSea renders with its own copy of a
 * water-effect material, made from a template that is loaded once from Resources and shared by all
 * layers.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UIBongFishingLayer : GComponent
    {
        public UIPirateSeaWorld gpSea;
        public UIPirateBoat comBoat;
        public GLoader imgSea;
        public Transition tlSink;
        public Transition tlFadeIn;
        public Transition tlMoveOut;
        public Transition tlDown;
        public const string URL = "ui://q9n2033exemodo18";

        public static UIBongFishingLayer CreateInstance()
        {
            return (UIBongFishingLayer)UIPackage.CreateObject("Lobby", "BongFishingLayer");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.gpSea = (UIPirateSeaWorld)base.GetChild("gpSea");
            this.comBoat = (UIPirateBoat)base.GetChild("comBoat");
            this.imgSea = (GLoader)base.GetChild("imgSea");
            this.tlSink = base.GetTransition("tlSink");
            this.tlFadeIn = base.GetTransition("tlFadeIn");
            this.tlMoveOut = base.GetTransition("tlMoveOut");
            this.tlDown = base.GetTransition("tlDown");
        }

        /// <summary>
        /// Loads the template on first use and keeps it in a static field for later layers.
        /// </summary>
        static void  InitMatTmp()
        {
            if(_matTmp == null)
            {
                _matTmp = Resources.Load<Material>("Material/WaterEftMatTmp");
            }
        }

        public static UIBongFishingLayer inst { get; private set;}

        public override void  ConstructFromResource()
        {
            base.ConstructFromResource();

            inst = this;
            // These three transitions redo batching on every frame while they play, so animated
            // children are not drawn from stale batches.
            this.tlFadeIn.invalidateBatchingEveryFrame = true;
            this.tlDown.invalidateBatchingEveryFrame = true;
            this.tlMoveOut.invalidateBatchingEveryFrame = true;

            // Plain assignment replaces any handler gpSea had before.
            this.gpSea.OnShadowTexUpdate = OnSeaImageChange;

            InitWaterEft();
        }

        public override void Dispose()
        {
            inst = null;
            // The layer's own material copy goes with it; the shared template stays.
            Object.Destroy(_matWaterEffect);
            base.Dispose();
        }

        void  OnSeaImageChange()
        {
            this.imgSea.texture = this.gpSea.texCached;
        }

        void  InitWaterEft()
        {
            InitMatTmp();

            // A copy per layer lets this layer change its material without altering the shared
            // template.
            _matWaterEffect = new Material(_matTmp);
            this.imgSea.material = _matWaterEffect;
        }

        static Material _matTmp;
        Material _matWaterEffect;
    }
}
