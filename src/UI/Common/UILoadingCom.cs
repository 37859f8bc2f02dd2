/*
 * Binds the Common package's LoadingCom item and ties its t0 transition to the ctrlState
 * controller: t0 plays while index 0 is selected and stops for any other index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UILoadingCom : GComponent
    {
        public Controller ctrlState;
        public Controller ctrlType;
        public Controller ctrlStyle;
        public GImage imgBG;
        public GLoader imgLoading;
        public Transition t0;

        public const string URL = "ui://qkml7bqkj67q1s";

        public static UILoadingCom CreateInstance()
        {
            return (UILoadingCom)UIPackage.CreateObject("Common", "LoadingCom");
        }

        public UILoadingCom()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            ctrlType = GetController("ctrlType");
            ctrlStyle = GetController("ctrlStyle");
            imgBG = (GImage)GetChild("imgBG");
            imgLoading = (GLoader)GetChild("imgLoading");
            t0 = GetTransition("t0");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // The handler is added before the index is set, so a change to index 2 reaches
            // OnStateChanged and stops t0; if the index is already 2, no change event fires.
            ctrlState.onChanged.Add(OnStateChanged);
            ctrlState.SetSelectedIndex(2);
        }

        public override void Dispose()
        {
            // The handler is removed before base disposal so the controller holds no reference to
            // this component's method afterward.
            ctrlState.onChanged.Remove(OnStateChanged);
            base.Dispose();
        }

        private void OnStateChanged(EventContext context)
        {
            if (0 == ctrlState.selectedIndex)
            {
                t0.Play();
            }
            else
            {
                t0.Stop();
            }
        }
    }
}
