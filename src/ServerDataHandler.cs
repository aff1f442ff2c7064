/*
 * Runs a splash and loading screen. Start handles version, permission and tutorial flags, then
 * repeats InvokeGameLoad until a storage-permission choice lets LoadData fill the game config.
 * That config comes from a cached text file in the persistent data path or, when none exists, from
 * a bundled resource that is first written there. Ad config takes a similar cache-or-bundle path,
 * gated by a day count against a saved date. Update watches shared static flags (progressCounter,
 * isInterrupted, shouldWaitForLoad), marks loading done via ChangeScene and routes the back key.
 * SetFBUI then swaps the loading visuals for login buttons, and GuestLogin or LoadNextScene move
 * on; each branch appends a numeric marker to reachedCounter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.IO;
using System.Text;
using AdAssemblyCSharp;
using ConfigCSharp;
using DravaRio;
using Miveria;
using ArabicSupport;
using Facebook.Unity;

public class ServerDataHandler : MonoBehaviour
{
    public GameObject[] cloudObj;
    /// <summary>
    /// Set in Awake only while still null, so the first instance to wake stays the one that static
    /// callers and GuestLogin reach through instance.
    /// </summary>
    public static ServerDataHandler instance;

    public GameObject additionalPermissionPopup;

    public GameObject permissionPopup;

    public GameObject internetConnectionPopup;

    public string flurryIDAndroid;

    public string flurryIDOnePlay;

    public string flurryIDOpera;

    public string flurryIDPlayPhone;

    public string flurryIDIOS;

    public string flurryIDWindowsPhone;

    public string flurryID;

    public LoadingTextData loadingTextData;

    public string noInternetConnectionText;

    public Text loadingText;

    public int applicationCurrentVersionCode;

    public string success;

    public string box;

    /// <summary>
    /// Static, so it outlives scene loads; Update compares it against currentProgressionCounter to
    /// decide when to start StartProgress, and OnClickRetry zeroes it.
    /// </summary>
    public static float progressCounter = 0;
    /// <summary>
    /// Once this becomes non-null, Update calls CallFindByDocID a single time, guarded by
    /// callbucketDetail.
    /// </summary>
    public static ServerData.BucketDetail bucketDetail = null;
    bool callbucketDetail = false;
    public string buildVersionNumber = "1.0.1.0";
    public int max = 2;
    public int offSet = 1;
    public Text tiptxt;
    private int loadingTextCount = 0;
    private float loadingBarIncrement;
    [HideInInspector]
    public bool isShowLoadingText = false;
    /// <summary>
    /// Starts at 0.1 so StartProgress cannot fire until progressCounter reaches at least 0.1; after
    /// that it tracks the last progressCounter value seen.
    /// </summary>
    private float currentProgressionCounter = 0.1f;
    private bool loadGame = true;
    private bool run = true;
    [HideInInspector]
    public bool loadFromPersistentPath = true;

    /// <summary>
    /// Day stamp for the ad config refresh check; LoadDay reads it from PlayerPrefs, and
    /// LoadOfflineAdConfig and ShowInternetConnectionPopup overwrite it.
    /// </summary>
    public static DateTime savedDate;
    public string sceneName = "MainMenu";
    private bool isSceneLoaded;
    private static bool isLoadAdFromServer = false;
    public static bool isPermissionGranted = false;
    private bool isPermissionPopUpCloseClicked;

    public GameObject facebookButton;
    public GameObject facebookButtonParent;
    public GameObject loadingAnimatorObject;
    public GameObject loadingTipsObject;
    public Text fbLoginGemText;
    public Text fbLoginCoinText;
    public string fbLoginGemReward;
    public string fbLoginCoinReward;
    public SoundManagerForSplash soundManagerForSplash;
    public GameObject fbRewardObject;

    /// <summary>
    /// Back-key press counter for the two-press exit in Update: 0 means no recent press, 1 means a
    /// press in the last 3 seconds.
    /// </summary>
    private int exitValue;

    public Text notificationTitleText;
    public Text notificationText;
    public GameObject notificationPopUp;
    public GameObject errorPopUp;
    public CanvasScaler canvas;
    public GameObject giftBox;
    /// <summary>
    /// Trace string: each branch appends its own number followed by a space (for example "1 30 4 5
    /// 6 8 ") and " END " is added in ChangeScene; OnClickRetry clears it.
    /// </summary>
    public static string reachedCounter = string.Empty;
    public static string miveRiaFlowReach = string.Empty;
    static int versionCode = 0;
    public GameObject multipleDeviceOnlinePopUp;
    /// <summary>
    /// While true, InvokeGameLoad skips LoadData and StartProgress will not call ChangeScene; in
    /// this class only DisablePermisisonAdditionalPopup sets it back to false.
    /// </summary>
    public static bool shouldWaitForLoad = false;
    /// <summary>
    /// While true, Update skips StartProgress and may show the no-internet popup instead;
    /// ChangeScene and DoInvoke reset it.
    /// </summary>
    public static bool isInterrupted = false;

    /// <summary>
    /// Flags in this block are backed by PlayerPrefs keys, so their values survive app restarts,
    /// unlike the plain static fields above.
    /// </summary>
    public static bool OpenDemoLevel
    {
        get
        {
            return PlayerPrefsX.GetBool("OpenDemoLevel", false);
        }
        set
        {
            PlayerPrefsX.SetBool("OpenDemoLevel", value);
        }
    }

    public static bool IsDataLoaded
    {        
        get
        {
            return PlayerPrefsX.GetBool("IsDataLoaded", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsDataLoaded", value);
        }
    }

    public static bool IsAdDataLoaded
    {
        get
        {
            return PlayerPrefsX.GetBool("IsAdDataLoaded", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsAdDataLoaded", value);
        }
    }

    /// <summary>
    /// Incremented once per Start, so it counts splash launches across app runs.
    /// </summary>
    public static int gameSession
    {
        get
        {
            return PlayerPrefs.GetInt("gameSession", 0);
        }
        set
        {
            PlayerPrefs.SetInt("gameSession", value);
        }
    }

    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }

        // Applies the shared canvas scaling before any UI from Start is shown.
        MenuSystem.ChangeCanvasScale(canvas);

    }

    /// <summary>
    /// Reads the API level from the OS description, e.g. "Android OS 9 / API-28 (...)": splitting
    /// on '/' gives " API-28 (..." as element 1, trimming and splitting on ' ' gives "API-28", and
    /// splitting on '-' leaves "28".
    /// </summary>
    public int GetAPILevel()
    {
        string operatingSystem = SystemInfo.operatingSystem;
        string[] api = operatingSystem.Split('/');
        if (api.Length < 2) return 0; // not Android ("Android OS 9 / API-28 (...)"): no runtime permissions
        api[1] = api[1].Trim();
        string[] s = api[1].Split(' ');
        string[] numbers = s[0].Split('-');
        int api_Level = int.Parse(numbers[1]);
        return api_Level;
    }

    private void LoadVersionCode()
    {
        versionCode = PlayerPrefs.GetInt("versionCode", 0);
    }

    private void SaveVersionCode()
    {
        PlayerPrefs.SetInt("versionCode", versionCode);
    }

    /// <summary>
    /// Clears the loaded flag and deletes the cached game config, so the next LoadOfflineGameData
    /// rebuilds it from the bundled resource.
    /// </summary>
    private void ResetDataForLoading()
    {
        IsDataLoaded = false;

        //Remove Data and Load From Resource

        if (IsFileExists("ServerData"))
        {
            File.Delete(Application.persistentDataPath + "/ServerData.txt");
        }

    } //ResetDataForLoading

    void Start()
    {      
        StartCoroutine(RandomTiptxt());

        //for log session number. when any session start then call this section
        ServerDataHandler.gameSession++;
        ServerDataHandler.reachedCounter += "1 ";

        LoadVersionCode();

        // On the first run after an app version change, the stored code differs, so the cached
        // config is dropped and the new code is stored so this happens only once per version.
        if (applicationCurrentVersionCode != versionCode)
        {
            ResetDataForLoading();
            versionCode = applicationCurrentVersionCode;
            SaveVersionCode();
        }

        // Runtime permissions begin at API 23, so lower levels (and the 0 returned off Android)
        // count every permission as granted.
        if (GetAPILevel() < 23)
        {
            NukePermissionGranter.isGrantedWriteExternalStoragePermission = true;
            NukePermissionGranter.isGrantedReadPhoneStatePermission = true;
            NukePermissionGranter.isGrantedAccessFineLocationPermission = true;
            NukePermissionGranter.isGrantedGetAccountsPermission = true;
        }
        else if (!NukePermissionGranter.isGrantedWriteExternalStoragePermission && !NukePermissionGranter.isNeverAskWriteExternalStoragePermission)
        {
            NukePermissionGranter.GrantPermissionStatus(NukePermissionGranter.NukeAndroidPermission.WRITE_EXTERNAL_STORAGE);
        }

        // No cached config file means the loaded flag cannot be trusted, so it is cleared to force
        // a rebuild.
        if (!IsFileExists("ServerData"))
        {
            ServerDataHandler.reachedCounter += "30 ";
            IsDataLoaded = false;
        }

        LoadDay();

        UnityEngine.Debug.Log("Data Path:\t" + Application.persistentDataPath);

        // First try after 1 s, then every 2 s, until LoadData cancels the repeat.
        InvokeRepeating("InvokeGameLoad", 1, 2.0f);

        AndroidNative.instance.SendReferrerData();

        UnityEngine.Debug.Log("Global.isTPInitialized:\t"+Global.isTPInitialized);

        if (!Global.isTPInitialized)
        {
            UnityEngine.Debug.LogError("init tp server data handler");
            DravaRioSDK.Instance.Initialize();
        }

        InAppPurchaseScript.SetTypeOfPayer();

        //tutorial logic
        if (GameManager.TC == 0 && GameManager.TG == 0 && PlayerExperience.PX == 0 && PlayerExperience.PL == 1)
        {
            if (!Global.IsDemoLevelCompleted)
            {
                OpenDemoLevel = true;
            }
            else
            {
                OpenDemoLevel = false;
            }
        }
        else
        {
            OpenDemoLevel = false;
        }

        // Runs after the block above and can override it: while onboarding is unfinished, the demo
        // opens whenever it is not completed, whatever the progress counters say.
        if (!Global.isWelcomingOnBoardingDone)
        {
            if (!Global.IsDemoLevelCompleted)
            {
                OpenDemoLevel = true;
            }
            else
            {
                OpenDemoLevel = false;
            }
        }

        // When the server turns an offer off, its "auto shown" flags are cleared so the offer can
        // auto-show again if it is turned back on.
        if (!Global.isCyberMondayEnabledOnServer)
        {
            Global.IsCyberMondayOfferAutoShownOnce = false;
        }

        if (!Global.isThanksGivingEnabledOnServer)
        {
            Global.IsThanksGivingOfferAutoShownOnce = false;
            Global.IsThanksGivingOfferAutoShownOnceAfter24Hours = false;
            Global.IsThanksGivingOfferAutoShownOnceAfter48Hours = false;
            Global.IsThanksGivingOfferAutoShownOnceAfter72Hours = false;
        }
    }

    /// <summary>
    /// Clears the progress state and trace, then rebuilds the login UI only when online; otherwise
    /// the error popup stays up.
    /// </summary>
    public void OnClickRetry()
    {
        progressCounter = 0;
        reachedCounter = string.Empty;
        soundManagerForSplash.PlayTapSound();
        if (MenuSystem.CheckInternetConnection())
        {
            PBManager.instance.isSceneLoadCalled = false;
            // Lets GuestLogin run its login once more after a failed attempt.
            isGuestLoginCalled = false;
            errorPopUp.SetActive(false);
            SetFBUI();
        }
        else
        {
            errorPopUp.SetActive(true);
        }
    }

    /// <summary>
    /// Called repeatedly by InvokeRepeating. While storage permission is neither granted nor
    /// permanently refused, it shows the permission popup and blocks loading;
    /// OnClickPermissionPopupClose then calls LoadData directly.
    /// </summary>
    private void InvokeGameLoad()
    {
        if (!NukePermissionGranter.isGrantedWriteExternalStoragePermission && !NukePermissionGranter.isNeverAskWriteExternalStoragePermission&& !notificationPopUp.activeSelf)
        {
            permissionPopup.SetActive(true);
            Global.isCustomPermissionPopupShown = true;
            shouldWaitForLoad = true;
            loadGame = false;
        }

        if (loadGame && !shouldWaitForLoad)
        {
            LoadData();
        }
    }

    /// <summary>
    /// Decides whether ad config should come from the server. It does when at least one calendar
    /// day has passed and the device is online, or when no cached file exists and the device is
    /// online. Otherwise it keeps the cache, or writes the bundled file if there is no usable
    /// cache.
    /// </summary>
    public void CheckForAdLoadFromServer()
    {

        // Counts by date only, e.g. a stamp at 23:50 and a check at 00:10 the next day count as 1
        // day.
        int noOfDaysPassed = (System.DateTime.Now.Date - ServerDataHandler.savedDate.Date).Days;
        if (noOfDaysPassed >= 1)     // Make it 1 for daily config download
        {
            ServerDataHandler.reachedCounter += "11 ";
            bool isInternetAvailable = MenuSystem.CheckInternetConnection();
            if (isInternetAvailable)
            {
                ServerDataHandler.reachedCounter += "12 ";
                ServerDataHandler.isLoadAdFromServer = true;
            }
            else
            {
                if (IsFileExists("ServerDataForAd") && IsAdDataLoaded == true)
                {
                    ServerDataHandler.reachedCounter += "13 ";
                    ServerDataHandler.isLoadAdFromServer = false;
                }
                else
                {
                    ServerDataHandler.reachedCounter += "14 ";
                    StartCoroutine(LoadOfflineAdConfig());
                }
            }
        }
        else
        {
            if (IsFileExists("ServerDataForAd"))
            {
                ServerDataHandler.reachedCounter += "15 ";
                ServerDataHandler.isLoadAdFromServer = false;
            }
            else
            {
                bool isInternetAvailable = MenuSystem.CheckInternetConnection();
                if (isInternetAvailable)
                {
                    ServerDataHandler.reachedCounter += "16 ";
                    ServerDataHandler.isLoadAdFromServer = true;
                }
                else
                {
                    ServerDataHandler.reachedCounter += "17 ";
                    StartCoroutine(LoadOfflineAdConfig());
                }
            }
        }
    }

    public void CallLoadOfflineGameData()
    {
        StartCoroutine(LoadOfflineGameData());
    }

    public void CallLoadOfflineAdConfig()
    {
        StartCoroutine(LoadOfflineAdConfig());
    }

    /// <summary>
    /// Coroutine. When no cache file exists and the loaded flag is false, it copies the bundled
    /// ServerData resource into the cache through ConfigResponse. Otherwise it parses the cache
    /// file with ReadDataFromText.
    /// </summary>
    public IEnumerator LoadOfflineGameData()
    {
        if (!IsFileExists("ServerData") && IsDataLoaded == false)
        {
            loadFromPersistentPath = false;
            TextAsset textAsset = Resources.Load("ServerData") as TextAsset;
            if (textAsset == null)
                textAsset = Resources.Load("ServerData") as TextAsset;
            ServerDataHandler.reachedCounter += "8 ";

            // The copy runs 2 s after the resource is loaded; IsDataLoaded is set only if the file
            // really exists afterwards, so a failed write leaves the next launch retrying.
            yield return new WaitForSeconds(2.0f);
            ConfigResponse cr = new ConfigResponse();
            cr.WriteDataIntoText(textAsset.text);
            if (IsFileExists("ServerData"))
                IsDataLoaded = true;
        }
        else
        {
            ServerDataHandler.reachedCounter += "9 ";
            ConfigResponse cr = new ConfigResponse();
            cr.ReadDataFromText();
        }//else
    }//LoadOfflineGameData

    /// <summary>
    /// Same cache-or-bundle logic as LoadOfflineGameData, for the ad config; writing the bundled
    /// copy also stamps savedDate as now, which starts a new one-day wait for the refresh check.
    /// </summary>
    public IEnumerator LoadOfflineAdConfig()
    {
        if (!IsFileExists("ServerDataForAd") && IsAdDataLoaded == false)
        {
            TextAsset textAdAsset = Resources.Load("ServerDataForAd") as TextAsset;
            if (textAdAsset == null)
                textAdAsset = Resources.Load("ServerDataForAd") as TextAsset;

            ServerDataHandler.reachedCounter += "21 ";

            ServerDataHandler.savedDate = System.DateTime.Now;
            SaveDay();


            yield return new WaitForSeconds(2.0f);
            AdConfigResponse adCr = new AdConfigResponse();
            adCr.WriteAdDataIntoText(textAdAsset.text);
            if (IsFileExists("ServerDataForAd"))
                IsAdDataLoaded = true;
        }
        else
        {
            ServerDataHandler.reachedCounter += "22 ";
            AdConfigResponse adCr = new AdConfigResponse();
            adCr.ReadDataFromText();
        }//else
    }//LoadOfflineAdConfig

    /// <summary>
    /// All cache files live at persistentDataPath/&lt;name&gt;.txt, e.g. "ServerData" maps to
    /// persistentDataPath + "/ServerData.txt".
    /// </summary>
    public bool IsFileExists(string fileName)
    {
        UnityEngine.Debug.Log("Application.persistentDataPath:  " + Application.persistentDataPath);
        return File.Exists(Application.persistentDataPath + "/" + fileName + ".txt");
    }//IsFileExists

    public bool IsFileExistsInDataPath(string fileName)
    {
        String urlStr = string.Empty;
        String urlStr2 = string.Empty;
        urlStr = "jar:file://";
        urlStr2 = "!/assets";
        return File.Exists(urlStr + Application.dataPath + urlStr2 + "/" + "Resources" + "/" + fileName + ".txt");
    }//IsFileExistsInDataPath

    public void OnClickNoInternetPopup()
    {
        float waitTime = 0.5f;
        GetComponent<AudioSource>().Play();
        // DoInvoke runs 0.5 s later, after the click sound has started.
        Invoke("DoInvoke", waitTime);
    }

    /// <summary>
    /// Static flags survive scene loads, so they are cleared before ParserScene is reloaded to
    /// restart the whole loading flow.
    /// </summary>
    void DoInvoke()
    {
        isLoadAdFromServer = false;
        isInterrupted = false;
        SceneManager.LoadScene("ParserScene");
    }

    /// <summary>
    /// Runs CheckForAdLoadFromServer first, because it sets isLoadAdFromServer, which this method
    /// then branches on.
    /// </summary>
    public void checkToDownloadAdConfig()
    {
        ServerDataHandler.reachedCounter += "10 ";
        CheckForAdLoadFromServer();

        if (ServerDataHandler.isLoadAdFromServer)
        {
            ServerDataHandler.reachedCounter += "18 ";
            new ServerDataHandler().LoadAdData();
        }
        else
        {
            if (IsFileExists("ServerDataForAd"))
            {
                ServerDataHandler.reachedCounter += "19 ";
                AdConfigResponse adCr = new AdConfigResponse();
                adCr.ReadDataFromText();
            }
            else
            {
                ServerDataHandler.reachedCounter += "20 ";
                StartCoroutine(LoadOfflineAdConfig());
            }
        }
    }

    /// <summary>
    /// Defaults to the current time when nothing is stored, so a first launch counts zero days
    /// passed.
    /// </summary>
    public static void LoadDay()
    {
        string al = PlayerPrefs.GetString("currentDay", string.Empty + System.DateTime.Now);
        // Parsed with the current culture, the same culture SaveDay uses when it turns savedDate
        // into text.
        savedDate = System.Convert.ToDateTime(al);
    }

    public static void SaveDay()
    {
        PlayerPrefs.SetString("currentDay", string.Empty + savedDate);
    }

    void LoadAdData()
    {
        bool isInternetAvailable = MenuSystem.CheckInternetConnection();
        if (isInternetAvailable)
        {
            try
            {
            }//try
            catch (Exception)
            {
            }//catch
        }//if(isInternetAvailable)
        else
        {
            if (File.Exists(Application.persistentDataPath + "/ServerDataForAd.txt"))
            {
                AdConfigResponse adCr = new AdConfigResponse();
                adCr.ReadDataFromText();
            }
            else
            {
                AdConfigResponse adCr = new AdConfigResponse();
                adCr.ReadDataFromText();
            }//else
        }//else
    }//LoadAdData

    /// <summary>
    /// Asks the native Android plugin class for the country code through a static Java call; this
    /// needs the Android player to run.
    /// </summary>
    private static string GetCountryCode()
    {
        AndroidJavaClass _AndroidPlugin = new AndroidJavaClass("com.solvalor.android.AndroidNative");
        string data = _AndroidPlugin.CallStatic<string>("getCountryCode");
        return data;
    }//GetCountryCode

    /// <summary>
    /// Called either by the repeating InvokeGameLoad or directly after the permission popup closes.
    /// It cancels the repeat so loading starts only once, then starts LoadOfflineGameData.
    /// </summary>
    public void LoadData()
    {
        run = false;

        ServerDataHandler.reachedCounter += "4 ";

        CancelInvoke("InvokeGameLoad");

        if (!IsDataLoaded)
        {
            ServerDataHandler.reachedCounter += "5 ";
            bool isInternetAvailable = MenuSystem.CheckInternetConnection();
            isInternetAvailable = false;
            if (isInternetAvailable)
            {
                internetConnectionPopup.SetActive(false);
                isShowLoadingText = true;
            }
            else
            {
                ServerDataHandler.reachedCounter += "6 ";
                isShowLoadingText = true;
                loadFromPersistentPath = true;
                StartCoroutine(LoadOfflineGameData());
            }
        }//if(!IsDataLoaded)
        else
        {
            ServerDataHandler.reachedCounter += "7 ";
            isShowLoadingText = true;
            //load data from persistent path only when file exixts and data has already laoded. loadfrompersistentpath is custom bool
            StartCoroutine(LoadOfflineGameData());
        }//else
    }//LoadData

    /// <summary>
    /// Stops the loading text and puts the no-internet message in the loading label.
    /// </summary>
    public void ShowInternetConnectionPopup()
    {
        isShowLoadingText = false;
        internetConnectionPopup.SetActive(true);
        // Moves the day stamp back one day, so a later CheckForAdLoadFromServer in this run sees
        // at least one day passed and retries the server.
        savedDate = System.DateTime.Now.AddDays(-1);
        loadingText.text = noInternetConnectionText;
    }

    /// <summary>
    /// The flag makes only the first close act, whether it comes from a button or from the back key
    /// in Update; it asks for the permission after 0.2 s and starts loading without waiting for the
    /// answer.
    /// </summary>
    public void OnClickPermissionPopupClose()
    {
        if (!isPermissionPopUpCloseClicked)
        {
            isPermissionPopUpCloseClicked = true;
            permissionPopup.SetActive(false);
            StartCoroutine(AskPermission());
            LoadData();
        }
    }

    IEnumerator AskPermission()
    {
        yield return new WaitForSeconds(0.2f);
        if (!NukePermissionGranter.isGrantedWriteExternalStoragePermission)
        {
            NukePermissionGranter.GrantPermission(NukePermissionGranter.NukeAndroidPermission.WRITE_EXTERNAL_STORAGE);
        }
    }

    private void InititalizeVmax()
    {
        VmaxAdManager.instance.InititalizeVmax();
    }

    /// <summary>
    /// Handles back-key presses in priority order (additional permission popup, permission popup,
    /// notification, login screen exit, no-internet quit), each returning early so one press closes
    /// one popup. Loading progress is checked only while neither blocking popup is open.
    /// </summary>
    void Update()
    {
        if (NukePermissionGranter.isGrantedWriteExternalStoragePermission)
            permissionPopup.SetActive(false);
      
        if (Input.GetKeyDown(KeyCode.Escape) && additionalPermissionPopup.activeSelf)
        {
            DisablePermisisonAdditionalPopup();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && permissionPopup.activeSelf)
            {

                OnClickPermissionPopupClose();
                return;
            }
        if (Input.GetKeyDown(KeyCode.Escape) && notificationPopUp.activeSelf)
        {

            NavigateToPlayStore();
            return;
        }
            
        // Two-press exit: the first press saves session data, shows a toast and resets exitValue
        // after 3 s. A second press inside that window kills the process 1 s later through
        // ExitGame.
        if (Input.GetKeyDown(KeyCode.Escape) && (facebookButtonParent.activeSelf))
        {
            if (exitValue < 1)
            {
                exitValue = 1;
                SessionHandler.instance.SaveSessionData();
                Invoke("ResetExitValue", 3);
                string toast;
                if(Global.oldLanguageSelected== "Arabic")
                {
                    toast = ArabicSupport.ArabicFixer.Fix(Localization.Get("pressAgainToExit"), false, false);
                }
                else
                {
                    toast = Localization.Get("pressAgainToExit");
                }
                showToast(toast);
            }
            else
            {
                CancelInvoke("resetExitValue");
                AndroidNative.instance.CancelToast();
                Invoke("ExitGame", 1.0f);
            }
        }
            
        if (Input.GetKeyDown(KeyCode.Escape) && internetConnectionPopup.activeSelf)
            Application.Quit();

        if (additionalPermissionPopup.activeSelf)
            return;

        #region notificationPopUp
        if (notificationPopUp.activeSelf)
            return;
        #endregion

        // An interrupted load with data or scene still pending shows the no-internet popup if
        // loading never finished; if loading finished but ChangeScene has not yet run, it goes
        // straight to ChangeScene.
        if (isInterrupted)
        {
            if (!IsDataLoaded || !isSceneLoaded)
            {
                if (!internetConnectionPopup.activeSelf && !shouldWaitForLoad)
                {
                    if (!isLoadingDone)
                        ShowInternetConnectionPopup();
                    else if (!isSceneLoaded)
                        ChangeScene();
                }
            }
        }

        // Because the comparison is >=, this starts a StartProgress coroutine on every frame in
        // which progressCounter stays at or above the last recorded value; isSceneLoaded inside
        // StartProgress keeps ChangeScene to one call.
        if (progressCounter >= currentProgressionCounter && !isInterrupted)
        {
            StartCoroutine(StartProgress(progressCounter));
           
        }

        if(bucketDetail != null && !callbucketDetail)
        {
            callbucketDetail = true;
            CallFindByDocID();
        }
    }//Update

    private void ExitGame()
    {
        Process.GetCurrentProcess().Kill();
    }

    private void ResetExitValue()
    {
        exitValue = 0;
    }

    public void showToast(string msg)
    {
        AndroidNative.instance.ShowToast(msg, true);
    }

    /// <summary>
    /// Copies the bucket ID into Global after a 2 s delay rather than at once.
    /// </summary>
    public void CallFindByDocID()
    {
        Invoke("StartFindDocByID", 2.0f);
    }

    void StartFindDocByID()
    {
        Global.bucketID = bucketDetail.bucketID;
    }

    static int sampleCounter;

    bool isGuestLoginCalled = false;
    bool isLoadingDone = false;

    /// <summary>
    /// Records the current progress, waits for the end of the frame, then rechecks every blocking
    /// flag before marking loading done and calling ChangeScene.
    /// </summary>
    IEnumerator StartProgress(float fillAmmount)
    {
        currentProgressionCounter = progressCounter;
        yield return new WaitForEndOfFrame();

        if (currentProgressionCounter >= 0 && !isSceneLoaded && !isInterrupted && !shouldWaitForLoad)
        {
            isLoadingDone = true;
            ChangeScene();
        }
    }

    /// <summary>
    /// Loads missions for indices 0 through totalCitiesImplemented inclusive, e.g. a value of 3
    /// gives four LoadMission calls. The scene then loads unless the player is fresh and the demo
    /// is unfinished; in that case only OpenDemoLevel is set and the cloud objects are shown.
    /// </summary>
    public void LoadNextScene()
    {
        for (int i = 0; i <= Global.totalCitiesImplemented; i++)
        {
            NewMissionManager.LoadMission(i);
        }

        if (Global.IsDemoLevelCompleted)
        {
            StartCoroutine(LoadAsyncScene());
        }
        else
        {
            if (GameManager.TC == 0 && GameManager.TG == 0 && PlayerExperience.PX == 0 && PlayerExperience.PL == 1)
            {
				OpenDemoLevel = true;
                for (int i = 0; i < instance.cloudObj.Length; i++) {
					instance.cloudObj [i].SetActive (true);
				}
            }
            else
            {
                StartCoroutine(LoadAsyncScene());
            }
        }
    }

    /// <summary>
    /// Does not load a scene itself. It turns the cache files into loaded flags, marks the splash
    /// as loaded so SetFBUI can proceed, requests server time, and starts Google Play sign-in once
    /// when online and authentication is pending.
    /// </summary>
    private void ChangeScene()
    {
        if (additionalPermissionPopup.activeSelf)
            return;
        if (IsFileExists("ServerData"))
            ServerDataHandler.IsDataLoaded = true;
        if (IsFileExists("ServerDataForAd"))
            ServerDataHandler.IsAdDataLoaded = true;
        isSceneLoaded = true;
        isLoadAdFromServer = false;
        isInterrupted = false;
        ServerDataHandler.reachedCounter += " END ";

        UnityEngine.Debug.LogError("Server Data (Game Config) Parsing Completed");
        SessionHandler.canGetTimeFromServer= true;
        if(SessionHandler.instance!=null)
            StartCoroutine(SessionHandler.instance.GetServerTime());

        // Clearing checkAuthentication after LogIn keeps later ChangeScene calls from signing in
        // again.
        if (MenuSystem.CheckInternetConnection() && GooglePlayServices.checkAuthentication)
        {
            // Google Play Login
            ServerDataHandler.reachedCounter += "GPlay Login";
            GooglePlayServices.instance.LogIn();
            GooglePlayServices.checkAuthentication = false;
            ServerDataHandler.miveRiaFlowReach += "GPlay Login";
        }
    }

    /// <summary>
    /// Shows the loading visuals in place of the login buttons. When online, it logs in at most
    /// once per attempt, as the Facebook user when a Facebook session exists and as a guest keyed
    /// by device ID otherwise; when offline, it skips login and goes to LoadNextScene.
    /// </summary>
    public void GuestLogin()
    {
        instance.loadingAnimatorObject.SetActive(true);
        instance.loadingTipsObject.SetActive(true);
        instance.facebookButtonParent.SetActive(false);
        if (MenuSystem.CheckInternetConnection())
        {
            if (!isGuestLoginCalled)
            {
                instance.soundManagerForSplash.PlayTapSound();
                isGuestLoginCalled = true;
                if (FB.IsLoggedIn && FacebookManager.userId != "null")
                {
                    FacebookManager.userId = AccessToken.CurrentAccessToken.UserId;
                    PBManager.User = new PBUser("fb", FacebookManager.userId);
                }
                else
                {
                    PBManager.User = new PBUser("guest", PBManager.GetDeviceUniqueID());
                }
                StartCoroutine(PBManager.instance.CallLogin());
            }
            else
            {
                return;
            }
        }
        else
        {
            LoadNextScene();
        }
    }

    /// <summary>
    /// Each guard returns early: the screen must be Splash, the IAP download must be complete,
    /// ChangeScene must have run, and the login buttons must not already be showing. Only then are
    /// the loading animation and tips replaced with the Facebook and guest buttons.
    /// </summary>
    public void SetFBUI()
    {
		UnityEngine.Debug.LogError ("** SAFE AREA ::" + Screen.safeArea);
		UnityEngine.Debug.LogError ("** SCREEN AREA ::" + Screen.currentResolution);
        MenuSystem.isBackDisabled = false;
        if (SceneManager.GetActiveScene().name != "Splash")
            return;

        if (ServerIAPHandler.Instance == null)
        {
            UnityEngine.Debug.LogError("IAP ::: ");
            return;
        }

        if (!ServerIAPHandler.Instance.isDownloadDone)
        {
            UnityEngine.Debug.LogError("SERVER IAP ::: ");
            return;
        }

        if (!isSceneLoaded) {
            UnityEngine.Debug.LogError("SCENE Not Loaded ::: ");
            return;
        }

        if (facebookButtonParent !=null && facebookButtonParent.activeSelf)
        {
            UnityEngine.Debug.LogError("FB Not Loaded ::: ");
            return;
        }

        if (Global.oldLanguageSelected == "Arabic")
        {
            instance.loadingText.text = ArabicFixer.Fix(Localization.Get("loading"), false, false);
        }
        else
        {
                
            instance.loadingText.text = Localization.Get("loading");
        }
        StopCoroutine("RandomTiptxt");
        soundManagerForSplash.PlayBGSound();
        UnityEngine.Debug.LogError("123");
        loadingAnimatorObject.SetActive(false);
        loadingTipsObject.SetActive(false);
        facebookButtonParent.SetActive(true);
        // A logged-in Facebook user gets no Facebook button, and the user ID is refreshed from the
        // access token. Otherwise the button and the reward texts are shown, with the gift box
        // only before FacebookManager.launchedOnce is set.
        if (FB.IsLoggedIn)
        {
            FacebookManager.userId = AccessToken.CurrentAccessToken.UserId;
            facebookButton.SetActive(false);
        }
        else
        {
            if (FacebookManager.launchedOnce)
                giftBox.SetActive(false);
            else
                giftBox.SetActive(true);

            fbRewardObject.SetActive(false);
            fbLoginCoinText.text = fbLoginCoinReward;
            fbLoginGemText.text = fbLoginGemReward;
            facebookButton.SetActive(true);
        }
    }

    /// <summary>
    /// Loads sceneName asynchronously and yields each frame until loading completes.
    /// </summary>
    IEnumerator LoadCity()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Starts the asynchronous load with activation allowed, so the scene switches as soon as it is
    /// ready; the coroutine does not wait for completion.
    /// </summary>
    IEnumerator LoadAsyncScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        async.allowSceneActivation = true;
        yield return 0;

    }

    /// <summary>
    /// Updates the loading label at most Tips.Length times. While the IAP download runs it appends
    /// the integer average of three progress values, e.g. (100 + 50 + 0) / 3 = 50 shows "(50%)".
    /// </summary>
    void ShowLoadingText()
    {
        if (loadingTextCount < loadingTextData.Tips.Length)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                if (ServerIAPHandler.Instance != null && !ServerIAPHandler.Instance.isDownloadDone)
                {
                    int progress = (ServerIAPHandler.downloadProgress1 + ServerIAPHandler.downloadProgress2 + ServerIAPHandler.downloadProgress3) / 3;
                    loadingText.text = ArabicFixer.Fix(Localization.Get("loading") + " ("+ progress+"%)", false, false);
                }
                else
                    loadingText.text = ArabicFixer.Fix(Localization.Get("loading"), false, false);
            }
            else
            {
                if (ServerIAPHandler.Instance != null && !ServerIAPHandler.Instance.isDownloadDone)
                {
                    int progress = (ServerIAPHandler.downloadProgress1 + ServerIAPHandler.downloadProgress2 + ServerIAPHandler.downloadProgress3) / 3;
                    loadingText.text = Localization.Get("loading") + " ("+ progress + "%)";
                }
                else
                    loadingText.text = Localization.Get("loading");
            }
            loadingTextCount++;
        }
    }//ShowLoadingText

    /// <summary>
    /// Tip indices already shown in the current cycle; GetRandomNo fills it and clears it when
    /// every tip has appeared.
    /// </summary>
    List<int> textID = new List<int>();

    /// <summary>
    /// Shows a tip at once, then a new one every 3 s for as long as the coroutine runs.
    /// </summary>
    public IEnumerator RandomTiptxt()
    {
        SettingTiptxt();
        while (true)
        {
            yield return new WaitForSeconds(3.0f);
            SettingTiptxt();
        }

    }
    void SettingTiptxt()
    {
        // Tip indices run from 0 to Tips.Length - 1, so the localization keys are tip1 through
        // tipN.
        int i = GetRandomNo(0, loadingTextData.Tips.Length);
        string tiptxtvalue;
        if (Global.oldLanguageSelected == "Arabic")
        {
            tiptxtvalue = ArabicFixer.Fix(Localization.Get("tip" + (i + 1)), false, false);
        }
        else
        {
            tiptxtvalue = Localization.Get("tip" + (i + 1));
        }
        tiptxt.text = tiptxtvalue;
    }
    /// <summary>
    /// Draws from [min, max) with max excluded. A repeat triggers a redraw by recursion, and the
    /// used list is cleared first once all Tips.Length indices have been used, so each tip appears
    /// once per cycle.
    /// </summary>
    int GetRandomNo(int min, int max)

    {
        int result = UnityEngine.Random.Range(min, max);
        if (textID.Contains(result) == false)
        {
            textID.Add(result);
        }
        else
        {
            if (textID.Count == loadingTextData.Tips.Length)
            {
                textID.Clear();
            }
            result = GetRandomNo(0, loadingTextData.Tips.Length);
        }
        return result;
    }

    #region NotificationPopUp
    /// <summary>
    /// Hiding (show false) leaves the texts unchanged. For Arabic the texts are reshaped by
    /// ArabicFixer and left-aligned labels are flipped to the right; other alignments are left as
    /// they are.
    /// </summary>
    public void DisplayNotificationPopUp(bool show, string notifyTitle, string notifyText)
    {
        if (show)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                notificationTitleText.text = ArabicFixer.Fix(notifyTitle, false, false);
                notificationText.text = ArabicFixer.Fix(notifyText, false, false); ;
                if (notificationTitleText.alignment == TextAnchor.MiddleLeft)
                {
                    notificationTitleText.alignment = TextAnchor.MiddleRight;
                }
                if (notificationText.alignment == TextAnchor.MiddleLeft)
                {
                    notificationText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                notificationTitleText.text = notifyTitle;
                notificationText.text = notifyText;
            }
        }
        notificationPopUp.SetActive(show);
    }

    public void DisableNotificationPopUp()
    {
        soundManagerForSplash.PlayTapSound();
    }

    public void EnablePermisisonAdditionalPopup()
    {
        soundManagerForSplash.PlayTapSound();
        additionalPermissionPopup.SetActive(true);
    }

    /// <summary>
    /// Besides closing the popup, this clears shouldWaitForLoad, which lets InvokeGameLoad and
    /// StartProgress continue loading.
    /// </summary>
    public void DisablePermisisonAdditionalPopup()
    {
        soundManagerForSplash.PlayTapSound();
        additionalPermissionPopup.SetActive(false);
        shouldWaitForLoad = false;
    }

    /// <summary>
    /// Closes the popup first, then opens this app's system details page through an Android intent
    /// built from the package name; any exception from the Java calls is caught and ignored.
    /// </summary>
    public void OpenAppSettings()
    {
        try
        {
            DisablePermisisonAdditionalPopup();
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    String packageName = currentActivity.Call<String>("getPackageName");
                    using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
                        {
                            using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
                            {
                                intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                                intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);
                                currentActivity.Call("startActivity", intentObject);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    public void ShowUpdatePopUp()
    {
        if (notificationPopUp != null)
            DisplayNotificationPopUp(true, Localization.Get("updateAvailable"), Localization.Get("updateGame"));
    }

    /// <summary>
    /// When a Facebook or PB error caused the popup, this clears the PB error, refreshes server
    /// time, hides the popup and rebuilds the login UI; otherwise it opens the game's store page.
    /// </summary>
    public void NavigateToPlayStore()
    {
        soundManagerForSplash.PlayTapSound();
        if (FacebookManager.instance.isFBError || PBManager.isPBError)
        {
            PBManager.isPBError = false;
            StartCoroutine(SessionHandler.instance.GetServerTime());
            DisplayNotificationPopUp(false, string.Empty, string.Empty);
            UnityEngine.Debug.LogError("************** :: SET FB UI");
            SetFBUI();
        }
        else
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.pellevo.foodtruckchef");
    }

    /// <summary>
    /// Refreshes server time each time the app regains focus, once a SessionHandler exists.
    /// </summary>
    public void OnApplicationFocus(bool isFocused) {
        if (isFocused && SessionHandler.instance != null) {
            StartCoroutine (SessionHandler.instance.GetServerTime ());
        }
    }

    public void DisableUpdatePopUp()
    {
        if (notificationPopUp != null)
            notificationPopUp.SetActive(false);
    }

    public void ShowErrorPopUp()
    {
        errorPopUp.SetActive(true);
        // Counts every display in Global, so the number can be read elsewhere.
        Global.NumberOfTimesErrorPopUpShown = Global.NumberOfTimesErrorPopUpShown + 1;
    }

    /// <summary>
    /// Closes the multiple-device popup and allows another login attempt before rebuilding the
    /// login UI.
    /// </summary>
    public void OnClickRefresh()
    {
        soundManagerForSplash.PlayTapSound();
        isGuestLoginCalled = false;
        multipleDeviceOnlinePopUp.SetActive(false);
        SetFBUI();
    }

    #endregion
}
