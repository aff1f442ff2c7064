using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
using TopicsAndProperties;
public partial class CitySelectionState : MenuState
{
    #region Unlock City ButtonLogic
    // User Clicked on the Unlock City Button, can be from either the locked PopUp OR the Map info Unlock button.    
    public void OnClickUnlockCityButton()
    {
        if (!string.IsNullOrEmpty(Global.LocationDiscountStartTimeNew) && Global.cityID == 6 && !Global.IsLocationDiscountTimerExpiredNew)
        {
            if (GameManager.TC >= (Global.unlockCityCoinsRequired[Global.cityID] / 2) && GameManager.TG >= (Global.unlockCityGemsRequired[Global.cityID] / 2))
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

                CustSupport.isCityUnlockedUsingCustomerSupport = false;

                Global.citiesUnlocked[Global.cityID] = true;
                int countOfCitiesUnlocked = 0;
                for (int i = 0; i < Global.citiesUnlocked.Length; i++)
                {
                    if (Global.citiesUnlocked[i])
                        countOfCitiesUnlocked++;
                }
                #region evtl
                PropertiesManager.GetInstance().SetPlayerTotalLocationsOpened(countOfCitiesUnlocked);
                #endregion
                Global.LatestUnlockedCityID = Global.cityID;
                if ((Global.ChallengeFirstTime) && (!SeasonalEventManager.isSeasonalEventRunning) && (!SeasonalEventManager.isConflictsWithChallenge))
                {
                    bool isCityForChallenge = false;
                    for (int i = 0; i < citiesEligibleForChallengeArray.Length; i++)
                    {
                        if (citiesEligibleForChallengeArray[i] == Global.LatestUnlockedCityID)
                        {
                            isCityForChallenge = true;
                            break;
                        }
                    }
                    if (isCityForChallenge)
                        Global.cityIDForEnableChallenge = Global.LatestUnlockedCityID;
                    else
                    {
                        Global.RoundRobinIndexForChallenge = 0;
                        Global.cityIDForEnableChallenge = citiesEligibleForChallengeArray[Global.RoundRobinIndexForChallenge];
                    }
                }
                CheckCities();
                cities[Global.cityID].itemLocked.SetActive(!Global.citiesUnlocked[Global.cityID]);
                cities[Global.cityID].itemUnlocked.SetActive(Global.citiesUnlocked[Global.cityID]);
                if (!string.IsNullOrEmpty(Global.LocationDiscountStartTimeNew) && Global.cityID == 6)
                {
                    GameManager.TC -= Global.unlockCityCoinsRequired[Global.cityID] / 2;
                    GameManager.TG -= Global.unlockCityGemsRequired[Global.cityID] / 2;
                    Global.totalGemsSpent += Global.unlockCityGemsRequired[Global.cityID] / 2;
                    Global.totalCoinsSpent += Global.unlockCityCoinsRequired[Global.cityID] / 2;
#if UNITY_IOS
                    Handheld.Vibrate();
#endif
                    Global.sinkType = "Location Unlock";
                    Global.pcSunk = (Global.unlockCityGemsRequired[Global.cityID] / 2).ToString();
                    Global.gcSunk = (Global.unlockCityCoinsRequired[Global.cityID] / 2).ToString();
                    Global.gcSunkDouble = Global.unlockCityCoinsRequired[Global.cityID] / 2;
                    Global.pcSunkDouble = Global.unlockCityGemsRequired[Global.cityID] / 2;
                    Global.upgradeName = string.Empty + cityNamesForAnalytics[Global.cityID];
                    Global.itemCurrentUpgradeLevel = 0;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                    TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_7_bbq");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                    TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                    TopicsManager.GetInstance().UnsubscribeToTopic("topic_last_level_stuck");
                    Debug.Log("Here topic_last_level_stuck unsub");
                }
                else
                {
                    GameManager.TC -= Global.unlockCityCoinsRequired[Global.cityID];
                    GameManager.TG -= Global.unlockCityGemsRequired[Global.cityID];
                    Global.totalGemsSpent += Global.unlockCityGemsRequired[Global.cityID];
                    Global.totalCoinsSpent += Global.unlockCityCoinsRequired[Global.cityID];
#if UNITY_IOS
                    Handheld.Vibrate();
#endif
                    Global.sinkType = "Location Unlock";
                    Global.pcSunk = Global.unlockCityGemsRequired[Global.cityID].ToString();
                    Global.gcSunk = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                    Global.gcSunkDouble = Global.unlockCityCoinsRequired[Global.cityID];
                    Global.pcSunkDouble = Global.unlockCityGemsRequired[Global.cityID];
                    Global.upgradeName = string.Empty + cityNamesForAnalytics[Global.cityID];
                    Global.itemCurrentUpgradeLevel = 0;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    Debug.Log("Here topic_last_level_stuck unsub");
                    TopicsManager.GetInstance().UnsubscribeToTopic("topic_last_level_stuck");
                    switch (Global.cityID)
                    {
                        case 1:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 2:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 3:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 4:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 5:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 6:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 7:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 8:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 9:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 10:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 11:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 12:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 13:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                            break;
                        case 14:
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                            TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                            TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_15_space");
                            break;

                    }
                }
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend50Gems);
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Spend2000diamonds);

                cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(false);
                cityNotUnlockedPopUp.SetActive(false);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
                CityMapScreenCanvas.SetActive(true);

                cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(false);
                cityUnlockInfoObjects.cityLockedPopUp.SetActive(false);
                CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
                CityMapScreenCanvas.SetActive(true);

                MainMenuState.instance.UpdateTreasury();

                Global.SaveCityDetails();

                if (Global.allLevelComplete)
                {
                    Global.allLevelComplete = false;
                    if ((PlayerExperience.PL >= Global.unlockCasinoExperienceLevel) && Global.isCruiseRoyaleOnBoardingDone)
                    {
                        SetStatScreen(Global.cityID);
                        GetCityIDForEnableChallenge();
                    }
                    else
                    {
                        ShowCruiseRoyaleOnBoarding();
                    }
                }
                else
                {
                    SetStatScreen(Global.cityID);
                    GetCityIDForEnableChallenge();
                }

            }
            else
            {
                string notEnoughCoinsGems = "";

                if ((GameManager.TC >= (Global.unlockCityCoinsRequired[Global.cityID] / 2)) && GameManager.TG < (Global.unlockCityGemsRequired[Global.cityID] / 2))
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        notEnoughCoinsGems = ArabicFixer.Fix(Localization.Get("notEnoughGems"));
                    }
                    else
                    {
                        notEnoughCoinsGems = Localization.Get("notEnoughGems");
                    }
                    storeID = 1;
                }
                else
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        notEnoughCoinsGems = ArabicFixer.Fix(Localization.Get("notEnoughCoins"));
                    }
                    else
                    {
                        notEnoughCoinsGems = Localization.Get("notEnoughCoins");
                    }
                    storeID = 0;
                }
                MainMenuState.instance.DisplayTextPopUp(true, notEnoughCoinsGems, true);
                storeOkButton.SetActive(true);
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            }
        }
        else if (GameManager.TC >= Global.unlockCityCoinsRequired[Global.cityID] && GameManager.TG >= Global.unlockCityGemsRequired[Global.cityID])
        {

            CustSupport.isCityUnlockedUsingCustomerSupport = false;

            Global.citiesUnlocked[Global.cityID] = true;
            int countOfCitiesUnlocked = 0;
            for (int i = 0; i < Global.citiesUnlocked.Length; i++)
            {
                if (Global.citiesUnlocked[i])
                    countOfCitiesUnlocked++;
            }
#region evtl
            PropertiesManager.GetInstance().SetPlayerTotalLocationsOpened(countOfCitiesUnlocked);
#endregion
            Global.LatestUnlockedCityID = Global.cityID;
            if ((Global.ChallengeFirstTime) && (!SeasonalEventManager.isSeasonalEventRunning) && (!SeasonalEventManager.isConflictsWithChallenge))
            {
                bool isCityForChallenge = false;
                for (int i = 0; i < citiesEligibleForChallengeArray.Length; i++)
                {
                    if (citiesEligibleForChallengeArray[i] == Global.LatestUnlockedCityID)
                    {
                        isCityForChallenge = true;
                        break;
                    }
                }
                if (isCityForChallenge)
                    Global.cityIDForEnableChallenge = Global.LatestUnlockedCityID;
                else
                {
                    Global.RoundRobinIndexForChallenge = 0;
                    Global.cityIDForEnableChallenge = citiesEligibleForChallengeArray[Global.RoundRobinIndexForChallenge];
                }
            }
            CheckCities();
            cities[Global.cityID].itemLocked.SetActive(!Global.citiesUnlocked[Global.cityID]);
            cities[Global.cityID].itemUnlocked.SetActive(Global.citiesUnlocked[Global.cityID]);
            if (!string.IsNullOrEmpty(Global.LocationDiscountStartTimeNew) && Global.cityID == 6)
            {
                GameManager.TC -= Global.unlockCityCoinsRequired[Global.cityID] / 2;
                GameManager.TG -= Global.unlockCityGemsRequired[Global.cityID] / 2;
                Global.totalGemsSpent += Global.unlockCityGemsRequired[Global.cityID] / 2;
                Global.totalCoinsSpent += Global.unlockCityCoinsRequired[Global.cityID] / 2;
#if UNITY_IOS
                Handheld.Vibrate();
#endif
                Global.sinkType = "Location Unlock";
                Global.pcSunk = (Global.unlockCityGemsRequired[Global.cityID] / 2).ToString();
                Global.gcSunk = (Global.unlockCityCoinsRequired[Global.cityID] / 2).ToString();
                Global.gcSunkDouble = Global.unlockCityCoinsRequired[Global.cityID] / 2;
                Global.pcSunkDouble = Global.unlockCityGemsRequired[Global.cityID] / 2;
                Global.upgradeName = string.Empty + cityNamesForAnalytics[Global.cityID];
                Global.itemCurrentUpgradeLevel = 0;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_7_bbq");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                Debug.Log("Here topic_last_level_stuck unsub");
                TopicsManager.GetInstance().UnsubscribeToTopic("topic_last_level_stuck");
            }
            else
            {
                GameManager.TC -= Global.unlockCityCoinsRequired[Global.cityID];
                GameManager.TG -= Global.unlockCityGemsRequired[Global.cityID];
                Global.totalGemsSpent += Global.unlockCityGemsRequired[Global.cityID];
                Global.totalCoinsSpent += Global.unlockCityCoinsRequired[Global.cityID];
#if UNITY_IOS
                Handheld.Vibrate();
#endif
                Global.sinkType = "Location Unlock";
                Global.pcSunk = Global.unlockCityGemsRequired[Global.cityID].ToString();
                Global.gcSunk = Global.unlockCityCoinsRequired[Global.cityID].ToString();
                Global.gcSunkDouble = Global.unlockCityCoinsRequired[Global.cityID];
                Global.pcSunkDouble = Global.unlockCityGemsRequired[Global.cityID];
                Global.upgradeName = string.Empty + cityNamesForAnalytics[Global.cityID];
                Global.itemCurrentUpgradeLevel = 0;
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                Debug.Log("Here topic_last_level_stuck unsub");
                TopicsManager.GetInstance().UnsubscribeToTopic("topic_last_level_stuck");
                switch (Global.cityID)
                {
                    case 1:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 2:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 3:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 4:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 5:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 6:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 7:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 8:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 9:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 10:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 11:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 12:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 13:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_15_space");
                        break;
                    case 14:
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_1_pasta");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_2_pizza");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_3_texmex");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_4_baker");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_5_sandwich");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_6_oriental");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_7_bbq");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_8_breakfast");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_9_waffle");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_10_icecream");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_11_bubbletea");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_12_fishnchips");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_13_bratwurst");
                        TopicsManager.GetInstance().UnsubscribeToTopic("location_unlocked_14_tapas");
                        TopicsManager.GetInstance().SubscribeToTopic("location_unlocked_15_space");
                        break;

                }
            }
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend50Gems);
             GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Spend2000diamonds);

            cityNotUnlockedPopUp.transform.parent.gameObject.SetActive(false);
            cityNotUnlockedPopUp.SetActive(false);
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanvas.SetActive(true);

            cityUnlockInfoObjects.cityLockedPopUp.transform.parent.gameObject.SetActive(false);
            cityUnlockInfoObjects.cityLockedPopUp.SetActive(false);
            CityMapScreenCanvas.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanvas.SetActive(true);

            MainMenuState.instance.UpdateTreasury();

            Global.SaveCityDetails();

            if (Global.allLevelComplete)
            {
                Global.allLevelComplete = false;
                if ((PlayerExperience.PL >= Global.unlockCasinoExperienceLevel) && Global.isCruiseRoyaleOnBoardingDone)
                {
                    SetStatScreen(Global.cityID);
                    GetCityIDForEnableChallenge();
                }
                else
                {
                    ShowCruiseRoyaleOnBoarding();
                }
            }
            else
            {
                SetStatScreen(Global.cityID);
                GetCityIDForEnableChallenge();
            }

        }
        else
        {
            string notEnoughCoinsGems = "";

            if (GameManager.TC >= Global.unlockCityCoinsRequired[Global.cityID] && GameManager.TG < Global.unlockCityGemsRequired[Global.cityID])
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    notEnoughCoinsGems = ArabicFixer.Fix(Localization.Get("notEnoughGems"));
                }
                else
                {
                    notEnoughCoinsGems = Localization.Get("notEnoughGems");
                }
                storeID = 1;
            }
            else
            {
                if (Global.oldLanguageSelected == "Arabic")
                {
                    notEnoughCoinsGems = ArabicFixer.Fix(Localization.Get("notEnoughCoins"));
                }
                else
                {
                    notEnoughCoinsGems = Localization.Get("notEnoughCoins");
                }
                storeID = 0;
            }
            MainMenuState.instance.DisplayTextPopUp(true, notEnoughCoinsGems, true);
            storeOkButton.SetActive(true);
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
        }
    }
    #endregion
}
