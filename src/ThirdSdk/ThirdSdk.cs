/*
 * Declares the shared types for third-party SDK hookups: a callback that answers yes or no for a
 * named analytics event, an enum naming each supported SDK, and an enum of the events those SDKs
 * raise.
 */
namespace ThirdSdk
{
  public delegate bool CheckSendAnalyticsEventCallback(string eventName);

  public enum THIRD_SDK_TYPE
  {
    /// <summary>
    /// Numbering starts at zero and counts up by one, so inserting or reordering members shifts
    /// every later value.
    /// </summary>
    TST_FACEBOOK = 0,
    TST_FIREBASE,
    TST_UTNOTIFICATIONS,
    TST_PURCHASE,
    TST_UMENG,
    TST_BUGLY,
    TST_APPSFLYER,
    TST_KOCHAVA,
    TST_TOUTIAO
  }

  public enum THIRD_EVENT_TYPE
  {
    TET_FIREBASE_CHECK_DEPENDENCIES = 0,
    TET_FIREBASE_INIT_COMPLETE,
    TET_FIREBASE_INIT_FAILURE,
    TET_FIREBASE_LOGIN_UPDATE,
    TET_FIREBASE_LOGIN_SUCCESS,
    TET_FIREBASE_LOGOUT,
    TET_FIREBASE_DEEP_LINK_URL,

    TET_FB_INIT_COMPLETE,
    TET_FB_LOGIN_SUCCESS,
    TET_FB_SHARE,
    TET_FB_INVITE,
    TET_FB_DEEP_LINK_URL,

    TET_IAP_PURCHASE,
    TET_IAP_PURCHASE_FAILED,
    TET_IAP_SUBSCRIPTION_UPDATE,
    TET_IAP_INIT_COMPLETE,

    TET_FCM_MESSAGE,
    TET_NOTIFICATIONS_CLICK,
    TET_NOTIFICATIONS_MESSAGE,

    TET_REMOTE_CONFIG_SUCCESS,
    TET_FIREBASE_GET_USER_DATA,
    TET_GOOGLE_LOGIN_FAILURE,
    TET_UMENG_INIT_COMPLETE,
    
    TET_APPSFLYER_DEEP_LINK_URL,
    TET_BAIDUAD_NOTIFY
  }
}
