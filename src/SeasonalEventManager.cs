/*
 * Runs a time-limited seasonal event on the city map. It reads stored start and end times from
 * PlayerPrefs, builds a four-day announcement window before the start, and checks server time (or
 * the device clock when offline) to see whether the announcement or the event itself is live.
 * Start calls CalculateTime first and then the announcement and trigger checks, which start one of
 * two once-per-second coroutines; the announcement countdown hands off to the event countdown when
 * it reaches zero. Most state is static or persisted, so other screens read the same flags, and
 * ResetSeasonalVariable clears it. Buying in charges coins and gems and fixes a personal end date,
 * and an overlap with the challenge schedule can move that schedule on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Instance fields hold scene references and per-component timer flags; static fields are shared by
/// every user of the class but are lost on restart; properties backed by PlayerPrefs or
/// PlayerPrefsX survive restarts.
/// </summary>
public class SeasonalEventManager : MonoBehaviour
{


    /// <summary>
    /// Hidden while a full-screen popup is open and shown again when it closes; every show or hide
    /// toggles both this canvas and its parent.
    /// </summary>
    public GameObject CityMapCanvas;
    /// <summary>
    /// Start assigns carnivalAnimator first; a trigger check switches the lights to
    /// seasonalAnimator only when it finds the event live.
    /// </summary>
    public Animator CityCarnivalLightsAnimator;
    public RuntimeAnimatorController carnivalAnimator;
    public RuntimeAnimatorController seasonalAnimator;

    public AnnouncementPopUpObjects AnnouncementPopUpObjects;

    /// <summary>
    /// Loop condition of the announcement coroutine; while it is true it also stops the event
    /// coroutine's loop, so it has to be cleared before the event timer can count.
    /// </summary>
    public bool canShowAnnouncementTimerForSeasonalEvent = false;
    /// <summary>
    /// Loop condition of the event coroutine; set by the trigger check or when the announcement
    /// countdown ends, and cleared when the event ends or its reward is claimed.
    /// </summary>
    public bool showTimerForSeasonalEvent = false;


    public bool showTimerForSeasonalEventTrigger;

    public Image seasonalEventStatProgressBar;


    /// <summary>
    /// CalculateTime fills these with fixed text values.
    /// </summary>
    public Text GemsRequired;
    public Text CoinsRequired;

    public Text GemsReward;
    public Text CoinsReward;

    public Text Need18LevlsToClear;
    public Text announcementTimerText;
    public Text announcementButtonTimerText;
    public Text seasonalEventTimerText;
    public Text HaloweenPopUpTimerText;
    public Text StatsScreenTimerRef;
    public Text StatsScreenCoinTextRef;
    public Text StatsScreenGemsTextRef;
    public Text SeasonalEventTimerTextInLevelSelection;
    public Text SeasonalEventTimerHeadingTextInLevelSelection;

    public GameObject seasonalEventAnnouncementPopUp;
    public GameObject seasonalEventAnnouncementPopUp1;

    /// <summary>
    /// Set when the seasonal announcement start falls inside a challenge window;
    /// UpdateSenarioConflits is set as well when that challenge is still enabled and unlocked,
    /// which makes the event timer show the coming-soon state.
    /// </summary>
    public static bool isConflictsWithChallenge = false;
    public static bool UpdateSenarioConflits = false;

    /// <summary>
    /// Set by CalculateTime only when a start string is stored; otherwise both keep the default
    /// DateTime, and no current time lies between two equal defaults, so no announcement opens.
    /// </summary>
    private DateTime startDateSeasonalEventAnnouncement;
    private DateTime endDateSeasonalEventAnnouncement;



    /// <summary>
    /// Static and not persisted, so each launch rebuilds it through the trigger check.
    /// </summary>
    public static bool isSeasonalEventRunning = false;
    public static bool isSeasonalEventTriggerRunning = false;

    /// <summary>
    /// Raw start time text that CalculateTime parses into seasonalEventStartDate; when it is empty,
    /// no dates are rebuilt.
    /// </summary>
    public static string eventStartDate
    {
        get
        {
            return PlayerPrefs.GetString("eventStartDate", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("eventStartDate", value.ToString());
        }
    }

    /// <summary>
    /// Stored with ToString and read back with Convert.ToDateTime, both using the current culture;
    /// a missing or empty key yields the default DateTime, which the rest of the class treats as
    /// unset.
    /// </summary>
    public static DateTime seasonalEventEndDate
    {
        get
        {
            String tempDate = PlayerPrefs.GetString("seasonalEventEndDate", string.Empty);
            if (!string.IsNullOrEmpty(tempDate))
            {
                return Convert.ToDateTime(tempDate);
            }
            else
            {
                return new DateTime();
            }
        }
        set
        {
            PlayerPrefs.SetString("seasonalEventEndDate", value.ToString());
        }
    }

    /// <summary>
    /// With nothing stored it falls back to a fixed built-in time, so it never returns the default
    /// DateTime.
    /// </summary>
    public static DateTime seasonalFinalEndDate
    {
        get
        {
            String tempDate = PlayerPrefs.GetString("seasonalFinalEndDate", string.Empty);
            if (!string.IsNullOrEmpty(tempDate))
            {
                return Convert.ToDateTime(tempDate);
            }
            return Convert.ToDateTime("2018-02-15 14:00:00");
        }
        set
        {
            PlayerPrefs.SetString("seasonalFinalEndDate", value.ToString());
        }
    }

    public static DateTime seasonalEventStartDate
    {
        get
        {
            String tempDate = PlayerPrefs.GetString("seasonalEventStartDate", string.Empty);
            if (!string.IsNullOrEmpty(tempDate))
            {
                return Convert.ToDateTime(tempDate);
            }
            else
            {
                return new DateTime();
            }
        }
        set
        {
            PlayerPrefs.SetString("seasonalEventStartDate", value.ToString());
        }
    }



    public static SeasonalEventManager _instance;

    /// <summary>
    /// Looked up once: the first access searches the loaded scene with FindObjectOfType and caches
    /// the result; it stays null if no such component exists.
    /// </summary>
    public static SeasonalEventManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SeasonalEventManager>();
            }
            return _instance;
        }
    }



    public GameObject HalloweenParticipatePopup;
    public GameObject HalloweenParticipateButton;
    public GameObject HalloweenObjects;
    public GameObject CarnivalChallengeButton;
    public GameObject HalloweenChallengeButton;
    public GameObject ParticipateDisable;
    public GameObject ParticipateEnable;
    public GameObject EventEndPopUp;
    public Text EventEndPopUpBody;

    /// <summary>
    /// Set to 1 after a successful buy-in, or to any value through SetSeasonalEventClicked.
    /// </summary>
    public static int IsSeasonalEventClicked = 0;





    /// <summary>
    /// Persisted and set by OnClickParticipate2. It chooses whether the personal end date or the
    /// final end date bounds the event.
    /// </summary>
    public static bool EventParticipated
    {
        get
        {
            return PlayerPrefsX.GetBool("EventParticipated", false);
        }
        set
        {
            PlayerPrefsX.SetBool("EventParticipated", value);
        }
    }

  

    /// <summary>
    /// Static flag that Start raises when the event is over for this player.
    /// </summary>
    public static bool isEventEnded = false;

    /// <summary>
    /// Persisted; set by ShowOfferEnded. While it is true, Start does not raise isEventEnded for a
    /// participant.
    /// </summary>
    public static bool isEventEndedPopUpShown
    {
        get
        {
            return PlayerPrefsX.GetBool("isEventEndedPopUpShown", false);
        }

        set
        {
            PlayerPrefsX.SetBool("isEventEndedPopUpShown", value);
        }
    }
    /// <summary>
    /// The default applies only when the key was never written. After ResetSeasonalVariable stores
    /// an empty string, the getter returns empty and CalculateTime skips parsing it.
    /// </summary>
    public static string EventEndDate
    {
        get
        {
            return PlayerPrefs.GetString("EventEndDate", seasonalFinalEndDate.ToString());
        }
        set
        {
            PlayerPrefs.SetString("EventEndDate", value);
        }
    }

    public static string EventParticipationDate
    {
        get
        {
            return PlayerPrefs.GetString("EventParticipationDate", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("EventParticipationDate", value);
        }
    }



    /// <summary>
    /// Persisted; set when the trigger check finds a participant outside their window or when the
    /// event countdown reaches zero. Start reads it to raise isEventEnded.
    /// </summary>
    public static bool isSeasonalEventTimerEnded
    {
        get
        {
            return PlayerPrefsX.GetBool("isSeasonalEventTimerEnded", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isSeasonalEventTimerEnded", value);
        }
    }




    /// <summary>
    /// Defaults to true, so before any reset CalculateTime copies the final end date into
    /// EventEndDate; ResetSeasonalVariable sets it from SettingScript.isReset.
    /// </summary>
    public static bool ShouldFetchTriggerTime
    {
        get
        {
            return PlayerPrefsX.GetBool("ShouldFetchTriggerTime", true);
        }
        set
        {
            PlayerPrefsX.SetBool("ShouldFetchTriggerTime", value);
        }
    }

    /// <summary>
    /// Set once OnClickParticipate2 stores a personal end date, so later CalculateTime runs keep
    /// that date instead of the final end date.
    /// </summary>
    public static bool EndDateCalculatedOnce
    {
        get
        {
            return PlayerPrefsX.GetBool("EndDateCalculatedOnce", false);
        }

        set
        {
            PlayerPrefsX.SetBool("EndDateCalculatedOnce", value);
        }
    }
    /// <summary>
    /// Clears persisted and static event state. Star keys are zeroed for each index up to the
    /// length of Global.starsAchievedPerSeasonalEvent, using the same key pattern that
    /// OnClickParticipate2 resets.
    /// </summary>
    public void ResetSeasonalVariable()
    {
        if (SettingScript.isReset)
        {
            ShouldFetchTriggerTime = true;
        }
        else
        {
            ShouldFetchTriggerTime = false;
        }
        // The default DateTime is the unset marker that the trigger check and both timers test
        // for.
        seasonalEventStartDate = new DateTime();
        seasonalEventEndDate = new DateTime();
        isSeasonalEventTimerEnded = false;
        EventParticipationDate = string.Empty;
        EndDateCalculatedOnce = false;
        EventEndDate = string.Empty;
        eventStartDate = string.Empty;
        EventParticipated = false;
        isEventEndedPopUpShown = false;
        IsSeasonalEventSeen = false;
        isSeasonalEventRunning = false;
        isEventEnded = false;
        canEventAccouncementBeShown = false;
        for (int i = 0; i < Global.starsAchievedPerSeasonalEvent.Length; i++)
        {
            PlayerPrefs.SetInt("starsAchievedPerSeasonalEventLevel" + i, 0);
        }
    }

    public static bool canEventAccouncementBeShown = false;

    /// <summary>
    /// Persisted; set whenever the announcement or the event is live and cleared by ShowOfferEnded.
    /// Start uses it to spot an event that was seen but is no longer running.
    /// </summary>
    public static bool IsSeasonalEventSeen
    {
        get
        {
            return PlayerPrefsX.GetBool("IsSeasonalEventSeen", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsSeasonalEventSeen", value); 
        }
    }

    /// <summary>
    /// Only read here. When it is true, opening the announcement plays the tap sound; while it is
    /// false, the announcement check marks the event as seen.
    /// </summary>
    public static bool ShownSeasonalEventAnnouncementPopUp
    {
        get
        {
            return PlayerPrefsX.GetBool("ShownSeasonalEventAnnouncementPopUp", false);
        }
        set
        {
            PlayerPrefsX.SetBool("ShownSeasonalEventAnnouncementPopUp", value);
        }
    }

    public static int totalseasonalEventLevelsPerCity = 15;



    /// <summary>
    /// Written when the announcement countdown reaches zero.
    /// </summary>
    public static bool seasonalEventAnnouncementEnded
    {
        get
        {
            return PlayerPrefsX.GetBool("seasonalEventAnnouncementEnded", false);
        }
        set
        {
            PlayerPrefsX.SetBool("seasonalEventAnnouncementEnded", value);
        }
    }

    public static bool isParticipatedInSeasonalEvent
    {
        get
        {
            return PlayerPrefsX.GetBool("isParticipatedInSeasonalEvent", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isParticipatedInSeasonalEvent", value);
        }
    }

    /// <summary>
    /// Guards against starting the event coroutine twice. It is set inside that coroutine, and each
    /// caller in this class checks it first.
    /// </summary>
    public bool isSeasonalEventTimerRunning = false;

    public void SetSeasonalEventClicked(int number)
    {
        IsSeasonalEventClicked = number;
    }



    public void Start()
    {
		Debug.LogError("DATE TIME URL ::10");
        // The server time request runs as a coroutine, and StartCoroutine returns at its first
        // yield, so the checks below use whatever time SessionHandler holds at that moment.
        StartCoroutine(SessionHandler.instance.GetServerTime());
        
        if (CityCarnivalLightsAnimator != null && carnivalAnimator != null)
        {
            CityCarnivalLightsAnimator.runtimeAnimatorController = carnivalAnimator;
        }

    // Nothing else runs until onboarding is done; the event coroutine checks the same flag.
    if (!Global.isPastaOnBoardingDone)
        {
            return;
        }

        // Order matters: CalculateTime fills the dates and the announcement window that both
        // checks compare against.
        CalculateTime();

        CheckForSeasonalEventAnnouncement();
        CheckForseasonalEventTrigger();

        // A participant with a live event gets the event UI. Otherwise the event is flagged ended
        // only if the end popup was not shown, the reward is unclaimed and the timer has ended.
        if(EventParticipated)
        {
            if(isSeasonalEventRunning)
            {
                SetSeasonaleventUI();
            }
            else
            {
                if (!isEventEndedPopUpShown)
                {
                    if (Global.isSeasonalEventRewardClaimed == false)
                    {
                        if (isSeasonalEventTimerEnded)
                        {
                            isEventEnded = true;
                        }
                    }
                }
            }
            
        }
        else
        {
            // A non-participant who saw the event but has neither timer active is also flagged
            // ended.
            if (IsSeasonalEventSeen)
            {
                    if (!canShowAnnouncementTimerForSeasonalEvent && !showTimerForSeasonalEvent)
                    {
                        isEventEnded = true;
                    }
            }
        }
        
    }

    public void ShowOfferEndedFunction()
    {
        StartCoroutine(ShowOfferEnded());
    }
    /// <summary>
    /// Waits half a second, swaps the map for the end popup, records that the popup was shown, and
    /// then clears all event state through ResetSeasonalVariable.
    /// </summary>
    IEnumerator ShowOfferEnded()
    {
        IsSeasonalEventSeen = false;
        yield return new WaitForSeconds(0.5f);
        if (EventEndPopUp != null)
        {            
            EventEndPopUp.transform.parent.gameObject.SetActive(true);
            EventEndPopUp.SetActive(true);

            CityMapCanvas.transform.parent.gameObject.SetActive(false);
            CityMapCanvas.SetActive(false);
        }
        isEventEndedPopUpShown = true;
        ResetSeasonalVariable();
    }

    /// <summary>
    /// Rebuilds the in-memory dates from PlayerPrefs, settles any overlap with the challenge
    /// schedule, and fills the fixed price and reward texts.
    /// </summary>
    public void CalculateTime()
    {
        if (!string.IsNullOrEmpty(eventStartDate))
        {
            seasonalEventStartDate = Convert.ToDateTime(eventStartDate);
            // Before a personal end date exists, EventEndDate is overwritten with the final end
            // date whenever trigger times should be fetched.
            if (ShouldFetchTriggerTime)
            {
                if (!EndDateCalculatedOnce)
                {
                    if (!seasonalFinalEndDate.Equals(new DateTime()))
                    {
                        EventEndDate = seasonalFinalEndDate.ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(EventEndDate))
            {
                seasonalEventEndDate = Convert.ToDateTime(EventEndDate);
            }

            // Example: a start at noon on day 10 gives an announcement window from noon on day 6
            // up to, but not including, noon on day 10.
            startDateSeasonalEventAnnouncement = seasonalEventStartDate.AddDays(-4);
            endDateSeasonalEventAnnouncement = seasonalEventStartDate;
        }

        if (seasonalEventStartDate != new DateTime())
        {
            TimeSpan remaingTimeInMin = seasonalEventStartDate - SessionHandler.instance.currentTimeFromServer;
        }




        // The challenge window runs from four days before the challenge trigger time to eight days
        // after it. This branch applies only when the seasonal announcement start lies inside that
        // window, bounds included.
        if (!string.IsNullOrEmpty(Global.ChallengeTriggerTime))
        {
            DateTime currentChallengeStartDate = Convert.ToDateTime(Global.ChallengeTriggerTime);            
            DateTime challengeAnnouncementStartDate = currentChallengeStartDate.AddDays(-4);
            DateTime challengeAnnouncementEndDate = Convert.ToDateTime(Global.ChallengeTriggerTime).AddDays(8);
            
            if (startDateSeasonalEventAnnouncement >= challengeAnnouncementStartDate && startDateSeasonalEventAnnouncement <= challengeAnnouncementEndDate)
            {
                // If server time is already past the challenge window, an enabled and unlocked
                // challenge is ended and rescheduled, but only while the city selection screen is
                // the current state.
                if (SessionHandler.instance.currentTimeFromServer > challengeAnnouncementEndDate)
                {
                    if (Global.cityIDForEnableChallenge != -1)
                    {

                        if (Global.isChallengeEnabled[Global.cityIDForEnableChallenge] && Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] && MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                        {
                            CitySelectionState.instance.ChallengeTimerEnd();
                            CalculateNextChallengeTriggerDate();
                        }
                    }

                }
                else
                {
                    // Otherwise the two overlap. An active challenge keeps running and raises
                    // UpdateSenarioConflits; an inactive one has its flags cleared, its city id
                    // set to -1, and its trigger date moved on.
                    isConflictsWithChallenge = true;
                    if (Global.cityIDForEnableChallenge != -1)
                    {
                        if (Global.isChallengeEnabled[Global.cityIDForEnableChallenge] && Global.isChallangeUnlocked[Global.cityIDForEnableChallenge])
                        {
                            UpdateSenarioConflits = true;
                        }
                        else
                        {
                            if (Global.cityIDForEnableChallenge != -1)
                            {
                                Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                                Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;
                            }
                            Global.cityIDForEnableChallenge = -1;
                            CalculateNextChallengeTriggerDate();
                        }
                    }
                }
            }
        }

        if (GemsRequired != null)
        {
            GemsRequired.text = "7";
        }
        if (CoinsRequired != null)
        {
            CoinsRequired.text = "8000";
        }

        if (GemsReward != null)
        {
            GemsReward.text = "30";
        }
        if (CoinsReward != null)
        {
            CoinsReward.text = "30000";
        }

    }

    /// <summary>
    /// Counts Thursdays from the first of the challenge month and stops at the Thursday that
    /// matches the challenge day; if that day is not a Thursday, the count covers the whole month.
    /// Only counts 1 and 3 change the schedule.
    /// </summary>
    public void CalculateNextChallengeTriggerDate()
    {
        DateTime challengeStart = Convert.ToDateTime(Global.ChallengeTriggerTime);
        // Builds the first of the month as month/1/year text with the challenge's time of day and
        // parses it back with Convert.ToDateTime, so the text must parse under the current
        // culture.
        string date = challengeStart.Month + "/" + 1 + "/" + challengeStart.Year + " " + challengeStart.Hour + ":" + challengeStart.Minute + ":" + challengeStart.Second;
        DateTime fd = Convert.ToDateTime(date);
        int weekCounter = 0;
        for (int i = 0; i < DateTime.DaysInMonth(fd.Year, fd.Month); i++)
        {
            DateTime dt = fd.AddDays(i);
            if (dt.DayOfWeek == DayOfWeek.Thursday)
            {
                weekCounter++;
                if (dt.Day == challengeStart.Day)
                {
                    break;
                }
            }
        }


        // Example: if a month's Thursdays fall on days 4, 11, 18 and 25, a challenge on day 4
        // counts 1 and moves 14 days to day 18. A challenge on day 18 counts 3 and moves to the
        // first Thursday of the next month.
        switch (weekCounter)
        {
            case 1:
                DateTime dateTime3 = challengeStart.AddDays(14);
                Global.ChallengeTriggerTime = dateTime3.ToString();
                Global.challangeStartDate = dateTime3.Day;
                Global.challangeStartMonth = dateTime3.Month;
                Global.challangeStartYear = dateTime3.Year;
                // The start time is stored separately as the text 2:0:0 PM, then each field is
                // saved through Global.
                Global.challangeStartTime = (2 + ":" + 0 + ":" + 0 + " PM").ToString();
                Global.SaveTime();
                Global.SaveYear();
                Global.SaveMonth();
                Global.SaveDate();
                break;
            case 3:
                // Scanning ten days from the first of the next month always reaches a Thursday
                // within the first seven, where the inner loop breaks; the time of day is carried
                // over from the current challenge.
                DateTime nextDateTime = challengeStart.AddMonths(1);
                date = nextDateTime.Month + "/" + 1 + "/" + nextDateTime.Year + " " + nextDateTime.Hour + ":" + nextDateTime.Minute + ":" + nextDateTime.Second;
                fd = Convert.ToDateTime(date);
                for (int i = 0; i < 10; i++)
                {
                    DateTime dt = fd.AddDays(i);
                    if (dt.DayOfWeek == DayOfWeek.Thursday)
                    {
                        Global.ChallengeTriggerTime = dt.ToString();
                        Global.challangeStartDate = dt.Day;
                        Global.challangeStartMonth = dt.Month;
                        Global.challangeStartYear = dt.Year;
                        Global.challangeStartTime = (2 + ":" + 0 + ":" + 0 + " PM").ToString();
                        Global.SaveTime();
                        Global.SaveYear();
                        Global.SaveMonth();
                        Global.SaveDate();
                        break;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Re-runs both checks only when online; offline taps do nothing.
    /// </summary>
    public void OnClickTryAgainButton()
    {
        if (MenuSystem.CheckInternetConnection())
        {
            CheckForSeasonalEventAnnouncement();
            CheckForseasonalEventTrigger();
        }
    }

    /// <summary>
    /// Opens the announcement when now lies inside the window (start included, end excluded), using
    /// server time online and the device clock offline. Each match sets the flags and starts the
    /// announcement coroutine, which loops until canShowAnnouncementTimerForSeasonalEvent is
    /// cleared.
    /// </summary>
    public void CheckForSeasonalEventAnnouncement()
    {
        if (MenuSystem.CheckInternetConnection())
        {
            if (startDateSeasonalEventAnnouncement <= SessionHandler.instance.currentTimeFromServer && SessionHandler.instance.currentTimeFromServer < endDateSeasonalEventAnnouncement)
            {
                // Marks the event seen only while the announcement popup has not been recorded as
                // shown.
                if ((!ShownSeasonalEventAnnouncementPopUp))
                {
                    IsSeasonalEventSeen = true;
                }
                isSeasonalEventTriggerRunning = true;
                canEventAccouncementBeShown = true;
                canShowAnnouncementTimerForSeasonalEvent = true;
                StartCoroutine(StartSeasonalAnnouncemenTimer());
            }

        }
        else
        {
            if (startDateSeasonalEventAnnouncement <= System.DateTime.Now && System.DateTime.Now < endDateSeasonalEventAnnouncement)
            {
                canShowAnnouncementTimerForSeasonalEvent = true;
                canEventAccouncementBeShown = true;
                if (!ShownSeasonalEventAnnouncementPopUp)
                {
                    IsSeasonalEventSeen = true;
                }
                isSeasonalEventTriggerRunning = true;
                StartCoroutine(StartSeasonalAnnouncemenTimer());
            }
        }
    }
    /// <summary>
    /// Decides whether the event itself is live. Participants are bounded by their own
    /// seasonalEventEndDate and others by seasonalFinalEndDate; the online and offline branches
    /// differ only in which clock they use.
    /// </summary>
    public void CheckForseasonalEventTrigger()
    {
        if (MenuSystem.CheckInternetConnection())
        {
            if (EventParticipated)
            {
                // Both stored dates must be set. A participant with either date unset, or outside
                // the window, falls through and is marked as timer ended.
                if (seasonalEventEndDate != new DateTime())
                {
                    if (seasonalEventStartDate != new DateTime())
                    {
                        if (seasonalEventStartDate <= SessionHandler.instance.currentTimeFromServer && SessionHandler.instance.currentTimeFromServer < seasonalEventEndDate)
                        {
                            showTimerForSeasonalEvent = true;
                            isSeasonalEventRunning = true;
                            IsSeasonalEventSeen = true;

                            // Requests seasonal assets from BundleScript every time the event is
                            // found live, before the timer starts.
                            BundleScript.instance.SeasonalAssetsDownload();

                            if (CityCarnivalLightsAnimator != null && seasonalAnimator != null)
                            {
                                CityCarnivalLightsAnimator.runtimeAnimatorController = seasonalAnimator;
                            }

                            if (!isSeasonalEventTimerRunning)
                            {
                                StartCoroutine(StartSeasonalEventTimer());
                            }


                            // Returning skips the line below, so a live event is never marked
                            // ended here.
                            return;
                        }
                    }
                }
                isSeasonalEventTimerEnded = true;

            }
            else
            {
                // Non-participants are never marked ended here; they get the live state only while
                // now is between the start and the final end.
                if (seasonalEventStartDate != new DateTime())
                {
                    if (seasonalEventStartDate <= SessionHandler.instance.currentTimeFromServer && SessionHandler.instance.currentTimeFromServer < seasonalFinalEndDate)
                    {
                        showTimerForSeasonalEvent = true;
                        isSeasonalEventRunning = true;
                        IsSeasonalEventSeen = true;

                        if (CityCarnivalLightsAnimator != null && seasonalAnimator != null)
                        {
                            CityCarnivalLightsAnimator.runtimeAnimatorController = seasonalAnimator;
                        }

                        BundleScript.instance.SeasonalAssetsDownload();

                        if (!isSeasonalEventTimerRunning)
                        {
                            StartCoroutine(StartSeasonalEventTimer());
                        }

                    }

                }
            }
        }
        else
        {
            if (EventParticipated)
            {
                if (seasonalEventEndDate != new DateTime())
                {
                    if (seasonalEventStartDate != new DateTime())
                    {
                        if (seasonalEventStartDate <= System.DateTime.Now && System.DateTime.Now < seasonalEventEndDate)
                        {
                            showTimerForSeasonalEvent = true;
                            isSeasonalEventRunning = true;
                            IsSeasonalEventSeen = true;

                            if (CityCarnivalLightsAnimator != null && seasonalAnimator != null)
                            {
                                CityCarnivalLightsAnimator.runtimeAnimatorController = seasonalAnimator;
                            }

                            BundleScript.instance.SeasonalAssetsDownload();

                            if (!isSeasonalEventTimerRunning)
                            {
                                StartCoroutine(StartSeasonalEventTimer());
                            }
                            return;
                        }
                    }
                }
                isSeasonalEventTimerEnded = true;
            }
            else
            {
                if (seasonalEventStartDate != new DateTime())
                {
                    if (seasonalEventStartDate <= System.DateTime.Now && System.DateTime.Now < seasonalFinalEndDate)
                    {
                        showTimerForSeasonalEvent = true;
                        isSeasonalEventRunning = true;
                        IsSeasonalEventSeen = true;

                        if (CityCarnivalLightsAnimator != null && seasonalAnimator != null)
                        {
                            CityCarnivalLightsAnimator.runtimeAnimatorController = seasonalAnimator;
                        }

                        BundleScript.instance.SeasonalAssetsDownload();

                        if (!isSeasonalEventTimerRunning)
                        {
                            StartCoroutine(StartSeasonalEventTimer());
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Counts down to the event start, refreshing every second.
    /// </summary>
    IEnumerator StartSeasonalAnnouncemenTimer()
    {
        if (seasonalEventAnnouncementPopUp != null)
        {
            seasonalEventAnnouncementPopUp.SetActive(true);
            // The popup must have a child at index 0 that in turn has a child at index 1; that
            // grandchild is shown along with the popup.
            seasonalEventAnnouncementPopUp.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }



        // When there is a conflict with an enabled, unlocked challenge, the popup's countdown text
        // is hidden.
        if (isConflictsWithChallenge)
        {
            if (Global.cityIDForEnableChallenge != -1)
            {
                if (Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] && Global.isChallengeEnabled[Global.cityIDForEnableChallenge])
                {
                    announcementTimerText.gameObject.SetActive(false);
                }
            }
        }

        while (canShowAnnouncementTimerForSeasonalEvent)
        {
            // With no start date stored, the loop still waits a second on each pass but updates
            // nothing.
            if (seasonalEventStartDate != new DateTime())
            {
                TimeSpan remaingTime;
                if (MenuSystem.CheckInternetConnection())
                {
                    remaingTime = seasonalEventStartDate - SessionHandler.instance.currentTimeFromServer;
                }
                else
                {
                    remaingTime = seasonalEventStartDate - System.DateTime.Now;
                }


                // TimeSpan components are truncated parts, not totals: 1 day, 2 hours, 30 minutes
                // and 15 seconds shows as 1d:2h:30m, and the seconds are used only in the end
                // test.
                float day = remaingTime.Days;
                float hour = remaingTime.Hours;
                float min = remaingTime.Minutes;
                float sec = remaingTime.Seconds;
                string timeRemaining = day + "d:" + hour + "h:" + min + "m";
                if (announcementTimerText != null)
                {
                    announcementTimerText.text = timeRemaining;
                }
                if (announcementButtonTimerText != null && !isConflictsWithChallenge || Global.cityIDForEnableChallenge == -1)
                {
                    announcementButtonTimerText.text = timeRemaining;
                }
                // TimeSpan parts share the sign of the whole span, so all of them are zero or
                // negative once the start time is reached.
                if (day <= 0 && hour <= 0 && min <= 0 && sec <= 0)
                {
                    // Clearing canShowAnnouncementTimerForSeasonalEvent ends this loop after the
                    // wait and lets the event timer's loop run. The close call also plays the tap
                    // sound.
                    showTimerForSeasonalEvent = true;
                    isSeasonalEventTriggerRunning = false;
                    seasonalEventAnnouncementEnded = true;
                    canShowAnnouncementTimerForSeasonalEvent = false;
                    OnClickCloseAnnouncementPopUp1();

                    if (!isSeasonalEventTimerRunning)
                    {
                        StartCoroutine(StartSeasonalEventTimer());
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Counts down to the personal end date, refreshing every second while
    /// showTimerForSeasonalEvent is set and no announcement countdown is active.
    /// </summary>
    IEnumerator StartSeasonalEventTimer()
    {

        if(!Global.isPastaOnBoardingDone)
        {
            yield break;
        }

        // Set before any wait and never cleared in this class, so callers start this coroutine at
        // most once per component.
        isSeasonalEventTimerRunning = true;
        if (seasonalEventAnnouncementPopUp != null )
        {
            seasonalEventAnnouncementPopUp.SetActive(false);
        }


        while (showTimerForSeasonalEvent && !canShowAnnouncementTimerForSeasonalEvent)
        {
                // An overlap with an active challenge replaces the countdown with the localized
                // coming-soon text and ends the loop. Arabic text is shaped with ArabicFixer, and
                // middle-left alignment is switched to middle-right.
                if (UpdateSenarioConflits)
                {
                    if (isConflictsWithChallenge)
                    {
                        seasonalEventAnnouncementPopUp.SetActive(true);
                        seasonalEventAnnouncementPopUp.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            announcementButtonTimerText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("comingSoon1"), false, false);
                            if (announcementButtonTimerText.alignment == TextAnchor.MiddleLeft)
                            {
                                announcementButtonTimerText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            announcementButtonTimerText.text = Localization.Get("comingSoon1");
                        }
                        break;

                    }
                }
                // A claimed reward clears the loop flags, but the rest of this pass still runs
                // before the loop condition is tested again.
                if (Global.isSeasonalEventRewardClaimed)
                {
                    showTimerForSeasonalEvent = false;
                    isSeasonalEventRunning = false;
                }
                // Non-participants keep the participate button visible, and its enabled state is
                // refreshed every second.
                if (!EventParticipated)
                {
                    if (HalloweenParticipateButton != null)
                    {
                        HalloweenParticipateButton.SetActive(true);
                    }
                    ForParticipateButtonState();
                }

                if (this.AnnouncementPopUpObjects.AnnouncementButton != null && CitySelectionState.instance != null)
                {
                    // The announcement button follows CitySelectionState's
                    // canShowAnnouncementTimer on every tick.
                    this.AnnouncementPopUpObjects.AnnouncementButton.SetActive(CitySelectionState.instance.canShowAnnouncementTimer);
                }

                // Cleared on each pass, so the loop keeps running for as long as
                // showTimerForSeasonalEvent holds.
                canShowAnnouncementTimerForSeasonalEvent = false;
                TimeSpan remaingTime;
                if (MenuSystem.CheckInternetConnection())
                {
                    // Remaining time to the personal end date, measured against server time online
                    // and the device clock offline.
                    remaingTime = seasonalEventEndDate - SessionHandler.instance.currentTimeFromServer;
                }
                else
                {
                    remaingTime = seasonalEventEndDate - System.DateTime.Now;
                }

                float day = remaingTime.Days;
                float hour = remaingTime.Hours;
                float min = remaingTime.Minutes;
                float sec = remaingTime.Seconds;
                String timeRemaining = day + "d:" + hour + "h:" + min + "m";

                if (HaloweenPopUpTimerText != null)
                {
                    HaloweenPopUpTimerText.text = timeRemaining;
                }

                if (StatsScreenTimerRef != null)
                {
                    StatsScreenTimerRef.text = timeRemaining;
                }

                // The weighted second count is scaled, doubled and used as the fill amount, which
                // Unity clamps to 0–1. Example: 0 days and 12 hours gives 12 × 3600 = 43200;
                // divided by 432000 that is 0.1, and doubled it is 0.2. Any day count of 1 or more
                // already goes past 1.
                float sum = 0;
                sum = day * 1728000;
                sum = sum + (hour * 3600);
                sum = sum + (min * 60);
                sum = sum + sec;
                sum = sum / (5 * 24 * 3600);
                sum = sum * 2;


                if (seasonalEventStatProgressBar != null)
                {
                    seasonalEventStatProgressBar.fillAmount = sum;
                    
                }

                // Fixed reward texts, rewritten on every tick.
                if (StatsScreenCoinTextRef != null)
                {
                    StatsScreenCoinTextRef.text = "30000";
                }
                if (StatsScreenGemsTextRef != null)
                {
                    StatsScreenGemsTextRef.text = "30";
                }

                if (seasonalEventTimerText != null)
                {
                    seasonalEventTimerText.text = timeRemaining;
                }

                if (SeasonalEventTimerTextInLevelSelection != null)
                {
                    SeasonalEventTimerTextInLevelSelection.text = timeRemaining;
                }
                
                // At zero the ended state is persisted, the event flags and the conflict flag are
                // cleared, and the event visuals are hidden.
                if (day <= 0 && hour <= 0 && min <= 0 && sec <= 0)
                {

                    isSeasonalEventTimerEnded = true;

                    showTimerForSeasonalEvent = false;
                    isConflictsWithChallenge = false;
                    isSeasonalEventRunning = false;
                    // If the participate popup is open when time runs out, it is closed and the
                    // map restored.
                    if (HalloweenParticipatePopup != null)
                    {
                        if (HalloweenParticipatePopup.activeSelf)
                        {
                            HalloweenParticipatePopup.transform.parent.gameObject.SetActive(false);
                            HalloweenParticipatePopup.SetActive(false);
                            CityMapCanvas.transform.parent.gameObject.SetActive(true);
                            CityMapCanvas.SetActive(true);
                        }
                    }
                    if (HalloweenParticipateButton != null)
                    {
                        HalloweenParticipateButton.SetActive(false);
                    }
                    if (HalloweenObjects != null)
                    {
                        HalloweenObjects.SetActive(false);
                    }

                    // Breaking here ends the coroutine without the final one-second wait.
                    break;
                }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Does nothing unless isSeasonalEventRunning is set. It swaps the carnival challenge button
    /// for the event button and shows the event objects.
    /// </summary>
    void SetSeasonaleventUI()
    {
        if (isSeasonalEventRunning)
        {

            if (CarnivalChallengeButton != null)
            {
                CarnivalChallengeButton.SetActive(false);
            }
            if (HalloweenChallengeButton != null)
            {
                HalloweenChallengeButton.SetActive(true);
            }
            if (HalloweenObjects != null)
            {
                HalloweenObjects.SetActive(true);
            }

            // Only the first active city challenge button found is hidden, because the loop breaks
            // right after hiding it.
            for (int i = 0; i < CitySelectionState.instance.cities.Length; i++)
            {
                if (CitySelectionState.instance.cities[i].challangeButton != null)
                {
                    if (CitySelectionState.instance.cities[i].challangeButton.activeSelf)
                    {
                        CitySelectionState.instance.cities[i].challangeButton.SetActive(false);
                        break;
                    }
                }
            }
        }
    }

    void ForParticipateButtonState()
    {
        // Participation is enabled only when Global.latestLevelUnlocked[6] is greater than
        // Global.Lfirebase_allproductUnlockedIncity[6]; OnClickParticipate2 uses the same
        // comparison as its gate.
        if (Global.latestLevelUnlocked[6] > Global.Lfirebase_allproductUnlockedIncity[6])
        {
            if (ParticipateEnable != null)
            {
                ParticipateEnable.SetActive(true);
            }
            if (ParticipateDisable != null)
            {
                ParticipateDisable.SetActive(false);
            }
            if (Need18LevlsToClear != null)
            {
                Need18LevlsToClear.enabled = false;
            }
        }
        else
        {
            if (ParticipateEnable != null)
            {
                ParticipateEnable.SetActive(false);
            }
            if (ParticipateDisable != null)
            {
                ParticipateDisable.SetActive(true);
            }
            if (Need18LevlsToClear != null)
            {
                Need18LevlsToClear.enabled = true;
            }
        }
    }

    /// <summary>
    /// Opens the announcement popup with its button visible but the button's Button component
    /// disabled. Unlike SetAnnouncementPopUpForButton, it leaves the city map visible and activates
    /// seasonalEventAnnouncementPopUp1 outside its null check.
    /// </summary>
    public void SetAnnouncementPopUp()
    {
        // Plays the tap sound only once ShownSeasonalEventAnnouncementPopUp is true.
        if (ShownSeasonalEventAnnouncementPopUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
        if (AnnouncementPopUpObjects.AnnouncementButton != null)
        {
            AnnouncementPopUpObjects.AnnouncementButton.SetActive(true);
        }
        if (AnnouncementPopUpObjects.AnnouncementButton != null)
        {
            AnnouncementPopUpObjects.AnnouncementButton.GetComponent<Button>().enabled = false;
        }
        if (AnnouncementPopUpObjects.pumpkinIcon != null)
        {
            AnnouncementPopUpObjects.pumpkinIcon.SetActive(true);
        }
        if (seasonalEventAnnouncementPopUp != null)
        {
            seasonalEventAnnouncementPopUp.SetActive(true);
        }
        if (seasonalEventAnnouncementPopUp1 != null)
        {
            seasonalEventAnnouncementPopUp1.transform.parent.gameObject.SetActive(true);

        }

        seasonalEventAnnouncementPopUp1.SetActive(true);

    }

    /// <summary>
    /// Same as SetAnnouncementPopUp, but it also hides the city map while popup1 is open;
    /// OnClickCloseAnnouncementPopUp1 shows the map again.
    /// </summary>
    public void SetAnnouncementPopUpForButton()
    {
        if (ShownSeasonalEventAnnouncementPopUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
        if (AnnouncementPopUpObjects.AnnouncementButton != null)
        {
            AnnouncementPopUpObjects.AnnouncementButton.SetActive(true);
        }
        if (AnnouncementPopUpObjects.AnnouncementButton != null)
        {
            AnnouncementPopUpObjects.AnnouncementButton.GetComponent<Button>().enabled = false;
        }
        if (AnnouncementPopUpObjects.pumpkinIcon != null)
        {
            AnnouncementPopUpObjects.pumpkinIcon.SetActive(true);
        }
        if (seasonalEventAnnouncementPopUp != null)
        {
            seasonalEventAnnouncementPopUp.SetActive(true);
        }
        if (seasonalEventAnnouncementPopUp1 != null)
        {
            seasonalEventAnnouncementPopUp1.transform.parent.gameObject.SetActive(true);

            seasonalEventAnnouncementPopUp1.SetActive(true);
            CityMapCanvas.transform.parent.gameObject.SetActive(false);
            CityMapCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the participate popup over the map and refreshes the enabled or disabled participate
    /// state.
    /// </summary>
    public void OnClickParticipate()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (HalloweenParticipatePopup != null)
        {
            HalloweenParticipatePopup.transform.parent.gameObject.SetActive(true);
            HalloweenParticipatePopup.SetActive(true);

            CityMapCanvas.transform.parent.gameObject.SetActive(false);
            CityMapCanvas.SetActive(false);
        }

        ForParticipateButtonState();
    }

    public void CloseButton()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (HalloweenParticipatePopup != null)
        {
            HalloweenParticipatePopup.transform.parent.gameObject.SetActive(false);
            HalloweenParticipatePopup.SetActive(false);
            CityMapCanvas.transform.parent.gameObject.SetActive(true);
            CityMapCanvas.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the end popup only if it is active, then restores the map.
    /// </summary>
    public void CloseSeasonalEventEndPopup()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (EventEndPopUp != null)
        {
            if (EventEndPopUp.activeSelf)
            {
                EventEndPopUp.transform.parent.gameObject.SetActive(false);
                EventEndPopUp.SetActive(false);
                CityMapCanvas.transform.parent.gameObject.SetActive(true);
                CityMapCanvas.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Buy-in handler. Stars for each seasonal level are zeroed first, whether or not the purchase
    /// succeeds. Success needs coins and gems at or above the seasonal costs plus the level
    /// comparison used by ForParticipateButtonState.
    /// </summary>
    public void OnClickParticipate2()
    {
        for (int i = 0; i < Global.starsAchievedPerSeasonalEvent.Length; i++)
        {
            PlayerPrefs.SetInt("starsAchievedPerSeasonalEventLevel" + i, 0);
        }

        if (GameManager.TC >= Global.seasonalEventCoinCost && GameManager.TG >= Global.seasonalEventGemCost && Global.latestLevelUnlocked[6] > Global.Lfirebase_allproductUnlockedIncity[6])
        {
            if (HalloweenParticipateButton != null)
            {
                HalloweenParticipateButton.SetActive(false);
            }
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            // Currency is deducted and the sink analytics sent only on the first buy-in; a repeat
            // tap still refreshes the UI, participation and the end date.
            if (!EventParticipated)
            {
                GameManager.TC -= Global.seasonalEventCoinCost;
                GameManager.TG -= Global.seasonalEventGemCost;

                // The analytics fields are filled in Global before the currency_sunk event is
                // sent, which reads them.
                Global.sinkType = "Seasonal Event Buy In";

                Global.gcSunk = Global.seasonalEventCoinCost.ToString();
                Global.pcSunk = Global.seasonalEventGemCost.ToString();

                Global.gcSunkDouble = Global.seasonalEventCoinCost;
                Global.pcSunkDouble = Global.seasonalEventGemCost;

                Global.upgradeName = string.Empty + CitySelectionState.cityNamesForAnalytics[0];
                Global.itemCurrentUpgradeLevel = 0;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
               

            }
            MainMenuState.instance.UpdateTreasury();
            IsSeasonalEventClicked = 1;

            Global.LatestSeasonalEventLevelUnlocked = 1;
            SetSeasonaleventUI();
            if (HalloweenParticipatePopup != null)
            {
                HalloweenParticipatePopup.transform.parent.gameObject.SetActive(false);
                HalloweenParticipatePopup.SetActive(false);
                CityMapCanvas.transform.parent.gameObject.SetActive(true);
                CityMapCanvas.SetActive(true);
            }

            // Participation is persisted before the end date is chosen, so later launches bound
            // the event by seasonalEventEndDate.
            EventParticipated = true;
            Global.isSeasonalEventBoughtIn = true;

            AnalyticsManager.cityIdForChallengeBoughtIn = Global.cityID;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_bought_in);
            BundleScript.instance.SeasonalAssetsDownload();
            // The personal end is the earlier of the final end and now plus eight days. Example: a
            // final end 5 days away is kept, while 20 days away gives now + 8 days. Online,
            // exactly 8 days keeps the final end; offline the comparison is strict.
            // EndDateCalculatedOnce stops CalculateTime from replacing this value.
            if (MenuSystem.CheckInternetConnection())
            {
                if ((seasonalFinalEndDate - SessionHandler.instance.currentTimeFromServer).TotalDays <= 8)
                {
                    seasonalEventEndDate = seasonalFinalEndDate;
                    EventEndDate = seasonalEventEndDate.ToString();
                    EndDateCalculatedOnce = true;
                }
                else
                {
                    seasonalEventEndDate = SessionHandler.instance.currentTimeFromServer.AddDays(8);
                    EventEndDate = seasonalEventEndDate.ToString();
                    EndDateCalculatedOnce = true;
                }
            }
            else
            {
                if ((seasonalFinalEndDate - DateTime.Now).TotalDays < 8)
                {
                    seasonalEventEndDate = seasonalFinalEndDate;
                    EventEndDate = seasonalEventEndDate.ToString();
                    EndDateCalculatedOnce = true;
                }
                else
                {
                    seasonalEventEndDate = DateTime.Now.AddDays(8);
                    EventEndDate = seasonalEventEndDate.ToString();
                    EndDateCalculatedOnce = true;
                }
            }
            CitySelectionState.instance.SetStatScreen(6);
        }
        else
        {
            // Failure path. If the level gate is not met, it returns after the disable sound and
            // shows nothing. Otherwise it compares against Global.challengeCoinCost and
            // Global.challengeGemCost for Global.cityID: short on gems with enough coins selects
            // store 1 and the not-enough-gems message, and coins at or below cost select store 0
            // and the not-enough-coins message.
            string storeReqMsg = string.Empty;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            if (Global.latestLevelUnlocked[6] <= Global.Lfirebase_allproductUnlockedIncity[6])
            {
                
                return;
            }
           else if (GameManager.TC >= Global.challengeCoinCost[Global.cityID] && GameManager.TG < Global.challengeGemCost[Global.cityID])
            {
               if(Global.oldLanguageSelected == "Arabic")
                {
                    storeReqMsg = ArabicSupport.ArabicFixer.Fix(Localization.Get("notEnoughGems"),false, false);
                }
            else
                {
                    storeReqMsg = Localization.Get("notEnoughGems");
                }
                CitySelectionState.instance.storeID = 1;
                MainMenuState.instance.DisplayTextPopUp(true, storeReqMsg, true, 0);
            }
            else  if (GameManager.TC <= Global.challengeCoinCost[Global.cityID])
            {
                if(Global.oldLanguageSelected == "Arabic")
                {
                    storeReqMsg = ArabicSupport.ArabicFixer.Fix(Localization.Get("notEnoughCoins"),false, false);
                }
else
                {
                    storeReqMsg = Localization.Get("notEnoughCoins");
                }
                CitySelectionState.instance.storeID = 0;                
                MainMenuState.instance.DisplayTextPopUp(true, storeReqMsg, true, 0);
            }
            // The store OK button is shown and the disable sound plays again whichever message
            // branch ran, including when neither matched.
            CitySelectionState.instance.storeOkButton.SetActive(true);
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
    }

    /// <summary>
    /// Hides only the first announcement popup and leaves the city map as it is.
    /// </summary>
    public void OnClickCloseAnnouncementPopUp()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (seasonalEventAnnouncementPopUp != null)
        {
            seasonalEventAnnouncementPopUp.SetActive(false);

        }
    }
    /// <summary>
    /// The announcement coroutine also calls this when its countdown ends, so the tap sound plays
    /// then too.
    /// </summary>
    public void OnClickCloseAnnouncementPopUp1()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        if (seasonalEventAnnouncementPopUp1 != null)
        {
            seasonalEventAnnouncementPopUp1.transform.parent.gameObject.SetActive(false);
            seasonalEventAnnouncementPopUp1.SetActive(false);
            CityMapCanvas.transform.parent.gameObject.SetActive(true);
            CityMapCanvas.SetActive(true);
        }
    }
}
