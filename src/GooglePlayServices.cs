/*
 * Signs the player into Google Play Games and reports achievements and scores through Unity's
 * Social API, from one object kept alive across scene loads. LogIn configures and activates the
 * Play Games platform with saved games enabled, then Init runs one frame later to authenticate and
 * record the user id. DisplayAchievement and DisplayLeaderboard set a pending flag and call Init
 * after a short delay, so the matching native screen opens once sign-in succeeds. Several flags
 * persist through PlayerPrefsX, while static fields carry sign-in and cloud-loading state to other
 * code. A repeating timer counts ticks up to a cap and then marks cloud loading as failed.
 */
using UnityEngine;
using System.Collections;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GooglePlayServices : MonoBehaviour
{

    /// <summary>
    /// Set by Awake or lazily by the instance getter.
    /// </summary>
    static GooglePlayServices _instance;
    /// <summary>
    /// Pending request flags read by Init on success and cleared there; after a failed
    /// authentication they stay set, so a later successful Init still opens the requested screen.
    /// </summary>
    bool achievementButtonClicked;
    bool leaderboardButtonClicked;
    public static bool isiCloudInitComplete = false;

    /// <summary>
    /// Counted in timer ticks, not seconds: with the first tick after 1 s and then every 10 s, ten
    /// ticks from zero take about 1 + 9 × 10 = 91 s.
    /// </summary>
    public static float cloudLoadingMaxWaitingTime = 10;
    public static float cloudLoadingTimer;
    public static string cloudStatus = string.Empty;

    public static bool isiCloudLoadingFail = false;

    /// <summary>
    /// Read by StopLoadingGoogleCloud to decide whether the timeout should move on to the next
    /// scene.
    /// </summary>
    public static bool isLastCloudCalloutCompleted;

    /// <summary>
    /// Set by Init: true only when authentication completes while the active scene is named
    /// "Splash".
    /// </summary>
    public static bool isSignedInFromSplash;

    /// <summary>
    /// Set by Init on the splash scene whether or not sign-in succeeded.
    /// </summary>
    public static bool isGPGSInitDone;

    /// <summary>
    /// Falls back to FindObjectOfType when Awake has not yet stored an instance, and returns null
    /// if none exists in the loaded scenes.
    /// </summary>
    public static GooglePlayServices instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GooglePlayServices>();
            }

            return _instance;
        }
    }

    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    /// <summary>
    /// Each of these flags is stored under a PlayerPrefsX key equal to its property name and
    /// defaults to false when the key is absent.
    /// </summary>
    public static bool syncSuccessShown
    {
        get
        {
            return PlayerPrefsX.GetBool("syncSuccessShown", false);
        }
        set
        {
            PlayerPrefsX.SetBool("syncSuccessShown", value);
        }
    }


    public static bool isResetDone
    {
        get
        {
            return PlayerPrefsX.GetBool("isResetDone", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isResetDone", value);
        }
    }

    public static bool isLoadCalled
    {
        get
        {
            return PlayerPrefsX.GetBool("isLoadCalled", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isLoadCalled", value);
        }
    }

    public static bool isNoSyncClicked
    {
        get
        {
            return PlayerPrefsX.GetBool("isNoSyncClicked", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isNoSyncClicked", value);
        }
    }

    public static bool userClickNoSave
    {
        get
        {
            return PlayerPrefsX.GetBool("userClickNoSave", false);
        }
        set
        {
            PlayerPrefsX.SetBool("userClickNoSave", value);
        }
    }

    public static bool clickNoInternet
    {
        get
        {
            return PlayerPrefsX.GetBool("clickNoInternet", false);
        }
        set
        {
            PlayerPrefsX.SetBool("clickNoInternet", value);
        }
    }

    void Awake()
    {

        // Only the first instance claims _instance; a later duplicate is not destroyed, but it is
        // still kept across scene loads.
        if (_instance == null) {
            _instance = this;
        }

        DontDestroyOnLoad(gameObject);

    }

    /// <summary>
    /// Unlike the other persisted flags, this one defaults to true when no value has been stored.
    /// </summary>
    public static bool checkAuthentication
    {
        get
        {
            return PlayerPrefsX.GetBool("checkAuthentication", true);
        }
        set
        {
            PlayerPrefsX.SetBool("checkAuthentication", value);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// When already authenticated, platform setup is skipped; when not authenticated and offline,
    /// nothing happens at all.
    /// </summary>
    public void LogIn()
    {

        if (Authenticated)
        {
            StartCoroutine(DoInit());
        }
        else
        {
            if (MenuSystem.CheckInternetConnection())
            {
                GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;

                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

                PlayGamesPlatform.InitializeInstance(config);

                // Activate makes Play Games the Social.Active platform, so the later Social calls
                // in Init go to it.
                PlayGamesPlatform.Activate();

                GameData.instance.DefineSize();

                StartCoroutine(DoInit());
            }
        }
    }

    /// <summary>
    /// Delays Init to the end of the current frame.
    /// </summary>
    IEnumerator DoInit()
    {
        yield return new WaitForEndOfFrame();
        Init();
    }

    /// <summary>
    /// Only the choice of tap sound depends on connectivity here; LogIn checks the connection again
    /// itself.
    /// </summary>
    public void ClickOnLogin()
    {
        if (MenuSystem.CheckInternetConnection())
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            LogIn();
        }
        else
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
    }

    /// <summary>
    /// Persists checkAuthentication as false, so the choice survives a restart.
    /// </summary>
    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();

        checkAuthentication = false;
    }

    public bool checkPlayerLoggedIn()
    {
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    /// <summary>
    /// Both branches record the user id, open any pending screen, clear the pending flags and set
    /// the splash flags; the authenticated branch does this at once, the other inside the
    /// asynchronous callback.
    /// </summary>
    public void Init()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    checkAuthentication = true;
                    Global.userGPlayID = Social.localUser.id;
                    if (achievementButtonClicked)
                    {
                        ShowAchievementsUI();
                    }
                    if (leaderboardButtonClicked)
                    {
                        ShowLeaderboardUI();
                    }

                    achievementButtonClicked = false;
                    leaderboardButtonClicked = false;

                    if (SceneManager.GetActiveScene().name.Equals("Splash"))
                    {
                        isGPGSInitDone = true;
                        isSignedInFromSplash = true;
                    }
                    else
                    {
                        isSignedInFromSplash = false;
                    }
                }
                else
                {
                    // On a failed sign-in, only the splash scene is marked done;
                    // isSignedInFromSplash is left unchanged.
                    if (SceneManager.GetActiveScene().name.Equals("Splash"))
                    {
                        isGPGSInitDone = true;
                    }
                }
            });
        }
        else
        {
            checkAuthentication = true;
            Global.userGPlayID = Social.localUser.id;
            if (achievementButtonClicked)
            {
                ShowAchievementsUI();
            }
            if (leaderboardButtonClicked)
            {
                ShowLeaderboardUI();
            }
            achievementButtonClicked = false;
            leaderboardButtonClicked = false;

            if (SceneManager.GetActiveScene().name.Equals("Splash"))
            {
                isGPGSInitDone = true;
                isSignedInFromSplash = true;
            }
            else
            {
                isSignedInFromSplash = false;
            }
        }
    }


    /// <summary>
    /// Hides the sync and login popups, shows the loading screen, then calls Sync by name after
    /// half a second.
    /// </summary>
    public void ReloadScene()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        CitySelectionState.instance.syncSuccess.SetActive(false);
        CitySelectionState.instance.loginPopup.SetActive(false);
        CitySelectionState.instance.loadingScreen.SetActive(true);

        Invoke("Sync", 0.5f);
    }

    /// <summary>
    /// Persists the decline, then hides all three sync-related panels.
    /// </summary>
    public void OnClickCloseSync()
    {
        isNoSyncClicked = true;

        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        CitySelectionState.instance.syncSuccess.SetActive(false);
        CitySelectionState.instance.loginPopup.SetActive(false);
        CitySelectionState.instance.loadingScreen.SetActive(false);
    }

    /// <summary>
    /// Reports full completion, and the result is ignored; without sign-in the call is dropped.
    /// </summary>
    public void ReportAchievement(string id)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, 100.0f, (bool success) => {
            });
        }
    }

    /// <summary>
    /// As with achievements, an unauthenticated call is dropped and the outcome is not checked.
    /// </summary>
    public void ReportScore(int score, string leaderboardID)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardID, (bool success) =>
            {
            });
        }

    }

    void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// When offline, shows the no-internet popup and returns before any flag is set. Unlike
    /// DisplayLeaderboard, this also records the invoking state.
    /// </summary>
    public void DisplayAchievement()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (!MenuSystem.CheckInternetConnection())
        {
            MainMenuState.instance.ShowNoInternetPopup();

            return;
        }
        achievementButtonClicked = true;
        leaderboardButtonClicked = false;

        Global.invokedFromState = "CitySelectionScreen";

        // Init is invoked by name after 0.15 s, so it can open the screen directly when signed in
        // or after authentication completes.
        Invoke("Init", 0.15f);
    }

    public void DisplayLeaderboard()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        if (!MenuSystem.CheckInternetConnection())
        {
            MainMenuState.instance.ShowNoInternetPopup();

            return;
        }

        achievementButtonClicked = false;
        leaderboardButtonClicked = true;

        Invoke("Init", 0.15f);
    }

    /// <summary>
    /// Each tick adds one; reaching the cap cancels further ticks and ends loading. An inactive
    /// object cancels the timer without incrementing.
    /// </summary>
    void GoogleCloudTimer()
    {
        if (gameObject.activeSelf)
        {
            if (gameObject != null)
            {
                cloudLoadingTimer++;
                if (cloudLoadingTimer >= cloudLoadingMaxWaitingTime)
                {
                    CancelInvoke("GoogleCloudTimer");
                    StopLoadingGoogleCloud();
                }

            }
            else
            {
                CancelInvoke("GoogleCloudTimer");
            }
        }
        else
        {
            CancelInvoke("GoogleCloudTimer");
        }
    }

    public void RestartGoogleCloudTimer()
    {
        // First tick after 1 s, then every 10 s.
        InvokeRepeating("GoogleCloudTimer", 1f, 1f * 10);
    }

    public void CancelGoogleCloudTimer()
    {
        CancelInvoke("GoogleCloudTimer");
    }

    /// <summary>
    /// Always flags the failure; it moves to the next scene only while the last cloud callout is
    /// still incomplete and a ServerDataHandler exists.
    /// </summary>
    void StopLoadingGoogleCloud()
    {
        isiCloudLoadingFail = true;
        if (!isLastCloudCalloutCompleted)
        {
            if (ServerDataHandler.instance != null)
            {
                ServerDataHandler.instance.LoadNextScene();
            }

        }
    }
}
