/*
 * Starts third-party plugins once and keeps the menu's Google Play buttons in step with sign-in
 * state. Start sets the shared Global.pluginsInitialized flag before touching any SDK, so a later
 * InitPlugins instance skips setup. When initFB is on, it initializes the Facebook SDK with
 * FacebookManager's callbacks, or reports an app activation if the SDK is already up.
 * CheckGoogleplayLoggIn is called from elsewhere. The first time it sees an authenticated user it
 * grants a one-off reward, and on every call it swaps which button is shown.
 */
using UnityEngine;

public class InitPlugins : MonoBehaviour
{
    public SettingScript settingScript;
    /// <summary>
    /// Cache behind the instance property, filled by the first Awake or by the getter's scene
    /// search.
    /// </summary>
    private static InitPlugins _instance;

    public GameObject googleplayGamesButton;
    public GameObject achievmentButton;

    public bool playTesting;
    public bool initIAP;
    public bool initVmaxAds;
    public bool initFlurryAnalytics;
    public bool initFB;

    public string flurryIDAndroid;
    public string flurryID;

    #region Singleton implementation
    /// <summary>
    /// Gets an instance of this singleton.
    /// </summary>
    public static InitPlugins instance
    {
        get
        {
            if (_instance == null)
            {
                // If read before any Awake has run, this falls back to searching the scene; the
                // result is null when no InitPlugins exists.
                _instance = FindObjectOfType<InitPlugins>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Only the first instance registers itself; later duplicates stay alive but never replace
        // it.
        if (_instance == null)
        {
            _instance = this;
        }
    }
    #endregion
    void Start()
    {
        if (!Global.pluginsInitialized)
        {
            // The flag is set before the SDK calls, so re-entry from another instance cannot start
            // a second Init.
            Global.pluginsInitialized = true;
            if (initFB)
            {
                if (!Facebook.Unity.FB.IsInitialized)
                {
                    Facebook.Unity.FB.Init(FacebookManager.instance.OnInitComplete, FacebookManager.instance.OnHideUnity, null);
                }
                else
                {
                    Facebook.Unity.FB.ActivateApp();
                }
            }   
        }
    }

    public void CheckGoogleplayLoggIn()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            // The reward is granted once: 150 coins go to GameManager.TC and 1 gem to TG. Then
            // both Global flags are set so later calls skip this block.
            if (!Global.isGoogleplayLoggedinOnce)
            {
                Debug.LogError("7");
                SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("awesome"), Localization.Get("googlePlayLoginReward") + "\n" + Localization.Get("youEarned") + " " + 150 + " " + Localization.Get("coins") + ", 1 " + Localization.Get("singleGem"));
                GameManager.TC += 150;
                GameManager.TG += 1;
                MainMenuState.instance.UpdateTreasury();
                Global.isGoogleplayLoggedinOnce = true;
                Global.isGoogleplayLoggedinOnceFreenCoin = true;
            }
            // Each button is null-checked, so a scene may leave either unassigned. settingScript
            // below is not checked and must be set.
            if (googleplayGamesButton != null && googleplayGamesButton.activeSelf)
            {
                googleplayGamesButton.SetActive(false);
            }

            if (achievmentButton != null && !achievmentButton.activeSelf)
            {
                achievmentButton.SetActive(true);
            }
            settingScript.DisableGplayRewardObjects();
        }
        else
        {
            // When signed out, the authentication check flag is cleared and the buttons are
            // flipped back.
            GooglePlayServices.checkAuthentication = false;

            if (googleplayGamesButton != null && !googleplayGamesButton.activeSelf)
            {
                googleplayGamesButton.SetActive(true);
            }
            if (achievmentButton != null && achievmentButton.activeSelf)
            {
                achievmentButton.SetActive(false);
            }
        }
    }
}
