/*
 * Registers UIPreloadFrame as the FairyGUI class for its package item URL.
 */
using FairyGUI;

namespace UI.Preload
{
    public class PreloadBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIPreloadFrame.URL, typeof(UIPreloadFrame));
        }
    }
}
