/*
 * A Lobby shrimp item whose look is the selected page of ctrlState. Random picks a weighted page,
 * and Copy takes the page from another item. Both then call PlayIdle, which starts the looping
 * tlIdle transition only if it is not already playing, so repeated calls never restart it. Copy
 * also plays tlFadeIn.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt ShrimpItem
/// </summary>
namespace UI.Lobby
{
	public class UIShrimpItem : FairyGUI.GComponent
    {
        public FairyGUI.Controller ctrlState;
        public FairyGUI.Transition tlFadeIn;
        public FairyGUI.Transition tlIdle;
        public const string URL = "ui://q9n2033eqoh5dnz5";

        public static UIShrimpItem CreateInstance()
        {
            return (UIShrimpItem)FairyGUI.UIPackage.CreateObject("Lobby", "ShrimpItem");
        }

        public UIShrimpItem()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            ctrlState = this.GetController("ctrlState");
            tlFadeIn = this.GetTransition("tlFadeIn");
            tlIdle = this.GetTransition("tlIdle");
        }

        public void Random()
        {
            // Range(0,1) can return 1 exactly. The weights work out as page 0 for 40%, page 1 for
            // 40%, page 2 for 15%, and page 3 for the last 5%, which includes 1. For example, rnd
            // 0.9 gives page 2.
            float rnd = UnityEngine.Random.Range(0f, 1f);
            int state;
            if (rnd < 0.4f)
            {
                state = 0;
            }
            else if (rnd < 0.8f)
            {
                state = 1;
            }
            else if (rnd < 0.95f)
            {
                state = 2;
            }
            else
            {
                state = 3;
            }
            this.ctrlState.selectedIndex = state;
            PlayIdle();
        }

        public void Copy(UIShrimpItem src)
        {
            // A null source leaves this item unchanged and starts no transition.
            if (src == null) return;

            this.ctrlState.selectedIndex = src.ctrlState.selectedIndex;
            PlayIdle();
            tlFadeIn.Play();
        }

        private void PlayIdle()
        {
            if (!tlIdle.playing)
            {
                // A times value of -1 makes the transition repeat without end.
                tlIdle.Play(-1, 0f, null);
            }
        }
    }
}
