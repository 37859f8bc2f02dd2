/*
 * Shared ad vocabulary: enums naming ad networks and ad formats, plus interfaces for native-ad
 * wrappers and native-banner UI holders. INativeWrapper lets a caller show an ad plainly or inside
 * a given rectangle with a style, release it, ask its network, and cast it to a concrete type with
 * Cvt2Native.
 */
using UnityEngine;
using Sabresaurus.SabreCSV;
using DB;
using Statistics;
using LitJson;

namespace Ad {
    /// <summary>
    /// NONE is the last member (11), so default(AD_CHANNEL) is GOOGLE (0), not NONE; likewise
    /// default(AD_TYPE) is BANNER, with NONE at 6.
    /// </summary>
    public enum AD_CHANNEL {
        GOOGLE,
        FACEBOOK,
        UNITYADS,
        ADCOLONY,
        MINTEGRAL,
        CHARTBOOST,
        BAIDUAD,
        WMAD,
        IRON,
        GDTMOB,
        UNION4399,
        NONE,
    }

    public enum AD_TYPE {
        BANNER,
        INTERSTITIAL,
        VIDEO,
        NATIVE,
        NATIVE_INTERSTITIAL,
        NATIVE_BANNER,
        NONE,
    }

    public interface IFBNativeBannerHolder {
        GameObject gameObject4Banner { get; }
        RectTransform rectIcon { get; }
        RectTransform rectButton { get; }
        object adChoices { get; }
        void SetAdContent(int uniqueId, string title, string sponsored, string btnText);
        void Close(int uniqueId);
    }

    public interface INativeWrapper {
        void Show();
        void Dispose();
        AD_CHANNEL GetAdChannel();
        void Show(int x, int y, int w, int h, NATIVE_STYLE style);
        T Cvt2Native<T>() where T : class;
    }

    interface IUnion4399Ad {
        void Rebuild4399Ad();
    }

    interface IBanner {
        void CloseOnShow();
    }
}
