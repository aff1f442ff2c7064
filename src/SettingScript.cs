/*
 * Runs the settings screen: the sound toggles, the language choice, the Facebook and Google Play
 * sign-in buttons, the support mail and the data-deletion mail, and two full progress resets. The
 * component starts disabled. While it is enabled, Update polls sign-in state each frame to swap
 * the login and logout buttons, and it also finishes a language switch made from the pause menu
 * after a one-second unscaled delay. A language choice is written to Localization.language,
 * Global.oldLanguageSelected and the static languageSelected, and then each affected screen is
 * localized again. Both resets copy a set of values aside, call PlayerPrefs.DeleteAll, assign the
 * copies back, zero a long list of Global counters and load another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArabicSupport;
using Facebook.Unity;
using Miveria;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

/// <summary>
/// Several public handlers here take an integer and choose their action by switch, so the index the
/// caller passes decides what happens. Closing through OnClickSettingEvents(3) sets enabled to
/// false, which also triggers OnDisable.
/// </summary>
public class SettingScript : MonoBehaviour
{
    public GameObject CityMapScreenCanvas;

    public GameObject googlePlayLogInCoinReward;
    public GameObject googlePlayLogInGemsReward;
    public GameObject FbLogInCoinReward;
    public GameObject FbLogInGemsReward;
    public NotificationManager notificationManager;
    public GameObject settingScreen;
    public GameObject resetConfirmScreen;
    public GameObject fbLogIn;
    public GameObject fbLogOut;
    public GameObject gpsLogIn;
    public GameObject gpsLogOut;
    public GameObject fbDisableButton;
    public Slider musicSlider;
    public Slider sfxSlider;
    public Dropdown localizationOption;
    public GameObject bgMusicOn;
    public GameObject bgMusicOff;
    public GameObject sfxOn;
    public GameObject sfxOff;
    public string mailSubject;
    /// <summary>
    /// Recipient of the support mail built in SocialEvents case 2.
    /// </summary>
    string sendMailTo = "support@gamestudio.example";
    /// <summary>
    /// Recipient of the data-deletion mail built in SendMailForDeleteProfile.
    /// </summary>
    string sendMailForGDPR = "privacy@gamestudio.example";
    private float prevMusicVal = 1f, prevSfxValue = 1f;
    /// <summary>
    /// One-shot flag. The Escape path in Update sets it so DisableDeleteProfilePopUp skips its tap
    /// sound, and that method clears it on every call.
    /// </summary>
    bool soundShouldBlock = false;
    public Text bundleVersionCodeText;
    public GameObject languageSelectPopup;
    public GameObject settingCloseButton;
    public Text settingtext;
    /// <summary>
    /// This field is static, so every instance and the static ResettingLanguage share it. Its
    /// integer value is compared with sprite indexes, with the number 6, and is passed to the tab
    /// methods, so the enum values must line up with the index order used by the switches: 0 for
    /// English through 11 for Arabic.
    /// </summary>
    public static Languages languageSelected;
    public Sprite blueButtonSprite, greyButtonSprite;
    /// <summary>
    /// The highlight is chosen by comparing each array index with (int)languageSelected. The
    /// matching image gets blueButtonSprite and every other image gets greyButtonSprite.
    /// </summary>
    public Image[] languageSelectionSprites;
    /// <summary>
    /// Moved to y = -150 when (int)languageSelected is below 6, and to y = 150 otherwise.
    /// </summary>
    public RectTransform languageSelectScrollBarGrid;
    public GameObject deleteProfilePopUp;
    public GameObject dropDownButton;
    public Sprite dropDownDiableSprite;

    /// <summary>
    /// Lets the settings_screen_shown analytics event fire only on the first OnEnable of this
    /// instance.
    /// </summary>
    bool isSettingShownFired = false;
    /// <summary>
    /// Set to true by OnClickConfirmDeleteProfile at the start of the delete flow.
    /// </summary>
    [HideInInspector] public bool isConfirmDeletePressed;
    /// <summary>
    /// Unscaled time at which a pause-menu language choice was made. Update compares this value
    /// against Time.unscaledTime.
    /// </summary>
    float startTime;
    /// <summary>
    /// Arms the delayed language switch in Update. It is set by OnClickLanguageSelect and cleared
    /// once the switch has run.
    /// </summary>
    bool startTimerForLoadingScreen = false;
    /// <summary>
    /// Language index from 0 to 11, stored for Update to apply after the delay.
    /// </summary>
    int languageSelectedInSettingsMenuIngame;

    private void Awake()
    {
        // Keeps the component off from the start. As a result, Update's per-frame polling and
        // OnEnable's screen setup only run once something enables it. OnClickSettingEvents(3)
        // switches it off again.
        enabled = false;
    }

    private void Update()
    {
        // Escape handling. The language popup is closed. If the delete-profile popup is open, it
        // is closed without a tap sound and the rest of this frame's Update is skipped, including
        // the sign-in polling and the timer.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (languageSelectPopup.activeSelf)
            {
                languageSelectPopup.SetActive(false);
            }

            if (deleteProfilePopUp.activeSelf)
            {
                // This must be set before the call, because DisableDeleteProfilePopUp reads it to
                // decide whether to play the tap sound and then clears it.
                soundShouldBlock = true;
                DisableDeleteProfilePopUp();
                return;
            }
        }

        //  for facebook
        if (FB.IsLoggedIn)
        {
            // The buttons are switched only when they disagree with the Facebook login state, so
            // CorrectImagePositions runs only on frames where the layout changes, not on every
            // frame.
            if (fbLogIn.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                fbLogIn.SetActive(false);
            }

            if (!fbLogOut.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                fbLogOut.SetActive(true);
            }
        }
        else
        {
            // Logged-out case, the mirror of the branch above: show the login button and hide the
            // logout button, correcting positions only when something changes.
            if (!fbLogIn.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                fbLogIn.SetActive(true);
            }

            if (fbLogOut.activeSelf)
            {
                fbLogOut.SetActive(false);

                ScriptLocalize.info.CorrectImagePositions();
            }
        }

        //  for google plus
        if (Social.localUser.authenticated)
        {
            // Same syncing for the Google Play buttons, driven by Social.localUser.authenticated
            // instead of the Facebook state.
            if (gpsLogIn.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                gpsLogIn.SetActive(false);
               
            }

            if (!gpsLogOut.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                gpsLogOut.SetActive(true);
            }
        }
        else
        {
            if (!gpsLogIn.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                gpsLogIn.SetActive(true);
              
            }
            if (gpsLogOut.activeSelf)
            {
                ScriptLocalize.info.CorrectImagePositions();
                gpsLogOut.SetActive(false);
              
            }
        }


        // Delayed language switch, armed by OnClickLanguageSelect while in the pause menu. It uses
        // unscaled time, so the wait still ends when Time.timeScale is zero, a case in which a
        // WaitForSeconds coroutine would not advance. Example: armed at an unscaled time of 20.0
        // s, this block runs on the first frame after 21.0 s.
        if (startTimerForLoadingScreen && Time.unscaledTime > startTime + 1f)
        {

            settingCloseButton.SetActive(true);
            notificationManager.CancelAllNotification();

            // Default for an index outside 0 to 11, which matches no case. In that case
            // Localization.language and languageSelected keep their old values, while
            // Global.oldLanguageSelected is still set to English below.
            string languagedSelected = "English";
            // The index order must match OnClickLocalizationOption, SetLanguage and the Languages
            // enum: 0 is English, 1 Chinese, and so on up to 11 Arabic.
            switch (languageSelectedInSettingsMenuIngame)
            {
                case 0:
                    Localization.language = "English";
                     languagedSelected = "English";
                    languageSelected = Languages.ENGLISH;
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 1:
                    Localization.language = "Chinese";
                     languagedSelected = "Chinese";
                    languageSelected = Languages.CHINESE;
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 2:
                    languagedSelected = "German";
                    Localization.language = "German";
                    languageSelected = Languages.GERMAN;
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 3:
                    languagedSelected = "Spanish";
                    Localization.language = "Spanish";
                    languageSelected = Languages.SPANISH;
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 4:
                    Localization.language = "French";
                    languageSelected = Languages.FRENCH;
                    languagedSelected = "French";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 5:
                    Localization.language = "Indonesian";
                    languageSelected = Languages.INDONESIAN;
                    languagedSelected = "Indonesian";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 6:
                    Localization.language = "Italian";
                    languageSelected = Languages.ITALIAN;
                    languagedSelected = "Italian";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 7:
                    Localization.language = "Japanese";
                    languageSelected = Languages.JAPANESE;
                    languagedSelected = "Japanese";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 8:
                    Localization.language = "Korean";
                    languageSelected = Languages.KOREAN;
                    languagedSelected = "Korean";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 9:
                    Localization.language = "Portuguese";
                    languageSelected = Languages.PORTUGUESE;
                    languagedSelected = "Portuguese";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 10:
                    Localization.language = "Russian";
                    languageSelected = Languages.RUSSIAN;
                    languagedSelected = "Russian";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
                case 11:
                    Localization.language = "Arabic";
                    languageSelected = Languages.ARABIC;
                    languagedSelected = "Arabic";
                    Global.userSelectedLanguage = languagedSelected;
                    break;
            }

            // Global.oldLanguageSelected is the name the rest of this class checks. Examples are
            // the Arabic tests further down and the Enum.Parse in OnEnable.
            Global.oldLanguageSelected = languagedSelected;
            ScriptLocalize.info.OnLocalize();
            MainMenuState.instance.nextRewardText.CheckLocalization();

            // Receives the stored raw index rather than a value read back from the enum.
            ScriptLocalize.info.EnableCurrentLanguageTab(languageSelectedInSettingsMenuIngame);

            // These screen-specific refreshes run only when that screen is the current menu state.
            // In any other state, those texts are left as they were.
            if(MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
            {
                CitySelectionState.instance.ReLocalizeCityNames();
                CitySelectionState.instance.LocalLizeForSaletext();
                CitySelectionState.instance.LocalizeChallangeText(Global.cityIDForEnableChallenge);
                CitySelectionState.instance.CheckCities();
            }
            if(MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
            {
                OnBoarding.instance.LocalizeAgainOnboarding();
            }

            // Pending notifications are cancelled and then scheduled again, so the scheduled set
            // is rebuilt after the language change.
            notificationManager.CancelAllNotification();
            notificationManager.SetNotifications();

            // For Arabic, the offer text goes through ArabicFixer.Fix before it is shown, and its
            // alignment changes from MiddleLeft to MiddleRight. Other alignments, and the
            // non-Arabic branch, leave the alignment as it is.
            if (PitchSystem.instance != null && PitchSystem.instance.bestoffertext != null)
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    PitchSystem.instance.bestoffertext.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("bestValue"), false, false);
                    if (PitchSystem.instance.bestoffertext.alignment == TextAnchor.MiddleLeft)
                    {
                        PitchSystem.instance.bestoffertext.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    PitchSystem.instance.bestoffertext.text = Localization.Get("bestValue");
                }
            }
            // The ad button's label is looked up each time by the child path Bg, then Free Gem. It
            // follows the same Arabic rule as the offer text above.
            if (AdManager.instance != null && AdManager.instance.cappedTVObjects.adEnabledButtton != null)
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().text = ArabicFixer.Fix(Localization.Get("freeGems1"), false, false);
                    if (AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().alignment == TextAnchor.MiddleLeft)
                    {
                        AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().text = Localization.Get("freeGems1");
                }
            }
            // Clearing the flag makes this block run only once per selection. The loading screen
            // shown by OnClickLanguageSelect and the language popup are then hidden, and the IAP
            // data is localized again.
            startTimerForLoadingScreen = false;
            InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
            languageSelectPopup.SetActive(false);
            ServerIAPHandler.Instance.LocalizeData();
        }
        // Called every frame while the component is enabled. On a frame where Escape closed the
        // delete popup, the early return skips this call.
        InitPlugins.instance.CheckGoogleplayLoggIn();

    }

    public void OnDisable()
    {
        // Undoes the hiding done in OnEnable. The parent is activated first and then the canvas,
        // because a child stays invisible while its parent is inactive.
        if (CityMapScreenCanvas != null)
        {
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanvas.SetActive(true);
        }

    }

    public void OnEnable()
    {
        // The reward badges for signing in stay visible only until the first Google Play sign-in
        // or Facebook launch has been recorded in the flags checked here.
        if (Global.isGoogleplayLoggedinOnce)
        {
            DisableGplayRewardObjects();
        }
        else
        {
            EnableGplayRewardObjects();
        }
        if (FacebookManager.launchedOnce)
        {
            DisableFBRewardObjects();
        }
        else
        {
            EnableFBRewardObjects();
        }
        // Each opening starts on the main settings page with the language popup closed. The parent
        // is activated before the child, for the same reason as in OnDisable.
        languageSelectPopup.SetActive(false);
        settingScreen.transform.parent.gameObject.SetActive(true);
        settingScreen.SetActive(true);
        // Shows the application version code held by ServerDataHandler.
        bundleVersionCodeText.text = ServerDataHandler.instance.applicationCurrentVersionCode.ToString();

        // Records which screen opened settings. Two states get fixed labels, and any other state
        // gets its enum name as a string.
        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
        {
            Global.invokedFromState = "CitySelectionScreen";
        }
        else if (MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
        {
            Global.invokedFromState = "PauseMenuScreen";
        }
        else
        {
            Global.invokedFromState = MenuSystem.instance.CurrentStateID.ToString();
        }

        if (!isSettingShownFired)
        {
            isSettingShownFired = true;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.settings_screen_shown);
        }

        // languageSelected is derived from Global.oldLanguageSelected here, so that the button
        // highlight and scroll position below match the saved language.
        SetLanguageSelectedVariable();
        for (int i = 0; i < languageSelectionSprites.Length; i++)
        {
            if (i == (int)languageSelected)
            {
                languageSelectionSprites[i].sprite = blueButtonSprite;
            }
            else
            {
                languageSelectionSprites[i].sprite = greyButtonSprite;
            }
        }

        // Same rule as in OnClickLanguageChange: a value below 6 scrolls to y = -150, and a value
        // of 6 or above scrolls to y = 150. For example, a value of 9 gives 150.
        if ((int)languageSelected < 6)
        {
            languageSelectScrollBarGrid.anchoredPosition = new Vector2(0f, -150f);
        }
        else
        {
            languageSelectScrollBarGrid.anchoredPosition = new Vector2(0f, 150f);
        }

        if (CityMapScreenCanvas != null)
        {
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
            CityMapScreenCanvas.SetActive(false);
        }

        ScriptLocalize.info.OnLocalize();
        // Derives languageSelected again, this time by upper-casing the saved name into the enum
        // member name. For example, "Russian" becomes "RUSSIAN" and parses to Languages.RUSSIAN.
        // Enum.Parse throws if the upper-cased name is not a member of Languages.
        languageSelected = (Languages)Enum.Parse(typeof(Languages), Global.oldLanguageSelected.ToUpper());

        // In the pause menu, the language dropdown's Button is disabled and the disabled sprite is
        // shown. In other states only the Button component is enabled again.
        if(MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
        {
            dropDownButton.GetComponent<Button>().enabled = false;
            dropDownButton.GetComponent<Image>().sprite = dropDownDiableSprite;
        }
        else
        {
            dropDownButton.GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// Maps the saved language name to the enum. A name that matches no case leaves
    /// languageSelected unchanged.
    /// </summary>
    void SetLanguageSelectedVariable()
    {
        switch (Global.oldLanguageSelected)
        {
            case "English":
                languageSelected = Languages.ENGLISH;
                break;
            case "Chinese":
                languageSelected = Languages.CHINESE;
                break;
            case "German":
                languageSelected = Languages.GERMAN;
                break;
            case "Spanish":
                languageSelected = Languages.SPANISH;
                break;
            case "French":
                languageSelected = Languages.FRENCH;
                break;
            case "Indonesian":
                languageSelected = Languages.INDONESIAN;
                break;
            case "Italian":
                languageSelected = Languages.ITALIAN;
                break;
            case "Japanese":
                languageSelected = Languages.JAPANESE;
                break;
            case "Korean":
                languageSelected = Languages.KOREAN;
                break;
            case "Portuguese":
                languageSelected = Languages.PORTUGUESE;
                break;
            case "Russian":
                languageSelected = Languages.RUSSIAN;
                break;
            case "Arabic":
                languageSelected = Languages.ARABIC;
                break;
        }
    }

    /// <summary>
    /// Index 0 opens the reset confirmation, 1 toggles music, 2 toggles sound effects, 3 closes the
    /// settings screen, and 4 opens the delete-profile popup. Any other value does nothing.
    /// </summary>
    public void OnClickSettingEvents(int buttonIndex)
    {
        switch (buttonIndex)
        {
            case 0:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                resetConfirmScreen.SetActive(true);
                break;
            case 1:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                // The music toggle switches the global flag, the music source's mute and the
                // on/off icons together, so all three always agree after a tap.
                if (Global.isBGMusicOn)
                {
                    Global.isBGMusicOn = false;
                    SoundManager.instance.bgMusicSource.mute = true;
                    bgMusicOn.SetActive(false);
                    bgMusicOff.SetActive(true);
                }
                else
                {
                    Global.isBGMusicOn = true;
                    SoundManager.instance.bgMusicSource.mute = false;
                    bgMusicOn.SetActive(true);
                    bgMusicOff.SetActive(false);
                }
                break;
            case 2:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                // Turning effects off mutes both the main effects source and every effect held in
                // SoundManager's list.
                if (Global.isSfxOn)
                {
                    Global.isSfxOn = false;
                    SoundManager.instance.sfxSource.mute = true;
                    SoundManager.instance.MuteAllSFXFromList(true);
                    sfxOn.SetActive(false);
                    sfxOff.SetActive(true);
                }
                else
                {
                    Global.isSfxOn = true;
                    SoundManager.instance.sfxSource.mute = false;
                    // Turning effects on while in the pause menu unmutes only the main source and
                    // leaves the listed effects muted. In other states both are unmuted.
                    if (MenuSystem.instance.CurrentStateID != StateID.PauseMenuState)
                    {
                        SoundManager.instance.MuteAllSFXFromList(false);
                    }

                    sfxOn.SetActive(true);
                    sfxOff.SetActive(false);
                }
                break;
            case 3:
                //if the state is store dont play any sounds
                if (!MenuSystem.instance.GetComponent<StoreMenuState>().enabled)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                }

                // Closing also hides the reset confirmation if it is open, so it is not showing
                // the next time settings opens.
                if (resetConfirmScreen.activeSelf)
                {
                    resetConfirmScreen.SetActive(false);
                }
                
                settingScreen.transform.parent.gameObject.SetActive(false);
                settingScreen.SetActive(false);
                // Rebind returns the Animator to its default state, so the next opening plays its
                // animation from the start.
                settingScreen.GetComponent<Animator>().Rebind();
                // During gameplay, the pause menu is shown again, and once achievement onboarding
                // is done the daily quest screen is also shown at sorting order 75. Outside
                // gameplay, the ad button's parent is shown if the button exists.
                if (Global.isGamePlayState)
                {
                    MenuSystem.instance.GetComponent<PauseMenuState>().pauseMenu.transform.parent.gameObject.SetActive(true);
                    MenuSystem.instance.GetComponent<PauseMenuState>().pauseMenu.SetActive(true);
                    if (MenuSystem.instance && Global.isAchievementOnBoardingDone)
                    {
                        MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.SetActive(true);
                        MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.GetComponent<Canvas>().sortingOrder = 75;
                    }
                }
                else if (AdManager.instance.cappedTVObjects.adEnabledButtton != null)
                {
                    AdManager.instance.cappedTVObjects.adEnabledButtton.transform.parent.gameObject.SetActive(true);

                }
                // Disabling stops Update's per-frame polling and triggers OnDisable, which shows
                // the city map canvas again.
                enabled = false;
                break;
            case 4:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                // Only opens the popup. The deletion itself runs in OnClickConfirmDeleteProfile.
                deleteProfilePopUp.SetActive(true);
                break;

        }
    }

    /// <summary>
    /// Closes the delete-profile popup. The tap sound plays unless the Escape path set
    /// soundShouldBlock, and the flag is cleared either way, so the next ordinary close plays the
    /// sound again.
    /// </summary>
    public void DisableDeleteProfilePopUp()
    {
        if (!soundShouldBlock)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
        soundShouldBlock = false;
        deleteProfilePopUp.SetActive(false);
    }

    /// <summary>
    /// Fills the deletion mail template from Resources/MailForDelete with the time in UTC, the
    /// device and tracking identifiers, and the Miveria user when one exists, then opens the
    /// mail client.
    /// </summary>
    void SendMailForDeleteProfile()
    {
        string email = WWW.EscapeURL(sendMailForGDPR);
        TextAsset mailTextAsset = Resources.Load("MailForDelete") as TextAsset;
        // If the first load returns null, the same resource is loaded once more before its text is
        // read.
        if (mailTextAsset == null)
        {
            mailTextAsset = Resources.Load("MailForDelete") as TextAsset;
        }

        string mailTexttext = mailTextAsset.text;

        AnalyticsManager.instance.CalculateTrackerID();
        // The user id is the four parts' string forms joined with no separator. For example, parts
        // 12, 3, 456 and 7 give "1234567".
        string userUid = Global.udidForAmazonaPart1.ToString() + Global.udidForAmazonaPart2.ToString() + Global.udidForAmazonaPart3.ToString() + Global.udidForAmazonaPart4.ToString();

        // Each Replace swaps every occurrence of a placeholder word in the template, and leaves
        // the text unchanged if the word is absent. The time here is UTC. The "" + value form
        // turns a null into an empty string.
        mailTexttext = mailTexttext.Replace("ReplaceTime", DateTime.UtcNow.ToString());
        mailTexttext = mailTexttext.Replace("ReplaceUIID", "" + userUid);
        mailTexttext = mailTexttext.Replace("ReplaceFCMRegisterationID", "" + FirebaseAnalyticsEvents.FirebaseToken);
        mailTexttext = mailTexttext.Replace("ReplaceIDFAID", "" + Global.guID);
        // With no Miveria user, the mode and id placeholders stay in the text as they are.
        if (PBManager.User != null)
        {
            mailTexttext = mailTexttext.Replace("ReplaceUserMode", "" + PBManager.User.mode);
            mailTexttext = mailTexttext.Replace("ReplaceUserID", "" + PBManager.User.id);
        }

        // Overwrites the public mailSubject field. The support mail in SocialEvents also uses this
        // field as its subject.
        mailSubject = "Request to delete game data.";
        // Opens the mail client through Application.OpenURL with the address, subject and body
        // prefilled. The message is only sent if the user sends it from there.
        Application.OpenURL("mailto:" + email + "?subject=" + WWW.EscapeURL(mailSubject).Replace("+", "%20") + "&body=" + WWW.EscapeURL(mailTexttext).Replace("+", "%20"));
    }

    /// <summary>
    /// Deletes local progress after opening the deletion-request mail. Values that must outlive the
    /// wipe are copied into locals, PlayerPrefs.DeleteAll clears saved data, and the copies are
    /// assigned back. Counters, flags and managers are then reset and AgreementScene is loaded.
    /// Unlike OnClickReset, this flow logs out of Facebook, clears daily quest server data, resets
    /// stars first, and does not keep Global.IsAgreementPopUpShown.
    /// </summary>
    public void OnClickConfirmDeleteProfile()
    {

        // Time goes back to normal speed before the reset, as the confirm path in
        // OnClickResetConfirmEvent also does.
        Time.timeScale = 1;
        isConfirmDeletePressed = true;


        // The mail is prepared before anything is wiped, so the tracker id, token and
        // PBManager.User still hold their current values.
        SendMailForDeleteProfile();
        Global.skipSaveWhenReset = true;
        Global.m_bIsRefreshFromSettings = true;
        // Runs only when a DailyQuestServerHandler instance exists.
        if (DailyQuestServerHandler.Instance)
        {
            DailyQuestServerHandler.Instance.DeleteDatasOnResetGame();
        }

        //for resetting from advertbutton star
        for (int i = 0; i < Global.starsAchievedPerLevel.Length; i++)
        {
            Global.starsAchievedPerLevel[i] = 0;
        }
        //for resetting from advertbutton end

        //fix for data popup not displaying on reset
        if (NukePermissionGranter.isGrantedWriteExternalStoragePermission || NukePermissionGranter.isNeverAskWriteExternalStoragePermission)
        {
            // When both the storage-write and get-accounts permissions are either granted or
            // marked never-ask, ServerDataHandler.isPermissionGranted is set. After the wipe, that
            // flag is used to put both granted flags back.
            if (NukePermissionGranter.isGrantedGetAccountsPermission || NukePermissionGranter.isNeverAskGetAccountsPermission)
            {
                ServerDataHandler.isPermissionGranted = true;
            }
        }

        // From here up to DeleteAll, values are copied aside so they can be assigned back after
        // the wipe. Anything that must outlive the wipe has to be copied in this block.
        bool isGooglePlayOnce = Global.isGoogleplayLoggedinOnce;
        bool isSetLanguageOnce = Global.setlanguageOnce;
        MenuSystem.gameTimer = 0f;

        // A separate array is used, so the later writes to Global.citiesDownloaded cannot change
        // the copy being restored from.
        bool[] isCitiesDownloaded = new bool[Global.citiesDownloaded.Length];

        for (int i = 0; i < isCitiesDownloaded.Length; i++)
        {
            isCitiesDownloaded[i] = Global.citiesDownloaded[i];
        }

        bool isFreshUserAwardedWithGem = Global.isFreshUserAwardedWithGems;
        bool isFirstLaunchDone = Global.IsFirstLaunch;
        bool isFacebookLaunchOnce = FacebookManager.launchedOnce;
        bool isTimerStartedForCruseRoyaFreeAd = AdManager.isTimerStartedForCruseRoyalFreeSpin;
        string freeAdStartTimeForResetDateStr = AdManager.startTimeForResetFreeSpinAdStr;
        bool isFirstTimeOfPlayingSpinAfterResetDone = Global.isFirstSpinDoneThenResetForAd;
        bool ow_engagement1 = Global.ow_engagement_1;
        bool ow_engagement2 = Global.ow_engagement_2;
        bool ow_engagement3 = Global.ow_engagement_3;
        bool isSFxMuteFlag = Global.isSfxOn;
        bool isBGMFlag = Global.isBGMusicOn;
        string previousLoginMode = Miveria.PBManager.PreviousPBLoginMode;
        bool rewardGivenForGmailOnDataLoss = Global.isRewardGivenForDataLoss;
        
        int purchasesDone = Global.noOfPurchasesDone;
        bool demoLevelBool = ServerDataHandler.OpenDemoLevel;
        int adCount = AdManager.TotalAdsViewedCount;
        string firstDate = Global.FirstLaunchDate;
        int sessionCount = Global.SessionCount;
        int ch = Global.challengeCountForAnalytics;
        int offercomplete = Global.totalOffersCompleted;
        int scl = Global.statPastaLevel;
        int totalparty = Global.totalPartiesStarted;
        IapData iapdata = Miveria.PBManager.instance.pBGameData.iapData;
        int Challang = Global.totalChallengesBoughtin;
        string partlastTime = Global.LastPartyStartTime;
        string claimparty = Global.lastPartyClaimTime;
        float money = Global.totalUsdSpentOnIap;

        // Removes every PlayerPrefs key. The copied values are only assigned back after this line.
        PlayerPrefs.DeleteAll();

        AdManager.TotalAdsViewedCount = adCount;
        Global.FirstLaunchDate = firstDate;
        Global.SessionCount = sessionCount;
        Global.challengeCountForAnalytics = ch;
        Global.totalOffersCompleted = offercomplete;
        Global.statPastaLevel = scl;
        Global.totalPartiesStarted = totalparty;
        Miveria.PBManager.instance.pBGameData.iapData = iapdata;
        Global.totalChallengesBoughtin = Challang;
        Global.LastPartyStartTime = partlastTime;
        Global.lastPartyClaimTime = claimparty;
        Global.totalUsdSpentOnIap = money;

        // The Miveria Facebook flag is cleared before logging out, so the login is not treated
        // as still done afterwards.
        if (FB.IsLoggedIn)
        {
            FacebookManager.isPBFBLoginDone = false;
            FB.LogOut();
        }
        //for resetting from advertbutton star
        ServerDataHandler.OpenDemoLevel = demoLevelBool;
        GameData.isAllGameDataInit = false;
        //for resetting from advertbutton end
        Global.noOfPurchasesDone = purchasesDone;
        Global.isRewardGivenForDataLoss = rewardGivenForGmailOnDataLoss;
        // Upgrade levels, upgrade objects and missions are reset through their own managers.
        UpgradeManager.ResetUpgradeLevel();
        UpgradeManager.ResetObject();
        MissionSystemManager.ResetMissions();
        
        Miveria.PBManager.PreviousPBLoginMode = previousLoginMode;
        Global.isSfxOn = isSFxMuteFlag;
        Global.isBGMusicOn = isBGMFlag;
        InAppPurchaseScript.typeOfPayer = TypeOfPayer.NonPayer;
        Global.ow_engagement_1 = ow_engagement1;
        Global.ow_engagement_2 = ow_engagement2;
        Global.ow_engagement_3 = ow_engagement3;
        FacebookManager.launchedOnce = isFacebookLaunchOnce;
        Global.isFirstSpinDoneThenResetForAd = isFirstTimeOfPlayingSpinAfterResetDone;
        AdManager.isTimerStartedForCruseRoyalFreeSpin = isTimerStartedForCruseRoyaFreeAd;
        AdManager.startTimeForResetFreeSpinAdStr = freeAdStartTimeForResetDateStr;
        Global.IsFirstLaunch = isFirstLaunchDone;
        Global.isFreshUserAwardedWithGems = isFreshUserAwardedWithGem;
        // Empties the in-memory cloud save entries when that object exists.
        if (PBManager.appStateSavedInCloud != null)
        {
            PBManager.appStateSavedInCloud.entries.Clear();
        }

        // Each city's downloaded flag is written back under "citiesDownloaded" followed by its
        // index, for example "citiesDownloaded2". It is then read back from PlayerPrefsX into
        // Global.citiesDownloaded, so memory matches what was just stored.
        for (int i = 0; i < isCitiesDownloaded.Length; i++)
        {
            PlayerPrefsX.SetBool("citiesDownloaded" + i, isCitiesDownloaded[i]);
            Global.citiesDownloaded[i] = PlayerPrefsX.GetBool("citiesDownloaded" + i);
        }

        Game.SaveBundleVersionAfterReset();
        // Picks the device language. After that, the two "once" flags are restored, overwriting
        // any change made by the wipe or by ResettingLanguage.
        ResettingLanguage();
        Global.setlanguageOnce = isSetLanguageOnce;
        Global.isGoogleplayLoggedinOnce = isGooglePlayOnce;
        NewMissionManager.isMissionLoaded = false;
        CustomAchievementsManager.isAchievementsLoaded = false;
        Global.allLevelComplete = false;

        // Clears each achievement in memory before LoadCustomAchievements runs, with
        // isAchievementsLoaded already set to false.
        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
        {
            CustomAchievementsManager.customAchievements[i].isUnlocked = false;
            CustomAchievementsManager.customAchievements[i].isClaimed = false;
            CustomAchievementsManager.customAchievements[i].currentProgress = 0;
        }

        CustomAchievementsManager.LoadCustomAchievements();
        NotificationManager.firedChallengeNotification1 = false;
        NotificationManager.firedChallengeNotification2 = false;
        // The server-side reset runs only with an internet connection. Offline, only local data is
        // cleared, although isResetDone is set in both cases.
        if (MenuSystem.CheckInternetConnection())
        {
            PBManager.instance.ResetDataCompletely();
            GooglePlayServices.isLoadCalled = true;
        }

        GooglePlayServices.isResetDone = true;

        //for resetting from advertbutton star
        Global.isGamePlayState = false;
        //for resetting from advertbutton end
        SessionHandler.isServerTimeFetched = false;

        // Player experience restarts at 0 XP and level 1, with the level target taken from
        // UpgradeManager.playerXP.initialTarget.
        PlayerExperience.PX = 0;
        PlayerExperience.PL = 1;
        PlayerExperience.lastTarget = UpgradeManager.playerXP.initialTarget;

        // Gameplay and achievement counters are reset. Counters go to 0 and flags to false, except
        // CookiesCount, which is set to 8.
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
        Global.noOfCustomerServedWearingGlasses = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ = 0;
        Global.NoOfCucumberFrescaServed = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerTapas = 0;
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
        Global.isCollectTipFromEveryCustomerInTapas = false;
        Global.isCollectTipFromEveryCustomerInMexican = false;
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


        // The loop starts at index 1, so the first city stays unlocked while every other city is
        // locked.
        for (int i = 1; i < Global.citiesUnlocked.Length; i++)
        {
            Global.citiesUnlocked[i] = false;
        }
        Global.isCollectTipFromEveryCustomerInBBQ = false;
        Global.NoOfCucumberFrescaServed = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerTapas = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ = 0;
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
        Global.noOfNeutronZingServedIn7Seconds = 0;
        Global.noOfAstroBurritoServedIn6Seconds = 0;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInSpaceStreet = false;
        Global.isCollectMoneyOf4PeopleFromLeftToRightSpaceStreet = false;
        
        // Clears the per-level star records and then the data reset by ResetFlurryData.
        Global.levelAllStars.Clear();
        Global.ResetFlurryData();

        // The sound flags restored from the copy earlier are overridden here, so after this reset
        // both music and effects are on.
        Global.isSfxOn = true;
        Global.isBGMusicOn = true;

        // Clears the offer and pitch flags, the pause flag, the challenge state and the seasonal
        // event state, so none of them carries over into the fresh start.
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

        SoundManager.instance.StopBGSound();

        // Every city's latest unlocked level goes back to 1.
        for (int i = 0; i < Global.latestLevelUnlocked.Length; i++) Global.latestLevelUnlocked[i] = 1;
        if (SeasonalEventManager.instance != null)
        {
            SeasonalEventManager.instance.ResetSeasonalVariable();
        }
        // ResettingLanguage runs a second time here. Global.setlanguageOnce was restored only
        // after the first call.
        ResettingLanguage();
        resetConfirmScreen.SetActive(false);
        settingScreen.transform.parent.gameObject.SetActive(false);
        settingScreen.SetActive(false);
        Global.LoadCurrentLevelOfCities();
        PauseMenuState.isGamePause = false;

        //fix for data popup not displaying on reset
        if (ServerDataHandler.isPermissionGranted)
        {
            // Puts the permission result worked out before the wipe back into the two granted
            // flags.
            NukePermissionGranter.isGrantedWriteExternalStoragePermission = true;
            NukePermissionGranter.isGrantedGetAccountsPermission = true;
        }

        // The three FTUE flags come from fixed slots 1, 2 and 3 of Global.ftue_temp_container.
        // Slot 0 is not read here.
        Global.IsFTUE028_WhiteSaucePastaFTUEDone = Global.ftue_temp_container[1];
        Global.IsFTUE029_L2_FTUETapOnPizzaBase_Done = Global.ftue_temp_container[2];
        Global.IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done = Global.ftue_temp_container[3];

        // Uses local time, not UTC.
        DailyRewardSystem.firstLaunchDate = DateTime.Now;

        // Copies seg_temp_container over seg_container element by element, for seg_container's
        // length.
        for (int i = 0; i < Global.seg_container.Length; i++)
        {
            Global.seg_container[i] = Global.seg_temp_container[i];
        }

        Global.m_bIsRefreshFromSettings = true;
        // The menu state is set to the main menu, and then AgreementScene is loaded.
        MenuSystem.instance.changeState(StateID.MainMenuState);
      
        SceneManager.LoadScene("AgreementScene");

    }
    /// <summary>
    /// Set to true when a reset is confirmed in OnClickResetConfirmEvent. Because it is static, the
    /// value outlives scene loads.
    /// </summary>
    public static bool isReset = false;
    /// <summary>
    /// Plays the tap sound and hands off to the coroutine, which waits for that sound to finish
    /// before acting.
    /// </summary>
    public void SocialButtonClick(int index)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        StartCoroutine(SocialEvents(index));
    }

    IEnumerator SocialEvents(int buttonIndex)
    {
        // Waits until the effects source is idle, so the tap sound is heard before the sign-in UI
        // or the mail app takes over.
        yield return new WaitUntil(() => !SoundManager.instance.sfxSource.isPlaying);
        Global.invokedFromState = "SettingsScreen";
        switch (buttonIndex)
        {
            // Case 0 is Google Play. Signing in needs a connection and shows the no-internet popup
            // without one. Signing out does not check for a connection.
            case 0:
                if (!Social.localUser.authenticated)
                {
                    if (!MenuSystem.CheckInternetConnection())
                    {
                        MainMenuState.instance.ShowNoInternetPopup();
                    }
                    else
                    {
                        GooglePlayServices.instance.LogIn();
                        ScriptLocalize.info.CorrectImagePositions();
                    }
                }
                else
                {
                    GooglePlayServices.instance.SignOut();
                }
                break;

            case 1:
                // Case 1 is Facebook. Login starts before the connection check, and that check
                // then only decides the music: main menu music plays offline, and background sound
                // stops online. Logout needs a connection and shows the loading screen meanwhile.
                if (!FB.IsLoggedIn)
                {
                    Global.sourceType = "Setting FB Login";
                    FacebookManager.instance.CallFBLogin(0);
                    ScriptLocalize.info.CorrectImagePositions();
                    if (MenuSystem.CheckInternetConnection() == false)
                    {
                        SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
                    }
                    else
                    {
                        SoundManager.instance.StopBGSound();
                    }
                }
                else
                {
                    if (MenuSystem.CheckInternetConnection())
                    {
                        MenuSystem.instance.loadingScreen.SetActive(true);
                        FacebookManager.instance.Logout();
                    }
                    else
                    {
                        MainMenuState.instance.ShowNoInternetPopup();
                    }
                }
                break;

            // Case 2 is the support mail. It uses the same load-and-replace scheme as the deletion
            // mail, but with local time plus the build version, operating system, device model,
            // Facebook id and Google Play user id.
            case 2:
                TextAsset mailTextAsset = Resources.Load("MailText") as TextAsset;
                if (mailTextAsset == null)
                {
                    mailTextAsset = Resources.Load("MailText") as TextAsset;
                }

                string mailTexttext = mailTextAsset.text;

                AnalyticsManager.instance.CalculateTrackerID();
                string userUid = Global.udidForAmazonaPart1.ToString() + Global.udidForAmazonaPart2.ToString() + Global.udidForAmazonaPart3.ToString() + Global.udidForAmazonaPart4.ToString();
                mailTexttext = mailTexttext.Replace("ReplaceTime", DateTime.Now.ToString());
                mailTexttext = mailTexttext.Replace("ReplaceGameVersion", ServerDataHandler.instance.buildVersionNumber.ToString());
                mailTexttext = mailTexttext.Replace("ReplacePlatform", "" + SystemInfo.operatingSystem);
                mailTexttext = mailTexttext.Replace("ReplaceDevice", "" + SystemInfo.deviceModel);
                mailTexttext = mailTexttext.Replace("ReplaceUIID", "" + userUid);
                mailTexttext = mailTexttext.Replace("ReplaceFBID", "" + FacebookManager.userId);
                mailTexttext = mailTexttext.Replace("ReplaceGoogleID", "" + Social.localUser.id);
                mailTexttext = mailTexttext.Replace("ReplaceFCMRegisterationID", "" + FirebaseAnalyticsEvents.FirebaseToken);
                mailTexttext = mailTexttext.Replace("ReplaceGAID", "" + Global.guID);
                if (PBManager.User != null)
                {
                    mailTexttext = mailTexttext.Replace("ReplaceUserMode", "" + PBManager.User.mode);
                    mailTexttext = mailTexttext.Replace("ReplaceUserID", "" + PBManager.User.id);
                }
                // Session data is saved before CalculateOptimalTime is asked about the moment one
                // day ahead.
                SessionHandler.instance.SaveSessionData();
                // The returned seconds are added to the current time. For example, 5400 gives a
                // time 90 minutes ahead. The difference computed below turns this back into
                // seconds, so the value written into ReplaceOptimalTime is the same moment, apart
                // from the ticks between the DateTime.Now calls.
                DateTime optimalTime = DateTime.Now.AddSeconds(SessionHandler.instance.CalculateOptimalTime(DateTime.Now.AddDays(1)));
                TimeSpan currentTimeZoneOffSet = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                double userTimeZone = currentTimeZoneOffSet.TotalSeconds;
                TimeSpan userTimeDifference = optimalTime - DateTime.Now;
                double timeDifference = userTimeDifference.TotalSeconds;

                mailTexttext = mailTexttext.Replace("ReplaceOptimalTime", "" + System.Convert.ToString(DateTime.Now.AddSeconds(timeDifference)));
                string email = WWW.EscapeURL(sendMailTo);
                // The subject comes from the mailSubject field, which SendMailForDeleteProfile may
                // already have overwritten.
                Application.OpenURL("mailto:" + email + "?subject=" + WWW.EscapeURL("" + mailSubject).Replace("+", "%20") + "&body=" + WWW.EscapeURL(mailTexttext).Replace("+", "%20"));

                break;
            default:
                break;
        }
        // Runs after every case, including for an unknown index.
        ScriptLocalize.info.CorrectImagePositions();
    }

    /// <summary>
    /// Progress reset, run through Invoke from OnClickResetConfirmEvent. It follows the same copy,
    /// wipe, restore and reset sequence as OnClickConfirmDeleteProfile. It also keeps
    /// Global.IsAgreementPopUpShown, leaves Facebook signed in and daily quest data untouched,
    /// resets stars at the end, and finishes by loading either the demo level or AgreementScene.
    /// </summary>
    public void OnClickReset()
    {
        // The permission flags are worked out before the wipe, as in the delete flow, and written
        // back near the end.
        Global.skipSaveWhenReset = true;
        //fix for data popup not displaying on reset
        if (NukePermissionGranter.isGrantedWriteExternalStoragePermission || NukePermissionGranter.isNeverAskWriteExternalStoragePermission)
        {
            if (NukePermissionGranter.isGrantedGetAccountsPermission || NukePermissionGranter.isNeverAskGetAccountsPermission)
            {
                ServerDataHandler.isPermissionGranted = true;
            }
        }

        // Start of the block of values copied aside. Anything that must outlive the DeleteAll
        // below has to be copied here.
        bool isGooglePlayOnce = Global.isGoogleplayLoggedinOnce;
        bool isSetLanguageOnce = Global.setlanguageOnce;
        MenuSystem.gameTimer = 0f;

        bool[] isCitiesDownloaded = new bool[Global.citiesDownloaded.Length];

        for (int i = 0; i < isCitiesDownloaded.Length; i++)
        {
            isCitiesDownloaded[i] = Global.citiesDownloaded[i];
        }

        bool isFreshUserAwardedWithGem = Global.isFreshUserAwardedWithGems;
        bool isFirstLaunchDone = Global.IsFirstLaunch;
        bool isFacebookLaunchOnce = FacebookManager.launchedOnce;
        bool isTimerStartedForCruseRoyaFreeAd = AdManager.isTimerStartedForCruseRoyalFreeSpin;
        string freeAdStartTimeForResetDateStr = AdManager.startTimeForResetFreeSpinAdStr;
        bool isFirstTimeOfPlayingSpinAfterResetDone = Global.isFirstSpinDoneThenResetForAd;
        bool ow_engagement1 = Global.ow_engagement_1;
        bool ow_engagement2 = Global.ow_engagement_2;
        bool ow_engagement3 = Global.ow_engagement_3;
        bool isSFxMuteFlag = Global.isSfxOn;
        bool isBGMFlag = Global.isBGMusicOn;
        string previousLoginMode = Miveria.PBManager.PreviousPBLoginMode;
        bool rewardGivenForGmailOnDataLoss = Global.isRewardGivenForDataLoss;
        int purchasesDone = Global.noOfPurchasesDone;
        // The one copied value that the delete flow does not keep.
        bool agreementPopUpShown = Global.IsAgreementPopUpShown;
        bool demoLevelBool = ServerDataHandler.OpenDemoLevel;
        int adCount = AdManager.TotalAdsViewedCount;
        string firstDate = Global.FirstLaunchDate;
        int sessionCount = Global.SessionCount;
        int ch = Global.challengeCountForAnalytics;
        int offercomplete = Global.totalOffersCompleted;
        int scl = Global.statPastaLevel;
        int totalparty = Global.totalPartiesStarted;
        IapData iapdata = Miveria.PBManager.instance.pBGameData.iapData;
        int Challang = Global.totalChallengesBoughtin;
        string partlastTime = Global.LastPartyStartTime;
        string claimparty = Global.lastPartyClaimTime;
        float money = Global.totalUsdSpentOnIap;

        // Removes every PlayerPrefs key. The copied values are only assigned back after this line.
        PlayerPrefs.DeleteAll();

        AdManager.TotalAdsViewedCount = adCount;
        Global.FirstLaunchDate = firstDate;
        Global.SessionCount = sessionCount;
        Global.challengeCountForAnalytics = ch;
        Global.totalOffersCompleted = offercomplete;
        Global.statPastaLevel = scl;
        Global.totalPartiesStarted = totalparty;
        Miveria.PBManager.instance.pBGameData.iapData = iapdata;
        Global.totalChallengesBoughtin = Challang;
        Global.LastPartyStartTime = partlastTime;
        Global.lastPartyClaimTime = claimparty;
        Global.totalUsdSpentOnIap = money;
        
        //for resetting from advertbutton star
        ServerDataHandler.OpenDemoLevel = demoLevelBool;
        GameData.isAllGameDataInit = false;
        //for resetting from advertbutton end
        Global.noOfPurchasesDone = purchasesDone;
        Global.IsAgreementPopUpShown = agreementPopUpShown;
        Global.isRewardGivenForDataLoss = rewardGivenForGmailOnDataLoss;
        UpgradeManager.ResetUpgradeLevel();
        UpgradeManager.ResetObject();
        MissionSystemManager.ResetMissions();
        Miveria.PBManager.PreviousPBLoginMode = previousLoginMode;
        Global.isSfxOn = isSFxMuteFlag;
        Global.isBGMusicOn = isBGMFlag;
        InAppPurchaseScript.typeOfPayer = TypeOfPayer.NonPayer;
        Global.ow_engagement_1 = ow_engagement1;
        Global.ow_engagement_2 = ow_engagement2;
        Global.ow_engagement_3 = ow_engagement3;
        FacebookManager.launchedOnce = isFacebookLaunchOnce;
        Global.isFirstSpinDoneThenResetForAd = isFirstTimeOfPlayingSpinAfterResetDone;
        AdManager.isTimerStartedForCruseRoyalFreeSpin = isTimerStartedForCruseRoyaFreeAd;
        AdManager.startTimeForResetFreeSpinAdStr = freeAdStartTimeForResetDateStr;
        Global.IsFirstLaunch = isFirstLaunchDone;
        Global.isFreshUserAwardedWithGems = isFreshUserAwardedWithGem;
        if (PBManager.appStateSavedInCloud != null)
        {
            PBManager.appStateSavedInCloud.entries.Clear();
        }

        // The downloaded flag for each city is written back under "citiesDownloaded" plus its
        // index and read back into Global, as in the delete flow.
        for (int i = 0; i < isCitiesDownloaded.Length; i++)
        {
            PlayerPrefsX.SetBool("citiesDownloaded" + i, isCitiesDownloaded[i]);
            Global.citiesDownloaded[i] = PlayerPrefsX.GetBool("citiesDownloaded" + i);
        }


        Game.SaveBundleVersionAfterReset();
        ResettingLanguage();
        Global.setlanguageOnce = isSetLanguageOnce;
        Global.isGoogleplayLoggedinOnce = isGooglePlayOnce;
        NewMissionManager.isMissionLoaded = false;
        CustomAchievementsManager.isAchievementsLoaded = false;
        Global.allLevelComplete = false;

        for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
        {
            CustomAchievementsManager.customAchievements[i].isUnlocked = false;
            CustomAchievementsManager.customAchievements[i].isClaimed = false;
            CustomAchievementsManager.customAchievements[i].currentProgress = 0;
        }

        CustomAchievementsManager.LoadCustomAchievements();
        NotificationManager.firedChallengeNotification1 = false;
        NotificationManager.firedChallengeNotification2 = false;
        // The server-side reset runs only with a connection, while isResetDone is set in both
        // cases.
        if (MenuSystem.CheckInternetConnection())
        {
            PBManager.instance.ResetDataCompletely();
            GooglePlayServices.isLoadCalled = true;
        }

        GooglePlayServices.isResetDone = true;

        //for resetting from advertbutton star
        Global.isGamePlayState = false;
        //for resetting from advertbutton end
        SessionHandler.isServerTimeFetched = false;

        PlayerExperience.PX = 0;
        PlayerExperience.PL = 1;
        PlayerExperience.lastTarget = UpgradeManager.playerXP.initialTarget;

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
        Global.noOfCustomerServedWearingGlasses = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ = 0;
        Global.NoOfCucumberFrescaServed = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerTapas = 0;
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
        Global.isCollectTipFromEveryCustomerInTapas = false;
        Global.isCollectTipFromEveryCustomerInMexican = false;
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


        // Index 0 is skipped here as well, so the first city stays unlocked.
        for (int i = 1; i < Global.citiesUnlocked.Length; i++)
        {
            Global.citiesUnlocked[i] = false;
        }
        Global.isCollectTipFromEveryCustomerInBBQ = false;
        Global.NoOfCucumberFrescaServed = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerTapas = 0;
        Global.noOfLevelsClearedWithoutLosingCustomerConsecutivelyBBQ = 0;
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
        Global.noOfNeutronZingServedIn7Seconds = 0;
        Global.noOfAstroBurritoServedIn6Seconds = 0;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInSpaceStreet = false;
        Global.isCollectMoneyOf4PeopleFromLeftToRightSpaceStreet = false;
        
        Global.levelAllStars.Clear();
        Global.ResetFlurryData();

        // These override the sound flags restored earlier, so both music and effects end up on.
        Global.isSfxOn = true;
        Global.isBGMusicOn = true;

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

        SoundManager.instance.StopBGSound();

        // Every city's latest unlocked level goes back to 1.
        for (int i = 0; i < Global.latestLevelUnlocked.Length; i++) Global.latestLevelUnlocked[i] = 1;
        if (SeasonalEventManager.instance != null)
        {
            SeasonalEventManager.instance.ResetSeasonalVariable();
        }
        ResettingLanguage();
        resetConfirmScreen.SetActive(false);
        settingScreen.transform.parent.gameObject.SetActive(false);
        settingScreen.SetActive(false);
        Global.LoadCurrentLevelOfCities();
        PauseMenuState.isGamePause = false;

        //fix for data popup not displaying on reset
        if (ServerDataHandler.isPermissionGranted)
        {
            NukePermissionGranter.isGrantedWriteExternalStoragePermission = true;
            NukePermissionGranter.isGrantedGetAccountsPermission = true;
        }

        Global.IsFTUE028_WhiteSaucePastaFTUEDone = Global.ftue_temp_container[1];
        Global.IsFTUE029_L2_FTUETapOnPizzaBase_Done = Global.ftue_temp_container[2];
        Global.IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done = Global.ftue_temp_container[3];

        DailyRewardSystem.firstLaunchDate = DateTime.Now;

        for (int i = 0; i < Global.seg_container.Length; i++)
        {
            Global.seg_container[i] = Global.seg_temp_container[i];
        }


        // Clears every request for a load screen, including the loadLevelResetScreen set by
        // OnClickResetConfirmEvent, before choosing where to go next.
        Global.loadCitySelectionStateFromIngame = false;
        Global.loadCitySelectionState = false;
        Global.loadInteriorUpgradeScreen = false;
        Global.loadExteriorUpgradeScreen = false;
        Global.loadLevelSelectionScreen = false;
        Global.loadLevelResetScreen = false;
        for (int i = 0; i < Global.starsAchievedPerLevel.Length; i++)
        {
            Global.starsAchievedPerLevel[i] = 0;
        }
        // OpenDemoLevel was carried across the wipe. When it is set, the demo is marked completed,
        // both onboardings are marked done, the flag is cleared, and City1 loads with level
        // selection requested.
        if (ServerDataHandler.OpenDemoLevel)
        {
            Global.loadLevelSelectionScreen = true;
            Global.loadInteriorUpgradeScreen = false;
            Global.loadExteriorUpgradeScreen = false;
            Global.isGamePlayState = false;
            ServerDataHandler.OpenDemoLevel = false;
            Global.isPastaOnBoardingDone = true;
            Global.isCoffeeOnBoardingDone = true;
            Global.IsDemoLevelCompleted = true;
            SceneManager.LoadScene("City1");
        }
        else
        {
            // Otherwise this ends the same way as the delete flow: main menu state, refresh flag,
            // then AgreementScene.
            MenuSystem.instance.changeState(StateID.MainMenuState);
            Global.m_bIsRefreshFromSettings = true;
            SceneManager.LoadScene("AgreementScene");
        }
    }

    /// <summary>
    /// Index 0 confirms the reset and 1 only closes the confirmation. The tap sound plays for any
    /// index.
    /// </summary>
    public void OnClickResetConfirmEvent(int buttonIndex)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        switch (buttonIndex)
        {
            case 0:
                isReset = true;
                // When the game is paused, the in-game HUD and gameplay objects are hidden as
                // well.
                if (PauseMenuState.isGamePause)
                {
                    MenuSystem.instance.GetComponent<InGameState>().inGameHUD.transform.parent.gameObject.SetActive(false);
                    MenuSystem.instance.GetComponent<InGameState>().inGameHUD.SetActive(false);
                    MenuSystem.instance.GetComponent<InGameState>().gamePlay.SetActive(false);

                }
                CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive(false);
                CitySelectionState.instance.menuHUD.SetActive(false);
                MenuSystem.instance.cloudObject.transform.parent.gameObject.SetActive(true);
                MenuSystem.instance.cloudObject.SetActive(true);
                // The cloud object and its parent are shown and state transition 0 is started.
                // Then only loadLevelResetScreen is left requested among the load flags.
                MenuSystem.instance.CloudStateTransition(0);


                Global.loadLevelResetScreen = true;
                Global.loadExteriorUpgradeScreen = false;
                Global.loadLevelSelectionScreen = false;
                Global.loadCitySelectionState = false;
                Global.loadInteriorUpgradeScreen = false;
                // Invoke counts scaled time, so the time scale must be 1 before the call. With a
                // scale of 0, OnClickReset would never run. At scale 1 it runs one second after
                // the tap.
                Time.timeScale = 1;
                // The method is named by a string, so renaming OnClickReset means changing this
                // call too.
                Invoke("OnClickReset", 1f);
                break;
            case 1:
                resetConfirmScreen.SetActive(false);
                break;


        }
    }

    /// <summary>
    /// Applies a language at once, without the loading screen or any delay: the highlight,
    /// Localization.language and Global.oldLanguageSelected change and texts are localized again
    /// within this one call. The popup opened at the start is closed again at the end, and the
    /// close button stays hidden.
    /// </summary>
    public void OnClickLocalizationOption(int index)
    {
        languageSelectPopup.SetActive(true);
        settingCloseButton.SetActive(false);

        string lang = "English";

        int oldlanguageVariable = (int)languageSelected;
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        switch (index)
        {
            case 0:
                Localization.language = "English";
                lang = "English";
                languageSelected = Languages.ENGLISH;
                break;
            case 1:
                lang = "Chinese";
                languageSelected = Languages.CHINESE;
                break;
            case 2:
                lang = "German";
                languageSelected = Languages.GERMAN;
                break;
            case 3:
                lang = "Spanish";
                languageSelected = Languages.SPANISH;
                break;
            case 4:
                lang = "French";
                languageSelected = Languages.FRENCH;
                break;
            case 5:
                lang = "Indonesian";
                languageSelected = Languages.INDONESIAN;
                break;
            case 6:
                lang = "Italian";
                languageSelected = Languages.ITALIAN;
                break;
            case 7:
                lang = "Japanese";
                languageSelected = Languages.JAPANESE;
                break;
            case 8:
                lang = "Korean";
                languageSelected = Languages.KOREAN;
                break;
            case 9:
                lang = "Portuguese";
                languageSelected = Languages.PORTUGUESE;
                break;
            case 10:
                lang = "Russian";
                languageSelected = Languages.RUSSIAN;
                break;
            case 11:
                lang = "Arabic";
                languageSelected = Languages.ARABIC;
                break;
        }
        // Marks the chosen language's button by index, using the same blue and grey rule as
        // OnEnable.
        for (int i = 0; i < languageSelectionSprites.Length; i++)
        {
            if (i == (int)languageSelected)
            {
                languageSelectionSprites[i].sprite = blueButtonSprite;
            }
            else
            {
                languageSelectionSprites[i].sprite = greyButtonSprite;
            }
        }

        Localization.language = lang;
        Global.oldLanguageSelected = lang;
        ScriptLocalize.info.OnLocalize();
        // Both calls get the enum's integer, which the index order of the switch above has to
        // match.
        ScriptLocalize.info.EnableCurrentLanguageTabPosition((int)languageSelected);
        ScriptLocalize.info.EnableCurrentLanguageTab((int)languageSelected);

        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
        {
            CitySelectionState.instance.ReLocalizeCityNames();
            CitySelectionState.instance.LocalLizeForSaletext();
            CitySelectionState.instance.LocalizeChallangeText(Global.cityIDForEnableChallenge);
            CitySelectionState.instance.CheckCities();
        }
        // Notifications are cancelled here but are not scheduled again on this path.
        notificationManager.CancelAllNotification();
        if(MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
        {
           OnBoarding.instance.LocalizeAgainOnboarding();
        }
       
        if (languageSelectPopup.activeSelf)
        {
            languageSelectPopup.SetActive(false);
        }
    }
    /// <summary>
    /// Entry point for a language choice from the popup. It shows the loading screen, then switches
    /// language. In the pause menu, the switch waits for Update's one-second unscaled timer.
    /// Everywhere else, SetLanguage applies it after half a second.
    /// </summary>
    public void OnClickLanguageSelect(int localizationValue)
    {
        
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(true);
        if (MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
        {
            languageSelectedInSettingsMenuIngame = localizationValue;
            startTime = Time.unscaledTime;
            startTimerForLoadingScreen = true;
        }
        else
        {
            StartCoroutine(SetLanguage(localizationValue));
        }
    }

    IEnumerator SetLanguage(int localizationValue)
    {
        // Captured before the wait, so the end of the coroutine can tell whether the previous
        // language was Arabic.
        string oldLang = Global.oldLanguageSelected;
        // WaitForSeconds counts scaled time. With Time.timeScale at zero this wait would not end,
        // and the pause-menu path avoids it by using the Update timer.
        yield return new WaitForSeconds(0.5f);
        settingCloseButton.SetActive(true);
        notificationManager.CancelAllNotification();

        string lang = "English";
        // Same index mapping as in Update. An index outside 0 to 11 gives the name English, while
        // Localization.language and languageSelected stay as they were.
        switch (localizationValue)
        {
            case 0:
                Localization.language = "English";
                lang = "English";
                languageSelected = Languages.ENGLISH;
                Global.userSelectedLanguage = lang;
                break;
            case 1:
                Localization.language = "Chinese";
                lang = "Chinese";
                languageSelected = Languages.CHINESE;
                Global.userSelectedLanguage = lang;
                break;
            case 2:
                lang = "German";
                Localization.language = "German";
                languageSelected = Languages.GERMAN;
                Global.userSelectedLanguage = lang;
                break;
            case 3:
                lang = "Spanish";
                Localization.language = "Spanish";
                languageSelected = Languages.SPANISH;
                Global.userSelectedLanguage = lang;
                break;
            case 4:
                Localization.language = "French";
                languageSelected = Languages.FRENCH;
                lang = "French";
                Global.userSelectedLanguage = lang;
                break;
            case 5:
                Localization.language = "Indonesian";
                languageSelected = Languages.INDONESIAN;
                lang = "Indonesian";
                Global.userSelectedLanguage = lang;
                break;
            case 6:
                Localization.language = "Italian";
                languageSelected = Languages.ITALIAN;
                lang = "Italian";
                Global.userSelectedLanguage = lang;
                break;
            case 7:
                Localization.language = "Japanese";
                languageSelected = Languages.JAPANESE;
                lang = "Japanese";
                Global.userSelectedLanguage = lang;
                break;
            case 8:
                Localization.language = "Korean";
                languageSelected = Languages.KOREAN;
                lang = "Korean";
                Global.userSelectedLanguage = lang;
                break;
            case 9:
                Localization.language = "Portuguese";
                languageSelected = Languages.PORTUGUESE;
                lang = "Portuguese";
                Global.userSelectedLanguage = lang;
                break;
            case 10:
                Localization.language = "Russian";
                languageSelected = Languages.RUSSIAN;
                lang = "Russian";
                Global.userSelectedLanguage = lang;
                break;
            case 11:
                Localization.language = "Arabic";
                languageSelected = Languages.ARABIC;
                lang = "Arabic";
                Global.userSelectedLanguage = lang;
                break;
        }
        Global.oldLanguageSelected = lang;
        ScriptLocalize.info.OnLocalize();
        MainMenuState.instance.nextRewardText.CheckLocalization();
        ScriptLocalize.info.EnableCurrentLanguageTab(localizationValue);
        // Positions of the reward text and icons. The x value comes from the Arabic or the default
        // statics on MenuSystem, and y is fixed at -17.2 for the texts and -16.5 for the icons.
        if (Global.oldLanguageSelected == "Arabic")
        {
            MenuSystem.instance.nextRewardTextPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardTextPosArabic, -17.2f, 0f);
            MenuSystem.instance.nextRewardCoinTextPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardCoinTextPosArabic, -17.2f, 0f);
            MenuSystem.instance.nextRewardGemTextPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardGemTextPosArabic, -17.2f, 0f);
            MenuSystem.instance.nextRewardGemPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardGemPosArabic, -16.5f, 0f);
            MenuSystem.instance.nextRewardCoinPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardCoinPosArabic, -16.5f, 0f);
        }
        else
        {
            MenuSystem.instance.nextRewardTextPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardTextPos, -17.2f, 0f);
            MenuSystem.instance.nextRewardCoinTextPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardCoinTextPos, -17.2f, 0f);
            MenuSystem.instance.nextRewardGemTextPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardGemTextPos, -17.2f, 0f);
            MenuSystem.instance.nextRewardGemPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardGemPos, -16.5f, 0f);
            MenuSystem.instance.nextRewardCoinPosition.transform.localPosition = new Vector3(MenuSystem.nextRewardCoinPos, -16.5f, 0f);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
        {
            CitySelectionState.instance.ReLocalizeCityNames();
            CitySelectionState.instance.LocalLizeForSaletext();
            CitySelectionState.instance.LocalizeChallangeText(Global.cityIDForEnableChallenge);
            CitySelectionState.instance.CheckCities();
        }
        if (MenuSystem.instance.CurrentStateID == StateID.PauseMenuState)
        {
            OnBoarding.instance.LocalizeAgainOnboarding();
        }

        notificationManager.CancelAllNotification();
        notificationManager.SetNotifications();

        // Same Arabic handling of the offer text and the ad button label as in the delayed switch
        // in Update.
        if (PitchSystem.instance != null && PitchSystem.instance.bestoffertext != null)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                PitchSystem.instance.bestoffertext.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("bestValue"), false, false);
                if (PitchSystem.instance.bestoffertext.alignment == TextAnchor.MiddleLeft)
                {
                    PitchSystem.instance.bestoffertext.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                PitchSystem.instance.bestoffertext.text = Localization.Get("bestValue");
            }
        }
        if (AdManager.instance != null && AdManager.instance.cappedTVObjects.adEnabledButtton != null)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().text = ArabicFixer.Fix(Localization.Get("freeGems1"), false, false);
                if (AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().alignment == TextAnchor.MiddleLeft)
                {
                    AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                AdManager.instance.cappedTVObjects.adEnabledButtton.transform.Find("Bg").Find("Free Gem").GetComponent<Text>().text = Localization.Get("freeGems1");
            }
        }
          // The loading screen and popup are hidden half a second later, by name through Invoke,
          // which counts scaled time.
          Invoke("DisableLoadingScreen", 0.5f);
           // Leaving Arabic reloads the MainMenu scene. LoadScene completes on the next frame, so
           // the LocalizeData call below still runs first.
           if(oldLang == "Arabic")
           {
                SceneManager.LoadScene("MainMenu");
           }
            ServerIAPHandler.Instance.LocalizeData();
    }

    /// <summary>
    /// Called by name through Invoke from SetLanguage. It hides the loading screen and the language
    /// popup together.
    /// </summary>
    void DisableLoadingScreen()
    {
        InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(false);
        languageSelectPopup.SetActive(false);
    }
    /// <summary>
    /// Back handling by priority. The notification popup, then the delete popup, then the language
    /// popup are closed, and closing any of them ends the call. Otherwise an open reset
    /// confirmation is closed with a tap, and if nothing is open the screen closes through
    /// OnClickSettingEvents(3).
    /// </summary>
    public void OnSettingsBack()
    {
        if (MainMenuState.instance.notificationPopUp.activeSelf)
        {
            MainMenuState.instance.DisableNotificationPopUp();
            return;
        }
        else if (deleteProfilePopUp.activeSelf)
        {
            DisableDeleteProfilePopUp();
            return;
        }
        else if (languageSelectPopup.activeSelf)
        {
            OnCloseLanguageSelectionPopUp();
            return;
        }
        if (resetConfirmScreen.activeInHierarchy)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            resetConfirmScreen.SetActive(false);
        }
        else if (languageSelectPopup.activeSelf)
        {
            OnCloseLanguageSelectionPopUp();
        }
        else
        {
            OnClickSettingEvents(3);
        }
    }

    /// <summary>
    /// Device language names that are used as they are. They match the display names used by the
    /// switches in this class.
    /// </summary>
    static string[] totalLanguages = new string[] { "English","Chinese","German","Spanish","French","Indonesian","Italian","Japanese","Korean","Portuguese","Russian","Arabic"};

    /// <summary>
    /// Sets the language from the device. A name in totalLanguages is used directly, both Chinese
    /// variants map to Chinese, and anything unmatched falls back to English. For example,
    /// "ChineseTraditional" gives Chinese and "Dutch" gives English. Because it is static, the
    /// resets can call it without touching instance fields.
    /// </summary>
    public static void ResettingLanguage()
    {
        string llanguage = Application.systemLanguage.ToString();

        if (totalLanguages.Contains(llanguage))
        {
            Global.oldLanguageSelected = llanguage;
            Localization.language = llanguage;
        }
        else if(llanguage == "ChineseTraditional" || llanguage == "ChineseSimplified")
        {
            Global.oldLanguageSelected = "Chinese";
            Localization.language = "Chinese";
        }
        else if(llanguage == SystemLanguage.Arabic.ToString() || llanguage == "cibarA" || llanguage.Contains("عربى"))
        {
            // This branch sets the enum and Localization.language but not
            // Global.oldLanguageSelected, so the switch below works on whatever name was already
            // stored there.
            languageSelected = Languages.ARABIC;
            Localization.language = "Arabic";
        }
        else
        {
            Global.oldLanguageSelected = "English";
            Localization.language = "English";
        }

        // Converts the stored name to the enum. A name that matches no case leaves
        // languageSelected as it was.
        switch (Global.oldLanguageSelected)
        {
            case "English":
                languageSelected = Languages.ENGLISH;
                break;
            case "Chinese":
                languageSelected = Languages.CHINESE;
                break;
            case "German":
                languageSelected = Languages.GERMAN;
                break;
            case "Spanish":
                languageSelected = Languages.SPANISH;
                break;
            case "French":
                languageSelected = Languages.FRENCH;
                break;
            case "Indonesian":
                languageSelected = Languages.INDONESIAN;
                break;
            case "Italian":
                languageSelected = Languages.ITALIAN;
                break;
            case "Japanese":
                languageSelected = Languages.JAPANESE;
                break;
            case "Korean":
                languageSelected = Languages.KOREAN;
                break;
            case "Portuguese":
                languageSelected = Languages.PORTUGUESE;
                break;
            case "Russian":
                languageSelected = Languages.RUSSIAN;
                break;
            case "cibarA":
            case "Arabic":
                languageSelected = Languages.ARABIC;
                break;
            default:
                break;
        }
        // Keeps the raw device language string, for example "ChineseSimplified", rather than the
        // mapped name.
        Global.SystemOldlanguage = llanguage;
    }

    /// <summary>
    /// Opens the language popup with the list scrolled by the same rule as OnEnable: below 6 gives
    /// -150, and 6 or above gives 150.
    /// </summary>
    public void OnClickLanguageChange()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if ((int)languageSelected < 6)
        {
            languageSelectScrollBarGrid.anchoredPosition = new Vector2(0f, -150f);
        }
        else
        {
            languageSelectScrollBarGrid.anchoredPosition = new Vector2(0f, 150f);
        }

        languageSelectPopup.SetActive(true);
    }

    /// <summary>
    /// Closes the language popup and shows the close button again, which OnClickLocalizationOption
    /// hides.
    /// </summary>
    public void OnCloseLanguageSelectionPopUp()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        languageSelectPopup.SetActive(false);
        settingCloseButton.SetActive(true);
    }

    /// <summary>
    /// Each reward object is checked for null first, so a field with no object assigned is simply
    /// skipped.
    /// </summary>
    public void DisableGplayRewardObjects()
    {
        if (googlePlayLogInCoinReward != null)
        {
            googlePlayLogInCoinReward.SetActive(false);

        }
        if (googlePlayLogInGemsReward != null)
        {
            googlePlayLogInGemsReward.SetActive(false);
        }
    }
    /// <summary>
    /// Same null-checked hiding, applied to the Facebook reward objects.
    /// </summary>
    public void DisableFBRewardObjects()
    {
        if (FbLogInCoinReward != null)
        {
            FbLogInCoinReward.SetActive(false);
        }
        if (FbLogInGemsReward != null)
        {
            FbLogInGemsReward.SetActive(false);
        }
    }

    /// <summary>
    /// Counterpart of DisableGplayRewardObjects, used by OnEnable before the first Google Play
    /// sign-in is recorded.
    /// </summary>
    public void EnableGplayRewardObjects()
    {
        if (googlePlayLogInCoinReward != null)
        {
            googlePlayLogInCoinReward.SetActive(true);

        }
        if (googlePlayLogInGemsReward != null)
        {
            googlePlayLogInGemsReward.SetActive(true);
        }
    }
    /// <summary>
    /// Counterpart of DisableFBRewardObjects, used by OnEnable until FacebookManager.launchedOnce
    /// is set.
    /// </summary>
    public void EnableFBRewardObjects()
    {
        if (FbLogInCoinReward != null)
        {
            FbLogInCoinReward.SetActive(true);
        }
        if (FbLogInGemsReward != null)
        {
            FbLogInGemsReward.SetActive(true);
        }
    }
    /// <summary>
    /// Plays the tap sound, then opens the privacy policy page through Application.OpenURL.
    /// </summary>
    public void GoToPrivacyPolicy()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        Application.OpenURL("https://publisher.example/privacy-policy/");
    }

    /// <summary>
    /// Plays the tap sound, then opens the terms of service page through Application.OpenURL.
    /// </summary>
    public void GoToTermsOfUse()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        Application.OpenURL("http://www.publisher.example/terms-of-service/");
    }
}
