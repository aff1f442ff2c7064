/*
 * Signs the player in to Facebook, pays rewards tied to that account, and shows friends' progress
 * on the city map. There are two ways in: CallFBLoginForPB runs the splash-screen sign-in and
 * hands off to PBManager, while CallFBLogin serves the menus and chains into a friends fetch, a
 * permission request, score posting and a follow-up action picked by a service code. Progress goes
 * through the Graph API as a fixed-width ten-character score. PostScore builds it and the score
 * callbacks slice it apart; friends are then sorted into 24 static city lists, and their pictures
 * are downloaded into three slots per city. Invite rewards compare the current friend count with a
 * baseline kept in PlayerPrefs. A sign-in with a different account wipes PlayerPrefs, carries
 * device-level values across, and reloads the Splash scene. Static lists, static flags and the
 * PlayerPrefs-backed properties are shared by all these steps, so the order in which they are set
 * and cleared matters.
 */
using Facebook.MiniJSON;
using Facebook.Unity;
using Firebase.Analytics;
using Miveria;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DravaRio;
using UnityEngine;

/// <summary>
/// Keeps the Facebook session, invite rewards, score exchange and friend pictures for the city map.
/// Most state is static or stored in PlayerPrefs, so it outlives scene reloads.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Only CheckFBLoginReward uses this. It calls DisableFBRewardObjects on it after the service 0
    /// login reward has been paid and announced.
    /// </summary>
    public SettingScript settingScript;
    public static Texture currentUserPic;
    /// <summary>
    /// Backing field for instance. Awake fills it with the first FacebookManager to wake, and the
    /// instance getter falls back to a scene search while it is still null.
    /// </summary>
    private static FacebookManager _instance;
    /// <summary>
    /// Source of the reward tables. freePackCoinValues and freePackGemValues at index 0 feed the
    /// login reward, index 1 the invite popup amounts and lifetime totals, and index 3 the like
    /// popup. CheckFreePacksAvailibility is called on it after each reward.
    /// </summary>
    public StoreMenuState storeMenu;
    /// <summary>
    /// The growth in friend count since the stored baseline must reach this value before
    /// GetFriendsCallback enters its reward branch. Below it the baseline stays where it is, so
    /// growth adds up over several fetches until it crosses the threshold.
    /// </summary>
    public static int friendsNeeded;
    /// <summary>
    /// Coin amount per joined friend. GetFriendsCallback multiplies it by the friend growth and
    /// adds it to GameManager.TC and to the monetized and sourced analytics figures, so 3 new
    /// friends at 50 each give 150.
    /// </summary>
    public static int coinRewardedForInvite;
    /// <summary>
    /// Gem counterpart of coinRewardedForInvite. It is multiplied by the same friend growth and
    /// added to GameManager.TG and the gem analytics fields.
    /// </summary>
    public static int gemRewardedForInvite;
    /// <summary>
    /// Two-digit city field of the posted score. SetCityId writes it just before PostScore or
    /// CheckUserAlreadyExist reads it.
    /// </summary>
    private string currentCityId;
    /// <summary>
    /// This prefix and the next two hold the zero padding that SetPrefixString works out, so
    /// PostScore can reach a ten-character score. Each one keeps its last value when a length
    /// matches none of the cases.
    /// </summary>
    private string playerLevelPrefix;
    private string levelReachedPrefix;
    private string starsEarnedPrefix;
    /// <summary>
    /// Holds every known player with a decoded score: the signed-in user, added by
    /// GetScoreCallback, and friends, added or updated by GetFriendScoreCallback.
    /// SortFriendsAccordingToCity reads it to fill the city lists, and Logout empties it.
    /// </summary>
    public static List<PlayerFbData> playerLeaderBoardList = new List<PlayerFbData>();
    /// <summary>
    /// city1Friends to city24Friends take the friends whose decoded city index is 0 to 23. Only
    /// SortFriendsAccordingToCity fills them. SetCityFriendsUI and ConverUrlToTexture read them by
    /// position, and only Logout empties them.
    /// </summary>
    public static List<PlayerFbData> city1Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city2Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city3Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city4Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city5Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city6Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city7Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city8Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city9Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city10Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city11Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city12Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city13Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city14Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city15Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city16Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city17Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city18Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city19Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city20Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city21Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city22Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city23Friends = new List<PlayerFbData>();
    public static List<PlayerFbData> city24Friends = new List<PlayerFbData>();
    /// <summary>
    /// Each city has three picture slots, and both SetCityFriendsUI and ConverUrlToTexture depend
    /// on this value being 3.
    /// </summary>
    private int maxFriendsToBeShownPerCity = 3;
    /// <summary>
    /// Positions already handed out for the city being drawn in GetMyrandomNum. It must be empty
    /// when a city's first slot is requested.
    /// </summary>
    private List<int> cityfriend = new List<int>();
    /// <summary>
    /// Numbers GetRandomNo has already returned. It is cleared once it holds max entries.
    /// </summary>
    private List<int> textID = new List<int>();
    /// <summary>
    /// Static, so the last drawn number stays between calls and between cities. GetMyrandomNum
    /// returns whatever it holds after its draws.
    /// </summary>
    private static int randomnum = 0;
    /// <summary>
    /// GetScoreCallback fills this from the player's own Graph response. CheckUserAlreadyExist
    /// compares its id with the leaderboard, and GetScoreCallback finds the user's leaderboard
    /// entry by its first and last name.
    /// </summary>
    public static PlayerFbData currentUser = new PlayerFbData();
    private int latestCityUnlockedIndex;
    [HideInInspector]
    public bool fbBusy;
    /// <summary>
    /// Service code saved by CallFBLogin. CallAnalyticEvents acts on 1 and 2, and
    /// CheckFBLoginReward shows its popup and segment event only for 0.
    /// </summary>
    private int serviceID;
    /// <summary>
    /// Read and written through PlayerPrefs on every access, so it outlives scene reloads. The
    /// account wipe clears it with DeleteAll and does not write it back.
    /// </summary>
    public static string myName
    {
        get
        {
            return PlayerPrefs.GetString("myName");
        }
        set
        {
            PlayerPrefs.SetString("myName", value);
        }
    }

    public static string userId
    {
        get
        {
            // "null" is the stored default meaning no account, and the login flow compares against
            // this exact string.
            return PlayerPrefs.GetString("userId","null");
        }
        set
        {
            PlayerPrefs.SetString("userId", value);
        }
    }
    /// <summary>
    /// The account that signed in last. The login callbacks compare it with the token's user id to
    /// tell a first sign-in, an account switch and a repeat apart. The account wipe copies it out
    /// and writes it back, so it survives DeleteAll.
    /// </summary>
    public static string PreviousUserID
    {
        get
        {
            return PlayerPrefs.GetString("PreviousUserID", "null");
        }
        set
        {
            PlayerPrefs.SetString("PreviousUserID", value);
        }
    }

    /// <summary>
    /// Ids are stored pipe-terminated, for example "a|b|", so a split always ends with an empty
    /// element.
    /// </summary>
    public static string InvitationIDs
    {
        get
        {
            return PlayerPrefs.GetString("InvitationIDs", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("InvitationIDs", value);
        }
    }

    /// <summary>
    /// Stored copy of the session token. ResetFBData empties it before each menu login and at
    /// Logout, and the login callbacks fill it again.
    /// </summary>
    public static string accessToken
    {
        get
        {
            return PlayerPrefs.GetString("accessToken");
        }
        set
        {
            PlayerPrefs.SetString("accessToken", value);
        }
    }

    /// <summary>
    /// The value is written through Global.Shuffle and read through Global.GetSecureInt. Both sides
    /// must change together, or the stored count will not read back.
    /// </summary>
    public static int initialFriendsCount
    {
        get
        {
            return Global.GetSecureInt("IFC", 0);
        }
        set
        {
            PlayerPrefs.SetInt("IFC", Global.Shuffle(value));
        }
    }

    /// <summary>
    /// Guards the one-time login reward in CheckFBLoginReward, which sets it after paying.
    /// </summary>
    public static bool launchedOnce
    {
        get
        {
            return PlayerPrefsX.GetBool("LO", false);
        }
        set
        {
            PlayerPrefsX.SetBool("LO", value);
        }
    }

    public static bool friendJoined
    {
        get
        {
            return PlayerPrefsX.GetBool("FJ", false);
        }
        set
        {
            PlayerPrefsX.SetBool("FJ", value);
        }
    }

    /// <summary>
    /// Falls back to a scene search when Awake has not run yet or the object was destroyed.
    /// </summary>
    public static FacebookManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FacebookManager>();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Keeps the first instance; a second one does not replace it. FB.Init runs only when the SDK
    /// is not yet initialized, so a scene reload does not initialize it twice.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (!FB.IsInitialized)
        {
            // OnInitComplete runs when the SDK finishes initializing. OnHideUnity is the handler
            // the SDK calls when it hides or shows the game.
            FB.Init(OnInitComplete, OnHideUnity, null);
        }
    }

    /// <summary>
    /// Reports an app activation to the SDK once initialization completes. It does not run again on
    /// a scene reload, because Awake skips FB.Init once the SDK is initialized.
    /// </summary>
    public void OnInitComplete()
    {
        FB.ActivateApp();
    }

    public void OnHideUnity(bool isGameShown)
    {
    }

    /// <summary>
    /// Clears only the stored token string and leaves the SDK session alone. Logout calls FB.LogOut
    /// separately.
    /// </summary>
    private void ResetFBData()
    {
        accessToken = string.Empty;
    }

    /// <summary>
    /// Used when the friends response belongs to a different account than the stored userId.
    /// Zeroing initialFriendsCount sends the refetch started by GetFriends into the baseline
    /// branch, so the other account's friend count is recorded rather than paid out.
    /// </summary>
    private void ResetUserFBData()
    {
        userId = "null";
        initialFriendsCount = 0;
        GetFriends();
    }

    /// <summary>
    /// Static, so it lasts across scenes. Whichever of FbloginForPBCallback and
    /// GetFriendScoreCallback runs first sets it and does the PBManager sign-in. Later callbacks
    /// skip that work until Logout clears the flag.
    /// </summary>
    public static bool isPBFBLoginDone = false;
    /// <summary>
    /// Set to true on each guest-profile branch of the sign-in flow. Nothing in this class sets it
    /// back to false.
    /// </summary>
    public static bool removeDataForGuestProfile;
    [HideInInspector]
    public bool isPBLoginUsingFB;
    private bool isPBLoginCalled;
    /// <summary>
    /// True after a failed or cancelled splash sign-in or a missing connection. It becomes false
    /// once FbloginForPBCallback sees a successful result.
    /// </summary>
    public bool isFBError;

    /// <summary>
    /// The isPBLoginCalled flag blocks a second login request while one is pending. Every failure
    /// path clears it, so the user can try again.
    /// </summary>
    public void CallFBLoginForPB()
    {
        // The loading indicators appear and the button hides before the pending-login guard is
        // checked. A second tap during a pending login therefore only refreshes this UI and sends
        // no new request.
        if (ServerDataHandler.instance != null)
        {
            ServerDataHandler.instance.loadingAnimatorObject.SetActive(true);
            ServerDataHandler.instance.loadingTipsObject.SetActive(true);
            ServerDataHandler.instance.facebookButtonParent.SetActive(false);
        }
        if (!isPBLoginCalled)
        {
            isPBLoginCalled = true;
            ServerDataHandler.miveRiaFlowReach += "FB Login";
            ServerDataHandler.instance.soundManagerForSplash.PlayTapSound();
            if (MenuSystem.HasConnection())
            {
                // Read permissions only. user_friends is what lets the later friends and
                // friend-score queries return friend data.
                List<string> permissions = new List<string> { "public_profile", "email", "user_friends" };
                FB.LogInWithReadPermissions(permissions, FbloginForPBCallback);
            }
            else
            {
                isPBLoginCalled = false;                
                isFBError = true;
                ServerDataHandler.instance.DisplayNotificationPopUp(true, Localization.Get("oops"), Localization.Get("checkInternetConnection2"));
            }
        }
    }

    /// <summary>
    /// A result counts as success only when it has no error text and was not cancelled. Both
    /// failure branches show a popup, set isFBError and release isPBLoginCalled.
    /// </summary>
    private void FbloginForPBCallback(ILoginResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            isFBError = true;
            ServerDataHandler.instance.DisplayNotificationPopUp(true, Localization.Get("sorry"), Localization.Get("cantConnectToFB"));
            isPBLoginCalled = false;
        }
        else if (result.Cancelled)
        {
            isPBLoginCalled = false;
            isFBError = true;
            ServerDataHandler.instance.DisplayNotificationPopUp(true, Localization.Get("yikes"), Localization.Get("FBloginCancelled"));
        }
        else
        {
            isFBError = false;
            // This flag is shared with GetFriendScoreCallback, so a second successful callback in
            // the same session does nothing here.
            if (!isPBFBLoginDone)
            {
                isPBFBLoginDone = true;
                // Same three cases as in GetFriendScoreCallback: first account, switched account,
                // or same account. Here a guest profile logs in to Miveria as guest instead of
                // being reset.
                if (userId == "null" && PreviousUserID == "null")
                {
                    PBManager.FetchAppData = false;
                    userId = AccessToken.CurrentAccessToken.UserId;
                    PreviousUserID = AccessToken.CurrentAccessToken.UserId;
                    if (PBManager.PreviousPBLoginMode.Equals("guest"))
                    {
                        removeDataForGuestProfile = true;
                        PBManager.User = new PBUser("guest", PBManager.GetDeviceUniqueID());
                        StartCoroutine(PBManager.instance.CallLogin());
                    }
                    else
                    {
                        PBManager.instance.CheckProfileExists("fb", userId);
                    }
                }
                else if (PreviousUserID != AccessToken.CurrentAccessToken.UserId && !PreviousUserID.Contains("null"))
                {
                    // The wipe runs before the ids are written. It copies PreviousUserID out and
                    // back, so the old id survives the wipe, and the assignments after it then
                    // replace both ids with the new account's id.
                    ResetDataLocalyForMultipleFBAccount(true);
                    PBManager.FetchAppData = false;
                    userId = AccessToken.CurrentAccessToken.UserId;
                    PreviousUserID = AccessToken.CurrentAccessToken.UserId;
                    // timeScale is set back before the Splash scene loads, so the new scene does
                    // not start paused.
                    Time.timeScale = 1;
                    Global.m_bIsRefreshFromSettings = true;
                    // Loading Splash restarts the startup flow on the wiped data.
                    SceneManager.LoadScene("Splash");
                }
                else
                {                    
                    userId = AccessToken.CurrentAccessToken.UserId;
                    if (PBManager.PreviousPBLoginMode.Equals("guest"))
                    {
                        removeDataForGuestProfile = true;
                        PBManager.User = new PBUser("guest", PBManager.GetDeviceUniqueID());
                        StartCoroutine(PBManager.instance.CallLogin());
                    }
                    else
                    {
                        PBManager.User = new PBUser("fb", userId);
                        StartCoroutine(PBManager.instance.CallLogin());
                    }
                }
            }
        }
    }

    /// <summary>
    /// The service code decides what follows a successful login in CallAnalyticEvents: 1 sends an
    /// app invite and 2 claims store reward 3. Calls are ignored while already logged in or while
    /// fbBusy is set.
    /// </summary>
    public void CallFBLogin(int service)
    {
        // The connection check comes first. An offline tap only shows the no-internet popup and
        // leaves fbBusy and serviceID unchanged.
        if (MenuSystem.HasConnection())
        {            
            if (!FB.IsLoggedIn && !fbBusy)
            {
                try
                {
                    // The old token is cleared before fbBusy is set. fbBusy is released by the
                    // login callback and by CallAnalyticEvents.
                    ResetFBData();
                    // serviceID is stored before the request is sent, because CallAnalyticEvents
                    // and CheckFBLoginReward read it later, after the callbacks arrive.
                    serviceID = service;
                    fbBusy = true;
                    List<string> permissions = new List<string> { "public_profile", "email", "user_friends" };
                    FB.LogInWithReadPermissions(permissions, LoginCallback);
                    // The loading screen stays up across the callback chain. LoginCallback hides
                    // it on failure, PublishLoginCallback on error, CheckFBLoginReward when it
                    // runs, and GetFriendScoreCallback when it skips the sign-in.
                    MenuSystem.instance.loadingScreen.SetActive(true);
                }
                catch (Exception)
                {
                    // Only exceptions thrown while starting the request reach this handler. It
                    // shows the error popup and, on the career screen, reopens that screen's login
                    // popup.
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("sorry"), Localization.Get("cantConnectToFB"));
                    if (MenuSystem.instance.CurrentStateID == StateID.CareerState)
                    {
                        MenuSystem.instance.GetComponent<CareerState>().fbLoginPopUp.SetActive(true);
                    }
                }
            }
        }
        else
        {
            MainMenuState.instance.ShowNoInternetPopup();
        }
    }

    private void LoginCallback(ILoginResult result)
    {
        // Resumes the main background music as soon as the dialog returns, whatever the outcome.
        SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
        // Error and cancel share their cleanup: the like button is enabled again, fbBusy is
        // released and the loading screen is hidden. Only the message differs, and on error the
        // career city UI is also rebuilt.
        if (!string.IsNullOrEmpty(result.Error) || result.Cancelled)
        {
            if (result.Cancelled)
            {
                if (MenuSystem.instance.CurrentStateID == StateID.CareerState)
                {
                    MenuSystem.instance.GetComponent<CareerState>().fbLoginPopUp.SetActive(true);
                }
                MenuSystem.instance.GetComponent<StoreMenuState>().likeButton.enabled = true;
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("yikes"), Localization.Get("FBloginCancelled"));
            }
            else
            {
                if (MenuSystem.instance.CurrentStateID == StateID.CareerState)
                {
                    MenuSystem.instance.GetComponent<CareerState>().fbLoginPopUp.SetActive(true);
                    MenuSystem.instance.GetComponent<CareerState>().SetCareerCityUI();
                }
                MenuSystem.instance.GetComponent<StoreMenuState>().likeButton.enabled = true;
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("sorry"), Localization.Get("cantConnectToFB"));
            }
            fbBusy = false;
            MenuSystem.instance.loadingScreen.SetActive(false);
        }
        else
        {
            // GetFriends starts first because its callback sets Global.userFBGender, one of the
            // two values the CallAnalyticEvents coroutine waits for.
            GetFriends();
            SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
            // The token is stored only when the result carries one.
            if (result.AccessToken != null)
            {
                accessToken = result.AccessToken.TokenString;
            }
            // Without publish_actions, the flow asks for it first. PublishLoginCallback then
            // fetches and posts scores, so CallAnalyticEvents runs on both paths.
            bool isPermission = CheckPermission();
            // CheckPermission reads the permissions on the current token, so this test reflects
            // what the user granted in the dialog that just closed.
            if (!isPermission)
            {
                AskForPublishPermission();
            }
            else
            {
                StartCoroutine(CallAnalyticEvents());
                GetFriendScore();
            }          
        }
    }

    /// <summary>
    /// Hides the loading screen, and the first time it runs on this install it pays the login pack
    /// from storeMenu index 0. Later calls only do the push-list and loading-screen steps.
    /// </summary>
    public void CheckFBLoginReward()
    {
        // -1 is added once to the cloud push list; the Contains check stops duplicates.
        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
        {
            Global.listOfKeysToBePushedtoCloud.Add(-1);
        }
        MenuSystem.instance.loadingScreen.SetActive(false);
        // The login reward is given only once per install, and launchedOnce is saved after
        // granting it. A reward for the same account cannot be repeated unless PlayerPrefs are
        // cleared.
        if (!launchedOnce)
        {
            // The pack amounts go to the lifetime totals, to GameManager.TC and TG, and to the
            // monetized and sourced analytics fields, so all of them move by the same coin and gem
            // figures.
            Global.totalCoinsEarnedThroughoutTheGame += storeMenu.freePackCoinValues[0];
            Global.totalGemsEarnedThroughoutTheGame += storeMenu.freePackGemValues[0];

            GameManager.TC += storeMenu.freePackCoinValues[0];
            GameManager.TG += storeMenu.freePackGemValues[0];

            // These Global fields describe the payout for the currency_sourced event sent just
            // after. Fields that have no meaning for a login reward get the literal string "null".
            Global.sourceType = "Facebook Login Reward";
            Global.gcSourced = storeMenu.freePackCoinValues[0].ToString();
            Global.pcSourced = storeMenu.freePackGemValues[0].ToString();
            Global.gcSourcedDouble = (double)storeMenu.freePackCoinValues[0];
            Global.pcSourcedDouble = (double)storeMenu.freePackGemValues[0];
            Global.monetizedGCCollection += storeMenu.freePackCoinValues[0];
            Global.monetizedPCCollection += storeMenu.freePackGemValues[0];
            Global.sourceName = "null";
            Global.offerID = "null";
            Global.pitchResult = "null";
            Global.pitchID = "null";
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

            // The popup and the logged-in segment event appear only for a login started from
            // service 0.
            if (serviceID == 0)
            {
                MainMenuState.instance.DisplayNotificationPopUp(
                    true,
                    Localization.Get("awesome"),
                    (Localization.Get("youEarnForLogin") + "\n" + Localization.Get("youEarned") + " " + storeMenu.freePackCoinValues[0] + " " + Localization.Get("coins") + ", " + storeMenu.freePackGemValues[0] + " " + Localization.Get("singleGem")));
                settingScript.DisableFBRewardObjects();
                // Segment slot 18 is set once, in both the live container and the temp container.
                // The account wipe rebuilds the live container from the temp one, so the flag
                // stays set after a wipe.
                if (!Global.seg_container[18])
                {
                    Global.seg_container[18] = true;
                    Global.seg_temp_container[18] = true;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_facebook_loggedIn);
                    DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_facebook_loggedIn.ToString(), null, true);
                }
            }
            // Written after the payout, so any later call on this install skips the whole block.
            launchedOnce = true;
            MainMenuState.instance.UpdateTreasury();
            storeMenu.CheckFreePacksAvailibility();
            // The store-reward mission check runs once, and only when the reward arrives on the
            // store screen. The account wipe sets its flag back to false.
            if ((MenuSystem.instance.CurrentStateID == StateID.StoreMenuState) && !Global.isEarnedFromStoreFreeSection)
            {
                Global.isEarnedFromStoreFreeSection = true;
                MissionSystemManager.instance.CheckFreeCoinsEarnedFromStore();
            }
        }
    }

    /// <summary>
    /// Runs after a menu login. It sends fb_login and starts the follow-up chosen by serviceID.
    /// LoginCallback starts it when publish_actions is already granted, and PublishLoginCallback
    /// starts it otherwise. If the awaited values never change, the coroutine keeps waiting and
    /// nothing after the wait runs.
    /// </summary>
    IEnumerator CallAnalyticEvents()
    {
        // Waits until the friends fetch has stored a user id and a gender other than "null".
        // GetFriendsCallback sets the gender from the response, or to an empty string when the
        // response has none.
        yield return new WaitUntil(()=>(userId != "null"&&Global.userFBGender!="null"));
        // Screens not listed here keep whatever Global.invokedFromState held before, so the
        // fb_login event then reports the last named screen.
        switch (MenuSystem.instance.CurrentStateID)
        {
            case StateID.CitySelectionState:
                Global.invokedFromState = "CitySelectionScreen";
                break;
            case StateID.LevelSelectionState:
                Global.invokedFromState = "LevelSelectionScreen";
                break;
            case StateID.CareerState:
                Global.invokedFromState = "CareerScreen";
                break;
            case StateID.PauseMenuState:
                Global.invokedFromState = "PauseMenuScreen";
                break;
            case StateID.StoreMenuState:
                Global.invokedFromState = "StoreScreen";
                break;
        }
        
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.fb_login);

        // Only codes 1 and 2 have a follow-up here. Code 0 and any other value fall straight
        // through to the release of fbBusy.
        switch (serviceID)
        {
            // Any open notification is closed and emptied first, so it does not stay over the
            // invite dialog. fbBusy is cleared before SendAppInvite because that method does
            // nothing while the flag is set.
            case 1:
                if (MainMenuState.instance.notificationPopUp.activeSelf)
                {
                    MainMenuState.instance.notificationPopUp.SetActive(false);
                    MainMenuState.instance.notificationText.text = string.Empty;
                    MainMenuState.instance.notificationTitleText.text = string.Empty;
                }
                fbBusy = false;
                SendAppInvite(false);
                break;
            case 2:
                // Closes the notification the same way, then calls FreeRewardSelector. fbBusy is
                // released only after that call returns.
                if (MainMenuState.instance.notificationPopUp.activeSelf)
                {
                    MainMenuState.instance.notificationPopUp.SetActive(false);
                    MainMenuState.instance.notificationText.text = string.Empty;
                    MainMenuState.instance.notificationTitleText.text = string.Empty;
                }
                storeMenu.FreeRewardSelector(3);
                break;
        }
        // fbBusy is released only after the follow-up action has started.
        fbBusy = false;
    }

    /// <summary>
    /// Opens a second login dialog for publish_actions. PublishLoginCallback receives the result
    /// whether the permission was granted or declined.
    /// </summary>
    public void AskForPublishPermission()
    {
        List<string> permissions = new List<string> { "publish_actions" };
        FB.LogInWithPublishPermissions(permissions, PublishLoginCallback);
    }

    private void PublishLoginCallback(ILoginResult result)
    {
        // CallAnalyticEvents starts on every outcome, errors included, so the fb_login event and
        // the service follow-up do not depend on the publish permission.
        StartCoroutine(CallAnalyticEvents());
        if (!string.IsNullOrEmpty(result.Error))
        {
            MenuSystem.instance.loadingScreen.SetActive(false);
            if (MenuSystem.instance.CurrentStateID == StateID.CareerState)
            {
                MenuSystem.instance.GetComponent<CareerState>().fbLoginPopUp.SetActive(true);
            }
        }
        else if (FB.IsLoggedIn)
        {
            // This stores the token object's ToString() rather than TokenString as in
            // LoginCallback.
            accessToken = AccessToken.CurrentAccessToken.ToString();
            // A declined publish request still leaves the user logged in, so this branch runs for
            // grants and declines alike.
            GetFriendScore();
            // Scores are posted after 2 seconds, so the friend scores can arrive first.
            // CheckUserAlreadyExist cancels the post if the user is already on the list.
            Invoke("PostScore", 2f);
        }
    }

    /// <summary>
    /// Looks for the signed-in user's id among the leaderboard entries. A match refreshes the score
    /// fields and cancels the PostScore that PublishLoginCallback scheduled, so nothing is posted
    /// for a player who is already listed.
    /// </summary>
    public void CheckUserAlreadyExist()
    {
        // Does not stop at the first match, so several matches repeat the same work.
        for (int index = 0; index < FacebookManager.playerLeaderBoardList.Count; index++)
        {
            if (FacebookManager.playerLeaderBoardList[index].id == currentUser.id)
            {
                SetCityId();
                SetPrefixString();
                CancelInvoke("PostScore");
            }
        }
    }

    /// <summary>
    /// Ends the SDK session and empties all the friend data kept here, so the next login starts
    /// from empty lists and hidden picture slots.
    /// </summary>
    public void Logout()
    {
        FB.LogOut();
        playerLeaderBoardList.Clear();
        city1Friends.Clear();
        city2Friends.Clear();
        city3Friends.Clear();
        city4Friends.Clear();
        city5Friends.Clear();
        city6Friends.Clear();
        city7Friends.Clear();
        city8Friends.Clear();
        city9Friends.Clear();
        city10Friends.Clear();
        city11Friends.Clear();
        city12Friends.Clear();
        city13Friends.Clear();
        city14Friends.Clear();
        city15Friends.Clear();
        city16Friends.Clear();
        city17Friends.Clear();
        city18Friends.Clear();
        city19Friends.Clear();
        city20Friends.Clear();
        city21Friends.Clear();
        city22Friends.Clear();
        city23Friends.Clear();
        city24Friends.Clear();

        // Entries may be null, so each one is checked before clearing.
        for (int index = 0; index < CareerState.levelPlayerList.Length; index++)
        {
            if (CareerState.levelPlayerList[index] != null)
            {
                CareerState.levelPlayerList[index].Clear();
            }
        }

        // Both the menu system and its CareerState component are checked before the career profile
        // pictures are hidden one by one.
        if (MenuSystem.instance != null && MenuSystem.instance.GetComponent<CareerState>() != null)
        {
            for (int i = 0; i < MenuSystem.instance.GetComponent<CareerState>().fbFriendUI.profilePics.Length; i++)
            {
                MenuSystem.instance.GetComponent<CareerState>().fbFriendUI.profilePics[i].gameObject.SetActive(false);
            }
        }

        if (CitySelectionState.instance != null && CitySelectionState.instance.fbFriendUI != null && CitySelectionState.instance.fbFriendUI.picParent != null)
        {
            // On the city map only the shared parent is hidden. The per-slot textures and names
            // stay set until ConverUrlToTexture writes them again.
            CitySelectionState.instance.fbFriendUI.picParent.SetActive(false);
        }

        // Cleared together with the level lists above.
        CareerState.isPlayerSortedAccordingToLevels = false;
        // Clears the stored token after the SDK logout. userId and PreviousUserID are kept, so the
        // next login can still tell whether the account changed.
        ResetFBData();
        
        // The Miveria logout and the reset of the login-done flag are skipped while
        // skipMaintenance is set.
        if (! Global.skipMaintenance)
        {
            Debug.LogError("Call FB Logout--");
            PBManager.User.Logout(null);
            isPBFBLoginDone = false;
        }               
    }

    /// <summary>
    /// With loginIfNot, a logged-out user is sent to CallFBLogin with service 1. That login's
    /// follow-up calls this method again with false, so the chain ends after one login.
    /// </summary>
    public void SendAppInvite(bool loginIfNot)
    {
        if (MenuSystem.CheckInternetConnection())
        {
            if (FB.IsLoggedIn)
            {
                // While fbBusy is set, the call does nothing and shows nothing.
                if (!fbBusy)
                {
                    try
                    {
                        string message = "Join our game-Food Truck Chef!!";
                        // "app_non_users" limits the invite dialog to friends who do not use the
                        // app yet.
                        List<object> filters = new List<object> { "app_non_users" };
                        // No recipient list is passed, so the user picks friends in the dialog.
                        // AppRequestInviteCallBack receives the result and records the chosen ids.
                        FB.AppRequest(message, null, filters, null, null, "Request", "Gift", AppRequestInviteCallBack);
                    }
                    catch (Exception)
                    {
                        MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("ohNo"), Localization.Get("cantInviteFriends"));
                    }
                }
            }
            else if (loginIfNot)
            {
                CallFBLogin(1);
            }
            else
            {
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("uhOh"), Localization.Get("FBcantSignIn"));
            }
        }
        else
        {
            MainMenuState.instance.ShowNoInternetPopup();
        }
    }

    public void SendInviteCallback(IResult result)
    {
        // fbBusy is cleared before anything else, so an error still frees it. On success
        // GetFriends refreshes the friend count, and its callback may pay invite rewards.
        fbBusy = false;
        SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
        if (!string.IsNullOrEmpty(result.Error))
        {
            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("ohNo"), Localization.Get("cantInviteFriends"));
        }
        else
        {
            GetFriends();
            // The segment event is sent once, and only after Global.isFbInviteDoneFirstTime has
            // been set. Both containers are set so the account wipe keeps the flag.
            if (Global.isFbInviteDoneFirstTime && !Global.seg_container[19])
            {
                Global.seg_container[19] = true;
                Global.seg_temp_container[19] = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_facebook_invited);
                DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_facebook_invited.ToString(), null, true);
            }
            // Counts invite dialogs that came back without an error, not recipients.
            Global.noOfInvitesUsed++;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.fb_invite_send);
            SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
        }
    }

    public void AppRequestInviteCallBack(IAppRequestResult result)
    {
        // A cancelled dialog ends here with no popup and no count. An error shows a popup; success
        // records the recipients and sends the invite analytics.
        if (!string.IsNullOrEmpty(result.Error))
        {
            MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("ohNo"), Localization.Get("cantInviteFriends"));
        }
        else if (!result.Cancelled)
        {

            IDictionary dict = Json.Deserialize(result.RawResult) as IDictionary;
            if (dict.Contains("to"))
            {
                // The "to" field is read as a comma-separated list of ids. Each id is trimmed and
                // appended with a trailing "|", so "1, 2" adds "1|2|".
                string s = dict["to"].ToString();
                string[] ids = s.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    ids[i] = ids[i].Trim();
                    InvitationIDs = InvitationIDs + ids[i] + "|";
                }
            }
            // Uses the same segment slot 19 as SendInviteCallback, so whichever callback runs
            // first sends the event and the other skips it.
            if (Global.isFbInviteDoneFirstTime && !Global.seg_container[19])
            {
                Global.seg_container[19] = true;
                Global.seg_temp_container[19] = true;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_facebook_invited);
            }
            // One dialog adds one, however many friends were picked. Inviting five friends at once
            // adds 1.
            Global.noOfInvitesUsed++;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.fb_invite_send);
            SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
        }
    }

    public void GetFriends()
    {
        Debug.LogError("Friend INVITE");
        // Nothing is requested while logged out, so GetFriendsCallback and the gender value it
        // sets do not arrive either.
        if (FB.IsLoggedIn)
        {
            // Fetches at most 100 friends. The counts below, and so the invite rewards, work on
            // this capped number.
            FB.API("/me?fields=id,name,gender,age_range,friends.limit(100)", HttpMethod.GET, GetFriendsCallback);
        }
    }

    private void GetFriendsCallback(IResult result)
    {
        // Sets the friend count and the gender. It then records a baseline friend count, pays
        // invite rewards for growth past friendsNeeded, or resets the baseline when the response
        // is for an account other than userId.
        Debug.LogError("result.RawResult: \t" + result.RawResult);
        // Assumes the response has "id" and "friends.data". If either is missing, this throws
        // before any state changes.
        IDictionary dict = Json.Deserialize(result.RawResult) as IDictionary;
        string userData = dict["id"].ToString();
        Dictionary<string, object> friendsList = dict["friends"] as Dictionary<string, object>;
        List<object> friendData = friendsList["data"] as List<object>;
        // Recorded on every fetch, before the baseline and reward branches.
        Global.FBFriendsCount = friendData.Count;
        Global.userFBGender = (dict.Contains("gender") && dict["gender"] != null) ? dict["gender"].ToString() : string.Empty;
        Debug.LogError("initialFriendsCount = " + initialFriendsCount);
        // The first fetch, or one after a reset, only records the baseline friend count and grants
        // nothing.
        if (initialFriendsCount == 0)
        {
            // A user with no friends stores 0 here, so later fetches keep coming back to this
            // branch. The first fetch that finds a friend makes that count the baseline, and it
            // pays nothing.
            initialFriendsCount = friendData.Count;
            // In this branch noOfFriendsInvited gets the whole friend count; in the other branch
            // it gets the growth.
            Global.noOfFriendsInvited = initialFriendsCount;
        }
        else
        {
            Debug.LogError("userId = " + userId);
            Debug.LogError("userCode = " + userData);
            Debug.LogError("friendData.Count = " + friendData.Count);
            // A fetch for a different account than the stored one resets the baseline and fetches
            // again instead of granting rewards.
            if (userId.Equals(userData))
            {
                // Growth since the baseline counts as joined invites. For example, a baseline of
                // 40 and 43 now gives 3. The reward is granted only when this reaches
                // friendsNeeded, and the baseline then moves to the current count.
                int deltaFriends =  friendData.Count - initialFriendsCount;

                Debug.LogError(" ---- deltaFriends = " + deltaFriends);
                // Set on every same-account fetch, even below the threshold. It goes negative when
                // friends were removed: a baseline of 40 and 38 now gives -2.
                Global.noOfFriendsInvited = deltaFriends;
                if (deltaFriends >= friendsNeeded)
                {
                    if (SoundManager.instance)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
                    }
                    if (storeMenu != null)
                    {
                        storeMenu.CheckFreePacksAvailibility();
                    }
                    // The baseline moves before the payout, but deltaFriends is a local copy, so
                    // the amounts below still use the growth just measured. A later fetch with no
                    // change gives 0.
                    initialFriendsCount = friendData.Count;
                    string[] IDs = InvitationIDs.Split('|');
                    int acceptedIDs = 0;

                    // Stops one before the end because the pipe-terminated string splits with an
                    // empty last element, and an empty id would match every entry.
                    for (int j = 0; j < IDs.Length - 1; j++)
                    {
                        for (int i = 0; i < friendData.Count; i++)
                        {
                            // Each friend entry in the response is a dictionary of that friend's
                            // fields.
                            Dictionary<string, object> entry = friendData[i] as Dictionary<string, object>;

                            foreach (var keyPair in entry)
                            {
                                // Contains is a substring test over every field of the entry, so
                                // an invited id counts as a match wherever it appears inside a
                                // value.
                                if (keyPair.Value.ToString().Contains(IDs[j]))
                                {
                                    acceptedIDs++;
                                    // Matched ids are removed from the stored list, so a friend
                                    // who accepted counts once.
                                    InvitationIDs = InvitationIDs.Replace((IDs[j] + "|"), string.Empty);
                                    // Stops at this friend's first match. The outer loops still go
                                    // on to the next friend and the next id.
                                    break;
                                }
                            }
                        }
                    }

                    // The displayed totals use freePackCoinValues[1] and freePackGemValues[1] per
                    // friend, while the balance uses coinRewardedForInvite and
                    // gemRewardedForInvite. The two amounts agree only when those values are
                    // equal.
                    if(deltaFriends >0)
                    {
                        // The lifetime totals grow by the store's index 1 amounts for each friend.
                        // For example, 3 friends at 100 coins add 300.
                        Global.totalCoinsEarnedThroughoutTheGame += storeMenu.freePackCoinValues[1] * deltaFriends;
                        Global.totalGemsEarnedThroughoutTheGame += storeMenu.freePackGemValues[1] * deltaFriends;

                        // GameManager.TC and TG grow by the invite amounts for each friend. With
                        // coinRewardedForInvite at 50 and 3 friends, TC gains 150.
                        GameManager.TC += coinRewardedForInvite * deltaFriends;
                        GameManager.TG += gemRewardedForInvite * deltaFriends;
                        if (MainMenuState.instance)
                        {
                            MainMenuState.instance.UpdateTreasury();
                        }
                        Global.sourceType = "Facebook Invite Reward";
                        Global.gcSourced = (coinRewardedForInvite * deltaFriends).ToString();
                        Global.pcSourced = (gemRewardedForInvite * deltaFriends).ToString();
                        Global.gcSourcedDouble = (double)(coinRewardedForInvite * deltaFriends);
                        Global.pcSourcedDouble = (double)(gemRewardedForInvite * deltaFriends);
                        Global.monetizedGCCollection += (coinRewardedForInvite * deltaFriends);
                        Global.monetizedPCCollection += (gemRewardedForInvite * deltaFriends);
                        Global.sourceName = "null";
                        Global.offerID = "null";
                        Global.pitchResult = "null";
                        Global.pitchID = "null";
                        if (AnalyticsManager.instance)
                        {
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                        }
                        if (MainMenuState.instance)
                        {
                            MainMenuState.instance.DisplayNotificationPopUp(
                            true,
                             Localization.Get("grazie"),
                            (Localization.Get("friendJoinedGame") + "\n" + Localization.Get("youEarned") + " " + (deltaFriends * storeMenu.freePackCoinValues[1]) + " " + Localization.Get("coins") + ", " + (deltaFriends * storeMenu.freePackGemValues[1]) + " " + Localization.Get("gems")));
                        }
                    }
                    
                    // Sent once per payout when at least one stored invite id was matched, however
                    // many matched.
                    if (acceptedIDs > 0 && AnalyticsManager.instance)
                    {
                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.fb_invitee_join);
                    }
                    // The store-reward mission check runs at most once, until the account wipe
                    // clears the flag.
                    if (!Global.isEarnedFromStoreFreeSection)
                    {
                        Global.isEarnedFromStoreFreeSection = true;
                        if (MissionSystemManager.instance)
                        {
                            MissionSystemManager.instance.CheckFreeCoinsEarnedFromStore();
                        }
                    }
                }
            }
            else
            {
                ResetUserFBData();
                return;
            }
        }
    }

    public void CheckFacebookLikedPopup()
    {
        // Shows the like reward popup once, and releases fbBusy on every path, including when
        // nothing is shown.
        if (MenuSystem.instance.CurrentStateID != StateID.SlotMachineState)
        {
            SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
        }
        // The like reward popup is shown once, when the page is liked, and not on the main menu.
        // It waits while the daily reward popup is open or a level-up is shown.
        if (StoreMenuState.isFBPageLiked && !StoreMenuState.fbLikePopShown && MenuSystem.instance.CurrentStateID != StateID.MainMenuState)
        {
            if (DailyRewardSystem.instance.dailyRewardPopUp != null)
            {
                if (!DailyRewardSystem.instance.dailyRewardPopUp.activeSelf && !Global.isPlayerLevelUp)
                {
                    Debug.LogError("5");
                    SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
                    // Only the sound, the popup and the store refresh happen here. This method
                    // adds no coins or gems.
                    MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"), (Localization.Get("tyForLikingUs") + "\n" + Localization.Get("youEarned") + " " + storeMenu.freePackCoinValues[3] + " " + Localization.Get("coins") + ", " + storeMenu.freePackGemValues[3] + " " + Localization.Get("gems")));
                    storeMenu.CheckFreePacksAvailibility();
                }
            }
            else if (!Global.isPlayerLevelUp)
            {
                Debug.LogError("6");
                // Reached when DailyRewardSystem has no popup object, so only a level-up can hold
                // the popup back.
                SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"), (Localization.Get("tyForLikingUs") + "\n" + Localization.Get("youEarned") + " " + storeMenu.freePackCoinValues[3] + " " + Localization.Get("coins") + ", " + storeMenu.freePackGemValues[3] + " " + Localization.Get("gems")));
                storeMenu.CheckFreePacksAvailibility();
            }
            // The flag is set even when the popup was held back, so a held-back popup is not shown
            // later.
            StoreMenuState.fbLikePopShown = true;
        }
        fbBusy = false;
    }

    /// <summary>
    /// PublishLoginCallback reaches this through Invoke by its string name, and
    /// CheckUserAlreadyExist cancels it with the same string. Renaming it breaks both, and the
    /// compiler does not report it.
    /// </summary>
    public void PostScore()
    {
        // SetCityId and SetPrefixString refresh the fields from current progress right before the
        // string is built, so a prefix left over from an earlier call is replaced.
        SetCityId();
        SetPrefixString();
        Dictionary<string, string> scoreData = new Dictionary<string, string>();
        // Builds a fixed ten-character score: two digits of city id, two of level reached, three
        // of player level and three of stars. For example, city id "12", level 4, player level 7
        // and 25 stars give "1204007025". Readers slice the string at fixed offsets, so every
        // field must keep its width.
        scoreData["score"] = currentCityId + levelReachedPrefix + (Global.latestLevelUnlocked[Global.LatestUnlockedCityID] - 1).ToString() + playerLevelPrefix + PlayerExperience.PL + starsEarnedPrefix + CitySelectionState.instance.CalculateStarsAchieved(Global.LatestUnlockedCityID);
        // Any other length is not posted at all, because the readers would slice it at the wrong
        // offsets. A three-digit level or a four-digit star count would change the length and stop
        // the post.
        if (scoreData["score"].ToString().Length == 10)
        {
            // The ten-character string is sent as the score parameter, and PostScoreCallback
            // receives the result.
            FB.API("/me/scores", HttpMethod.POST, PostScoreCallback, scoreData);
        }
    }

    private void PostScoreCallback(IResult result)
    {
        // Logs an error and stops there. Otherwise, while the session is still logged in, GetScore
        // reads the player's own score back.
        if (!string.IsNullOrEmpty(result.Error))
        {
            print("Post Error=" + result.Error);
        }
        else if (FB.IsLoggedIn)
        {
            print("Post Success");
            GetScore();
        }
    }

    public void GetScore()
    {
        try
        {
            // Requests the player's own score with name, picture and id. An exception thrown while
            // starting the request is swallowed, so no callback and no message follow.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            FB.API("/me?fields=scores.fields(score),first_name,last_name,picture,id", HttpMethod.GET, GetScoreCallback, parameters);
        }
        catch (Exception)
        {
        }
    }

    private void GetScoreCallback(IGraphResult result)
    {
        // Decodes the player's own score into a leaderboard entry and into currentUser. Nothing
        // happens when the result carries an error.
        if (string.IsNullOrEmpty(result.Error))
        {
            string cityID;
            string playerLevel;
            string levelReached;
            string totalStarsEarned;
            Dictionary<string, object> response = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            // The score is at response.scores.data[0].score, and the picture URL is at
            // response.picture.data.url.
            Dictionary<string, object> scores = response["scores"] as Dictionary<string, object>;
            List<object> scoreList = scores["data"] as List<object>;
            // Only the first score entry is used. An empty list or a missing "scores" key throws
            // here, and the exception is not caught.
            Dictionary<string, object> scoreEntry = scoreList[0] as Dictionary<string, object>;
            Dictionary<string, object> picture = response["picture"] as Dictionary<string, object>;
            Dictionary<string, object> pictureData = picture["data"] as Dictionary<string, object>;
            // Reads the fields back at the offsets PostScore writes: [0,2) city, [2,4) level,
            // [4,7) player level, and from 7 to the end the stars. Here the city id keeps its +10
            // offset, unlike the friend entries.
            totalStarsEarned = scoreEntry["score"].ToString().Substring(7);
            playerLevel = scoreEntry["score"].ToString().Substring(4, 3);
            levelReached = scoreEntry["score"].ToString().Substring(2, 2);
            cityID = scoreEntry["score"].ToString().Substring(0, 2);
            // Matches the current user by first and last name, not by id. An existing entry gets
            // only its city updated; the other fields are left as they were.
            int index = playerLeaderBoardList.FindIndex(x => x.firstName == currentUser.firstName && x.lastName == currentUser.lastName);
            if (index >= 0)
            {
                playerLeaderBoardList[index].cityID = cityID;
            }
            else
            {
                // A parse failure on a malformed score is swallowed here, so the user is simply
                // not added to the leaderboard list.
                try
                {
                    // A new entry takes every field from this response, and the three numeric
                    // fields are parsed from the score slices.
                    playerLeaderBoardList.Add(new PlayerFbData
                    {
                        id = response["id"].ToString(),
                        firstName = response["first_name"].ToString(),
                        lastName = response["last_name"].ToString(),
                        profilePicUrl = pictureData["url"].ToString(),
                        cityID = cityID,
                        playerLevel = int.Parse(playerLevel),
                        levelReached = int.Parse(levelReached),
                        totalStarsEarned = int.Parse(totalStarsEarned)
                    });
                }
                catch (Exception)
                {
                }
            }
            // currentUser is filled from the same values, but only while the session is still
            // logged in. Its id is what CheckUserAlreadyExist compares.
            if (FB.IsLoggedIn)
            {
                currentUser.firstName = response["first_name"].ToString();
                currentUser.lastName = response["last_name"].ToString();
                currentUser.profilePicUrl = pictureData["url"].ToString();
                currentUser.cityID = cityID;
                currentUser.playerLevel = int.Parse(playerLevel);
                currentUser.levelReached = int.Parse(levelReached);
                currentUser.totalStarsEarned = int.Parse(totalStarsEarned);
                currentUser.id = response["id"].ToString();
            }
        }
    }

    public void GetFriendScore()
    {
        try
        {
            // Requests every friend's score, names and picture. As in GetScore, an exception while
            // starting the request is swallowed.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            FB.API("me/friends?fields=scores.fields(score),first_name,last_name,picture", HttpMethod.GET, GetFriendScoreCallback, parameters);
        }
        catch (Exception)
        {
        }
    }

    private void GetFriendScoreCallback(IResult result)
    {
        // Merges friend scores into playerLeaderBoardList and sorts them into city lists once. It
        // then runs the PBManager sign-in if that has not happened yet.
        if (string.IsNullOrEmpty(result.Error))
        {
            string cityText;
            string playerLevel;
            string levelReached;
            string totalStarsEarned;
            int cityIndex;
            Dictionary<string, object> response = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
            List<object> friends = response["data"] as List<object>;
            // Every friend entry in this response is checked in order.
            for (int i = 0; i < friends.Count; i++)
            {
                Dictionary<string, object> entry = friends[i] as Dictionary<string, object>;
                // Friends who have posted no score have no "scores" key and are skipped entirely.
                if (entry.ContainsKey("scores"))
                {
                    Dictionary<string, object> scores = entry["scores"] as Dictionary<string, object>;
                    Dictionary<string, object> picture = entry["picture"] as Dictionary<string, object>;
                    Dictionary<string, object> pictureData = picture["data"] as Dictionary<string, object>;
                    List<object> scoreList = scores["data"] as List<object>;
                    // Only each friend's first score entry is read.
                    Dictionary<string, object> scoreEntry = scoreList[0] as Dictionary<string, object>;
                    // Friends whose score is not exactly ten characters are skipped. This keeps
                    // the fixed-offset slicing below within bounds.
                    if (scoreEntry["score"].ToString().Length == 10)
                    {
                        // Same offsets as in GetScoreCallback. With the length fixed at ten,
                        // Substring(7, 3) and Substring(7) give the same stars field.
                        totalStarsEarned = scoreEntry["score"].ToString().Substring(7, 3);
                        playerLevel = scoreEntry["score"].ToString().Substring(4, 3);
                        levelReached = scoreEntry["score"].ToString().Substring(2, 2);
                        // For example, "1204007025" gives stars "025", player level "007", level
                        // "04" and city text "12". The parses below turn these into 25, 7 and 4.
                        cityText = scoreEntry["score"].ToString().Substring(0, 2);
                        // Removes the +10 offset from SetCityId, so "12" becomes city index 2.
                        // SortFriendsAccordingToCity uses this index to pick the city bucket.
                        cityIndex = int.Parse(cityText) - 10;
                    }
                    else
                    {
                        continue;
                    }
                    // Friends are keyed by id. A repeated fetch updates the existing entry instead
                    // of adding a duplicate.
                    int existingIndex = playerLeaderBoardList.FindIndex(x => x.id == entry["id"].ToString());
                    if (existingIndex >= 0)
                    {
                        // Friends store cityID as the bare index, such as "2", which
                        // SortFriendsAccordingToCity parses straight into its switch.
                        playerLeaderBoardList[existingIndex].cityID = cityIndex.ToString();
                        playerLeaderBoardList[existingIndex].playerLevel = int.Parse(playerLevel);
                        playerLeaderBoardList[existingIndex].levelReached = int.Parse(levelReached);
                        playerLeaderBoardList[existingIndex].totalStarsEarned = int.Parse(totalStarsEarned);
                    }
                    else
                    {
                        // New friends are appended. This list order is the order
                        // SortFriendsAccordingToCity later walks.
                        playerLeaderBoardList.Add(new PlayerFbData
                        {
                            firstName = entry["first_name"].ToString(),
                            lastName = entry["last_name"].ToString(),
                            levelReached = int.Parse(levelReached),
                            profilePicUrl = pictureData["url"].ToString(),
                            cityID = cityIndex.ToString(),
                            playerLevel = int.Parse(playerLevel),
                            id = entry["id"].ToString(),
                            totalStarsEarned = int.Parse(totalStarsEarned)
                        });
                    }
                }
            }
            // The sort into city lists runs at most once per process, because the flag is static
            // and nothing shown resets it. Later fetches refresh the leaderboard but do not add
            // anyone to the city lists again.
            if (playerLeaderBoardList.Count > 0 && !isFriendSortedAccordingToCity)
            {
                isFriendSortedAccordingToCity = true;
                SortFriendsAccordingToCity();
            }
        }        
        // The Miveria login below runs once per sign-in. It is skipped while
        // Global.skipMaintenance is set, and in that case, or once it has already run, only the
        // loading screen is hidden.
        if (! isPBFBLoginDone && ! Global.skipMaintenance)
        {
            isPBFBLoginDone = true;
            // The string "null" is the stored default meaning no account yet. When both ids still
            // hold it, this is the first account on the device, so it is recorded as both current
            // and previous.
            if (userId == "null" && PreviousUserID == "null")
            {
                PBManager.FetchAppData = false;
                userId = AccessToken.CurrentAccessToken.UserId;
                PreviousUserID = AccessToken.CurrentAccessToken.UserId;
                if (PBManager.PreviousPBLoginMode.Equals("guest"))
                {
                    removeDataForGuestProfile = true;
                    PBManager.instance.ResetDataForGuest();
                }
                else
                {
                    PBManager.instance.CheckProfileExists("fb", userId);
                }
            }
            else if (PreviousUserID != AccessToken.CurrentAccessToken.UserId && !PreviousUserID.Contains("null"))
            {                
                // A switched account gets the same wipe-then-write order as in
                // FbloginForPBCallback, followed by a Splash reload.
                ResetDataLocalyForMultipleFBAccount(true);
                Time.timeScale = 1;
                PBManager.FetchAppData = false;
                userId = AccessToken.CurrentAccessToken.UserId;
                PreviousUserID = AccessToken.CurrentAccessToken.UserId;
                Global.m_bIsRefreshFromSettings = true;
                SceneManager.LoadScene("Splash");
            }
            else
            {
                // Same account as before: only the current id is refreshed. A guest profile is
                // reset, otherwise Miveria logs in with the "fb" id.
                userId = AccessToken.CurrentAccessToken.UserId;
                if (PBManager.PreviousPBLoginMode.Equals("guest"))
                {
                    removeDataForGuestProfile = true;
                    PBManager.instance.ResetDataForGuest();
                }
                else
                {
                    // PBManager.User is replaced before CallLogin starts, so the coroutine signs
                    // in with the "fb" id that was just stored.
                    PBManager.User = new PBUser("fb", userId);
                    StartCoroutine(PBManager.instance.CallLogin());
                }
            }
        }
        else
        {
            MenuSystem.instance.loadingScreen.SetActive(false);
        }
    }

    private static bool isFriendSortedAccordingToCity = false;
    /// <summary>
    /// Appends each leaderboard entry to the city list that matches its parsed cityID, then draws
    /// the pictures if the city map or the career screen is showing.
    /// </summary>
    public void SortFriendsAccordingToCity()
    {
        int cityIndex = 0;
        for (int index = 0; index < playerLeaderBoardList.Count; index++)
        {            
            // Stops once the loop index passes totalCitiesImplemented. That is a count of cities
            // compared against a position in the list, so later entries in a longer list are not
            // sorted.
            if(index>Global.totalCitiesImplemented)
            {
                break;
            }
            // int.Parse throws on a cityID that is not a number, and the sort stops at that entry.
            cityIndex = int.Parse(playerLeaderBoardList[index].cityID);
            // cityID holds the index 0 to 23, and index n goes to list city(n+1)Friends. An index
            // outside that range matches no case, so the entry is dropped.
            switch (cityIndex)
            {
                case 0:
                    city1Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 1:
                    city2Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 2:
                    city3Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 3:
                    city4Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 4:
                    city5Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 5:
                    city6Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 6:
                    city7Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 7:
                    city8Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 8:
                    city9Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 9:
                    city10Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 10:
                    city11Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 11:
                    city12Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 12:
                    city13Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 13:
                    city14Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 14:
                    city15Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 15:
                    city16Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 16:
                    city17Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 17:
                    city18Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 18:
                    city19Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 19:
                    city20Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 20:
                    city21Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 21:
                    city22Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 22:
                    city23Friends.Add(playerLeaderBoardList[index]);
                    break;
                case 23:
                    city24Friends.Add(playerLeaderBoardList[index]);
                    break;
            }
        }
        // Pictures are drawn only when a screen that shows them is active. Otherwise the lists are
        // filled and drawn later.
        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState || MenuSystem.instance.CurrentStateID == StateID.CareerState)
        {
            SetCityFriendsUI();
        }
    }

    public void SetCityFriendsUI()
    {
        // The first city's friends are drawn only while challenge 0 is still locked. The other
        // cities are drawn unconditionally.
        if (!Global.isChallangeUnlocked[0])
        {
            // Three or fewer friends are all shown in list order. With more, three are picked at
            // random, and the list position is passed on so the name lookup finds the same friend.
            if (city1Friends.Count <= maxFriendsToBeShownPerCity)
            {
                for (int index = 0; index < city1Friends.Count; index++)
                {
                    // picParent is switched on only when some city has at least one friend to
                    // show. When every list is empty it keeps its previous state.
                    CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                    // In this branch the slot index and the list position are the same, so friend
                    // 0 fills slot index 0.
                    StartCoroutine(ConverUrlToTexture(city1Friends[index].profilePicUrl, index, 0, index));
                }
            }
            else
            {
                for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
                {
                    CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                    // GetMyrandomNum gets this city's list size, so its draws stay within this
                    // list.
                    int random = GetMyrandomNum(city1Friends.Count, randomIndex, 3);
                    StartCoroutine(ConverUrlToTexture(city1Friends[random].profilePicUrl, randomIndex, 0, random));
                }
            }
        }
        // Cities 2 to 24 repeat the first city's pattern with their own list and city indexes 1 to
        // 23, but without the challenge check. A change to one block has to be made in all of
        // them.
        if (city2Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city2Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city2Friends[index].profilePicUrl, index, 1, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city2Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city2Friends[random].profilePicUrl, randomIndex, 1, random));
            }
        }
        if (city3Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city3Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city3Friends[index].profilePicUrl, index, 2, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city3Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city3Friends[random].profilePicUrl, randomIndex, 2, random));
            }
        }
        if (city4Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city4Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city4Friends[index].profilePicUrl, index, 3, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city4Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city4Friends[random].profilePicUrl, randomIndex, 3, random));
            }
        }
        if (city5Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city5Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city5Friends[index].profilePicUrl, index, 4, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city5Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city5Friends[random].profilePicUrl, randomIndex, 4, random));
            }
        }
        if (city6Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city6Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city6Friends[index].profilePicUrl, index, 5, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city6Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city6Friends[random].profilePicUrl, randomIndex, 5, random));
            }
        }
        if (city7Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city7Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city7Friends[index].profilePicUrl, index, 6, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city7Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city7Friends[random].profilePicUrl, randomIndex, 6, random));
            }
        }
        if (city8Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city8Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city8Friends[index].profilePicUrl, index, 7, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city8Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city8Friends[random].profilePicUrl, randomIndex, 7, random));
            }
        }
        if (city9Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city9Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city9Friends[index].profilePicUrl, index, 8, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city9Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city9Friends[random].profilePicUrl, randomIndex, 8, random));
            }
        }
        if (city10Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city10Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city10Friends[index].profilePicUrl, index, 9, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city10Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city10Friends[random].profilePicUrl, randomIndex, 9, random));
            }
        }
        if (city11Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city11Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city11Friends[index].profilePicUrl, index, 10, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city11Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city11Friends[random].profilePicUrl, randomIndex, 10, random));
            }
        }
        if (city12Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city12Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city12Friends[index].profilePicUrl, index, 11, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city12Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city12Friends[random].profilePicUrl, randomIndex, 11, random));
            }
        }
        if (city13Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city13Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city13Friends[index].profilePicUrl, index, 12, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city13Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city13Friends[random].profilePicUrl, randomIndex, 12, random));
            }
        }
        if (city14Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city14Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city14Friends[index].profilePicUrl, index, 13, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city14Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city14Friends[random].profilePicUrl, randomIndex, 13, random));
            }
        }
        if (city15Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city15Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city15Friends[index].profilePicUrl, index, 14, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city15Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city15Friends[random].profilePicUrl, randomIndex, 14, random));
            }
        }
        if (city16Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city16Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city16Friends[index].profilePicUrl, index, 15, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city16Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city16Friends[random].profilePicUrl, randomIndex, 15, random));
            }
        }
        if (city17Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city17Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city17Friends[index].profilePicUrl, index, 16, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city17Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city17Friends[random].profilePicUrl, randomIndex, 16, random));
            }
        }
        if (city18Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city18Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city18Friends[index].profilePicUrl, index, 17, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city18Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city18Friends[random].profilePicUrl, randomIndex, 17, random));
            }
        }
        if (city19Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city19Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city19Friends[index].profilePicUrl, index, 18, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city19Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city19Friends[random].profilePicUrl, randomIndex, 18, random));
            }
        }
        if (city20Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city20Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city20Friends[index].profilePicUrl, index, 19, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city20Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city20Friends[random].profilePicUrl, randomIndex, 19, random));
            }
        }
        if (city21Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city21Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city21Friends[index].profilePicUrl, index, 20, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city21Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city21Friends[random].profilePicUrl, randomIndex, 20, random));
            }
        }
        if (city22Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city22Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city22Friends[index].profilePicUrl, index, 21, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city22Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city22Friends[random].profilePicUrl, randomIndex, 21, random));
            }
        }
        if (city23Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city23Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city23Friends[index].profilePicUrl, index, 22, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city23Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city23Friends[random].profilePicUrl, randomIndex, 22, random));
            }
        }
        if (city24Friends.Count <= maxFriendsToBeShownPerCity)
        {
            for (int index = 0; index < city24Friends.Count; index++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                StartCoroutine(ConverUrlToTexture(city24Friends[index].profilePicUrl, index, 23, index));
            }
        }
        else
        {
            for (int randomIndex = 0; randomIndex < maxFriendsToBeShownPerCity; randomIndex++)
            {
                CitySelectionState.instance.fbFriendUI.picParent.SetActive(true);
                int random = GetMyrandomNum(city24Friends.Count, randomIndex, 3);
                StartCoroutine(ConverUrlToTexture(city24Friends[random].profilePicUrl, randomIndex, 23, random));
            }
        }
    }

    /// <summary>
    /// Draws up to cityfriendcount times for an index not already taken in this city, so the three
    /// slots of one city try to get different friends.
    /// </summary>
    private int GetMyrandomNum(int cityfriendcount, int index, int maxcityfrinds)
    {
        // Tries at most cityfriendcount draws. With 5 friends and two already taken, each draw has
        // a 3 in 5 chance of landing on a free position.
        for (int i = 0; i < cityfriendcount; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so the result runs from 0 to
            // cityfriendcount - 1 and is always a valid list position.
            randomnum = UnityEngine.Random.Range(0, cityfriendcount);
            if (!cityfriend.Contains(randomnum))
            {
                cityfriend.Add(randomnum);
                break;
            }
        }
        // The taken set is cleared after the last slot of a city, index maxcityfrinds - 1, so the
        // next city starts fresh. This holds only if callers ask for slots 0, 1 and 2 in order.
        if (index == maxcityfrinds - 1)
        {
            cityfriend.Clear();
        }
        // If every draw hit a taken index, the last draw is returned anyway.
        return randomnum;
    }


    private void SetCityId()
    {
        // Adds 10 to the zero-based city index so the id always takes two digits, from "10" for
        // city 0 to "33" for city 23. GetFriendScoreCallback subtracts the same 10 again.
        currentCityId = (Global.LatestUnlockedCityID + 10).ToString();
    }

    public bool CheckPermission()
    {
        // Returns true as soon as publish_actions appears among the current token's permissions,
        // and false otherwise.
        foreach (string perm in AccessToken.CurrentAccessToken.Permissions)
        {
            if (perm == "publish_actions")
            {
                return true;
            }
        }
        return false;
    }
    private void SetPrefixString()
    {
        // Pads the level to two digits: a one-digit level gets a leading "0" and a two-digit one
        // gets nothing. Other lengths match no case, so the prefix keeps its earlier value.
        switch (Global.latestLevelUnlocked[Global.LatestUnlockedCityID].ToString().Length)
        {
            case 1:
                levelReachedPrefix = "0";
                break;
            case 2:
                levelReachedPrefix = string.Empty;
                break;
        }
        // Pads the star count to three digits, for example 5 becomes "005" and 25 becomes "025".
        // PostScore relies on this to reach its ten-character length.
        switch (CitySelectionState.instance.CalculateStarsAchieved(Global.LatestUnlockedCityID).ToString().Length)
        {
            case 1:
                starsEarnedPrefix = "00";
                break;
            case 2:
                starsEarnedPrefix = "0";
                break;
            case 3:
                starsEarnedPrefix = string.Empty;
                break;
        }
        // Pads the player level to three digits in the same way, for example 7 becomes "007".
        switch (PlayerExperience.PL.ToString().Length)
        {
            case 1:
                playerLevelPrefix = "00";
                break;
            case 2:
                playerLevelPrefix = "0";
                break;
            case 3:
                playerLevelPrefix = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Runs as a coroutine per picture, so downloads finish in any order. Each call writes only its
    /// own slot, chosen from cityIndex and index, so the order does not matter.
    /// </summary>
    public IEnumerator ConverUrlToTexture(string url, int index, int cityIndex, int randomIndex)
    {
        // Starts the download and suspends the coroutine until it finishes. The slot is written
        // only after that.
        WWW www = new WWW(url);
        yield return www;
        // picIndex is worked out here but not used below; the slot comes from profilePicIndex.
        int picIndex = index + cityIndex * maxFriendsToBeShownPerCity;
        if (picIndex % maxFriendsToBeShownPerCity == 0)
        {
            picIndex += 2;
        }
        else if (picIndex % maxFriendsToBeShownPerCity == 2)
        {
            picIndex -= 2;
        }
        // name stays empty for a city index outside 0 to 23, because no case then sets it.
        string name = string.Empty;
        // Each city owns three consecutive picture slots starting at 3 * cityIndex, so city 2 uses
        // slots 6, 7 and 8.
        int profilePicIndex = 3 * cityIndex;
        switch (cityIndex)
        {
            case 0:
                name = city1Friends[randomIndex].firstName + " " + city1Friends[randomIndex].lastName;
                // Names longer than 11 characters become their first 7 characters plus "...",
                // which is 10 characters. For example "Alexandra Smith" becomes "Alexand...".
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            // Each later case repeats the first city's lookup and shortening rule with its own
            // list. randomIndex must be a valid position in that list.
            case 1:
                name = city2Friends[randomIndex].firstName + " " + city2Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 2:
                name = city3Friends[randomIndex].firstName + " " + city3Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 3:
                name = city4Friends[randomIndex].firstName + " " + city4Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 4:
                name = city5Friends[randomIndex].firstName + " " + city5Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 5:
                name = city6Friends[randomIndex].firstName + " " + city6Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 6:
                name = city7Friends[randomIndex].firstName + " " + city7Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 7:
                name = city8Friends[randomIndex].firstName + " " + city8Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 8:
                name = city9Friends[randomIndex].firstName + " " + city9Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 9:
                name = city10Friends[randomIndex].firstName + " " + city10Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 10:
                name = city11Friends[randomIndex].firstName + " " + city11Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 11:
                name = city12Friends[randomIndex].firstName + " " + city12Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 12:
                name = city13Friends[randomIndex].firstName + " " + city13Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 13:
                name = city14Friends[randomIndex].firstName + " " + city14Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 14:
                name = city15Friends[randomIndex].firstName + " " + city15Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 15:
                name = city16Friends[randomIndex].firstName + " " + city16Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 16:
                name = city17Friends[randomIndex].firstName + " " + city17Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 17:
                name = city18Friends[randomIndex].firstName + " " + city18Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 18:
                name = city19Friends[randomIndex].firstName + " " + city19Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 19:
                name = city20Friends[randomIndex].firstName + " " + city20Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 20:
                name = city21Friends[randomIndex].firstName + " " + city21Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 21:
                name = city22Friends[randomIndex].firstName + " " + city22Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 22:
                name = city23Friends[randomIndex].firstName + " " + city23Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;
            case 23:
                name = city24Friends[randomIndex].firstName + " " + city24Friends[randomIndex].lastName;
                if (name.Length > 11)
                {
                    name = name.Substring(0, 7) + "...";
                }
                break;

        }

        // Slots are filled in reverse: index 2 takes the city's first slot and index 0 its last.
        // The first friend therefore shows in the rightmost slot of the three.
        if (index == 2)
        {
            CitySelectionState.instance.fbFriendUI.name[profilePicIndex].text = name;
            // The slot's parent and its picture are both switched on before the texture is set, so
            // a hidden slot appears once its download completes.
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex].transform.parent.gameObject.SetActive(true);
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex].gameObject.SetActive(true);
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex].texture = www.texture;
        }
        else if (index == 1)
        {
            CitySelectionState.instance.fbFriendUI.name[profilePicIndex + 1].text = name;
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex + 1].transform.parent.gameObject.SetActive(true);
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex + 1].gameObject.SetActive(true);
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex + 1].texture = www.texture;
        }
        else if (index == 0)
        {
            CitySelectionState.instance.fbFriendUI.name[profilePicIndex + 2].text = name;
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex + 2].transform.parent.gameObject.SetActive(true);
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex + 2].gameObject.SetActive(true);
            CitySelectionState.instance.fbFriendUI.profilePics[profilePicIndex + 2].texture = www.texture;
        }
    }

    /// <summary>
    /// Picks a random number in [min, max) that is recorded as used. When all max values are used,
    /// the record is cleared.
    /// </summary>
    private int GetRandomNo(int min, int max)
    {
        int randomNumber = UnityEngine.Random.Range(min, max);
        if (!textID.Contains(randomNumber))
        {
            textID.Add(randomNumber);
        }
        else
        {
            if (textID.Count == max)
            {
                textID.Clear();
            }
            // The result of this retry is not used; the method returns the repeated number.
            GetRandomNo(0, max);
        }
        return randomNumber;
    }

    /// <summary>
    /// Clears all local progress when a different account signs in. Values that belong to the
    /// device or install rather than to the account are copied out first, PlayerPrefs.DeleteAll()
    /// is called, and then they are written back. Any value read after DeleteAll comes back as its
    /// default, so new values to keep must be captured above that call.
    /// </summary>
    public void ResetDataLocalyForMultipleFBAccount(bool shouldClearAppState)
    {   
        // Daily quest data is deleted through its handler, when one exists, before any values are
        // copied.
        if(DailyQuestServerHandler.Instance)
        {
            DailyQuestServerHandler.Instance.DeleteDatasOnResetGame();
        }

        // The permission state is captured before the wipe, because it may be stored in
        // PlayerPrefs. It is applied again near the end.
        if (NukePermissionGranter.isGrantedWriteExternalStoragePermission || NukePermissionGranter.isNeverAskWriteExternalStoragePermission)
        {
            if (NukePermissionGranter.isGrantedGetAccountsPermission || NukePermissionGranter.isNeverAskGetAccountsPermission)
            {
                ServerDataHandler.isPermissionGranted = true;
            }
        }
        // From here to the DeleteAll call, every value that should outlive the wipe is copied into
        // a local.
        bool isGoogleplayLoggedinOnceValue = Global.isGoogleplayLoggedinOnce;
        bool setlanguageOnceValue = Global.setlanguageOnce;
        // gameTimer is set to zero, not kept.
        MenuSystem.gameTimer = 0;
        // The downloaded-city flags are copied element by element, so the wipe cannot change the
        // copy.
        bool[] citiesDownloadedCopy = new bool[Global.citiesDownloaded.Length];
        for (int i = 0; i < citiesDownloadedCopy.Length; i++)
        {
            citiesDownloadedCopy[i] = Global.citiesDownloaded[i];
        }
        bool isFreshUserAwardedWithGemsCopy = Global.isFreshUserAwardedWithGems;
        bool isFirstLaunchCopy = Global.IsFirstLaunch;

        // Ad timer state is copied so that ad timing carries over to the new account.
        bool isResetFreeSpinAdTimerStarted = AdManager.isTimerStartedForCruseRoyalFreeSpin;
        string startTimeForResetFreeSpinAdStrCopy = AdManager.startTimeForResetFreeSpinAdStr;

        string startTimeForCappedTVAdStrCopy = AdManager.startTimeForCappedTVAdStr;
        bool isCappedTVTimerStarted =AdManager.isTimerStartedForCappedTV;

        bool isFirstSpinDoneThenResetForAdCopy =Global.isFirstSpinDoneThenResetForAd;

        //save values for new owplay sdk
        bool loadOwGeneric = Global.ow_engagement_1;
        bool loadOwFTUE = Global.ow_engagement_2;
        bool loadOwCalendadr = Global.ow_engagement_3;        

        //---------caching prevoius user id
        string prevousUserIDCopy = PreviousUserID;

        GoogleCloudSave.isSaveDataCalled = false;
        bool SFXFlag = Global.isSfxOn;
        bool BGFlag = Global.isBGMusicOn;
        // The previous login mode is kept, so the guest checks in the login callbacks still see
        // the mode used before the wipe.
        string previousPBMode = PBManager.PreviousPBLoginMode;
        // The daily bonus timers are loaded before copying, so the copy holds stored values rather
        // than whatever is in memory.
        Global.LoadDailyBonus();
        string[] dailyBonusCopy = new string[Global.dailyBonusTimer.Length];
        for (int i = 0; i < dailyBonusCopy.Length; i++)
        {
            dailyBonusCopy[i] = Global.dailyBonusTimer[i];
        }
        // Daily reward progress, payer type and purchase count are kept, so they carry over to the
        // new account on this device.
        int userCurrentDayInGameCopy = DailyRewardSystem.userCurrentDayInGame;
        string dateInitializedCopy = PlayerPrefs.GetString("DateInitialized");
        DateTime firstLaunchDateCopy = DailyRewardSystem.firstLaunchDate;
        bool isRewardClaimedCopy = DailyRewardSystem.isRewardClaimed;
        DateTime lastTimeUserArrivedCopy = DailyRewardSystem.lastTimeUserArrived;
        TypeOfPayer typeOfPayerCopy = InAppPurchaseScript.typeOfPayer;
        int noOfPurchasesDoneCopy = Global.noOfPurchasesDone;
        // Converter timers and cooldown flags are kept in the same way.
        DateTime converterTimerStaredTimeCopy = CoinToGemConverter.ConverterTimerStaredTime;
        DateTime converterTimerEndTimeCopy = CoinToGemConverter.ConverterTimerEndTime;
        bool isCoolDownPeriodOnCopy = CoinToGemConverter.IsCoolDownPeriodOn;
        bool canClaimConvertedRewardCopy = CoinToGemConverter.CanClaimConvertedReward;
        // Party bus progress, the ad count, session and analytics counters, and spending figures
        // are also carried over.
        int partyBusLevelCopy = Global.partyBusLevel;
        int noOfPartyBusRewaredCopy = Global.noOfPartyBusRewared;
        int noOfPartyBusFundedCopy = Global.noOfPartyBusFunded;
        bool isSpaceStreetAllLevelsCompletedCopy = Global.IsSpaceStreetAllLevelsCompleted;
        bool IsPartyBusInfoOnBoardingDoneCopy = Global.IsPartyBusInfoOnBoardingDone;
        int totalAdsViewedCountCopy = AdManager.TotalAdsViewedCount;
        string firstLaunchDateCopyStr = Global.FirstLaunchDate;
        int sessionCountCopy = Global.SessionCount;
        int challengeCountForAnalyticsCopy = Global.challengeCountForAnalytics;
        int totalOffersCompletedCopy = Global.totalOffersCompleted;
        int statPastaLevelCopy = Global.statPastaLevel;
        int totalPartiesStartedCopy = Global.totalPartiesStarted;
        IapData iapDataCopy = PBManager.instance.pBGameData.iapData;
        int totalChallengesBoughtinCopy = Global.totalChallengesBoughtin;
        string LastPartyStartTimeCopy = Global.LastPartyStartTime;
        string lastPartyClaimTimeCopy = Global.lastPartyClaimTime;
        float totalUsdSpentOnIapCopy = Global.totalUsdSpentOnIap;
        // Everything from here on must restore a captured value or set a fresh default. Anything
        // not handled stays cleared.
        PlayerPrefs.DeleteAll();

        // Restoring starts here: each captured local is written back to its owner.
        AdManager.TotalAdsViewedCount = totalAdsViewedCountCopy;
        Global.FirstLaunchDate = firstLaunchDateCopyStr;
        Global.SessionCount = sessionCountCopy;
        Global.challengeCountForAnalytics = challengeCountForAnalyticsCopy;
        Global.totalOffersCompleted = totalOffersCompletedCopy;
        Global.statPastaLevel = statPastaLevelCopy;
        Global.totalPartiesStarted = totalPartiesStartedCopy;
        PBManager.instance.pBGameData.iapData = iapDataCopy;
        Global.totalChallengesBoughtin = totalChallengesBoughtinCopy;
        Global.LastPartyStartTime = LastPartyStartTimeCopy;
        Global.lastPartyClaimTime = lastPartyClaimTimeCopy;
        Global.totalUsdSpentOnIap = totalUsdSpentOnIapCopy;
        Global.IsPartyBusInfoOnBoardingDone = IsPartyBusInfoOnBoardingDoneCopy;
        Global.IsSpaceStreetAllLevelsCompleted = isSpaceStreetAllLevelsCompletedCopy;
        Global.partyBusLevel = partyBusLevelCopy;
        Global.noOfPartyBusRewared = noOfPartyBusRewaredCopy;
        Global.noOfPartyBusFunded = noOfPartyBusFundedCopy;
        CoinToGemConverter.IsCoolDownPeriodOn = isCoolDownPeriodOnCopy;
        CoinToGemConverter.CanClaimConvertedReward = canClaimConvertedRewardCopy;
        CoinToGemConverter.ConverterTimerStaredTime = converterTimerStaredTimeCopy;
        CoinToGemConverter.ConverterTimerEndTime = converterTimerEndTimeCopy;
        Global.noOfPurchasesDone = noOfPurchasesDoneCopy;
        InAppPurchaseScript.typeOfPayer = typeOfPayerCopy;
        DailyRewardSystem.firstLaunchDate = firstLaunchDateCopy;
        // This key is written straight to PlayerPrefs rather than through a property, because it
        // was read the same way.
        PlayerPrefs.SetString("DateInitialized", dateInitializedCopy);
        DailyRewardSystem.userCurrentDayInGame = userCurrentDayInGameCopy;
        DailyRewardSystem.isRewardClaimed = isRewardClaimedCopy;
        DailyRewardSystem.lastTimeUserArrived = lastTimeUserArrivedCopy;
        // Each timer is restored in memory and then saved again per slot, so it survives the wipe
        // on disk too.
        for (int i = 0; i < dailyBonusCopy.Length; i++)
        {
            Global.dailyBonusTimer[i] = dailyBonusCopy[i];
            Global.SaveDailyBonus(i);
        }
        // Upgrade and mission state are reset, not restored.
        UpgradeManager.ResetUpgradeLevel();
        UpgradeManager.ResetObject();
        MissionSystemManager.ResetMissions();
        PBManager.PreviousPBLoginMode = previousPBMode;
        Global.isSfxOn = SFXFlag;
        Global.isBGMusicOn = BGFlag;

        Global.ow_engagement_1 = loadOwGeneric;
        Global.ow_engagement_2 = loadOwFTUE;
        Global.ow_engagement_3 = loadOwCalendadr;
        // Puts the old account's id back. The login callback that called this method replaces it
        // with the new id straight after.
        PreviousUserID = prevousUserIDCopy;
        Global.isFirstSpinDoneThenResetForAd = isFirstSpinDoneThenResetForAdCopy;

        AdManager.isTimerStartedForCruseRoyalFreeSpin = isResetFreeSpinAdTimerStarted;
        AdManager.startTimeForCappedTVAdStr = startTimeForCappedTVAdStrCopy;
        AdManager.isTimerStartedForCappedTV = isCappedTVTimerStarted;
        AdManager.startTimeForResetFreeSpinAdStr = startTimeForResetFreeSpinAdStrCopy;


        Global.IsFirstLaunch = isFirstLaunchCopy;
        Global.isFreshUserAwardedWithGems = isFreshUserAwardedWithGemsCopy;
        

        // Writes each flag back to PlayerPrefs and reads it again, so memory matches what is
        // stored.
        for (int i = 0; i < citiesDownloadedCopy.Length; i++)
        {
            PlayerPrefsX.SetBool("citiesDownloaded" + i, citiesDownloadedCopy[i]);
            Global.citiesDownloaded[i] = PlayerPrefsX.GetBool("citiesDownloaded" + i);
        }
        Game.SaveBundleVersionAfterReset();
        Global.setlanguageOnce = setlanguageOnceValue;
        Global.isGoogleplayLoggedinOnce = isGoogleplayLoggedinOnceValue;

        // The mission and achievement loaded flags are cleared, and allLevelComplete is set to
        // false.
        NewMissionManager.isMissionLoaded = false;
        CustomAchievementsManager.isAchievementsLoaded = false;
        Global.allLevelComplete = false;
        // Achievements are cleared in memory before LoadCustomAchievements. After the wipe the
        // load finds no saved data, so they would otherwise keep the old account's progress.
        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
        {
            CustomAchievementsManager.customAchievements[i].isUnlocked = false;
            CustomAchievementsManager.customAchievements[i].isClaimed = false;
            CustomAchievementsManager.customAchievements[i].currentProgress = 0;
        }

        CustomAchievementsManager.LoadCustomAchievements();
        NotificationManager.firedChallengeNotification1 = false;
        NotificationManager.firedChallengeNotification2 = false;
        if (MenuSystem.CheckInternetConnection())
        {
            GooglePlayServices.isLoadCalled = true;
        }
        GooglePlayServices.isResetDone = true;
        Global.isGamePlayState = false;
        // A zero baseline makes the next GetFriendsCallback record the new account's friend count
        // instead of paying it out as invites.
        initialFriendsCount = 0;
        PlayerExperience.PX = 0;
        PlayerExperience.PL = 1;
        PlayerExperience.lastTarget = UpgradeManager.playerXP.initialTarget;
        // From here on, per-level and lifetime gameplay counters and achievement flags are set to
        // their starting values instead of being carried over.
        Global.noOfPastaServedInALevel = 0;
        Global.totalNoOfRedPastaServed = 0;
        Global.noOfCheeseCakeServedInALevel = 0;
        Global.noOfCustomerWhoPayedTipInALevel = 0;
        Global.isCustomerLost = false;
        Global.noOfCoffeeServedIn3Seconds = 0;
        Global.noOfCoffeeServedIn5Seconds = 0;
        Global.noOfCustomersLostInALevel = 0;
        Global.totalTipRecievedInALevel = 0;
        Global.totalNumberOfRedPastaSauceBurnt = 0;
        Global.discardDishesIntoDustbinInALevel = 0;
        Global.noOfLevelCompletedInADay = 0;
        Global.isDishBurned = false;
        UpgradeManager.extraTipAmount = 0;
        Global.noOfHappyCustomer = 0;
        Global.isEarningDifferenceFromTargetIs200 = false;
        Global.isEarnedFromStoreFreeSection = false;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutively = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerTapas = 0;
        Global.NoOfCucumberFrescaServed = 0;
        Global.noOfCustomerServedWearingGlasses = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ = 0;
        Global.totalNoOfCoffeeServed = 0;
        Global.totalNoCustomersLost = 0;
        Global.totalNoOfDishesBurned = 0;
        Global.totalCoinsEarnedThroughoutTheGame = 0;
        Global.totalTipsEarned = 0;
        Global.noOfDaysPlayerPlayed = 0;
        Global.totalCoinsSpent = 0;
        Global.totalGemsSpent = 0;
        Global.totalNoOfTimesLevelFailed = 0;
        Global.totalCoinsCollectedFromDailyReward = 0;
        Global.totalGemsCollectedFromDailReward = 0;
        Global.totalNoOfDrinksServed = 0;
        Global.totalNoOfChickenWingsServed = 0;
        Global.totalNoOfCustomersServed = 0;
        Global.noOfLevelClearedWithoutBurningDishInARow = 0;
        Global.totalCoinsCollectedByCompletingTask = 0;
        Global.noOfAnyLevelClearedWithoutLosingCustomer = 0;
        Global.isdifferentPizzaOnTableTop = false;
        Global.noOfLemonIcedTeaServedIn7Seconds = 0;
        Global.upgradeCostForMission = 0;
        Global.isPastasInAllPlates = false;
        Global.isMainDishMadeInKitchen = false;
        Global.isDishDumpInDustbinWhileEarningZero = false;
        Global.noOfPizzaServedIn5Seconds = 0;
        Global.noOfPizzaServedIn10Seconds = 0;
        Global.noOfChickenWingsServedIn8Seconds = 0;
        Global.TotalNoOfPeachIcedTeaServed = 0;
        Global.noOfChocolateTruffleServedInALevel = 0;
        Global.noOfChocolateTruffleOrderedInALevel = 0;
        Global.totalNoOfChocolateTruffleServed = 0;
        Global.noOfQuesadillaServedIn4Seconds = 0;
        Global.noOfSmoothiesServedIn7Seconds = 0;
        Global.noOfQuesadillaServedIn10Seconds = 0;
        Global.noOfChimichangaServedIn6Seconds = 0;
        Global.isCollectMoneyOf4PeopleFromLeftToRight = false;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevel = false;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInCity4 = false;
        Global.isFillTheTabletopWithDifferentDishes = false;
        Global.isFillTheTabletopWithDifferentAsianDishes = false;
        Global.isCollectTipFromEveryCustomer = false;
        Global.isCollectTipFromEveryCustomerInMexican = false;
        Global.isCollectTipFromEveryCustomerInTapas = false;
        Global.isCollectTipFromEveryCustomerInSpaceStreet = false;
        Global.leaveBurntMealMoreThanAMinute = false;
        Global.noOfCustomersGaveTipInALevel = 0;
        Global.isCustomerWentSad = false;
        Global.noOfKidServedInALevel = 0;
        Global.isEveryBakeryAppUpgrdToLv1 = false;
        Global.noOfCakeServedIn5Seconds = 0;
        Global.noOfHotCholteServedIn5sec = 0;
        Global.TotalNoOfCoinsCollectedFromRTtoLT = 0;
        Global.TotalNoOfCakesServedIn8Sec = 0;
        Global.isdifferentCakeOnTableTop = false;
        Global.isdifferentCakeOnTableTop = false;
        Global.NoOfSandwichWithCheesServedInSandwichStreet = 0;
        Global.TotalNoOfSandWichServedIn3Sec = 0;
        Global.totalNoOfDrinksServed = 0;
        Global.noOfKidServedInALevel = 0;
        Global.TotalNoOfSandWichServedIn3Sec = 0;
        Global.isGrillEmptyFor5Sec = false;
        Global.is4CoinsPickedInASec = false;
        Global.isSandwichMadewithAllIngredients = false;
        Global.CookiesCount = 8;
        Global.noOfCookiesServed = 0;
        Global.NoOfMainDishesServedInSandwichStreet = 0;
        Global.NoOfSandwichWithCheesServedInSandwichStreet = 0;
        Global.noOfKidServedInSandwichStreetALevel = 0;
        Global.totalNoOfDrinksServedInSandwichStreet = 0;
        Global.isCustomerWentSad = false;
        Global.waffleKeepOnTableTimeInSec = 0;
        Global.noOfKidServedInALevel = 0;
        Global.totalNoOfWaffleServed = 0;
        Global.totalNoOfCakeBaked = 0;
        Global.RepetALevelRightAfterPlayingIt = 0;
        Global.noOfCakeServedWithCherry = 0;
        Global.noOfGreenTeaServedIn8Seconds = 0;
        Global.noOfTofuServedIn7Seconds = 0;
        Global.noOfPuddingServedIn2Seconds = 0;
        Global.customersComingOrederInAsianStreat = 0;
        Global.isCollectTipFromEveryCustomerInAsian = false;
        // Index 0 is skipped, so the first city stays unlocked after the reset.
        for (int i = 1; i < Global.citiesUnlocked.Length; i++)
        {
            Global.citiesUnlocked[i] = false;
        }
        Global.isCollectTipFromEveryCustomerInBBQ = false;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ = 0;
        Global.NoOfCucumberFrescaServed = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerTapas = 0;
        Global.NoOfBBQPorkChopServed = 0;
        Global.noOfBBQCornDogsServe3In6Seconds = 0;
        Global.noOfBBQPork_N_ZucchiniServedIn10Seconds = 0;
        Global.noOfBBQRootBeersServe3In6Seconds = 0;
        Global.noOfBBQMac_N_CheeseServe3In6Seconds = 0;
        Global.noOfBreakfastCustomerServeIn1Seconds = 0;
        Global.noOfBreakfast2EggsServeIn3Seconds = 0;
        Global.noOfBreakfast2PancakeServeIn7Seconds = 0;
        Global.noOfBreakfast2JuiceServeIn2Seconds = 0;
        Global.noOfBreakfast4SausageServeIn6Seconds = 0;
        Global.noOfBreakfastCoinsCollectFrom5CustomerIn5Seconds = 0;
        Global.noOfWomenServedInALevelBreakFast = 0;
        Global.isFillTheTabletopWithDifferentDishesInBreakfastCity = false;
        Global.isBreakfastEggPanEmptyFor6Sec = false;
        Global.sausageKeepOnTableTimeInSec = 0;
        Global.NoOfBreakfastPanCakeServed = 0;
        Global.NoOfBreakfastIngredientsServed = 0;
        Global.BreakfastDanishPastryUnlock = 0;
        Global.PancakeUnlocked = 0;
        Global.BaconUnlocked = 0;
        Global.SausageUnlocked = 0;
        Global.BakedBeanUnlocked = 0;
        Global.NoOfCornPancakeServed = 0;
        Global.NoOfCustomersServedInBreakfast = 0;
        Global.isAutoCookerEnabledForBreakfast = false;
        Global.isAutoCookerPurchasedForBreakFast = false;
        Global.isAutoCookerUnlockedForBreakFast = false;
        Global.isAutoCookerPurchasedTimerEndBreakFast = false;
        Global.isLevelCompleteUsingOneTableTop = false;
        Global.noOfWaffleStreetWaffleServe3In3Seconds = 0;
        Global.noOfRedVelvetHotChocolateServe3In3Seconds = 0;
        Global.noOfWaffleMade3In7Seconds = 0;
        Global.isAutoCookerEnabledForIceCream = false;
        Global.isAutoCookerPurchasedForIceCream = false;
        Global.isAutoCookerUnlockedForIceCream = false;
        Global.isAutoCookerPurchasedTimerEndIceCream = false;
        Global.noOfServe3BubbleTeasIn5Seconds = 0;
        Global.isMake3PortionsOfBobaPearlsWithoutReleasingYourFinger = false;
        CustSupport.isCityUnlockedUsingCustomerSupport = false;
        Global.NoOfCodServed = 0;
        Global.NoOfCrumpetServed = 0;
        Global.NoOfCherryTartServed = 0;
        for (int i = 1; i < Global.citiesUnlocked.Length; i++)
        {
            Global.citiesUnlocked[i] = false;
        }
        Global.noOfStartSteakServedIn4Seconds = 0;
        Global.noOfStartSteakServedIn10Seconds = 0;
        Global.noOfAstroBurritoServedIn6Seconds = 0;
        Global.noOfNeutronZingServedIn7Seconds = 0;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInSpaceStreet = false;
        Global.isCollectMoneyOf4PeopleFromLeftToRightSpaceStreet = false;
        // The stars per level are cleared, and Global.ResetFlurryData runs next.
        Global.levelAllStars.Clear();
        Global.ResetFlurryData();
        Global.isSfxOn = true;
        Global.isBGMusicOn = true;
        // Pitch, pause, challenge and seasonal event flags go back to their starting values.
        PitchSystem.canShowStarterPack = false;
        PitchSystem.CanShowCityUnlockedPitch = false;
        PitchSystem.IsStarterPackTimerEnded = false;
        PitchSystem.IsStarterPackTimerStarted = false;
        PitchSystem.IsStarterPackShown = false;
        PauseMenuState.isGamePause = false;
        CitySelectionState.isChallengeTimerEnd = false;
        CitySelectionState.isChallengeOverPopUpShown = false;
        SeasonalEventManager.isSeasonalEventRunning = false;
        SeasonalEventManager.IsSeasonalEventClicked = 0;
        // Every city goes back to level 1. PostScore subtracts 1 from this value, so the level
        // reached starts at 0.
        for (int i = 0; i < Global.latestLevelUnlocked.Length; i++)
        {
            Global.latestLevelUnlocked[i] = 1;
        }
        // The language setting is reset after setlanguageOnce was restored above.
        SettingScript.ResettingLanguage();
        Global.LoadCurrentLevelOfCities();
        PauseMenuState.isGamePause = false;
        if (ServerDataHandler.isPermissionGranted)
        {
            NukePermissionGranter.isGrantedWriteExternalStoragePermission = true;
            NukePermissionGranter.isGrantedGetAccountsPermission = true;
        }
        // The first-run tutorial flags are restored from the temp container, so finished tutorials
        // are not shown again after the wipe.
        Global.IsFTUE028_WhiteSaucePastaFTUEDone = Global.ftue_temp_container[1];
        Global.IsFTUE029_L2_FTUETapOnPizzaBase_Done = Global.ftue_temp_container[2];
        Global.IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done = Global.ftue_temp_container[3];
        DailyRewardSystem.firstLaunchDate = DateTime.Now;
        // Segment flags are restored from their temp copies. The copies are set wherever a segment
        // event fires, so those events are not sent twice.
        for (int i = 0; i < Global.seg_container.Length; i++)
        {
            Global.seg_container[i] = Global.seg_temp_container[i];
        }
        GameData.isAllGameDataInit = false;
        // Cloud app-state entries and the purchase count are cleared only when the caller asks,
        // after the restore above has put the count back.
        if (shouldClearAppState)
        {
            if (PBManager.appStateSavedInCloud != null)
            {
                PBManager.appStateSavedInCloud.entries.Clear();
            }
            Global.noOfPurchasesDone = 0;
        }
    } 
}
