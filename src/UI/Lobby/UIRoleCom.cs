using FairyGUI;

namespace UI.Lobby
{
    /// <summary>
    /// Plain holder for a character animation.
    /// </summary>
    public partial class UIRoleCom : GComponent
    {
        public const string URL = "ui://q9n2033erole01";
    }
}
