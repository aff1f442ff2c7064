/*
 * Runs the timed challenge mode on the city map: the entry popup with its costs and level
 * requirement, the buy-in that spends coins and gems, a once-per-second countdown coroutine
 * measured against server time, and the end, reset and result popups. The methods share state
 * through static Global arrays indexed by city id, and through Global.cityIDForEnableChallenge,
 * which holds the city offering a challenge or -1 when there is none. A typical run goes like
 * this: settingChallengeUI shows the button and starts StartChallangeTimer, OnClickCookOffButton
 * opens the popup, and OnClickPaticipate pays in. When the window closes, the timer calls
 * ChallengeTimerEnd and ChallengeOverPopUp, and closeChallengeOverPopUp follows. Flags are saved
 * through Global calls as they change, and three methods swallow every exception, so a failing
 * step simply stops partway.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Miveria;
using UnityEngine;
using UnityEngine.UI;

public partial class CitySelectionState : MenuState
{
    /// <summary>
    /// Kept in player prefs rather than in a field, so every read and write goes to storage and the
    /// value outlives a restart. The default is false when the key is missing. In this code it is
    /// only ever set to false: when the timer ends, and when settingChallengeUI shows the challenge
    /// button again.
    /// </summary>
    [HideInInspector]
    public static bool IsChallengeForCurrentWeekCompleted
    {
        get
        {
            return PlayerPrefsX.GetBool("IsChallengeForCurrentWeekCompleted", false);
        }
        set
        {
            PlayerPrefsX.SetBool("IsChallengeForCurrentWeekCompleted", value);
        }
    }

    /// <summary>
    /// Opens the store from the not-enough-currency popup. It uses storeID, which OnClickPaticipate
    /// sets to 1 for missing gems or 0 for missing coins. While a level-up is pending it only plays
    /// the disabled tap sound. The store state is entered before a purchase is chosen, and the OK
    /// button is hidden afterwards so the popup cannot open the store a second time.
    /// </summary>
    public void OnStoreClick()
    {
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickStoreState();
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickChooseInApp(storeID);
        storeOkButton.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the fortune wheel, its parent object and the cruise ship together, so the
    /// three never get out of step.
    /// </summary>
    private void SetFortuneWheel(bool isActive)
    {
        fortuneWheelGameObject.transform.parent.gameObject.SetActive(isActive);
        fortuneWheelGameObject.SetActive(isActive);
        cruiseRoyalShip.SetActive(isActive);
    }

    /// <summary>
    /// Coroutine that runs once per second for as long as the challenge in cityID is unlocked and
    /// not completed, so clearing either flag elsewhere stops it on the next tick. If
    /// Global.ChallengeTriggerTime is empty it returns at once. While offline it skips the work but
    /// keeps waiting, so it picks up again when the connection returns.
    /// </summary>
    public IEnumerator StartChallangeTimer(int cityID)
    {
        // The challenge window is 96 hours, measured from the trigger time. settingChallengeUI's
        // 4-day check matches this length.
        Global.challangeElapsedTime = 96;

        if (!string.IsNullOrEmpty(Global.ChallengeTriggerTime))
        {        
            while (Global.isChallangeUnlocked[cityID] && !Global.isChallangeCompleted[cityID])
            {
                if (MenuSystem.CheckInternetConnection())
                {
                    // These flags tell OnClickCookOffButton and settingChallengeUI that a timer is
                    // already running. They are set only once a pass runs online, not when the
                    // coroutine starts.
                    isChallangedtimerstarted = true;
                    Global.IsChallengeTimerStarted = true;
                    // Any exception in the pass, such as an unparsable trigger time or a missing
                    // UI reference, is swallowed. The loop then tries again after the next
                    // one-second wait.
                    try
                    {
                        DateTime challengeStartedTime = Convert.ToDateTime(Global.ChallengeTriggerTime);
                        TimeSpan challengetotalTime = TimeSpan.FromHours(Global.challangeElapsedTime);
                        TimeSpan difference = SessionHandler.instance.currentTimeFromServer - challengeStartedTime;
                        // Keeps whole hours only; the minutes are dropped. For example, 1 day 6
                        // hours 40 minutes gives 30.
                        timeFromChallengeUnlockedForAnalytic = difference.Days * 24 + difference.Hours;
                        // Example: a trigger 30 hours before the current server time leaves 66
                        // hours. That is shown as "2d:18h:0m", with progress 237600 out of a total
                        // of 345600, so the bar fill is 0.6875. The bar shrinks as time runs out.
                        TimeSpan remainingTime = challengetotalTime - difference;

                        int days = remainingTime.Days;
                        int hours = remainingTime.Hours;
                        int minutes = remainingTime.Minutes;
                        int seconds = remainingTime.Seconds;

                        string s = days + "d:" + hours + "h:" + minutes + "m";
                        float progress = days * 86400 + hours * 3600 + minutes * 60 + seconds;
                        float total = Global.challangeElapsedTime * 3600;
                        // The timer texts are pushed to the UI only in the city map state; in the
                        // level and upgrade menus the string is handed to LevelSelection instead.
                        // The countdown itself runs in every state.
                        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                        {
                            stats.challangeTimer.text = s;
                            cities[Global.cityID].TimeText.text = s;
                            stats.challangeTimerProgressBar.fillAmount = progress / total;
                        }
                        if(MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState || MenuSystem.instance.CurrentStateID == StateID.UpgradeMenuState)
                        {
                            LevelSelection.challengeTimeRemaining = s;
                        }
                        int completedLvl = 0; 
                        // Assumes every city has the same number of challenge levels laid out back
                        // to back. For example, city 2 with 15 levels covers indexes 30 to 44. The
                        // count stops at the first level with no stars, so only a run of cleared
                        // levels from the start counts.
                        int startIndex = cityID * Global.totalChallengeLevelsPerCity[cityID];
                        int endIndex = startIndex + Global.totalChallengeLevelsPerCity[cityID];
                        for (int i = startIndex; i < endIndex; i++)
                        {
                            if (Global.starsAchievedPerChallangeLevel[i] > 0)
                            {
                                completedLvl++;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // When the remaining time is negative, each TimeSpan component is zero or
                        // negative, so the first test catches both an exact expiry and an overdue
                        // one. The second test ends the challenge early once 15 levels in a row
                        // have stars.
                        if ((days <= 0 && hours <= 0 && minutes <= 0 && seconds <= 0) || completedLvl >= 15)
                        {
                            isChallengeTimerEnd = true;
                            Global.IsChallengeTimerStarted = false;
                            // Completion takes priority over expiry. Setting isChallangeCompleted
                            // makes the while condition false, so the loop exits after this pass.
                            if (completedLvl >= 15)
                            {
                                Global.isChallangeCompleted[cityID] = true;
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_completed);
                            }
                            else if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                            {
                                ChallengeTimerEnd();
                                ChallengeOverPopUp();
                            }
                            else if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState || MenuSystem.instance.CurrentStateID == StateID.UpgradeMenuState || MenuSystem.instance.CurrentStateID == StateID.ExteriorUpgradeState)
                            {
                                ChallengeOverPopUp();
                            }
                            Global.SaveChallengeCityDetails();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                yield return new WaitForSeconds(1);
            }
        }
    }

    /// <summary>
    /// Shuts down the challenge of Global.cityIDForEnableChallenge after its time ran out, then
    /// asks for the result popup. The popup request happens even when no challenge city is set. Any
    /// exception is swallowed, so a failure partway leaves the rest of the reset undone.
    /// </summary>
    public void ChallengeTimerEnd()
    {
        try
        {
            if (Global.cityIDForEnableChallenge != -1)
            {
                timeFromChallengeUnlockedForAnalytic = 0;
                Global.IsChallengeTimerStarted = false;
                IsChallengeForCurrentWeekCompleted = false;
                Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;
                // This uses the currently selected city Global.cityID, while the rest of the
                // method works on the challenge city.
                if (cities[Global.cityID].challangeButton.activeSelf)
                {
                    cities[Global.cityID].challangeButton.SetActive(false);
                }
                // The timer-end flag is set to true and saved for the challenge city.
                // CalculateChallengeEnableDate later reads it to decide whether the notification
                // date should be rebuilt.
                Global.isChallangedtimerEnd[Global.cityIDForEnableChallenge] = true;
                Global.SaveChallangedtimerEnd(Global.cityIDForEnableChallenge);
                stats.challangestatScreen.SetActive(false);
                cities[Global.cityIDForEnableChallenge].challangeImage.SetActive(false);
                cities[Global.cityIDForEnableChallenge].totalLevelsText.transform.parent.transform.gameObject.SetActive(true);

                // The city is remembered before the id is cleared to -1, because
                // closeChallengeOverPopUp needs it to close that city's entry popup. The
                // notification date is emptied so that CalculateChallengeEnableDate will build a
                // fresh one.
                Global.preCityIDForEnableChallenge = Global.cityIDForEnableChallenge;
                Global.notificationDateForChallenge[Global.cityIDForEnableChallenge] = string.Empty;
                Global.cityIDForEnableChallenge = -1;
                NotificationManager.firedChallengeNotification1 = false;
                NotificationManager.firedChallengeNotification2 = false;
                // Beyond the challenge city, unlock and enable flags are cleared for every city,
                // so no other city can keep a stale challenge.
                for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
                {
                    Global.isChallangeUnlocked[i] = false;
                    Global.isChallengeEnabled[i] = false;
                }
                Global.SaveChallangeTimer();
                Global.SaveChallengeCityDetails();
            }
            ChallengeOverPopUp();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Withdraws an offered challenge that has not been completed. This happens only on the city
    /// map (or with no state), only when the selected city is 0, and only when a challenge city is
    /// set. Unlike ChallengeTimerEnd it does not change isChallangedtimerEnd; it saves that city's
    /// existing value.
    /// </summary>
    public void ResetChallenge()
    {
        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState || MenuSystem.instance.CurrentStateID == StateID.None)
        {
            if (Global.cityIDForEnableChallenge != -1 && Global.cityID == 0 && !Global.isChallangeCompleted[Global.cityIDForEnableChallenge])
            {
                Global.isChallengeEnabled[Global.cityIDForEnableChallenge] = false;
                // The challenge-mode user property is cleared together with the local enabled
                // flag, so the two stay in agreement.
                TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeActive(false);
                Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] = false;
                cities[Global.cityIDForEnableChallenge].challangeButton.SetActive(false);
                cities[Global.cityIDForEnableChallenge].challangeModepopup.transform.parent.gameObject.SetActive(false);
                cities[Global.cityIDForEnableChallenge].challangeModepopup.SetActive(false);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
                CityMapScreenCanvas.SetActive(true);
                cities[Global.cityIDForEnableChallenge].challangeModepopupProducts.SetActive(false);
                cities[Global.cityIDForEnableChallenge].challangeImage.SetActive(true);
                // Passing -1 refreshes only the shared cruise labels and the seasonal labels, not
                // the per-city challenge labels.
                LocalizeChallangeText(-1);
                Global.SaveChallangedtimerEnd(Global.cityIDForEnableChallenge);
                stats.challangestatScreen.SetActive(false);
                cities[Global.cityIDForEnableChallenge].challangeImage.SetActive(false);
                cities[Global.cityIDForEnableChallenge].totalLevelsText.transform.parent.transform.gameObject.SetActive(true);
                Global.cityIDForEnableChallenge = -1;
                NotificationManager.firedChallengeNotification1 = false;
                NotificationManager.firedChallengeNotification2 = false;

                Global.SaveChallangeTimer();
                Global.SaveChallengeCityDetails();
                // By this point cityIDForEnableChallenge is -1, so settingChallengeUI skips its
                // button and daily bonus part and only checks the unlock flags.
                settingChallengeUI();
            }
        }
    }

    /// <summary>
    /// Opens the challenge entry popup for cityid. It makes that city the current one, fills in the
    /// costs and rewards, and recomputes the player's progress there to decide whether the
    /// participate button is enabled. The analytics location number is one-based, so city 0 is
    /// reported as 1.
    /// </summary>
    public void OnClickCookOffButton(int cityid)
    {
        Global.cityID = cityid;
        Global.locationNoForAnalytics = cityid + 1;
        cities[cityid].challangeModepopup.transform.parent.gameObject.SetActive(true);
        cities[cityid].challangeModepopup.gameObject.SetActive(true);
        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
        CityMapScreenCanvas.SetActive(false);
        cities[cityid].challangeModepopupProducts.SetActive(true);
        cities[cityid].coincost.text = Global.challengeCoinCost[cityid].ToString();
        cities[cityid].gemcost.text = Global.challengeGemCost[cityid].ToString();
        cities[cityid].coinreward.text = Global.challengeCoinRewarded[cityid].ToString();
        cities[cityid].gemreward.text = Global.challengeGemRewarded[cityid].ToString();
        // Arabic text is passed through the Arabic fixer before display, and left-anchored labels
        // are switched to right alignment. The same pattern repeats throughout this file.
        if (Global.oldLanguageSelected == "Arabic")
        {
            cities[cityid].complete15LevelText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("complete15SpecialLvls") + " " + Localization.Get(cityNames[cityid]) + " " + Localization.Get("andearn"), false, false);
            if (cities[cityid].complete15LevelText.alignment == TextAnchor.MiddleLeft)
            {
                cities[cityid].complete15LevelText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            cities[cityid].complete15LevelText.text = Localization.Get("complete15SpecialLvls") + " " + Localization.Get(cityNames[cityid]) + " " + Localization.Get("andearn");
        }
        // Unlike the challenge count in the timer, levelCompleted starts at 1, so the result is
        // the next level to play. For example, 7 starred levels followed by an unstarred one give
        // 8, and a fully starred city gives its level count plus 1.
        int startIndex = cityid * Global.totalLevelsPerCity[cityid];
        levelCompleted = 1;
        int endIndex = startIndex + Global.totalLevelsPerCity[cityid];
        for (int i = startIndex; i < endIndex; i++)
        {
            
            if (Global.starsAchievedPerLevel[i] > 0)
            {
                levelCompleted++;
            }
            else
            {
                break;
            }

        }

        Global.latestLevelUnlocked[cityid] = levelCompleted;
        // The value is passed through Global.Shuffle before it is written to player prefs under a
        // per-city key; only the in-memory copy keeps the plain number.
        PlayerPrefs.SetInt("latestLevelUnlocked" + cityid, Global.Shuffle(Global.latestLevelUnlocked[cityid]));
        // The requirement is met only when the next level is greater than the required count. A
        // requirement of 10 needs 10 starred levels, which gives a next level of 11.
        // OnClickPaticipate checks the same condition again.
        if (Global.latestLevelUnlocked[cityid] > Global.Lfirebase_allproductUnlockedIncity[cityid])
        {
            cities[cityid].challangeModeParticipateButtonEnabled.SetActive(true);
            cities[cityid].challangeModeParticipateButtonDisabled.SetActive(false);
        }
        else
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                // This requirement message uses cityKeys for the city name, while the goal text
                // above uses cityNames.
                cities[cityid].challangeModeParticipateButtonDisabledText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("carnivalRequirementComplete") + " " + Global.Lfirebase_allproductUnlockedIncity[cityid] + " " + Localization.Get("carnivalRequirementLevelsOf") + " " + Localization.Get(cityKeys[cityid]) + " " + Localization.Get("carnivalRequirementToParticipate"), false, false);
                if (cities[cityid].challangeModeParticipateButtonDisabledText.alignment == TextAnchor.MiddleLeft)
                {
                    cities[cityid].challangeModeParticipateButtonDisabledText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cities[cityid].challangeModeParticipateButtonDisabledText.text = Localization.Get("carnivalRequirementComplete") + " " + Global.Lfirebase_allproductUnlockedIncity[cityid] + " " + Localization.Get("carnivalRequirementLevelsOf") + " " + Localization.Get(cityKeys[cityid]) + " " + Localization.Get("carnivalRequirementToParticipate");
            }

            cities[cityid].challangeModeParticipateButtonEnabled.SetActive(false);
            cities[cityid].challangeModeParticipateButtonDisabled.SetActive(true);
        }
        // The timer coroutine starts only if none has marked itself started and this city has a
        // stored timer string, so opening the popup does not add a second countdown.
        if (!isChallangedtimerstarted)
        {
            if (!string.IsNullOrEmpty(Global.challangeTimer[cityid]))
            {
                isChallangedtimerRunning = true;
                StartCoroutine(StartChallangeTimer(cityid));
            }
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
    }

    /// <summary>
    /// Closes the entry popup of the current Global.cityID and restores the map. It does nothing,
    /// not even play a sound, when that popup is not open.
    /// </summary>
    public void closechallangeModepopup()
    {
        if (cities[Global.cityID].challangeModepopup.activeSelf)
        {
            cities[Global.cityID].challangeModepopup.transform.parent.gameObject.SetActive(false);
            cities[Global.cityID].challangeModepopup.SetActive(false);
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanvas.SetActive(true);
            cities[Global.cityID].challangeModepopupProducts.SetActive(false);
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        }
    }

    /// <summary>
    /// Buys into the challenge of the current city. Three conditions must all hold: enough coins,
    /// enough gems, and the same level requirement as the popup. On success it sets the flags,
    /// hides the popup, spends the currency, records analytics and notification topics, and
    /// refreshes the stats screen and cities. Otherwise it explains which currency is short and
    /// offers the store.
    /// </summary>
    public void OnClickPaticipate()
    {
        if (GameManager.TC >= Global.challengeCoinCost[Global.cityID] && GameManager.TG >= Global.challengeGemCost[Global.cityID] && Global.latestLevelUnlocked[Global.cityID] > Global.Lfirebase_allproductUnlockedIncity[Global.cityID])
        {
            Global.isChallengeEnabled[Global.cityID] = true;
            TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeActive(Global.isChallengeEnabled[Global.cityID]);
            // The challenge day property is recorded only for Friday, Saturday or Sunday, going by
            // server time. On other days no call is made. A city that is not unlocked clears the
            // day with null.
            if (Global.isChallangeUnlocked[Global.cityID])
            {
                DateTime currentSystemTime = SessionHandler.instance.CurrentTimeFromServer;
                if (currentSystemTime.DayOfWeek == DayOfWeek.Sunday)
                {
                    TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeDay(TopicsAndProperties.Constants.ChallengeModeDay.Sunday);
                }
                else if (currentSystemTime.DayOfWeek == DayOfWeek.Saturday)
                {
                    TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeDay(TopicsAndProperties.Constants.ChallengeModeDay.Saturday);
                }
                else if (currentSystemTime.DayOfWeek == DayOfWeek.Friday)
                {
                    TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeDay(TopicsAndProperties.Constants.ChallengeModeDay.Friday);
                }
            }
            else
            {
                TopicsAndProperties.PropertiesManager.GetInstance().SetChallengeModeDay(null);
            }
            cities[Global.cityID].challangeButton.SetActive(false);
            cities[Global.cityID].challangeModepopup.transform.parent.gameObject.SetActive(false);
            cities[Global.cityID].challangeModepopup.SetActive(false);
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanvas.SetActive(true);
            cities[Global.cityID].challangeModepopupProducts.SetActive(false);
            Global.SaveChallengeCityDetails();
            // The currency is taken only after SaveChallengeCityDetails has run, and
            // UpdateTreasury then refreshes the display with the new totals.
            GameManager.TC -= Global.challengeCoinCost[Global.cityID];
            GameManager.TG -= Global.challengeGemCost[Global.cityID];
            MainMenuState.instance.UpdateTreasury();

            // These Global analytics fields are filled just before the currency_sunk event is
            // sent. The gem cost goes into the pc fields and the coin cost into the gc fields.
            Global.sinkType = "Challenge Mode Buy In";
            Global.pcSunk = Global.challengeGemCost[Global.cityID].ToString();
            Global.gcSunk = Global.challengeCoinCost[Global.cityID].ToString();
            Global.pcSunkDouble = Global.challengeGemCost[Global.cityID];
            Global.gcSunkDouble = Global.challengeCoinCost[Global.cityID];
            Global.upgradeName = string.Empty + cityNamesForAnalytics[Global.cityID];
            Global.itemCurrentUpgradeLevel = 0;

            // The lifetime buy-in count is increased, saved through PBManager, and mirrored as a
            // user property.
            Global.totalChallengesBoughtin++;
            PBManager.instance.SavePropertiesData();
            TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalChallengesBoughtIn(Global.totalChallengesBoughtin);

            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
            Global.totalCoinsSpent += Global.challengeCoinCost[Global.cityID];
            Global.totalGemsSpent += Global.challengeGemCost[Global.cityID];
            Global.isSeasonalEventBoughtIn = false;
            AnalyticsManager.cityIdForChallengeBoughtIn = Global.cityID;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.challenge_bought_in);

            CheckAchievement();
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.Constants.Topics.challenge_mode_engagers.ToString());
            TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.Constants.Topics.challenge_mode_slackers.ToString());
            TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic(TopicsAndProperties.Constants.Topics.challenge_mode_avoiders.ToString());
            // The last-day slackers topic is subscribed only when a challenge city is set, the
            // trigger time parses to a non-default date, the device is online and a server time is
            // known. On top of that, the time from trigger to server time must be exactly 3.0
            // days.
            if (!string.IsNullOrEmpty(Global.ChallengeTriggerTime))
            {
                DateTime challengeStartTime = Convert.ToDateTime(Global.ChallengeTriggerTime);
                if (Global.cityIDForEnableChallenge != -1 && challengeStartTime.Year != 1 && MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.ServerTime))
                {
                    DateTime currentTime = Convert.ToDateTime(Global.ServerTime);
                    TimeSpan timeDif = currentTime - challengeStartTime;
                    double t = timeDif.TotalDays;
                    if (t >= 0 && t == 3)
                    {
                        TopicsAndProperties.TopicsManager.GetInstance().SubscribeToTopic(TopicsAndProperties.Constants.Topics.challenge_mode_last_day_slackers.ToString());
                    }
                }
            }
            SetStatScreen(Global.cityID);
            CheckCities();
        }
        else 
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            // When the level requirement is not met, only the disabled sound plays: no popup
            // appears and storeID is left as it was.
            if (Global.latestLevelUnlocked[Global.cityID] <= Global.Lfirebase_allproductUnlockedIncity[Global.cityID])
            {
                return;
            }
            string s = "";
            // When gems are short but coins are enough, the gem store (storeID 1) is offered.
            // Otherwise the coin store (storeID 0) is offered when coins are at or below the cost.
            // Gem shortage is checked first, so if both are short the coin message is shown.
            if (GameManager.TC >= Global.challengeCoinCost[Global.cityID] && GameManager.TG < Global.challengeGemCost[Global.cityID])
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    s = ArabicSupport.ArabicFixer.Fix(Localization.Get("notEnoughGems"), false, false);
                }
                else
                {
                    s = Localization.Get("notEnoughGems");
                }
                storeID = 1;
                MainMenuState.instance.DisplayTextPopUp(true, s, true, 0);
            }
            else if (GameManager.TC <= Global.challengeCoinCost[Global.cityID])
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    s = ArabicSupport.ArabicFixer.Fix(Localization.Get("notEnoughCoins"), false, false);
                }
                else
                {
                    s = Localization.Get("notEnoughCoins");
                }
                storeID = 0;
                MainMenuState.instance.DisplayTextPopUp(true, s, true, 0);
            }
            storeOkButton.SetActive(true);
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
    }

    /// <summary>
    /// After a buy-in spends gems, the two spending achievements are re-evaluated.
    /// </summary>
    private void CheckAchievement()
    {
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend50Gems);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Spend2000diamonds);
    }

    /// <summary>
    /// Makes sure the challenge city has a notification date, built from the stored start month,
    /// day, year and time as "M/D/Y time". A date left over from an ended challenge is cleared
    /// first when three things hold: the finish popup flag is set, the selected city is not
    /// completed, and its timer ended. The rebuild then resets the timer-end flag and the popup
    /// flag.
    /// </summary>
    public void CalculateChallengeEnableDate()
    {
        if (Global.cityIDForEnableChallenge != -1)
        {
            if (Global.SettingChallengeFnshPopup && !Global.isChallangeCompleted[Global.cityID] && Global.isChallangedtimerEnd[Global.cityID] && !string.IsNullOrEmpty(Global.notificationDateForChallenge[Global.cityIDForEnableChallenge]))
            {
                Global.notificationDateForChallenge[Global.cityIDForEnableChallenge] = string.Empty;
            }
            if (string.IsNullOrEmpty(Global.notificationDateForChallenge[Global.cityIDForEnableChallenge]))
            {
                Global.isChallangedtimerEnd[Global.cityIDForEnableChallenge] = false;
                Global.notificationDateForChallenge[Global.cityIDForEnableChallenge] = Global.challangeStartMonth + "/" + Global.challangeStartDate + "/" + Global.challangeStartYear + " " + Global.challangeStartTime;
                Global.SavenotificationDateForChallenge(Global.cityIDForEnableChallenge);
                Global.SettingChallengeFnshPopup = false;
            }
        }
    }

    /// <summary>
    /// Stores in the challenge city's slot the whole seconds left until its notification date. The
    /// gap is measured from server time when online and from the local clock otherwise. Example: 1
    /// day 2 hours 3 minutes 4 seconds gives 86400 + 7200 + 180 + 4 = 93784. A date already past
    /// gives a negative count.
    /// </summary>
    public static void CalculateTimeForEnableCookOffButton()
    {
        if (Global.cityIDForEnableChallenge != -1)
        {
            if (!string.IsNullOrEmpty(Global.notificationDateForChallenge[Global.cityIDForEnableChallenge]))
            {
                DateTime notificationDt1 = Convert.ToDateTime(Global.notificationDateForChallenge[Global.cityIDForEnableChallenge]);
                TimeSpan timeSpan;
                if (MenuSystem.CheckInternetConnection())
                {
                    timeSpan = notificationDt1 - Convert.ToDateTime(Global.ServerTime);
                }
                else
                {
                    timeSpan = notificationDt1 - DateTime.Now;
                }

                Global.challangeRemaingTimeForNotifiInSec[Global.cityIDForEnableChallenge] = (timeSpan.Days * 24 * 60 * 60) + (timeSpan.Hours * 60 * 60) + (timeSpan.Minutes * 60) + timeSpan.Seconds;
            }
        }
    }

    /// <summary>
    /// Shows the challenge-over popup unless it is already open or was dismissed earlier
    /// (isChallengeOverPopUpShown). While a seasonal event conflicts with the challenge, it also
    /// needs SessionHandler.isChallengeExpired. That flag is cleared every time, so an expiry
    /// signal is used at most once.
    /// </summary>
    public void ChallengeOverPopUp()
    {
        if (!SeasonalEventManager.isConflictsWithChallenge)
        {
            if (!ChallangeModeFineshPopup.activeSelf && !isChallengeOverPopUpShown)
            {
                ChallangeModeFineshPopup.transform.parent.gameObject.SetActive(true);
                ChallangeModeFineshPopup.SetActive(true);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                CityMapScreenCanvas.SetActive(false);
            }
        }
        else
        {
            if (!ChallangeModeFineshPopup.activeSelf && SessionHandler.isChallengeExpired && !isChallengeOverPopUpShown)
            {
                ChallangeModeFineshPopup.transform.parent.gameObject.SetActive(true);
                ChallangeModeFineshPopup.SetActive(true);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                CityMapScreenCanvas.SetActive(false);
            }
        }
        SessionHandler.isChallengeExpired = false;
    }
    /// <summary>
    /// Dismisses the challenge-over popup and marks it shown so ChallengeOverPopUp will not raise
    /// it again. It also closes the entry popup of the city whose challenge just ended, if one is
    /// recorded. On the city map it may report an expired limited offer and then re-checks the
    /// challenge trigger and UI. In the level and upgrade menus it starts a cloud transition with
    /// argument 0 instead.
    /// </summary>
    public void closeChallengeOverPopUp()
    {
        isChallengeOverPopUpShown = true;
        ChallangeModeFineshPopup.transform.parent.gameObject.SetActive(false);
        ChallangeModeFineshPopup.SetActive(false);
        CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
        CityMapScreenCanvas.SetActive(true);
        if (Global.preCityIDForEnableChallenge != -1)
        {
            cities[Global.preCityIDForEnableChallenge].challangeModepopup.transform.parent.gameObject.SetActive(false);
            cities[Global.preCityIDForEnableChallenge].challangeModepopup.SetActive(false);
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanvas.SetActive(true);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
        {
            // The expired-offer message is shown only if a starter pack or offer is still tracked
            // and its timer has ended. Both flags are then cleared so the message does not repeat.
            if (!PitchSystem.IsStarterPackTimerEnded || PitchSystem.IsOfferAvailable)
            {
                if (PitchSystem.isOfferTimerEnded)
                {
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("limitedOfferExpired") + "\n" + Localization.Get("whenNextOfferAvailable"), true, 2);
                    PitchSystem.IsOfferAvailable = false;
                    PitchSystem.IsStarterPackTimerEnded = true;
                }
            }
            CheckChallengeTrigger();
            settingChallengeUI();
        }
        else if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState || MenuSystem.instance.CurrentStateID == StateID.UpgradeMenuState || MenuSystem.instance.CurrentStateID == StateID.ExteriorUpgradeState)
        {
            MenuSystem.instance.CloudStateTransition(0);
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
    }

    /// <summary>
    /// Brings the challenge button, the daily bonus timers and the challenge timer in line with the
    /// stored dates. Any exception is swallowed, so a failure early on also skips the timer start
    /// at the end.
    /// </summary>
    public void settingChallengeUI()
    {
        try
        {
            if (Global.cityIDForEnableChallenge != -1)
            {
                TimeSpan timeSpan;
                DateTime challengeCityGetsLocked = new DateTime();
                // The reference date is the city's stored timer string when no trigger time
                // exists, otherwise the trigger time. If neither is set, the default DateTime
                // (year 1) remains and the button logic is skipped.
                if (string.IsNullOrEmpty(Global.ChallengeTriggerTime) && !string.IsNullOrEmpty(Global.challangeTimer[Global.cityIDForEnableChallenge]))
                {
                    challengeCityGetsLocked = Convert.ToDateTime(Global.challangeTimer[Global.cityIDForEnableChallenge]);
                }
                else if (!string.IsNullOrEmpty(Global.ChallengeTriggerTime))
                {
                    challengeCityGetsLocked = Convert.ToDateTime(Global.ChallengeTriggerTime);
                }

                if (challengeCityGetsLocked.Year != 1)
                {
                    if (MenuSystem.CheckInternetConnection() && !string.IsNullOrEmpty(Global.ServerTime))
                    {
                        timeSpan = Convert.ToDateTime(Global.ServerTime) - challengeCityGetsLocked;
                    }
                    else
                    {
                        timeSpan = DateTime.Now - challengeCityGetsLocked;
                    }

                    // The button is offered only inside the 4-day (96-hour) window, for a city
                    // that is unlocked but not yet joined. The button is shown only on the city
                    // map, but resettingChallengeDate runs in any state.
                    if (timeSpan.TotalDays >= 0 && timeSpan.TotalDays < 4 && Global.isChallangeUnlocked[Global.cityIDForEnableChallenge] && !Global.isChallengeEnabled[Global.cityIDForEnableChallenge])
                    {
                        if(MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                        {
                            cities[Global.cityIDForEnableChallenge].challangeButton.SetActive(true);
                            IsChallengeForCurrentWeekCompleted = false;
                        }                          
                        resettingChallengeDate();
                    }
                }

                for (int i = 0; i < Global.citiesUnlocked.Length; i++)
                {
                    // There is a single dailyBonusCoroutine. Each qualifying city stops and
                    // replaces it, and the replacement is started for
                    // Global.cityIDForEnableChallenge, not for city i. A city qualifies when its
                    // timer string is set, its timer is not started, play was not clicked, and the
                    // city is past level 1.
                    if (!isDailyBonustimerstarted[i] && !string.IsNullOrEmpty(Global.dailyBonusTimer[i]) && !isPlayButtonClicked && Global.latestLevelUnlocked[i] > 1)
                    {
                        if (dailyBonusCoroutine != null)
                            StopCoroutine(dailyBonusCoroutine);
                        dailyBonusCoroutine = null;
                        dailyBonusCoroutine = StartDailyBonusTimer(Global.cityIDForEnableChallenge);
                        isDailyBonustimerRunning[i] = true;
                        StartCoroutine(dailyBonusCoroutine);
                    }
                }
            }

            // This pass runs even when no challenge city is set. For an unlocked city without a
            // timer string, a string is built from the start components and written into the slot
            // of Global.cityIDForEnableChallenge, not slot i.
            for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
            {
                if (Global.isChallangeUnlocked[i])
                {
                    if (string.IsNullOrEmpty(Global.challangeTimer[i]))
                    {
                        Global.challangeTimer[Global.cityIDForEnableChallenge] = Global.challangeStartMonth + "/" + Global.challangeStartDate + "/" + Global.challangeStartYear + " " + Global.challangeStartTime;
                        Global.SaveChallangeTimer(Global.cityIDForEnableChallenge);
                    }
                    // A countdown is started for the unlocked city unless a running timer has
                    // already marked itself started.
                    if (!isChallangedtimerstarted)
                    {
                        if (!string.IsNullOrEmpty(Global.challangeTimer[i]))
                        {
                            isChallangedtimerRunning = true;
                            StartCoroutine(StartChallangeTimer(i));
                        }
                    }
                }
            }
        }
        catch (Exception)
        {            
        }
    }

    /// <summary>
    /// Refreshes the challenge labels in the current language. The two cruise labels are set
    /// whenever the first one exists. Any index other than -1 also refreshes the labels of
    /// Global.cityIDForEnableChallenge; the index value itself is not used.
    /// </summary>
    public void LocalizeChallangeText(int index)
    {
        if (cruiseRoyaltext[0] != null)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                cruiseRoyaltext[0].text = ArabicSupport.ArabicFixer.Fix(Localization.Get("cruiseRoyale"), false, false);
                cruiseRoyaltext[1].text = ArabicSupport.ArabicFixer.Fix(Localization.Get("cruiseRoyale"), false, false);
                if (cruiseRoyaltext[0].alignment == TextAnchor.MiddleLeft)
                {
                    cruiseRoyaltext[0].alignment = TextAnchor.MiddleRight;
                }
                if (cruiseRoyaltext[1].alignment == TextAnchor.MiddleLeft)
                {
                    cruiseRoyaltext[1].alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cruiseRoyaltext[0].text = Localization.Get("cruiseRoyale");
                cruiseRoyaltext[1].text = Localization.Get("cruiseRoyale");
            }
        }

        if (index != -1)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                cities[Global.cityIDForEnableChallenge].carnivalChallengeButtonText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("challenge"), false, false);
                cities[Global.cityIDForEnableChallenge].challengeText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("challenge1"), false, false);
                cities[Global.cityIDForEnableChallenge].carnivalText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("carnival1"), false, false);
                cities[Global.cityIDForEnableChallenge].carnivalChallangeText1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("carnival1") + "\n" + Localization.Get("challenge1"), false, false);
                cities[Global.cityIDForEnableChallenge].carnivalChallangeText2.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("carnival1") + "\n" + Localization.Get("challenge1"), false, false);
                if (cities[Global.cityIDForEnableChallenge].carnivalChallengeButtonText.alignment == TextAnchor.MiddleLeft)
                {
                    cities[Global.cityIDForEnableChallenge].carnivalChallengeButtonText.alignment = TextAnchor.MiddleRight;
                }
                if (cities[Global.cityIDForEnableChallenge].challengeText.alignment == TextAnchor.MiddleLeft)
                {
                    cities[Global.cityIDForEnableChallenge].challengeText.alignment = TextAnchor.MiddleRight;
                }
                if (cities[Global.cityIDForEnableChallenge].carnivalText.alignment == TextAnchor.MiddleLeft)
                {
                    cities[Global.cityIDForEnableChallenge].carnivalText.alignment = TextAnchor.MiddleRight;
                }
                if (cities[Global.cityIDForEnableChallenge].carnivalChallangeText1.alignment == TextAnchor.MiddleLeft)
                {
                    cities[Global.cityIDForEnableChallenge].carnivalChallangeText1.alignment = TextAnchor.MiddleRight;
                }
                if (cities[Global.cityIDForEnableChallenge].carnivalChallangeText2.alignment == TextAnchor.MiddleLeft)
                {
                    cities[Global.cityIDForEnableChallenge].carnivalChallangeText2.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cities[Global.cityIDForEnableChallenge].carnivalChallengeButtonText.text = Localization.Get("challenge");
                cities[Global.cityIDForEnableChallenge].challengeText.text = Localization.Get("challenge1");
                cities[Global.cityIDForEnableChallenge].carnivalText.text = Localization.Get("carnival1");
                cities[Global.cityIDForEnableChallenge].carnivalChallangeText1.text = Localization.Get("carnival1") + "\n" + Localization.Get("challenge1");
                cities[Global.cityIDForEnableChallenge].carnivalChallangeText2.text = Localization.Get("carnival1") + "\n" + Localization.Get("challenge1");
            }
        }

        // During a seasonal event, element 6 of cities gets the challenge text plus the valentine
        // text in place of the carnival text.
        if (SeasonalEventManager.isSeasonalEventRunning)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                cities[6].challengeText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("challenge1"), false, false);
                cities[6].carnivalText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("valentine"), false, false);
                if (cities[6].challengeText.alignment == TextAnchor.MiddleLeft)
                {
                    cities[6].challengeText.alignment = TextAnchor.MiddleRight;
                }
                if (cities[6].carnivalText.alignment == TextAnchor.MiddleLeft)
                {
                    cities[6].carnivalText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                cities[6].challengeText.text = Localization.Get("challenge1");
                cities[6].carnivalText.text = Localization.Get("valentine");
            }
        }
    }

}
