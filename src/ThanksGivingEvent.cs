using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Thanksgiving and Cyber Monday offers, when the server enables them. Thanksgiving runs from the
/// fourth Thursday of November to the Sunday after, by server time; Cyber Monday is the Monday after. The offer popup opens by
/// itself once when the event starts and again after 24, 48 and 72 hours.
/// </summary>
public class ThanksGivingEvent : MonoBehaviour
{
    public static int LimitFor20DollarIAPPurchase;

    public GameObject loadingScreen;
    public GameObject thanksGivingOfferPopUp;
    public GameObject cyberMondayOfferPopUp;
    public GameObject eventOverPopUp;
    public GameObject thanksGivingBG;
    public GameObject thanksGivingEventDecorations;
    public GameObject thanksGivingOfferButton;
    public GameObject menuHUDCoinOffer;
    public GameObject menuHUDGemOffer;
    public Text thanksGivingOfferPackCoinValue;
    public Text thanksGivingOfferPackGemValue;
    public Text cyberMondayOfferPackCoinValue;
    public Text cyberMondayOfferPackGemValue;

    static DateTime ThanksGivingStart(int year)
    {
        DateTime first = new DateTime(year, 11, 1);
        return first.AddDays(((int)DayOfWeek.Thursday - (int)first.DayOfWeek + 7) % 7 + 21);
    }

    /// <summary>
    /// False while no server time is known.
    /// </summary>
    bool IsInWindow(int startOffsetDays, int lengthDays)
    {
        DateTime now = SessionHandler.instance.currentTimeFromServer;
        if (now == default(DateTime))
        {
            return false;
        }
        DateTime start = ThanksGivingStart(now.Year).AddDays(startOffsetDays);
        return now >= start && now < start.AddDays(lengthDays);
    }

    public bool IsTriggerConditionReachedForThanksGivingEvent()
    {
        return Global.isThanksGivingEnabledOnServer && IsInWindow(0, 4);
    }

    public bool IsTriggerConditionReachedForCyberMondayEvent()
    {
        return Global.isCyberMondayEnabledOnServer && IsInWindow(4, 1);
    }

    /// <summary>
    /// Whether the popup has opened by itself in this year's event (PlayerPrefs).
    /// </summary>
    public bool IsThanksgivingPopUpAutoShownOnce()
    {
        return PlayerPrefs.GetInt("ThanksgivingPopUpAutoShown" + SessionHandler.instance.currentTimeFromServer.Year, 0) == 1;
    }

    public void AutoEnableThanksgivingOfferPopUp()
    {
        AutoEnable("ThanksgivingPopUpAutoShown", 0);
    }

    public void AutoEnableThanksgivingOfferPopUpAfter24Hours()
    {
        AutoEnable("ThanksgivingPopUpAutoShown24h", 1);
    }

    public void AutoEnableThanksgivingOfferPopUpAfter48Hours()
    {
        AutoEnable("ThanksgivingPopUpAutoShown48h", 2);
    }

    public void AutoEnableThanksgivingOfferPopUpAfter72Hours()
    {
        AutoEnable("ThanksgivingPopUpAutoShown72h", 3);
    }

    public void AutoEnableCyberMondayOfferPopUp()
    {
        string key = "CyberMondayPopUpAutoShown" + SessionHandler.instance.currentTimeFromServer.Year;
        if (IsTriggerConditionReachedForCyberMondayEvent() && PlayerPrefs.GetInt(key, 0) == 0)
        {
            PlayerPrefs.SetInt(key, 1);
            DisplayCyberMondayPopUp();
        }
    }

    void AutoEnable(string keyName, int afterDays)
    {
        string key = keyName + SessionHandler.instance.currentTimeFromServer.Year;
        if (IsTriggerConditionReachedForThanksGivingEvent() && IsInWindow(afterDays, 4 - afterDays) && !Global.IsThanksGivingOfferCooldownPeriodOn && PlayerPrefs.GetInt(key, 0) == 0)
        {
            PlayerPrefs.SetInt(key, 1);
            DisplayThanksGivingPopUp();
        }
    }

    public void DisplayThanksGivingPopUp()
    {
        thanksGivingBG.SetActive(true);
        thanksGivingOfferPopUp.SetActive(true);
    }

    public void DisableThanksGivingPopUp()
    {
        thanksGivingOfferPopUp.SetActive(false);
        thanksGivingBG.SetActive(false);
    }

    public void DisplayCyberMondayPopUp()
    {
        thanksGivingBG.SetActive(true);
        cyberMondayOfferPopUp.SetActive(true);
    }

    public void DisableCyberMondayPopUp()
    {
        cyberMondayOfferPopUp.SetActive(false);
        thanksGivingBG.SetActive(false);
    }

    /// <summary>
    /// Shows the offer button, decorations and HUD tags only while the event runs.
    /// </summary>
    public void SetThanksGivingOfferButton()
    {
        SetOfferButton(IsTriggerConditionReachedForThanksGivingEvent() && !Global.IsThanksGivingOfferCooldownPeriodOn);
    }

    public void SetCyberMondayOfferButton()
    {
        SetOfferButton(IsTriggerConditionReachedForCyberMondayEvent());
    }

    void SetOfferButton(bool isOn)
    {
        thanksGivingOfferButton.SetActive(isOn);
        thanksGivingEventDecorations.SetActive(isOn);
        menuHUDCoinOffer.SetActive(isOn);
        menuHUDGemOffer.SetActive(isOn);
    }
}
