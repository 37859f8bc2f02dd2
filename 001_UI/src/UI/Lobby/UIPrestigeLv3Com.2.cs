namespace UI.Lobby
{
    public partial class UIPrestigeLv3Com
    {
        /// <summary>
        /// Played by UIPrestigeCom right after this badge replaces the old one.
        /// </summary>
        public void FadeIn()
        {
            tlFadeIn.Play();
        }
    }
}
