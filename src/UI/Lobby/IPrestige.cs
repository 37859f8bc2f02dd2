/*
 * Declares the two parameterless void operations, FadeIn and FadeOut2Dispose, for lobby types.
 */
namespace UI.Lobby
{
  interface IPrestige
  {
    void FadeOut2Dispose();
    void FadeIn();
  }
}
