/*
 * Runs a time-limited in-app offer event driven by the server clock. GetOfferDay is the gate: it
 * returns the zero-based event day, or -1 when a flag, the player's level, the offer purchase
 * count, the starter pack or the date rules it out. Along the way it auto-opens the offer popup
 * once per event day, or closes it and may raise the event-over popup. GetOfferID turns that day
 * and the payer type into an in-app item index, which the purchase methods and the price coroutine
 * use. Once-per-day and once-per-event flags live in PlayerPrefs, so they survive restarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.SceneManagement;

public class ChineseNewYearEvent : MonoBehaviour
{
    /// <summary>
    /// Both bounds are parsed with Convert.ToDateTime in GetOfferDay, so the text follows the
    /// current culture's format; the window includes both ends.
    /// </summary>
    [Tooltip ("Event start date")] public static string startDateChineseEvent = "07/08/2018 11:00:00";
	[Tooltip ("Event end date")] public static string endDateChineseEvent = "08/06/2018 11:00:00";
    [Header("")]
	[Tooltip("Max time to shown offer")] public static int maxCountToBuyOffer = 5;
    /// <summary>
    /// Indexed as offerDay[day].payerType[0 payer, 1 non-payer].offerPack[0]; it needs an entry for
    /// every day index GetOfferDay can return, or GetOfferID throws.
    /// </summary>
    public OfferDay[] offerDay;
    public GameObject chineseEventDecorations;
    public GameObject chineseBG;
    public GameObject chineseOfferEventEndPopup;

    public GameObject chineseOfferPopUp;
    public Text chineseOfferPackCoinValue;
    public Text chineseOfferPackGemValue;
    public Text chineseOfferPackCoinPrice;
    public Text chineseOfferPackGemPrice;
    public Text chineseOfferPackCoinExtraValue;
    public Text chineseOfferPackGemExtraValue;
	public Text popupTimer;
    /// <summary>
    /// These are shown while a localised price is awaited and hidden once the offer 4 or 2 labels
    /// are copied.
    /// </summary>
    public GameObject[] chinesePriceLoadingIndicator;

    public GameObject chineseOfferButton;
    public GameObject chineseOfferButtonChallenge;
    public GameObject menuHUDCoinOffer;
    public GameObject menuHUDGemOffer;
	public IAPMenuUIElements iAPMenuUIElements;
    private static ChineseNewYearEvent _instance;
    /// <summary>
    /// This is a static per-session guard for ShowEventPopUp and is not persisted.
    /// </summary>
    public static bool isEventPopupShown;
    /// <summary>
    /// It is set only when GetOfferDay opens the popup by itself rather than on request.
    /// </summary>
    public bool isAutoShownChineseEventPopup;

    public static int OfferBuyCounterDuringChineseEvent
    {
        get { return PlayerPrefs.GetInt("OfferBuyCounterDuringChineseEvent", 0); }
        set { PlayerPrefs.SetInt("OfferBuyCounterDuringChineseEvent", value); }
    }

    /// <summary>
    /// The last event-day index seen. The default of -1 makes day 0 count as a change, which resets
    /// the auto-popup flag.
    /// </summary>
    public static int PreOfferDayChinese
    {
        get { return PlayerPrefs.GetInt("PreOfferDayChinese", -1); }
        set { PlayerPrefs.SetInt("PreOfferDayChinese", value); }
    }

    /// <summary>
    /// It is set when the event-over popup opens and cleared on every check inside the window, so
    /// that popup appears once after the event ends.
    /// </summary>
    public static bool ChineseOfferEventOverPopupShown
    {
        get { return PlayerPrefsX.GetBool("ChineseOfferEventOverPopupShown", false); }
        set { PlayerPrefsX.SetBool("ChineseOfferEventOverPopupShown", value); }
    }

    /// <summary>
    /// When true outside the window, GetOfferDay closes the popup and may show the event-over
    /// popup.
    /// </summary>
    public static bool IsChineseEventOfferShownOnce
    {
        get { return PlayerPrefsX.GetBool("IsChineseEventOfferShownOnce", false); }
        set { PlayerPrefsX.SetBool("IsChineseEventOfferShownOnce", value); }
    }

    /// <summary>
    /// The instance is cached from Awake or found lazily; it stays null if no such component exists
    /// in the scene.
    /// </summary>
    public static ChineseNewYearEvent instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ChineseNewYearEvent>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// This per-day flag is cleared when the event day changes and set when the popup auto-opens.
    /// </summary>
    public static bool AutoPopupShownForChineseEventOffer
    {
        get { return PlayerPrefsX.GetBool("AutoPopupShownForChineseEventOffer", false); }
        set { PlayerPrefsX.SetBool("AutoPopupShownForChineseEventOffer", value); }
    }
    /// <summary>
    /// The first instance wins; later copies do not replace the cached one.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// It waits a second, then until the daily reward is gone, so the two never overlap, and shows
    /// the popup at most once per session and only in the MainMenu scene.
    /// </summary>
    IEnumerator ShowEventPopUp()
    {
        yield return new WaitForSeconds(1);

        yield return new WaitUntil(() => Global.isShowingDailyReward == false);

        if (GetOfferDay() != -1)
        {
            if (!isEventPopupShown)
            {
                if (SceneManager.GetActiveScene().name == "MainMenu")
                {
                    DisplayChineseOfferPopUp();
                    isEventPopupShown = true;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the payer type and derives the same 0 payer / 1 non-payer index that GetOfferID
    /// uses.
    /// </summary>
    public void CheckOfferSKUs(int oday)
    {
        InAppPurchaseScript.SetTypeOfPayer();

        int typeOfPayer = 0;
        if (InAppPurchaseScript.typeOfPayer.Equals(TypeOfPayer.NonPayer))
        {
            typeOfPayer = 1;
        }
    }
    /// <summary>
    /// The checks run in order: daily reward showing or server flag off, level below 3,
    /// OfferBuyCount of 10 or more, starter pack not expired. Any of them returns -1 before dates
    /// are read.
    /// </summary>
    public int GetOfferDay()
    {
        if (Global.isShowingDailyReward ||  Global.isChineseOfferEnabledOnServer == false)
        {
            return -1;
        }
        if (PlayerExperience.PL < 3)
        {
            return -1;
        }
        DateTime dateTimeStart = Convert.ToDateTime(startDateChineseEvent);
        DateTime dateTimeEnd = Convert.ToDateTime(endDateChineseEvent);
        
        if (InAppPurchaseScript.OfferBuyCount > 9)
        {
            return -1;
        }
        if (ServerDataConfigHandler.IsStarterPackExpired == false)
        {
            return -1;
        }

        // A default DateTime means server time has not arrived yet; in that case, or when offline,
        // the method falls to the end, closes the popup and returns -1.
        if (SessionHandler.instance.currentTimeFromServer.Equals(new DateTime()) == false && MenuSystem.CheckInternetConnection() == true)
        {
            if (dateTimeStart <= SessionHandler.instance.currentTimeFromServer && dateTimeEnd >= SessionHandler.instance.currentTimeFromServer)
            {
                int currentDay = -1;

                int numberOfDaysInMonthObtained = DateTime.DaysInMonth(dateTimeStart.Year, dateTimeStart.Month);
                // TimeSpan.Days truncates, so 2 days 23 hours after the start gives day 2, and the
                // exact start gives day 0.
                currentDay = SessionHandler.instance.currentTimeFromServer.Subtract(dateTimeStart).Days;
           
				// A new day index re-arms the auto popup, so it opens once per event day.
				if (PreOfferDayChinese != currentDay)
				{
					PreOfferDayChinese = currentDay;
					AutoPopupShownForChineseEventOffer = false;
				}

                if (!AutoPopupShownForChineseEventOffer)
                {
                    if (PlayerExperience.PL >= 3 && !OnBoarding.instance.onBoardingPlaying)
                    {
                        // The flag is set before display so repeated calls in the same day do not
                        // reopen it.
                        if (MenuSystem.instance.CurrentStateID == StateID.LevelSelectionState ||
                            MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
                        {
                            AutoPopupShownForChineseEventOffer = true;
                            isAutoShownChineseEventPopup = true;
                            DisplayChineseOfferPopUp();
                        }
                    }
                }

                if (chineseOfferButtonChallenge != null && MenuSystem.instance.GetComponent<SlotMachineState>())
                {
                }
                ChineseOfferEventOverPopupShown = false;
                return currentDay;
            }
            else if (IsChineseEventOfferShownOnce)
            {
                DisableChineseOfferPopUp(true);
                if (chineseOfferButtonChallenge != null && MenuSystem.instance.GetComponent<SlotMachineState>())
                {
                }

                if (dateTimeEnd < SessionHandler.instance.currentTimeFromServer)
                {
                    if (!ChineseOfferEventOverPopupShown)
                    {
                        EnableEventOverPopUp();
                    }
                }

                return -1;
            }
            else
            {
                DisableChineseOfferPopUp(true);
                if (chineseOfferButtonChallenge != null && MenuSystem.instance.GetComponent<SlotMachineState>())
                {
                }
                return -1;
            }

        }

        int cday = -1;
        DisableChineseOfferPopUp(true);

        if (chineseOfferButtonChallenge != null && MenuSystem.instance.GetComponent<SlotMachineState>())
        {
        }
        return -1;
    }

    /// <summary>
    /// GetOfferID re-runs GetOfferDay with its side effects. Only IDs 4 and 2 buy; 6, 1, 5 and -1
    /// do nothing.
    /// </summary>
    public void PurchaseCoinItem()
    {
        switch (GetOfferID())
        {
            case 4:
                InAppPurchaseScript.instance.PurchaseCoinItem(4);
                break;
            case 2:
                InAppPurchaseScript.instance.PurchaseCoinItem(2);
                break;
        }
    }

    public void PurchaseGemItem()
    {
        switch (GetOfferID())
        {
            case 4:
                InAppPurchaseScript.instance.PurchaseGemItem(4);
                break;
            case 2:
                InAppPurchaseScript.instance.PurchaseGemItem(2);
                break;
        }
    }

    public void SetChineseOfferPopUpUI()
    {
    }

    /// <summary>
    /// Requests localisation, shows loading indicators, waits for a real price, then copies the
    /// same label into both the coin and gem price texts for offers 4 and 2.
    /// </summary>
    IEnumerator CheckIAPPriceLocalisedForChinese()
    {
        int offerID = GetOfferID();
        InAppPurchaseScript.instance.LocalizePrices();
        if (offerID != -1)
        {
            for (int i = 0; i < chinesePriceLoadingIndicator.Length; i++)
            {
                chinesePriceLoadingIndicator[i].SetActive(true);
            }
            if (MenuSystem.CheckInternetConnection() == true)
            {
                // Online, it waits on the store's localised price array, which holds the literal
                // string "null" until a price is known; the wait lasts until one arrives.
                yield return new WaitUntil(() => InAppPurchaseScript.localizedPriceValue[offerID] != "null");
                if(offerID == 4)
                {
                    chineseOfferPackCoinPrice.text = iAPMenuUIElements.priceLabel[offerID].text;
                    chineseOfferPackGemPrice.text = iAPMenuUIElements.priceLabel[offerID].text;

                    for (int i = 0; i < chinesePriceLoadingIndicator.Length; i++)
                    {
                        chinesePriceLoadingIndicator[i].SetActive(false);
                    }
                }
                if (offerID == 2)
                {
                    chineseOfferPackCoinPrice.text = iAPMenuUIElements.priceLabel[offerID].text;
                    chineseOfferPackGemPrice.text = iAPMenuUIElements.priceLabel[offerID].text;
                    for (int i = 0; i < chinesePriceLoadingIndicator.Length; i++)
                    {
                        chinesePriceLoadingIndicator[i].SetActive(false);
                    }
                }
            }
            else
            {
				// Offline, it waits on the menu's own price label instead.
				yield return new WaitUntil(() => iAPMenuUIElements.priceLabel[offerID].text != "null");
				if(offerID == 4)
				{
					chineseOfferPackCoinPrice.text = iAPMenuUIElements.priceLabel[offerID].text ;
                    chineseOfferPackGemPrice.text = iAPMenuUIElements.priceLabel[offerID].text;
                    for (int i = 0; i < chinesePriceLoadingIndicator.Length; i++)
                    {
                        chinesePriceLoadingIndicator[i].SetActive(false);
                    }
                }
                if (offerID == 2)
                {
                    chineseOfferPackCoinPrice.text = iAPMenuUIElements.priceLabel[offerID].text;
                    chineseOfferPackGemPrice.text = iAPMenuUIElements.priceLabel[offerID].text;
                    for (int i = 0; i < chinesePriceLoadingIndicator.Length; i++)
                    {
                        chinesePriceLoadingIndicator[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The countdown starts by name so DisableChineseOfferPopUp can stop it by name; an inactive
    /// object cannot run coroutines, hence the check. The popup object itself is shown by
    /// ServerAutoPopup.DisplayPopUp.
    /// </summary>
    public void DisplayChineseOfferPopUp()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine("StartSummerOfferTimer");
        }
    }

    /// <summary>
    /// The popup is hidden only if open, but the timer is always stopped.
    /// </summary>
    public void DisableChineseOfferPopUp(bool playSound)
    {
        if (chineseOfferPopUp.activeSelf)
        {
            chineseOfferPopUp.GetComponent<ServerAutoPopup>().DisablePopup(playSound);
        }
        StopCoroutine("StartSummerOfferTimer");
    }

    /// <summary>
    /// Example: a non-payer on day 1 whose offerDay[1].payerType[1].offerPack[0] is
    /// chineseOffer_coinPack3 gets 2. Pack types not listed give -1.
    /// </summary>
    public int GetOfferID()
    {
        int offerDayNo = GetOfferDay();
        InAppPurchaseScript.SetTypeOfPayer();
        if (offerDayNo != -1)
        {
            int offerPackOfTypeOfPayer = 0;
            if (InAppPurchaseScript.typeOfPayer.Equals(TypeOfPayer.NonPayer))
            {
				offerPackOfTypeOfPayer = 1;
            }

            switch (offerDay[offerDayNo].payerType[offerPackOfTypeOfPayer].offerPack[0])
            {
                case PackRequested.chineseOffer_coinPack5:
                    return 4;
                case PackRequested.chineseOffer_coinPack3:
                    return 2;
                case PackRequested.chineseOffer_coinPack6:
                    return 6;
                case PackRequested.chineseOffer_coinPack2:
                    return 1;
                case PackRequested.easterOffer_comboPack:
                    return 5;
            }
        }
        return -1;
    }
    
    public void DisableEventOverPopUp()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        chineseBG.SetActive(false);
        chineseOfferEventEndPopup.SetActive(false);
    }

    /// <summary>
    /// The persisted flag stops GetOfferDay from reopening this popup.
    /// </summary>
    public void EnableEventOverPopUp()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        chineseBG.SetActive(true);
        chineseOfferEventEndPopup.SetActive(true);
        ChineseOfferEventOverPopupShown = true;
    }

	/// <summary>
	/// Each second it recomputes the end as startDate plus validDays from the current popup
	/// details. Example: end three days after start, server time 1 day 2h30m in, shows
	/// "1d:21h:30m". Seconds are not displayed. With no details the end is DateTime's minimum, so
	/// the values go negative.
	/// </summary>
	public IEnumerator StartSummerOfferTimer()
	{
		while (true) {
			DateTime timerEndDate = new DateTime ();
			if (IAPMenuUIElements.presentPopupDetails != null) {
				timerEndDate = DateTime.Parse (IAPMenuUIElements.presentPopupDetails.startDate).AddDays (int.Parse (IAPMenuUIElements.presentPopupDetails.validDays));
			}
			TimeSpan remaingTime = timerEndDate - SessionHandler.instance.currentTimeFromServer;
			int days = remaingTime.Days;
			int hours = remaingTime.Hours;
			int mins = remaingTime.Minutes;
			int sec = remaingTime.Seconds;

			string timeRemaining = days + "d:" + hours + "h:" + mins + "m";

			chineseOfferPopUp.GetComponent<ServerAutoPopup> ().timer.text = timeRemaining;
			yield return new WaitForSeconds(1);
		}
	}
}

/// <summary>
/// A serializable id/count pair, defaulting to an empty id and a count of 10.
/// </summary>
[System.Serializable]
public class OfferCount
{
    public string uniqueId = string.Empty;
    public int count = 10;
}
