using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Looping scene animation of an unlocked business row. The ctrlState page is the business id
    /// and picks the art; tlLoop repeats without end.
    /// </summary>
    public partial class UIRecyclingAnmCom : GComponent
    {
        public Controller ctrlState;
        public Transition tlLoop;

        public const string URL = "ui://q9n2033erecyc1";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            tlLoop = GetTransition("tlLoop");
        }

        /// <summary>
        /// Called on every refresh of the row, so a loop already playing is not restarted.
        /// </summary>
        public void InitAnm(int devourerId)
        {
            ctrlState.selectedIndex = devourerId;
            if (!tlLoop.playing)
            {
                tlLoop.Play(-1, 0, null);
            }
        }
    }
}
