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

    public bool IsThanksgivingPopUpAutoShownOnce()
    {
        return Global.IsThanksGivingOfferAutoShownOnce;
    }

    public void AutoEnableThanksgivingOfferPopUp()
    {
        if (CanAutoShow(0, Global.IsThanksGivingOfferAutoShownOnce))
        {
            Global.IsThanksGivingOfferAutoShownOnce = true;
            DisplayThanksGivingPopUp();
        }
    }

    public void AutoEnableThanksgivingOfferPopUpAfter24Hours()
    {
        if (CanAutoShow(1, Global.IsThanksGivingOfferAutoShownOnceAfter24Hours))
        {
            Global.IsThanksGivingOfferAutoShownOnceAfter24Hours = true;
            DisplayThanksGivingPopUp();
        }
    }

    public void AutoEnableThanksgivingOfferPopUpAfter48Hours()
    {
        if (CanAutoShow(2, Global.IsThanksGivingOfferAutoShownOnceAfter48Hours))
        {
            Global.IsThanksGivingOfferAutoShownOnceAfter48Hours = true;
            DisplayThanksGivingPopUp();
        }
    }

    public void AutoEnableThanksgivingOfferPopUpAfter72Hours()
    {
        if (CanAutoShow(3, Global.IsThanksGivingOfferAutoShownOnceAfter72Hours))
        {
            Global.IsThanksGivingOfferAutoShownOnceAfter72Hours = true;
            DisplayThanksGivingPopUp();
        }
    }

    public void AutoEnableCyberMondayOfferPopUp()
    {
        if (IsTriggerConditionReachedForCyberMondayEvent() && !Global.IsCyberMondayOfferAutoShownOnce)
        {
            Global.IsCyberMondayOfferAutoShownOnce = true;
            DisplayCyberMondayPopUp();
        }
    }

    /// <summary>
    /// The Thanksgiving popup opens by itself once per step: from the start, and after 1, 2 and 3
    /// days; not during the offer's cooldown.
    /// </summary>
    bool CanAutoShow(int afterDays, bool isShown)
    {
        return !isShown && IsTriggerConditionReachedForThanksGivingEvent() && IsInWindow(afterDays, 4 - afterDays) && !Global.IsThanksGivingOfferCooldownPeriodOn;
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
