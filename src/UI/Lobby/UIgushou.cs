/*
 * Creates the gushou component from the Lobby package and exposes its one transition, dagu, which
 * is looked up by name after XML construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    public class UIgushou : GComponent
    {
        public Transition dagu;
        public const string URL = "ui://q9n2033eihu9dnr7";

        public static UIgushou CreateInstance()
        {
            return (UIgushou)UIPackage.CreateObject("Lobby", "gushou");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            dagu = GetTransition("dagu");
        }
    }
}
