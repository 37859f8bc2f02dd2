/*
 * Callback contracts for Bytedance Union express banner and native express ads. A load listener
 * gets either an error code and message or the loaded result, and an interaction listener gets
 * clicks, impressions, render success with a size, or render failure for a shown ad; the native
 * one also gets dismissal.
 */
using UnityEngine;
using Statistics;
using Gameplay;
using UnityEngine.SceneManagement;

namespace ByteDance.Union
{
    public interface IBannerExpressAdListener
    {
        void OnError(int code, string message);
        /// <summary>
        /// A successful load passes the raw Android list and the C# ad object together.
        /// </summary>
        void OnBannerExpressAdLoad(AndroidJavaObject list, BannerExpressAd ad);
    }
    public interface IBannerExpressAdInteractionListener
    {
        void OnAdClicked(int type);
        void OnAdShow(int type);
        void OnRenderFail(string message, int code);
        void OnRenderSuccess(float width, float height);
    }
    public interface INativeExpressAdListener
    {
        void OnError(int code, string message);
        void OnNativeExpressAdLoad(AndroidJavaObject list, NativeExpressAd ad);
    }
    public interface INativeExpressAdInteractionListener
    {
        void OnAdClicked(int type);
        void OnAdShow(int type);
        void OnRenderFail(string message, int code);
        void OnRenderSuccess(float width, float height);
        void OnAdDismiss();
    }
}
