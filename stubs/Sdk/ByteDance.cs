// Stand-in for the ByteDance "Union" ad SDK types that the game's listener interfaces name.
namespace ByteDance.Union
{
    public class BannerExpressAd { }

    public class NativeExpressAd { }
}
