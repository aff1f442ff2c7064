/*
 * Handles a tap on the play button of a city's stat screen, deciding what happens for the city
 * held in Global.cityID. A running challenge or seasonal event first requires an internet check,
 * and being offline ends the call with a notification popup. Otherwise the per-city ingredient and
 * dish art and the discount timer are hidden. A switch on the city ID then does one of three
 * things: it records an unlocked city in cityStateID, fills and shows the locked-city popup with
 * costs, localized text and an experience-level gate, or shows the not-yet-available popup. All
 * inputs come from shared static state such as Global, PlayerExperience, GameManager and
 * PitchSystem.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class CitySelectionState : MenuState
{
    /// <summary>
    /// Global.cityID is read throughout, so the caller must set it to the tapped city before this
    /// runs. Every array indexed with it must have an entry at that index: citiesUnlocked, the
    /// unlockCity* tables, cityKeys, unlockPopUpText, downloadingTextString and the image arrays.
    /// cityStateID is written only for city 0 and for unlocked cities, and is left as it was in
    /// every other outcome.
    /// </summary>
    public void OnClickStatPlayButton()
    {
        // The gate has two independent triggers. The first is the current city's challenge being
        // both unlocked and enabled while isPlayButtonClicked is false. The second is a running
        // seasonal event whose IsSeasonalEventClicked equals 1, whatever the city. For example,
        // with city 3's challenge unlocked and enabled and isPlayButtonClicked false, the internet
        // check runs. With isPlayButtonClicked true and no seasonal event clicked, the check is
        // skipped and the switch runs directly.
        if ((Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !isPlayButtonClicked) || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            // The connection is checked only when one of the triggers above holds. Ordinary taps
            // never reach MenuSystem.CheckInternetConnection, so a city without an active
            // challenge or event proceeds even while offline.
            if (!MenuSystem.CheckInternetConnection())
            {
                // The flag is set to true here and never cleared in this method, so it stays set
                // after the popup for other code to read.
                challengeOfflinePopupActive = true;
                // The stat screen is hidden before the notification is raised, so the popup is not
                // shown on top of it.
                HideStatScreen();
                // Both the title and the message are looked up through Localization.Get with fixed
                // keys, so the text follows the active language. The leading true is passed
                // straight to DisplayNotificationPopUp on the shared MainMenuState instance.
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("oops"), Localization.Get("onlineToParticipateInChallenge"));
                // Returning here skips the reset of the city art, the discount timer and the whole
                // switch. An offline tap during a challenge or event therefore changes no city
                // state and shows no unlock popup.
                return;
            }
        }
        // Every entry of bGIngredientImages and dishImages is turned off so that only the selected
        // city's art can be visible afterwards. The loop bound comes from bGIngredientImages
        // alone, so dishImages must be at least as long or the indexing throws.
        for (int i = 0; i < cityUnlockInfoObjects.bGIngredientImages.Length; i++)
        {
            cityUnlockInfoObjects.bGIngredientImages[i].SetActive(false);
            cityUnlockInfoObjects.dishImages[i].SetActive(false);
        }
        // The discount timer is hidden on every tap that gets past the internet gate. Only the
        // locked branch of city 6 can turn it back on further down.
        cityUnlockPopUpDiscountTimerObject.SetActive(false);
        // Cases 0 to 14 each handle one city, and any other ID falls to the default popup. Within
        // a case, an unlocked city only sets cityStateID. A locked one builds the unlock popup,
        // and for cities 5 and 7 to 14 a count of implemented cities is checked first.
        switch (Global.cityID)
        {
            case 0:
                // City 0 is handled only when no onboarding is playing, or when the onboarding
                // that is playing is the stats step. For example, if onboarding is playing a step
                // other than statsOnBoarding, the whole block is skipped and the tap has no effect
                // beyond the earlier resets.
                if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.statsOnBoarding)
                {
                    // City 0 has no unlock check, so it is treated as always playable once the
                    // onboarding condition passes.
                    cityStateID = CityStateID.CITY0;
                    // This branch is taken only when the tap happens during the stats onboarding
                    // step. It closes that step through the shared OnBoarding instance and marks
                    // the welcoming onboarding done in Global. Outside onboarding, both calls are
                    // skipped.
                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.statsOnBoarding)
                    {
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.statsOnBoarding);
                        Global.isWelcomingOnBoardingDone = true;
                    }
                    // Global.nextAction carries the string "GoToLevelSelection" for other code to
                    // read. Only city 0 sets it in this method.
                    Global.nextAction = "GoToLevelSelection";
                    // An analytics event for the location stat screen is sent only on this city 0
                    // path, and only when the onboarding condition passes.
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.location_stat_screen_shown);
                }
                // City 0 never shows the locked or not-available popups, whichever branch above
                // was taken.
                break;

            case 1:
                // For city 1, an unlocked flag in Global.citiesUnlocked stores CityStateID.CITY1
                // and nothing else. A false flag builds the locked-city popup below.
                if (Global.citiesUnlocked[Global.cityID] == true)
                {
                    cityStateID = CityStateID.CITY1;
                }
                else
                {
                    // The UiLocalize component on the first child of the green unlock object is
                    // switched on. That child must exist and carry the component, or GetComponent
                    // returns null and the assignment throws.
                    cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                    // The popup's parent is activated before the popup itself, because a child
                    // only shows in the hierarchy when its parent is active too.
                    cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                    // The city map canvas and its parent are turned off so that the locked popup
                    // replaces the map instead of overlaying it.
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                    // The containers holding the coin and gem cost texts are turned on through
                    // each text's parent object, so the costs written next are visible.
                    cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    // City 1's downloading text is copied from downloadingTextString at its index
                    // and assigned as stored, before the language branch. It therefore gets no
                    // Arabic fixing or alignment change.
                    cityUnlockInfoObjects.downloadingText.text = cityUnlockInfoObjects.downloadingTextString[Global.cityID];
                    // The coin and gem requirements are written as plain integer text from the
                    // Global tables indexed by city ID, for example a requirement of 500 coins
                    // shows as "500".
                    cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                    cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                    // Global.oldLanguageSelected decides between the Arabic path, which reshapes
                    // text and right-aligns it, and the plain localized path.
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        // The city name and description are looked up through cityKeys and
                        // unlockPopUpText at the city's index. They are then passed through
                        // ArabicFixer.Fix with both flags false before display.
                        cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                        cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                        // Alignment is changed only when it is exactly MiddleLeft. Any other
                        // anchor, such as MiddleCenter, is left as set in the scene.
                        if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                        }
                        if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        // The non-Arabic path assigns only the localized strings and makes no
                        // alignment change.
                        cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                        cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                    }
                    // Only this city's background ingredient art and dish art are switched on,
                    // after the loop above turned every entry off.
                    cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                    cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                    // activeInHierarchy is true only when the popup and every ancestor are active.
                    // The experience gate below therefore runs only if the objects activated above
                    // are really visible in the scene.
                    if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                    {
                        // The comparison is inclusive. With unlockCityExperienceLevel set to 10, a
                        // PlayerExperience.PL of 10 shows the green unlock object, and 9 shows the
                        // gray one with the requirement text.
                        if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(false);
                            cityUnlockInfoObjects.unlockGreen.SetActive(true);
                            // The currency check runs only when the player meets the level
                            // requirement and PitchSystem allows the pitch. A player below the
                            // level never sets the flag from here.
                            if (PitchSystem.CanShowCityUnlockedPitch)
                            {
                                // Either shortfall is enough. With requirements of 500 and 20, a
                                // TC of 600 and a TG of 10 sets the flag because TG is below 20.
                                // The flag is only ever set to true here, never reset.
                                if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                {
                                    PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                }
                            }
                        }
                        else
                        {
                            // Below the level requirement the gray object is shown and the green
                            // one hidden, the reverse of the branch above.
                            cityUnlockInfoObjects.unlockGray.SetActive(true);
                            cityUnlockInfoObjects.unlockGreen.SetActive(false);
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                // The text is built as the localized "reqExpLvl" string, a space,
                                // the required level, a newline with a leading space, and the
                                // localized "toUnlock" string. That joined string is passed
                                // through Localization.Get once more and then through
                                // ArabicFixer.Fix. For a level of 12 the middle reads " 12\n ".
                                cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                {
                                    cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                }
                            }
                            else
                            {
                                // This is the same composition as the Arabic path, without
                                // reshaping or alignment changes.
                                cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                            }
                        }
                    }
                }
                break;

            case 2:
                // City 2 follows the same pattern as city 1. An unlocked flag only stores
                // CityStateID.CITY2, and a locked one builds the unlock popup.
                if (Global.citiesUnlocked[Global.cityID] == true)
                {
                    cityStateID = CityStateID.CITY2;
                }
                else
                {
                    // As in every locked branch that does this, the first child of the green
                    // unlock object must carry a UiLocalize component for this line to succeed.
                    cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                    cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                    cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    // The cost texts are written before any language handling, so they are plain
                    // digits whichever language is active.
                    cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                    cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                        cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                        // Unlike city 1, the downloading text here runs through
                        // Localization.ReplaceLocalize, which swaps the placeholder "XX" in the
                        // stored string for the literal "1.8 MB". The result is then reshaped for
                        // Arabic.
                        cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.8 MB"), false, false);
                        if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                        }
                        if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                        }
                        // Because this city's downloading text passes through the Arabic path, its
                        // alignment is flipped too, again only from MiddleLeft to MiddleRight.
                        if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                        cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                        // The non-Arabic path performs the same "XX" to "1.8 MB" substitution
                        // without reshaping.
                        cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.8 MB");
                    }
                    // The indexes here equal 2 because Global.cityID is 2 in this case, so the
                    // arrays need at least three entries.
                    cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                    cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                    // The popup was activated just above, so this check fails only if some
                    // ancestor above its parent is inactive.
                    if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                    {
                        // This is an inclusive level comparison that toggles between the green and
                        // gray unlock objects for city 2.
                        if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(false);
                            cityUnlockInfoObjects.unlockGreen.SetActive(true);
                            if (PitchSystem.CanShowCityUnlockedPitch)
                            {
                                // This sets the not-enough-currency flag when either TC or TG
                                // falls below city 2's coin or gem requirement.
                                if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                {
                                    PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                }
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(true);
                            cityUnlockInfoObjects.unlockGreen.SetActive(false);
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                // The requirement text uses city 2's entry in
                                // unlockCityExperienceLevel, joined with the two localized pieces
                                // and re-localized as a whole.
                                cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                {
                                    cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                            }
                        }
                    }
                }
                break;

            case 3:
                // For city 3, an unlocked flag only stores CityStateID.CITY3. Otherwise the locked
                // popup is built the same way as for city 2.
                if (Global.citiesUnlocked[Global.cityID] == true)
                {
                    cityStateID = CityStateID.CITY3;
                }
                else
                {
                    // The green unlock label's UiLocalize is enabled again for this city's popup.
                    cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                    cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                    // The map canvas and its parent are hidden so that only the locked popup
                    // remains on screen.
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                    cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    // City 3's coin and gem requirements are written into the cost texts as
                    // integers.
                    cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                    cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                        cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                        // The downloading text substitutes "1.8 MB" for "XX", the same literal
                        // used for city 2.
                        cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.8 MB"), false, false);
                        if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                        }
                        if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                        }
                        if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                        cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                        // This is the non-Arabic counterpart of the substitution above, with no
                        // alignment change.
                        cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.8 MB");
                    }
                    // Only index 3 of the ingredient and dish art is shown, since the loop cleared
                    // the rest.
                    cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                    cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                    if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                    {
                        // For example, with a requirement of 15, a PL of 20 shows the green object
                        // and may set the pitch flag, while a PL of 14 shows the gray object and
                        // the requirement text.
                        if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(false);
                            cityUnlockInfoObjects.unlockGreen.SetActive(true);
                            if (PitchSystem.CanShowCityUnlockedPitch)
                            {
                                // The flag is set only when the level passed and
                                // PitchSystem.CanShowCityUnlockedPitch is true.
                                if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                {
                                    PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                }
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(true);
                            cityUnlockInfoObjects.unlockGreen.SetActive(false);
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                // This is the requirement text for city 3, built from its
                                // experience level and the two localized keys, reshaped for Arabic
                                // and right-aligned if it was MiddleLeft.
                                cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                {
                                    cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                            }
                        }
                    }
                }
                break;

            case 4:
                // For city 4, an unlocked flag stores CityStateID.CITY4. A locked city 4 gets the
                // full popup.
                if (Global.citiesUnlocked[Global.cityID] == true)
                {
                    cityStateID = CityStateID.CITY4;
                }
                else
                {
                    // This enables UiLocalize on the green unlock label before the popup is shown.
                    cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                    cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                    cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    // City 4's cost values come from the same Global requirement tables, indexed
                    // by 4.
                    cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                    cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                        cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                        // The placeholder "XX" in city 4's downloading string becomes "1.4 MB"
                        // through ReplaceLocalize before reshaping.
                        cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.4 MB"), false, false);
                        if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                        }
                        if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                        }
                        // The downloading text joins the name and description in being
                        // right-aligned when it was MiddleLeft.
                        if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                        cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                        // This performs the "1.4 MB" substitution without reshaping for other
                        // languages.
                        cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.4 MB");
                    }
                    cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                    cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                    if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                    {
                        // City 4's experience gate is inclusive, comparing PL against
                        // unlockCityExperienceLevel at index 4.
                        if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(false);
                            cityUnlockInfoObjects.unlockGreen.SetActive(true);
                            if (PitchSystem.CanShowCityUnlockedPitch)
                            {
                                // The pitch flag for city 4 is set when either currency is short
                                // of its requirement.
                                if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                {
                                    PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                }
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(true);
                            cityUnlockInfoObjects.unlockGreen.SetActive(false);
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                // The gray-state requirement text for city 4 uses the same
                                // three-part composition as the other cities.
                                cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                {
                                    cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                            }
                        }
                    }
                }
                break;

            case 5:
                // City 5 is the first with an implemented-count check. With
                // Global.totalCitiesImplemented at 4, this shows the not-available popup. At 5 or
                // more, the unlock check below runs instead.
                if (Global.totalCitiesImplemented < 5)
                {
                    // The not-available popup is shown by activating its parent and then itself,
                    // and the map canvas is hidden in the same way as for a locked city.
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    // An unlocked flag is only consulted once the city counts as implemented, so
                    // an unimplemented city never sets cityStateID even if its flag is true.
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY5 is recorded for an unlocked, implemented city 5.
                        cityStateID = CityStateID.CITY5;
                    }
                    else
                    {
                        // City 5's locked popup repeats the same setup of the UiLocalize label,
                        // the popup, the hidden map and the cost containers.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        // City 5's coin and gem requirements go into the cost texts.
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 5's downloading string has "XX" replaced by "2.1 MB" and is
                            // reshaped for Arabic.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.1 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            // This performs the "2.1 MB" substitution for non-Arabic languages.
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.1 MB");
                        }
                        // Index 5 of the ingredient and dish art is shown.
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // PL at or above city 5's required level selects the green unlock
                            // object.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // The currency shortfall check for city 5 sets the PitchSystem
                                    // flag when TC or TG is under its requirement.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 5's requirement text, with the level from
                                    // unlockCityExperienceLevel[5].
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;
            case 6:
                // City 6 has no implemented-count check here. An unlocked flag stores
                // CityStateID.CITY6 directly.
                if (Global.citiesUnlocked[Global.cityID] == true)
                {
                    cityStateID = CityStateID.CITY6;
                }
                else
                {
                    // City 6's locked popup starts with the same UiLocalize and visibility setup.
                    cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                    cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                    cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                    cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                    cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                    // City 6's downloading text is copied from downloadingTextString as stored,
                    // before the language branch, so no placeholder is replaced and no Arabic
                    // fixing is applied to it.
                    cityUnlockInfoObjects.downloadingText.text = cityUnlockInfoObjects.downloadingTextString[Global.cityID];
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        // Only the name and description are reshaped and realigned on this path.
                        cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                        cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                        if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                        }
                        if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                        {
                            cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                        cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                    }
                    // Index 6 of the ingredient and dish art is shown.
                    cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                    cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                    if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                    {
                        // City 6's experience gate chooses between the green and gray unlock
                        // objects.
                        if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(false);
                            cityUnlockInfoObjects.unlockGreen.SetActive(true);
                            if (PitchSystem.CanShowCityUnlockedPitch)
                            {
                                // The pitch flag is set when either currency is below city 6's
                                // requirement.
                                if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                {
                                    PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                }
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.unlockGray.SetActive(true);
                            cityUnlockInfoObjects.unlockGreen.SetActive(false);
                            if (Global.oldLanguageSelected == "Arabic")
                            {
                                // This is the requirement text for city 6 when the player is under
                                // the level.
                                cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                {
                                    cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                            }
                        }
                    }
                    // City 6 is the only city where the discount timer can reappear. It shows only
                    // when Global.LocationDiscountStartTimeNew is neither null nor empty and
                    // Global.isDiscountAvailableForCity is true. For example, a non-empty start
                    // time with the availability flag false keeps the timer hidden.
                    if (!string.IsNullOrEmpty(Global.LocationDiscountStartTimeNew) && Global.isDiscountAvailableForCity)
                    {
                        cityUnlockPopUpDiscountTimerObject.SetActive(true);
                    }
                    else
                    {
                        // This re-hides the timer. It was already turned off before the switch, so
                        // the visible result is unchanged.
                        cityUnlockPopUpDiscountTimerObject.SetActive(false);
                    }
                }
                break;
            case 7:
                // City 7 is gated by the implemented count. With totalCitiesImplemented at 6, the
                // not-available popup appears, and at 7 the unlock check runs.
                if (Global.totalCitiesImplemented < 7)
                {
                    // The not-available popup for city 7 uses the same show-and-hide sequence as
                    // for city 5.
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY7 is recorded when city 7 is both implemented and
                        // unlocked.
                        cityStateID = CityStateID.CITY7;
                    }
                    else
                    {
                        // City 7's locked popup setup activates the UiLocalize label, the popup,
                        // the cost containers, and hides the map.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 7's downloading string has "XX" replaced by "1.5 MB".
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.5 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            // This performs the "1.5 MB" substitution without Arabic handling.
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "1.5 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // City 7's gate compares PL against its required level, inclusive.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // The pitch flag is set on either currency falling short for
                                    // city 7.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 7's requirement text for the gray state.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;
            case 8:
                // City 8 needs totalCitiesImplemented of at least 8. A value of 7 shows the
                // not-available popup.
                if (Global.totalCitiesImplemented < 8)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY8 is recorded for an implemented, unlocked city 8.
                        cityStateID = CityStateID.CITY8;
                    }
                    else
                    {
                        // The locked popup setup for city 8 begins here.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 8's downloading string has "XX" replaced by "2.5 MB", the same
                            // literal later used for cities 12 to 14.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            // This performs the "2.5 MB" substitution for other languages.
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 8.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 8 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 8's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;
            case 9:
                // City 9 is shown as not available until totalCitiesImplemented reaches 9.
                if (Global.totalCitiesImplemented < 9)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY9 is recorded when city 9 is implemented and unlocked.
                        cityStateID = CityStateID.CITY9;
                    }
                    else
                    {
                        // The locked popup setup for city 9 begins here.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 9's downloading string uses "3.5 MB" for the "XX" placeholder.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "3.5 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            // This performs the non-Arabic "3.5 MB" substitution.
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "3.5 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 9.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 9 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 9's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;

            case 10:
                // City 10 is shown as not available until totalCitiesImplemented reaches 10.
                if (Global.totalCitiesImplemented < 10)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY10 is recorded for an implemented, unlocked city 10.
                        cityStateID = CityStateID.CITY10;
                    }
                    else
                    {
                        // The locked popup setup for city 10 begins here.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 10's downloading string uses "3.1 MB" for the "XX" placeholder.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "3.1 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            // This performs the non-Arabic "3.1 MB" substitution.
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "3.1 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 10.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 10 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 10's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;

            case 11:
                // City 11 is shown as not available until totalCitiesImplemented reaches 11.
                if (Global.totalCitiesImplemented < 11)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY11 is recorded for an implemented, unlocked city 11.
                        cityStateID = CityStateID.CITY11;
                    }
                    else
                    {
                        // The locked popup setup for city 11 begins here.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 11's downloading string uses "3.68 MB", the only literal here
                            // with two decimal places.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "3.68 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            // This performs the non-Arabic "3.68 MB" substitution.
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "3.68 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 11.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 11 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 11's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;

            case 12:
                // City 12 is shown as not available until totalCitiesImplemented reaches 12.
                if (Global.totalCitiesImplemented < 12)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY12 is recorded for an implemented, unlocked city 12.
                        cityStateID = CityStateID.CITY12;
                    }
                    else
                    {
                        // The locked popup setup for city 12 begins here.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 12's downloading string uses "2.5 MB" for the placeholder.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 12.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 12 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 12's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;

            case 13:
                // City 13 is shown as not available until totalCitiesImplemented reaches 13.
                if (Global.totalCitiesImplemented < 13)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY13 is recorded for an implemented, unlocked city 13.
                        cityStateID = CityStateID.CITY13;
                    }
                    else
                    {
                        // The locked popup setup for city 13 begins here.
                        cityUnlockInfoObjects.unlockGreen.transform.GetChild(0).GetComponent<UiLocalize>().enabled = true;
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.gemsForUnlock.gameObject.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 13's downloading string also uses "2.5 MB" for the placeholder.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB");
                        }
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 13.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 13 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 13's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;
            case 14:
                // City 14 is the last case and needs totalCitiesImplemented of at least 14.
                if (Global.totalCitiesImplemented < 14)
                {
                    cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                    cityNotUnlockedPopUp.SetActive(true);
                    CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                    CityMapScreenCanvas.SetActive(false);
                }
                else
                {
                    if (Global.citiesUnlocked[Global.cityID] == true)
                    {
                        // CityStateID.CITY14 is recorded for an implemented, unlocked city 14.
                        cityStateID = CityStateID.CITY14;
                    }
                    else
                    {
                        // City 14's locked popup is shown by activating its parent and the popup,
                        // then hiding the map canvas.
                        cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(true);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                        CityMapScreenCanvas.SetActive(false);
                        cityUnlockInfoObjects.cityLockedPopUp.SetActive(true);
                        // City 14's costs are written into the coin and gem texts.
                        cityUnlockInfoObjects.coinsForUnlock.text = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                        cityUnlockInfoObjects.gemsForUnlock.text = Global.unlockCityGemsRequired[Global.cityID].ToString();
                        if (Global.oldLanguageSelected == "Arabic")
                        {
                            cityUnlockInfoObjects.cityName.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[Global.cityID]), false, false);
                            cityUnlockInfoObjects.cityInfo1.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(unlockPopUpText[Global.cityID]), false, false);
                            // City 14's downloading string uses "2.5 MB" for the placeholder.
                            cityUnlockInfoObjects.downloadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB"), false, false);
                            if (cityUnlockInfoObjects.cityName.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityName.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.cityInfo1.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.cityInfo1.alignment = TextAnchor.MiddleRight;
                            }
                            if (cityUnlockInfoObjects.downloadingText.alignment == TextAnchor.MiddleLeft)
                            {
                                cityUnlockInfoObjects.downloadingText.alignment = TextAnchor.MiddleRight;
                            }
                        }
                        else
                        {
                            cityUnlockInfoObjects.cityName.text = Localization.Get(cityKeys[Global.cityID]);
                            cityUnlockInfoObjects.cityInfo1.text = Localization.Get(unlockPopUpText[Global.cityID]);
                            cityUnlockInfoObjects.downloadingText.text = Localization.ReplaceLocalize(cityUnlockInfoObjects.downloadingTextString[Global.cityID], "XX", "2.5 MB");
                        }
                        // Index 14 of the ingredient and dish art is shown, so both arrays need at
                        // least fifteen entries.
                        cityUnlockInfoObjects.bGIngredientImages[Global.cityID].SetActive(true);
                        cityUnlockInfoObjects.dishImages[Global.cityID].SetActive(true);
                        if (cityUnlockInfoObjects.cityLockedPopUp.activeInHierarchy == true)
                        {
                            // This is the experience gate for city 14.
                            if (PlayerExperience.PL >= Global.unlockCityExperienceLevel[Global.cityID])
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(false);
                                cityUnlockInfoObjects.unlockGreen.SetActive(true);
                                if (PitchSystem.CanShowCityUnlockedPitch)
                                {
                                    // This is the pitch flag check for city 14 currencies.
                                    if (GameManager.TC < Global.unlockCityCoinsRequired[Global.cityID] || GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
                                    {
                                        PitchSystem.LockedCityTappedNotEnoughCurrency = true;
                                    }
                                }
                            }
                            else
                            {
                                cityUnlockInfoObjects.unlockGray.SetActive(true);
                                cityUnlockInfoObjects.unlockGreen.SetActive(false);
                                if (Global.oldLanguageSelected == "Arabic")
                                {
                                    // This builds city 14's requirement text.
                                    cityUnlockInfoObjects.unlockInfoText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock")), false, false);
                                    if (cityUnlockInfoObjects.unlockInfoText.alignment == TextAnchor.MiddleLeft)
                                    {
                                        cityUnlockInfoObjects.unlockInfoText.alignment = TextAnchor.MiddleRight;
                                    }
                                }
                                else
                                {
                                    cityUnlockInfoObjects.unlockInfoText.text = Localization.Get(Localization.Get("reqExpLvl") + " " + Global.unlockCityExperienceLevel[Global.cityID] + "\n " + Localization.Get("toUnlock"));
                                }
                            }
                        }
                    }
                }
                break;

            default:
                // Any city ID without its own case gets the not-available popup with the map
                // hidden, and cityStateID is left unchanged.
                cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(true);
                cityNotUnlockedPopUp.SetActive(true);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
                CityMapScreenCanvas.SetActive(false);
                break;
        }
    }
}
