/*
 * Runs the time-limited purchase offers shown over the city map: a one-time starter pack and a
 * later recurring offer popup. CheckOfferPackTriggerCondition decides when either offer opens and
 * writes its start moment into Global.OfferTriggerTime. StartStarterPackTimer then counts 96 hours
 * down from that moment once per second and tears the offer UI down when the time is used up.
 * EnableOfferPopup and CloseOfferPopup swap the offer panel and the city map on button taps, while
 * CheckIAPPriceLocalised fills in store prices once they arrive. Progress flags are kept in
 * PlayerPrefs through static properties so they survive restarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PitchSystem : MonoBehaviour
{
    public GameObject CityMapCanvas;
    public static bool canShowStarterPack;
    /// <summary>
    /// Static, so every instance and the countdown see the same value; set true when the countdown
    /// expires and false whenever a countdown is started.
    /// </summary>
    public static bool isOfferTimerEnded; 

    public GameObject citySelectionOfferButton;
    public GameObject starterPack;
    public GameObject offerPopup;

    public Text starterCoinPackValue;
    public Text starterGemPackValue;
    public Text starterCoinPackPrice;
    public Text starterGemPackPrice;

    public Text[] offerPackCoinValue;
    public Text[] offerPackGemValue;
    public Text[] offerPackCoinPrice;
    public Text[] offerPackGemPrice;

    public Text starterPackTimerText;
    public Text pitchPopupTimerText;
    public Text bestoffertext;
    public Text offerButtonNotificationText;
    public int IAPIndex = -1;

    /// <summary>
    /// Guards against launching a second countdown coroutine; the countdown loop exits as soon as
    /// this becomes false.
    /// </summary>
    public bool isTimerRunning;
    public bool isTimerStarted;
    public IAPMenuUIElements iAPMenuUIElements;
    public GameObject[] pitchPriceLoadingIndicator;

    /// <summary>
    /// Returns the cached instance, falling back to a scene search when Awake has not run yet or
    /// the cached object was destroyed.
    /// </summary>
    public static PitchSystem instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UnityEngine.Object.FindObjectOfType<PitchSystem>();
            }
            return _instance;
        }
    }

    private static PitchSystem _instance = null;

    /// <summary>
    /// Each of these static flags is read and written through PlayerPrefsX under a key equal to the
    /// property name, defaulting to false when the key was never set.
    /// </summary>
    public static bool IsAllLevelCompletedInAnyCity
    {
        get
        {
            return PlayerPrefsX.GetBool("IsAllLevelCompletedInAnyCity", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsAllLevelCompletedInAnyCity", value);
        }
    }

    public static bool IsStarterPackShown
    {
        get
        {
            return PlayerPrefsX.GetBool("IsStarterPackShown", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsStarterPackShown", value);
        }
    }

    public static bool IsOfferAvailable
    {
        get
        {
            return PlayerPrefsX.GetBool("IsOfferAvailable", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsOfferAvailable", value);
        }
    }

    public static bool IsStarterPackTimerStarted
    {
        get
        {
            return PlayerPrefsX.GetBool("IsStarterPackTimerStarted", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsStarterPackTimerStarted", value);
        }
    }

    public static bool IsStarterPackTimerEnded
    {
        get
        {
            return PlayerPrefsX.GetBool("IsStarterPackTimerEnded", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsStarterPackTimerEnded", value);
        }
    }

    public static bool IsPurchasedHigherThanStarterPack
    {
        get
        {
            return PlayerPrefsX.GetBool("IsPurchasedHigherThanStarterPack", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsPurchasedHigherThanStarterPack", value);
        }
    }

    /// <summary>
    /// Defaults to -1 when nothing has been stored.
    /// </summary>
    public static int PurchasedIAP_ID
    {
        get
        {
            return PlayerPrefs.GetInt("PurchasedIAP_ID", -1);
        }

        set
        {
            PlayerPrefs.SetInt("PurchasedIAP_ID", value);
        }
    }

    public static bool ShouldShowCityUnlockedPitch
    {
        get
        {
            return PlayerPrefsX.GetBool("ShouldShowCityUnlockedPitch", false);
        }

        set
        {
            PlayerPrefsX.SetBool("ShouldShowCityUnlockedPitch", value);
        }
    }

    public static bool CanShowCityUnlockedPitch
    {
        get
        {
            return PlayerPrefsX.GetBool("CanShowCityUnlockedPitch", false);
        }

        set
        {
            PlayerPrefsX.SetBool("CanShowCityUnlockedPitch", value);
        }
    }

    public static bool LockedCityTappedNotEnoughCurrency
    {
        get
        {
            return PlayerPrefsX.GetBool("LockedCityTappedNotEnoughCurrency", false);
        }

        set
        {
            PlayerPrefsX.SetBool("LockedCityTappedNotEnoughCurrency", value);
        }
    }

    public static bool IsPurchasedStarterPack
    {
        get
        {
            return PlayerPrefsX.GetBool("IsPurchasedStarterPack", false);
        }

        set
        {
            PlayerPrefsX.SetBool("IsPurchasedStarterPack", value);
        }
    }

    public static string CityIDStr
    {
        get
        {
            return PlayerPrefs.GetString("CityIDStr", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("CityIDStr", value);
        }
    }

    private void Awake()
    {
        // Only the first instance to wake becomes the shared one; later ones do not replace it.
        if (_instance == null)
        {
            _instance = this;
        }

    }
    public void StartPitchTimer()
    {
        // The condition groups as "start time saved" OR ("trigger time set" AND a server or switch
        // flag on), so a saved starter-pack start time alone is enough to start the countdown.
        if (!string.IsNullOrEmpty(StarterPackStartTime) || !string.IsNullOrEmpty(Global.OfferTriggerTime) && (Global.isOfferEnableFromServer || Global.isStarterPackSwitchOn))
        {
            isTimerRunning = true;
            isOfferTimerEnded = false;
            StartCoroutine(StartStarterPackTimer());
        }
    }

    /// <summary>
    /// Coroutine that ticks once per second while isTimerRunning is true, updating whichever offer
    /// timer text is visible and shutting the offer down once 96 hours have passed since
    /// Global.OfferTriggerTime.
    /// </summary>
    public IEnumerator StartStarterPackTimer()
    {

        // The city-map offer button is revealed up front, before the first tick, but only when
        // pitching is allowed, an offer is available and a server or switch flag is on.
        if (citySelectionOfferButton != null)
        {
            if (Global.canShowPitchingSystem && IsOfferAvailable)
            {
                if (Global.isOfferEnableFromServer || Global.isStarterPackSwitchOn)
                {
                    citySelectionOfferButton.SetActive(true);

                }
            }
        }

        while (isTimerRunning)
        {
            // While no trigger time is set the loop just waits another second without touching the
            // UI.
            if (!string.IsNullOrEmpty(Global.OfferTriggerTime))
            {
                isTimerRunning = true;
                System.DateTime startTime = System.Convert.ToDateTime(Global.OfferTriggerTime);

                System.TimeSpan timeElapsed;

                // The starter-pack phase measures elapsed time against the device clock; the later
                // offer phase prefers server time when online and falls back to the device clock
                // otherwise.
                if (!IsStarterPackTimerEnded)
                {
                    timeElapsed = System.DateTime.Now - startTime;
                }
                else
                {
                    if (MenuSystem.CheckInternetConnection())
                        timeElapsed = SessionHandler.instance.currentTimeFromServer - startTime;
                    else
                        timeElapsed = System.DateTime.Now - startTime;

                }


                // 96 hours is four days, the same length as the window accepted for the recurring
                // offer in CheckOfferPackTriggerCondition.
                TimeSpan maxTimeSpan = TimeSpan.FromHours(96);

                System.TimeSpan timeRemaining = maxTimeSpan - timeElapsed;

                int days = timeRemaining.Days;
                int hours = timeRemaining.Hours;
                int minutes = timeRemaining.Minutes;
                int seconds = timeRemaining.Seconds;

                // Seconds are left out of the display. Example: 26 h 30 m elapsed leaves 69 h 30
                // m, shown as "2d:21h:30m"; at the start it reads "4d:0h:0m".
                string offerTimer = days + "d" + ":" + hours + "h" + ":" + minutes + "m";

                // The starter-pack text is updated while that panel is active, otherwise the offer
                // popup text is updated.
                if (starterPack.activeSelf)
                {
                    starterPackTimerText.text = offerTimer;
                }
                else
                {
                    pitchPopupTimerText.text = offerTimer;
                }

                // Once the remaining span turns negative all of its components are zero or
                // negative, so this fires on the first tick after expiry. While the daily reward
                // popup is open, expiry is put off and retried on the next tick.
                if (days <= 0 && hours <= 0 && minutes <= 0 && seconds <= 0 && !DailyRewardSystem.instance.dailyRewardPopUp.activeSelf)
                {
                    // The panel hidden depends on the phase: the starter pack before its timer has
                    // ended, the offer popup afterwards; the city map is shown in both cases.
                    if (!IsStarterPackTimerEnded)
                    {
                        starterPack.transform.parent.gameObject.SetActive(false);
                        starterPack.SetActive(false);
                        CityMapCanvas.transform.parent.gameObject.SetActive(true);
                        CityMapCanvas.SetActive(true);
                    }
                    else
                    {
                        offerPopup.transform.parent.gameObject.SetActive(false);
                        offerPopup.SetActive(false);

                        CityMapCanvas.transform.parent.gameObject.SetActive(true);
                        CityMapCanvas.SetActive(true);
                    }
                    isOfferTimerEnded = true;
                    isTimerRunning = false;
                    // Clearing the trigger time makes the next offer window start from a fresh
                    // trigger time.
                    Global.OfferTriggerTime = string.Empty;
                    // The expiry message and the flag updates below happen only when no challenge
                    // is enabled and a server or switch flag is on; otherwise IsOfferAvailable and
                    // IsStarterPackTimerEnded keep their values.
                    if (!IsChallengeEnabled())
                    {
                        if (!IsStarterPackTimerEnded || IsOfferAvailable)
                        {
                            if (isOfferTimerEnded)
                            {
                                if (Global.isOfferEnableFromServer || Global.isStarterPackSwitchOn)
                                {
                                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("limitedOfferExpired") + "\n" + Localization.Get("whenNextOfferAvailable"), true, 2);
                                    IsOfferAvailable = false;
                                    // Marking the starter-pack timer ended routes later openings
                                    // to the offer popup and makes later countdowns use server
                                    // time.
                                    IsStarterPackTimerEnded = true;
                                }
                            }
                        }
                    }

                    if (citySelectionOfferButton != null)
                    {
                        citySelectionOfferButton.SetActive(false);
                    }
                    iAPMenuUIElements.coinTabOfferEnds.SetActive(false);
                    iAPMenuUIElements.gemTabOfferEnds.SetActive(false);
                    iAPMenuUIElements.starterPackExtraCoinLabel.SetActive(false);
                    iAPMenuUIElements.starterPackExtraGemLabel.SetActive(false);
                    // Indexes 0 and 1 are used directly, so both label arrays need at least two
                    // entries.
                    iAPMenuUIElements.offerPackExtraCoinLabel[0].SetActive(false);
                    iAPMenuUIElements.offerPackExtraCoinLabel[1].SetActive(false);

                    iAPMenuUIElements.offerPackExtraGemLabel[0].SetActive(false);
                    iAPMenuUIElements.offerPackExtraGemLabel[1].SetActive(false);


                }

            }

            yield return new WaitForSeconds(1f);
        }

    }
    /// <summary>
    /// Persisted copy of the starter pack's trigger time; StartPitchTimer checks it to resume a
    /// countdown, and the recurring offer measures its 25-day gap from it.
    /// </summary>
    public static string StarterPackStartTime
    {
        get
        {
            return PlayerPrefs.GetString("StarterPackStartTime", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("StarterPackStartTime", value);
        }
    }

    /// <summary>
    /// Button handler that opens the starter pack before its timer has ended and the offer popup
    /// after, starting the countdown if it is not already running.
    /// </summary>
    public void EnableOfferPopup()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        // During the bubble tea onboarding the tap sound still plays but the popup is not opened.
        if (CitySelectionState.instance.isbubbleTeaOnboardingEnabled)
            return;

        // Prices are refreshed only when online; offline the price texts keep whatever they showed
        // before.
        if (MenuSystem.CheckInternetConnection())
        {
            StartCoroutine(CheckIAPPriceLocalised());
        }

        if (!IsStarterPackTimerEnded)
        {
            // Checking isTimerRunning first keeps a second countdown coroutine from being started
            // on repeated taps.
            if (!isTimerRunning)
            {
                isTimerRunning = true;
                StartCoroutine(StartStarterPackTimer());
                isOfferTimerEnded = false;
            }
            offerButtonNotificationText.text = "2";
            starterPack.transform.parent.gameObject.SetActive(true);
            starterPack.SetActive(true);

            CityMapCanvas.transform.parent.gameObject.SetActive(false);
            CityMapCanvas.SetActive(false);
        }
        else
        {
            if (!isTimerRunning)
            {
                isTimerRunning = true;
                StartCoroutine(StartStarterPackTimer());
                isOfferTimerEnded = false;
            }
            offerButtonNotificationText.text = "4";
            offerPopup.transform.parent.gameObject.SetActive(true);
            offerPopup.SetActive(true);

            CityMapCanvas.transform.parent.gameObject.SetActive(false);
            CityMapCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the city map back in place of whichever offer panel is open, re-checks challenge state,
    /// and sends a pitch_action_taken analytics event for the cancel.
    /// </summary>
    public void CloseOfferPopup()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (!IsStarterPackTimerEnded)
        {
            starterPack.transform.parent.gameObject.SetActive(false);
            starterPack.SetActive(false);

            CityMapCanvas.transform.parent.gameObject.SetActive(true);
            CityMapCanvas.SetActive(true);
        }
        else
        {
            offerPopup.transform.parent.gameObject.SetActive(false);
            offerPopup.SetActive(false);

            CityMapCanvas.transform.parent.gameObject.SetActive(true);
            CityMapCanvas.SetActive(true);
        }
        CitySelectionState.instance.CheckChallengeTrigger();
        CitySelectionState.instance.settingChallengeUI();

        Global.dismissType = "close_button";
        Global.pitchID = "city_select";
        Global.pitchResult = "cancelled";
        Global.offerID = "double";
        Global.skuOfProduct = "null";
        // The analytics values are passed through Global fields read during the send; offerID,
        // pitchResult and pitchID are then reset to the string "null".
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.pitch_action_taken);
        Global.offerID = "null";
        Global.pitchResult = "null";
        Global.pitchID = "null";
    }

    /// <summary>
    /// Decides whether an offer should open. With no offer available and the trigger condition met,
    /// the starter pack opens once if its timer has not ended and the switch is on; otherwise the
    /// recurring offer is tried against server time. With an offer already available only the
    /// button is shown.
    /// </summary>
    public void CheckOfferPackTriggerCondition()
    {
        if (!IsOfferAvailable)
        {
            if (IsTriggerConditionReached())
            {
                if (!IsStarterPackTimerEnded && Global.isStarterPackSwitchOn)
                {
                    IsOfferAvailable = true;
                    citySelectionOfferButton.SetActive(true);
                    if (MenuSystem.CheckInternetConnection())
                    {
                        StartCoroutine(CheckIAPPriceLocalised());
                    }

                    // The starter pack pops up automatically only once, since IsStarterPackShown
                    // is saved right after.
                    if (!IsStarterPackShown)
                    {
                        // An existing trigger time is kept, so the countdown keeps counting from
                        // when the offer was first triggered.
                        if (string.IsNullOrEmpty(Global.OfferTriggerTime))
                        {
                            Global.OfferTriggerTime = System.DateTime.Now.ToString();
                        }

                        StarterPackStartTime = Global.OfferTriggerTime;
                        IsStarterPackTimerStarted = true;

                        IsStarterPackShown = true;
                        starterPack.transform.parent.gameObject.SetActive(true);
                        starterPack.SetActive(true);
                        CityMapCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapCanvas.SetActive(false);
                        offerButtonNotificationText.text = "2";
                        isTimerRunning = true;
                        isOfferTimerEnded = false;
                        StartCoroutine(StartStarterPackTimer());
                    }
                }
                else if (!string.IsNullOrEmpty(StarterPackStartTime) && Global.isOfferEnableFromServer && MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.ServerTime))
                {
                    DateTime currentDateTime = SessionHandler.instance.currentTimeFromServer;
                    DateTime dt = new DateTime();
                    DateTime endDateTime = System.Convert.ToDateTime(StarterPackStartTime);
                    double days = (currentDateTime - endDateTime).TotalDays;
                    // Requires at least 25 days since the starter pack started and a current date
                    // within the first seven days of the month.
                    if (days >= 25 && currentDateTime.Day <= 7)
                    {
                        dt = new DateTime(currentDateTime.Year, currentDateTime.Month, 1);
                        // Walks forward from the 1st to the month's first Thursday; for example,
                        // if the 1st is a Tuesday it stops on the 3rd.
                        for (; dt.DayOfWeek != DayOfWeek.Thursday; dt = dt.AddDays(1))
                        {
                        }
                        string time = (2 + ":" + 0 + ":" + 0 + " PM").ToString();
                        Global.OfferTriggerTime = null;
                        // The trigger time becomes that Thursday at 2:00 PM in month/day/year
                        // form, so every player's window starts at the same moment.
                        Global.OfferTriggerTime = dt.Month + "/" + dt.Day.ToString() + "/" + dt.Year + " " + time;
                        TimeSpan timeElapsed = SessionHandler.instance.currentTimeFromServer - System.Convert.ToDateTime(Global.OfferTriggerTime);

                        // The offer opens only if the server time falls within the four days after
                        // that Thursday 2 PM; before it or after the window nothing happens.
                        if ((timeElapsed.TotalDays >= 0 && timeElapsed.TotalDays < 4))
                        {
                            // An open text popup is closed first so it does not sit on top of the
                            // offer.
                            if (MainMenuState.instance.textPopUp.activeSelf)
                            {
                                MainMenuState.instance.DisplayTextPopUp(false, string.Empty, false, 0);
                            }
                            IsOfferAvailable = true;
                            citySelectionOfferButton.SetActive(true);
                            offerPopup.transform.parent.gameObject.SetActive(true);
                            offerPopup.SetActive(true);
                            CityMapCanvas.transform.parent.gameObject.SetActive(false);
                            CityMapCanvas.SetActive(false);
                            offerButtonNotificationText.text = "4";
                            if (MenuSystem.CheckInternetConnection())
                            {
                                StartCoroutine(CheckIAPPriceLocalised());
                            }
                            isTimerRunning = true;
                            isOfferTimerEnded = false;
                            StartCoroutine(StartStarterPackTimer());
                        }
                    }
                }
            }
        }
        else
        {
            if (Global.isOfferEnableFromServer || Global.isStarterPackSwitchOn)
            {
                citySelectionOfferButton.SetActive(true);
            }
        }
    }


    /// <summary>
    /// True if any entry in Global.isChallengeEnabled is set; an empty array gives false.
    /// </summary>
    bool IsChallengeEnabled()
    {
        for (int i = 0; i < Global.isChallengeEnabled.Length; i++)
        {
            if (Global.isChallengeEnabled[i])
                return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the price texts behind loading indicators, waits for the store's localized prices,
    /// then shows them again.
    /// </summary>
    IEnumerator CheckIAPPriceLocalised()
    {
        for (int i = 0; i < pitchPriceLoadingIndicator.Length; i++)
        {
            pitchPriceLoadingIndicator[i].SetActive(true);
        }

        starterCoinPackPrice.gameObject.SetActive(false);
        starterGemPackPrice.gameObject.SetActive(false);
        offerPackCoinPrice[0].gameObject.SetActive(false);
        offerPackCoinPrice[1].gameObject.SetActive(false);
        offerPackGemPrice[0].gameObject.SetActive(false);
        offerPackGemPrice[1].gameObject.SetActive(false);

        // Waits until the first localized price no longer holds the string "null", taken as the
        // sign that the price list has been filled.
        yield return new WaitUntil(() => InAppPurchaseScript.localizedPriceValue[0] != "null");

        for (int i = 0; i < pitchPriceLoadingIndicator.Length; i++)
        {
            pitchPriceLoadingIndicator[i].SetActive(false);
        }

        starterCoinPackPrice.gameObject.SetActive(true);
        starterGemPackPrice.gameObject.SetActive(true);
        offerPackCoinPrice[0].gameObject.SetActive(true);
        offerPackCoinPrice[1].gameObject.SetActive(true);
        offerPackGemPrice[0].gameObject.SetActive(true);
        offerPackGemPrice[1].gameObject.SetActive(true);

        // Entries 14 and 15 go to the starter pack's coin and gem prices, and entries 16 to 19 to
        // the two coin and two gem offer packs, so the price list needs at least 20 entries.
        starterCoinPackPrice.text = InAppPurchaseScript.localizedPriceValue[14];
        starterGemPackPrice.text = InAppPurchaseScript.localizedPriceValue[15];


        offerPackCoinPrice[0].text = InAppPurchaseScript.localizedPriceValue[16];
        offerPackCoinPrice[1].text = InAppPurchaseScript.localizedPriceValue[17];
        offerPackGemPrice[0].text = InAppPurchaseScript.localizedPriceValue[18];
        offerPackGemPrice[1].text = InAppPurchaseScript.localizedPriceValue[19];
    }
    /// <summary>
    /// The offers become eligible once PlayerExperience.PL is 3 or more.
    /// </summary>
    bool IsTriggerConditionReached()
    {
        if (PlayerExperience.PL >= 3)
        {
            return true;
        }
        return false;
    }

}
