/*
 * Builds and shows the per-city statistics screen as a Unity coroutine, switching the UI from the
 * city map canvas to the stats canvas. It first loads achievements and missions and, for some
 * cities, waits for that city's bundle slot to be filled. It then refreshes the static
 * UpgradeManager progress, fills the heading, challenge or seasonal-event panel, upgrade bars,
 * star counts and daily bonus from the shared Global arrays. It finishes by choosing which upgrade
 * buttons, indicators and onboarding steps appear. The method relies on Global.cityID already
 * naming the selected city, because much of the lookup indexes by Global.cityID and not by the
 * cityID argument.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CitySelectionState : MenuState
{
    /// <summary>
    /// Coroutine that always yields at least once before touching the screen, and then does the
    /// rest in one frame. It can stop early with yield break when a challenge or seasonal event
    /// needs a connection and none is found; by then the upgrade data has been recalculated, but
    /// the stat screen has not been shown and the map canvas is left as it was.
    /// </summary>
    public IEnumerator DisplayStatScreen(int cityID)
    {

        // Achievements and the city's mission are loaded before any wait, so the progress values
        // read from CustomAchievementsManager and NewMissionManager further down reflect them.
        CustomAchievementsManager.LoadCustomAchievements();
        MissionSystemManager.instance.LoadMission(cityID); 
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        // Cities 0 and 1 never wait for a bundle and take the one-frame path below.
        if (cityID > 1)
        {
            // The list of cities that wait is checked against Global.cityID, while the awaited
            // slot is indexed by the cityID argument; 6 is not in the list, nor is any ID above
            // 14.
            if(Global.cityID == 2 || Global.cityID == 3 || Global.cityID == 4 || Global.cityID == 5 || Global.cityID == 7 || Global.cityID == 8 || Global.cityID == 9 || Global.cityID == 10 || Global.cityID == 11
                || Global.cityID == 12 || Global.cityID == 13 || Global.cityID == 14)
            {
                // WaitUntil polls the lambda once per frame and has no timeout, so if this bundle
                // slot is never filled the coroutine stays suspended and the screen is never
                // shown.
                yield return new WaitUntil(() => Game.myBundle[cityID] != null);
            }
            else
            {
                // A single end-of-frame yield, so every path resumes on a later frame than the one
                // the call started in.
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }

        // Sets the heading from cityKeys by city; each case 0 to 23 does the same thing with its
        // own index. Any other ID hits default and leaves the heading with whatever text it had
        // before.
        switch (cityID)
        {
            case 0:
                // For Arabic the localized string is passed through ArabicFixer before display,
                // and a left-anchored heading is flipped to right-anchored. No branch flips it
                // back, so after an Arabic pass the heading stays MiddleRight for other languages
                // too.
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[0]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[0]);
                }
                break;
            case 1:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[1]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[1]);
                }
                break;
            case 2:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[2]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[2]);
                }
                break;
            case 3:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[3]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[3]);
                }
                break;
            case 4:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[4]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[4]);
                }
                break;
            case 5:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[5]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[5]);
                }
                break;
            case 6:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[6]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[6]);
                }
                break;
            case 7:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[7]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[7]);
                }
                break;
            case 8:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[8]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[8]);
                }
                break;
            case 9:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[9]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[9]);
                }
                break;
            case 10:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[10]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[10]);
                }
                break;
            case 11:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[11]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[11]);
                }
                break;
            case 12:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[12]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[12]);
                }
                break;
            case 13:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[13]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[13]);
                }
                break;
            case 14:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[14]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[14]);
                }
                break;
            case 15:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[15]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[15]);
                }
                break;
            case 16:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[16]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[16]);
                }
                break;
            case 17:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[17]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[17]);
                }
                break;
            case 18:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[18]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[18]);
                }
                break;
            case 19:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[19]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[19]);
                }
                break;
            case 20:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[20]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[20]);
                }
                break;
            case 21:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[21]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[21]);
                }
                break;
            case 22:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[22]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[22]);
                }
                break;
            case 23:
                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.statsScreenHeading.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(cityKeys[23]), false, false);
                    if (stats.statsScreenHeading.alignment == TextAnchor.MiddleLeft)
                    {
                        stats.statsScreenHeading.alignment = TextAnchor.MiddleRight;
                    }
                }
                else
                {
                    stats.statsScreenHeading.text = Localization.Get(cityKeys[23]);
                }
                break;
            default:
                break;
        }

        
        // The three level updates run before the two Calculate calls, and the progress fields read
        // by the bars further down are taken from UpgradeManager after this sequence.
        UpgradeManager.UpdateUpgradeLevelAppliance(cityID);
        UpgradeManager.UpdateUpgradeLevelIngredients(cityID);
        UpgradeManager.UpdateUpgradeLevelProduct(cityID);
        UpgradeManager.CalculateProgressForAll();
        UpgradeManager.CalculateUpgradeAffected();


       
        // Clears the started flag for every implemented city, and the running flag only where
        // started was set. Because of this reset, the daily bonus block below treats the timer of
        // the shown city as not started on every display and restarts its coroutine.
        for (int i = 0; i < Global.totalCitiesImplemented; i++)
        {
            if (isDailyBonustimerstarted[i] == true)
            {
                isDailyBonustimerstarted[i] = false;
                isDailyBonustimerRunning[i] = false;
            }
        }

        // The same condition that later opens the challenge panel: an unlocked, enabled challenge
        // while the play button has not been clicked, or a running seasonal event that was
        // clicked.
        if ((Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !isPlayButtonClicked) || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            // With no connection the notification popup is shown, challengeOfflinePopupActive is
            // set and the coroutine ends here, before the daily bonus load and before any canvas
            // switch.
            if (!MenuSystem.CheckInternetConnection())
            {
                challengeOfflinePopupActive = true;
                MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("oops"), Localization.Get("onlineToParticipateInChallenge"));
                yield break;
            }
        }

       
        // Daily bonus data is loaded here, before Global.dailyBonusTimer is read further down.
        Global.LoadDailyBonus();
        downloadCityPopup.transform.parent.gameObject.SetActive(false);
#pragma warning disable CS0618 // Type or member is obsolete
        // Hides the download popups and activates the map canvas and its parent; the map is
        // deactivated again a few lines later once the stat screen is on.
        downloadCityPopup.SetActive(false);
        CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
        CityMapScreenCanvas.SetActive(true);
        noInternetDownloadCityPopup.SetActive(false);
        internetDownloadCityPopup.SetActive(false);
        // The ingredient sprites come from statScreenIngredientImage indexed by Global.cityID; the
        // price-increase image reuses ingredient1.
        stats.statsScreenIngredientImage1.sprite = statScreenIngredientImage[Global.cityID].ingredient1;
        stats.statsScreenIngredientImage2.sprite = statScreenIngredientImage[Global.cityID].ingredient2;
        stats.statScreenFoodPriceIncreaseIngredientImage.sprite = statScreenIngredientImage[Global.cityID].ingredient1;

        // Header image and heading text choose between the seasonal-event look, with its sprite
        // taken from the event sprite lookup by name, and the default carnival sprite and text.
        if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
        {
            stats.CarnivalHeaderImage.sprite = BundleScript.spriteDictForEvent[stats.SeasonalEventSpriteName];

            
            // Arabic handling matches the city heading: the string is reshaped and a MiddleLeft
            // anchor is turned into MiddleRight.
            if (Global.oldLanguageSelected == "Arabic")
            {
                stats.CarnivalHeadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("valentine"), false, false);
                if (stats.CarnivalHeadingText.alignment == TextAnchor.MiddleLeft)
                {
                    stats.CarnivalHeadingText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                stats.CarnivalHeadingText.text = Localization.Get("valentine");
            }
        }
        else
        {
            stats.CarnivalHeaderImage.sprite = stats.CarnivalSprite;
            if (Global.oldLanguageSelected == "Arabic")
            {
                stats.CarnivalHeadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("carnival1"), false, false);
                if (stats.CarnivalHeadingText.alignment == TextAnchor.MiddleLeft)
                {
                    stats.CarnivalHeadingText.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                stats.CarnivalHeadingText.text = Localization.Get("carnival1");
            }
        }

        // Sets the two tab labels; the challenge label is always challenge1, and only the second
        // label depends on whether the seasonal event is active.
        if (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1)
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                stats.chalangeText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("challenge1"), false, false);
                stats.carnivalText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("valentine"), false, false);
                if (stats.chalangeText.alignment == TextAnchor.MiddleLeft)
                {
                    stats.chalangeText.alignment = TextAnchor.MiddleRight;
                }

                if (stats.carnivalText.alignment == TextAnchor.MiddleLeft)
                {
                    stats.carnivalText.alignment = TextAnchor.MiddleRight;
                }
            }

            else
            {
                stats.chalangeText.text = Localization.Get("challenge1");
                stats.carnivalText.text = Localization.Get("valentine");
            }
        }
        else
        {
            if (Global.oldLanguageSelected == "Arabic")
            {
                stats.chalangeText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("challenge1"), false, false);
                stats.carnivalText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("carnival1"), false, false);
                if (stats.chalangeText.alignment == TextAnchor.MiddleLeft)
                {
                    stats.chalangeText.alignment = TextAnchor.MiddleRight;
                }

                if (stats.carnivalText.alignment == TextAnchor.MiddleLeft)
                {
                    stats.carnivalText.alignment = TextAnchor.MiddleRight;
                }
            }

            else
            {
                stats.chalangeText.text = Localization.Get("challenge1");
                stats.carnivalText.text = Localization.Get("carnival1");
            }
        }


        // Turns on the stat screen and its parent, then hides the map canvas and its parent.
        stats.statScreen.transform.parent.gameObject.SetActive(true);
        stats.statScreen.SetActive(true);
        CityMapScreenCanvas.transform.parent.gameObject.SetActive(false);
        CityMapScreenCanvas.SetActive(false);
        // This check reads the panel state left over from the previous display; it is run again
        // after the panel is toggled below so the heading matches the new state.
        if (stats.challangestatScreen.activeSelf)
        {
            stats.statsScreenHeading.gameObject.SetActive(false);
        }
        else
        {
            stats.statsScreenHeading.gameObject.SetActive(true);
        }

        if ((Global.isChallangeUnlocked[Global.cityID] && Global.isChallengeEnabled[Global.cityID] && !isPlayButtonClicked)
            || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            // Opens the challenge panel, which is filled either from the seasonal-event data or
            // from the per-city challenge data.
            stats.challangestatScreen.SetActive(true);

            if ((SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
            {
                // Seasonal-event rewards are fixed strings here, unlike the per-city challenge
                // rewards read from Global in the other branch.
                stats.coinReward.text = "30000";
                stats.gemReward.text = "30";

                // Event stars and levels are loaded before starsAchievedPerSeasonalEvent is read
                // in the loop below.
                Global.LoadEventStarsAchievedPerLevel();
                Global.LoadEventCurrentLevelOfCities();


                if (Global.oldLanguageSelected == "Arabic")
                {
                    // The completed-levels label is moved left for Arabic and right otherwise,
                    // with the same y and z in both cases.
                    stats.completeLevelstext.gameObject.transform.localPosition = new Vector3(-101f, 42, 0);
                }
                else
                {
                    stats.completeLevelstext.gameObject.transform.localPosition = new Vector3(014.5f, 42, 0);
                }

                // Walks 15 event slots. Each slot's sprite is set twice, and the second
                // assignment, from the event sprite lookup by name, is the one that stays.
                int i = 0;
                int n = 15;
                int levelsCompletedSeasonalEvent = 0;
                for (i = 0; i < n; i++)
                {
                    if (Global.starsAchievedPerSeasonalEvent[i] > 0)
                    {
                        stats.challangeStatRoadImg[i].sprite = stats.seasonalEventStarImg;
                        stats.challangeStatRoadImg[i].sprite = BundleScript.spriteDictForEvent[stats.seasonalEventStarImgName];
                        levelsCompletedSeasonalEvent++;
                        Global.levelNoForAnalytics = levelsCompletedSeasonalEvent;
                        // The label and levelNoForAnalytics only change when a slot has stars. For
                        // example stars on slots 0, 1 and 4 give a final text of "3/15"; if no
                        // slot has stars, the label keeps its previous text.
                        stats.completeLevelstext.text = (levelsCompletedSeasonalEvent + "/15").ToString();
                    }
                    else
                    {
                        stats.challangeStatRoadImg[i].sprite = stats.seasonalEventStarImgGrey;
                        stats.challangeStatRoadImg[i].sprite = BundleScript.spriteDictForEvent[stats.seasonalEventStarImgGreyName];
                    }
                }
            }
            else
            {
                // Reward text shows the challenge coin and gem amounts stored for this city.
                stats.coinReward.text = Global.challengeCoinRewarded[Global.cityID].ToString();
                stats.gemReward.text = Global.challengeGemRewarded[Global.cityID].ToString();

                // Challenge stars and current levels are loaded before
                // starsAchievedPerChallangeLevel is read in the loop below.
                Global.LoadChallangeStarsAchievedPerLevel();
                Global.LoadChallangeCurrentLevelOfCities();


                if (Global.oldLanguageSelected == "Arabic")
                {
                    stats.completeLevelstext.gameObject.transform.localPosition = new Vector3(-101f, 42, 0);
                }
                else
                {
                    stats.completeLevelstext.gameObject.transform.localPosition = new Vector3(014.5f, 42, 0);
                }

                // The city's challenge levels sit in one flat array starting at cityID times that
                // city's level count. For example with Global.cityID 3 and 15 levels per city, j
                // is 45 and the loop covers indices 45 to 59.
                int i, j = Global.cityID * Global.totalChallengeLevelsPerCity[Global.cityID];
                int n = j + Global.totalChallengeLevelsPerCity[Global.cityID];
                int levelsCompleted = 0;
                // levelsCompleted goes up in both branches, so it acts as the slot index for
                // challangeStatRoadImg and not as a count of starred levels.
                for (i = j; i < n; i++)
                {
                    if (Global.starsAchievedPerChallangeLevel[i] > 0)
                    {
                        stats.challangeStatRoadImg[levelsCompleted].sprite = stats.challangeStarImg;
                        levelsCompleted++;
                        Global.levelNoForAnalytics = levelsCompleted;
                        // Since the counter is a slot position, the text shows the position after
                        // the last starred level. For example stars only on the first and third
                        // levels give "3/15", not "2/15".
                        stats.completeLevelstext.text = (levelsCompleted + "/15").ToString();
                    }
                    else
                    {
                        stats.challangeStatRoadImg[levelsCompleted].sprite = stats.challangeStarImgGrey;
                        levelsCompleted++;
                    }
                }
            }
        }
        else
        {
            // With no challenge or event shown, the challenge panel is closed.
            stats.challangestatScreen.SetActive(false);
        }


        // Re-evaluated after the panel toggle so the city heading shows exactly when the challenge
        // panel is hidden.
        if (stats.challangestatScreen.activeSelf)
        {
            stats.statsScreenHeading.gameObject.SetActive(false);
        }
        else
        {
            stats.statsScreenHeading.gameObject.SetActive(true);
        }
        

        // Each bar takes the progress value as its fill amount and shows it as a truncated
        // percentage; for example 0.756 becomes (int)75.6, so the text reads "75%".
        stats.foodUpgradeBar.fillAmount = UpgradeManager.currentFoodUpgradeProgress;
        stats.foodUpgradeText.text = ((int)(UpgradeManager.currentFoodUpgradeProgress * 100f)).ToString() + "%";

        stats.priceIncreasedBar.fillAmount = UpgradeManager.currentPriceIncreasedProgress;
        stats.priceIncreasedText.text = ((int)(UpgradeManager.currentPriceIncreasedProgress * 100f)).ToString() + "%";

        stats.timeDecreasedBar.fillAmount = UpgradeManager.currentTimeDecreasedProgress;
        stats.timeDecreasedText.text = ((int)(UpgradeManager.currentTimeDecreasedProgress * 100f)).ToString() + "%";

        stats.exteriorUpgradeBar.fillAmount = UpgradeManager.interiorCurrentUpgradeProgress;
        stats.exteriorUpgradeText.text = ((int)(UpgradeManager.interiorCurrentUpgradeProgress * 100f)).ToString() + "%";

        stats.waitTimeProgressBar.fillAmount = UpgradeManager.currentWaitTimeProgress;
        stats.waitTimeProgressText.text = ((int)(UpgradeManager.currentWaitTimeProgress * 100f)).ToString() + "%";

        stats.extraCustomerProgressBar.fillAmount = UpgradeManager.currentExtraCustomerProgress;
        // This percentage uses a uint cast instead of an int cast, unlike the other bars.
        stats.extraCustomerProgressText.text = ((uint)(UpgradeManager.currentExtraCustomerProgress * 100f)).ToString() + "%";

        stats.tipTimeProgressBar.fillAmount = UpgradeManager.currentTipTimeProgress;
        stats.tipTimeProgressText.text = ((int)(UpgradeManager.currentTipTimeProgress * 100f)).ToString() + "%";

        stats.tipAmountProgressBar.fillAmount = UpgradeManager.currentTipAmountProgress;
        stats.tipAmountProgressText.text = ((int)(UpgradeManager.currentTipAmountProgress * 100f)).ToString() + "%";

        // Mission and achievement progress come from the managers loaded at the start of the
        // method.
        stats.missionProgressBar.fillAmount = NewMissionManager.missionCompletedProgress;
        stats.missionProgressText.text = ((int)(NewMissionManager.missionCompletedProgress * 100f)).ToString() + "%";

        stats.achievementProgressBar.fillAmount = CustomAchievementsManager.achievementCompletedProgress;
        stats.achievementProgressText.text = ((int)(CustomAchievementsManager.achievementCompletedProgress * 100f)).ToString() + "%";

        // Levels for all cities share one flat starsAchievedPerLevel array, and this city's block
        // starts at cityID times its level count. For example cityID 2 with 30 levels covers
        // indices 60 to 89.
        int startIndex = cityID * Global.totalLevelsPerCity[cityID];
        int threeStars = 0;
        int twoStars = 0;
        int oneStar = 0;
        int zeroStar = 0;

        // levelCompleted is a class field and is reset here, so it holds the count for the city
        // shown most recently.
        levelCompleted = 0;

        // When Global.cityID is 14, the range length is fixed at 30, but startIndex still comes
        // from totalLevelsPerCity of the cityID argument.
        if(Global.cityID == 14)
        {
            for (int i = startIndex; i < (startIndex + 30); i++)
            {
                // Star values 1 to 3 count as completed; 0 counts as unplayed; any other value
                // falls into default and is counted nowhere.
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 3:
                        threeStars += 1;
                        levelCompleted += 1;
                        break;
                    case 2:
                        twoStars += 1;
                        levelCompleted += 1;
                        break;
                    case 1:
                        oneStar += 1;
                        levelCompleted += 1;
                        break;
                    case 0:
                        zeroStar += 1;
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            for (int i = startIndex; i < (startIndex + Global.totalLevelsPerCity[cityID]); i++)
            {
                switch (Global.starsAchievedPerLevel[i])
                {
                    case 3:
                        threeStars += 1;
                        levelCompleted += 1;
                        break;
                    case 2:
                        twoStars += 1;
                        levelCompleted += 1;
                        break;
                    case 1:
                        oneStar += 1;
                        levelCompleted += 1;
                        break;
                    case 0:
                        zeroStar += 1;
                        break;
                    default:
                        break;
                }
            }
        }

        // When challenges are off, the analytics level is the next level after the completed
        // count; otherwise it keeps the value set in the challenge loop or earlier.
        if (!Global.isChallengeEnabled[cityID])
        {
            Global.levelNoForAnalytics = levelCompleted+1;
        }

        // Each star bucket becomes a fraction of the city's level count for the bar fill. For
        // example 12 three-star levels out of 30 gives 0.4.
        float threeStarProgress;
        float twoStarProgress;
        float oneStarProgress;
        float zeroStarProgress;
        if (Global.cityID == 14)
        {
            threeStarProgress = (float)threeStars / 30;
            twoStarProgress = (float)twoStars / 30;
            oneStarProgress = (float)oneStar / 30;
            zeroStarProgress = (float)zeroStar / 30;
        }
        else
        {
            threeStarProgress = (float)threeStars / (float)Global.totalLevelsPerCity[cityID];
            twoStarProgress = (float)twoStars / (float)Global.totalLevelsPerCity[cityID];
            oneStarProgress = (float)oneStar / (float)Global.totalLevelsPerCity[cityID];
            zeroStarProgress = (float)zeroStar / (float)Global.totalLevelsPerCity[cityID];
        }
        
        stats.levelCompletedWith3StarsBar.fillAmount = threeStarProgress;
        stats.levelCompletedWith3StarsText.text = threeStars.ToString();

        stats.levelCompletedWith2StarsBar.fillAmount = twoStarProgress;
        stats.levelCompletedWith2StarsText.text = twoStars.ToString();

        stats.levelCompletedWith1StarBar.fillAmount = oneStarProgress;
        stats.levelCompletedWith1StarText.text = oneStar.ToString();

        stats.levelWithoutAnyStarBar.fillAmount = zeroStarProgress;
        stats.levelWithoutAnyStarText.text = zeroStar.ToString();

        // Shows completed over total, such as "12/30"; city 14 again uses the fixed 30.
        if (Global.cityID == 14)
        {
            stats.levelCompletedText.text = levelCompleted + "/" + 30;
        }
        else
        {
            stats.levelCompletedText.text = levelCompleted + "/" + Global.totalLevelsPerCity[cityID];
        }

        // The latest unlocked level is set to one past the number of starred levels, counted in
        // any order. For example five starred levels, even with gaps between them, make level 6
        // the latest.
        Global.latestLevelUnlocked[Global.cityID] = levelCompleted+1;

        // Daily bonus is the city's base amount plus a per-tier amount times the count in each
        // star tier. For example base 100 and tier amounts 10, 20 and 30 with two one-star, one
        // two-star and three three-star levels give 100 + 20 + 20 + 90 = 230. Zero-star levels add
        // nothing.
        Global.dailyBonusAmount[cityID] = defaultDailyBonusAmount[cityID] + dailyBonusAmountBasedOnStarsAchieved[cityID, 1] * oneStar +
            (dailyBonusAmountBasedOnStarsAchieved[cityID, 2] * twoStars + dailyBonusAmountBasedOnStarsAchieved[cityID, 3] * threeStars);

        // A total equal to the base alone means no tier added anything, so the timer, its bars and
        // the claim button are hidden and the amount reads "0".
        if (Global.dailyBonusAmount[cityID] == defaultDailyBonusAmount[cityID])
        {
            stats.dailyBonusTimer.gameObject.SetActive(false);
            stats.dailyBonusTimerProgressBar.gameObject.SetActive(false);
            stats.dailyBonusTimerProgressBarBG.gameObject.SetActive(false);
            stats.dailyBonusClaimButton.SetActive(false);
            stats.dailyBonusAmountText.text = "0";
        }
        else
        {
            stats.dailyBonusAmountText.text = Global.dailyBonusAmount[cityID].ToString();
            // While the timer has not ended, the countdown is shown and the claim button hidden;
            // once it has ended, only the claim button is shown.
            if (!isDailyBonustimerEnd[cityID])
            {
                stats.dailyBonusClaimButton.SetActive(false);
                stats.dailyBonusTimer.gameObject.SetActive(true);
                stats.dailyBonusTimerProgressBar.gameObject.SetActive(true);
                stats.dailyBonusTimerProgressBarBG.gameObject.SetActive(true);
                // A saved start time exists, so the countdown resumes from it. Any coroutine held
                // in dailyBonusCoroutine is stopped first, so only one countdown is tracked by
                // this field.
                if (!isDailyBonustimerstarted[Global.cityID] && !string.IsNullOrEmpty(Global.dailyBonusTimer[Global.cityID]))
                {
                    if (dailyBonusCoroutine != null)
                    {
                        StopCoroutine(dailyBonusCoroutine);
                    }
                    dailyBonusCoroutine = null;
                    dailyBonusCoroutine = StartDailyBonusTimer(Global.cityID);
                    isDailyBonustimerRunning[Global.cityID] = true;
                    StartCoroutine(dailyBonusCoroutine);
                }

                else if (!isDailyBonustimerstarted[Global.cityID] && string.IsNullOrEmpty(Global.dailyBonusTimer[Global.cityID]))
                {
                    isDailyBonustimerRunning[Global.cityID] = true;
                    Global.dailyBonusTimer[Global.cityID] = System.DateTime.Now.ToString();
                    Global.SaveDailyBonus();
                    if (dailyBonusCoroutine != null)
                    {
                        StopCoroutine(dailyBonusCoroutine);
                    }
                    dailyBonusCoroutine = null;
                    dailyBonusCoroutine = StartDailyBonusTimer(Global.cityID);
                    StartCoroutine(dailyBonusCoroutine);
                }
                // Until the stat earning onboarding is done, its text mirrors the current bonus
                // amount, in both the timer and claim branches.
                if (!Global.isStatEarningInfoOnBoardingDone)
                {
                    dailyBonusOnBoardingText.text = Global.dailyBonusAmount[cityID].ToString();
                }
            }
            else
            {
                stats.dailyBonusClaimButton.SetActive(true);
                stats.dailyBonusTimer.gameObject.SetActive(false);
                stats.dailyBonusTimerProgressBar.gameObject.SetActive(false);
                stats.dailyBonusTimerProgressBarBG.gameObject.SetActive(false);
                if (!Global.isStatEarningInfoOnBoardingDone)
                {
                    dailyBonusOnBoardingText.text = Global.dailyBonusAmount[cityID].ToString();
                }
            }
        }

        // If the first-stop onboarding step is showing, it is hidden and the stats onboarding is
        // queued to appear 1.2 seconds later.
        if ((OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ourFirstStop))
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ourFirstStop);
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.statsOnBoarding, 1.2f));
        }

        // Checks whether every ingredient upgrade of the city is at its maximum level; an empty
        // array leaves the flag true.
        bool allIngredientsDone = true;
        for (int i = 0; i < UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade.Length; i++)
        {
            if (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i].upgradeLevel != UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i].maxUpgradeLevel)
            {
                allIngredientsDone = false;
                break;
            }
        }

        bool allProductsDone = true;
        for (int i = 0; i < UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade.Length; i++)
        {
            // Products with ID 8, 9 or 10 are skipped, so their levels never stop allProductsDone
            // from being true.
            if (UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].productID == 8 || UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].productID == 9 || UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].productID == 10)
            {
                continue;
            }
            if (UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].upgradeLevel != UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].maxUpgradeLevel)
            {
                allProductsDone = false;
                break;
            }
        }

        bool allAppliancesDone = true;
        for (int i = 0; i < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade.Length; i++)
        {
            if (UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i].upgradeLevel != UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i].maxUpgradeLevel)
            {
                allAppliancesDone = false;
                break;
            }
        }

        // Exterior completion is read from the interiorUpgrade array of exteriorUpgradePerCity.
        bool allExteriorDone = true;
        for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade.Length; i++)
        {
            if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeLevel != UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].maxUpgradeLevel)
            {
                allExteriorDone = false;
                break;
            }
        }

        // Button 0 is hidden only when ingredients, products and appliances are all maxed; every
        // other button is hidden only when the exterior list is maxed. City IDs outside 0 to 23
        // leave the buttons as they were.
        for (int i = 0; i < upgradeButtons.Length; i++)
        {
            switch (Global.cityID)
            {
                case 0:
                    // City 0 adds a gate: the buttons show only after the upgrade onboarding is
                    // done, or once past level 2 with GameManager.TC at least the level-1 coin
                    // cost of appliance index 2. Otherwise every button is hidden.
                    if (Global.isUpgradeScreenOnBoardingDone || (Global.latestLevelUnlocked[cityID] > 2 && GameManager.TC >= UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeCostCoins[1]))
                    {
                        if (i == 0)
                        {
                            if (allIngredientsDone && allProductsDone && allAppliancesDone)
                            {
                                upgradeButtons[i].SetActive(false);
                            }
                            else
                            {
                                upgradeButtons[i].SetActive(true);
                            }
                        }
                        else
                        {
                            if (allExteriorDone)
                            {
                                upgradeButtons[i].SetActive(false);
                            }
                            else
                            {
                                upgradeButtons[i].SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        upgradeButtons[i].SetActive(false);
                    }
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                    if (i == 0)
                    {
                        if (allIngredientsDone && allProductsDone && allAppliancesDone)
                        {
                            upgradeButtons[i].SetActive(false);
                        }
                        else
                        {
                            upgradeButtons[i].SetActive(true);
                        }
                    }
                    else
                    {
                        if (allExteriorDone)
                        {
                            upgradeButtons[i].SetActive(false);
                        }
                        else
                        {
                            upgradeButtons[i].SetActive(true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // activeInHierarchy is also false when a parent is inactive. The state of button 0 drives
        // the exterior indicator and its animator, and button 1 drives the food indicator.
        if (!upgradeButtons[0].activeInHierarchy)
        {
            stats.exteriorUpgradeIndicator.SetActive(false);
            stats.exteriorUpgradeButtonAnimator.enabled = false;
        }
        else
        {
            // The indicator and animator are only switched on when the indicator is currently
            // inactive; an indicator that is already active is left alone.
            if (!stats.exteriorUpgradeIndicator.activeInHierarchy)
            {
                stats.exteriorUpgradeIndicator.SetActive(true);
                stats.exteriorUpgradeButtonAnimator.enabled = true;
            }
        }

        if (!upgradeButtons[1].activeInHierarchy)
        {
            stats.foodUpgradeIndicator.SetActive(false);
            stats.foodUpgradeButtonAnimator.enabled = false;
        }
        else
        {
            if (!stats.foodUpgradeIndicator.activeInHierarchy)
            {
                // The food indicator has an extra gate: upgrade onboarding done or the latest
                // unlocked level above 2.
                if (Global.isUpgradeScreenOnBoardingDone || (Global.latestLevelUnlocked[Global.cityID] > 2))
                {
                    stats.foodUpgradeIndicator.SetActive(true);
                    stats.foodUpgradeButtonAnimator.enabled = true;
                }
            }
        }

        // These two setters run after the indicator toggling above.
        SetExteriorUpgradeButtonIndicatorOnStatScreen();
        SetFoodUpgradeButtonIndicatorOnStatScreen();
        // The earning-info onboarding starts only when the claim button is visible, that step is
        // not done and no other onboarding is playing. onBoardingPlaying is set before the display
        // call so a second step is not started alongside it.
        if (stats.dailyBonusClaimButton.activeSelf && !Global.isStatEarningInfoOnBoardingDone && !OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.onBoardingPlaying = true;
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.statsEarningInfo);
        }
#pragma warning restore CS0618 // Type or member is obsolete
    }
}
