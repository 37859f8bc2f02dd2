namespace UI.Lobby
{
    public partial class UIPrestigeLv1Com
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
