/*
 * Connects Unity to an Android analytics agent through JNI wrappers. InitSDK builds a config with
 * the current Unity activity, app name, channel and id, then creates the agent and calls its
 * static init. OnResume and OnPause forward lifecycle events only once InitSDK has run, since both
 * check the agent field. The cached activity is shared by every call.
 */
using UnityEngine;

namespace TouTiao
{
    public static class TouTiaoSDK
    {
        private static AndroidJavaObject _activity;
        private static AndroidJavaObject _teaAgent;

        public static void InitSDK(int appId, string appName, string appChanael)
        {
            AndroidJavaObject activity = GetActivity();
            AndroidJavaClass builderClass = new AndroidJavaClass("com.ss.android.common.applog.TeaConfigBuilder");
            AndroidJavaObject teaConfig = builderClass.CallStatic<AndroidJavaObject>("create", activity)
                                                .Call<AndroidJavaObject>("setAppName", appName)
                                                .Call<AndroidJavaObject>("setChannel", appChanael)
                                                .Call<AndroidJavaObject>("setAid", appId)
                                                .Call<AndroidJavaObject>("createTeaConfig");
            _teaAgent = new AndroidJavaObject("com.ss.android.common.applog.TeaAgent");
            _teaAgent.CallStatic("init", teaConfig);
        }

        /// <summary>
        /// Looks up the activity on the first call only and caches it, so later calls reuse the
        /// same Java reference.
        /// </summary>
        internal static AndroidJavaObject GetActivity()
        {
            if (_activity == null)
            {
                var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _activity = player.GetStatic<AndroidJavaObject>("currentActivity");
            }

            return _activity;
        }

        public static void OnResume()
        {
            // A non-null agent means InitSDK ran, and InitSDK filled _activity through GetActivity
            // before that.
            if (_teaAgent != null)
            {
                _teaAgent.CallStatic("onResume", _activity);
            }
        }

        public static void OnPause()
        {
            if (_teaAgent != null)
            {
                _teaAgent.CallStatic("onPause", _activity);
            }
        }
    }
}
