/*
 * Keeps one object across scenes, records the device model and network type in playerStatus after
 * one second, and starts Facebook app activation when Facebook analytics is enabled.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookAnalytics : MonoBehaviour {

    private static FacebookAnalytics _instance;
    public static string playerStatus;

    public static FacebookAnalytics instance
    {
        get {
            // Falls back to searching the scene when no instance has registered itself yet.
            if (_instance == null)
            {
                _instance = FindObjectOfType<FacebookAnalytics>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        Invoke("GetReferrerData", 1);

        // Init Facebook
        if (AnalyticsManager.enableFacebookAnalytics)
        {
            // ActivateApp is called at once when the SDK is ready, or from the FB.Init callback
            // otherwise.
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(() => {
                    FB.ActivateApp();
                });
            }
        }
    }

    void GetReferrerData()
    {
        playerStatus = SystemInfo.deviceModel + "|" + Global.NetworkType;
    }
}
