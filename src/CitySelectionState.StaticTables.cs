using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>	Street select state. </summary>
public partial class CitySelectionState : MenuState
{
    /// <summary>	Space Street Data class to store informations regarding Space Street. </summary>
    public static SpaceStreetData spaceStreetData = new SpaceStreetData();

    /// <summary>	Save the popup datas. </summary>
    public static SaveRegenPopUpDatas regenPopUpData = new SaveRegenPopUpDatas();
    public static int levelCompleted = 0;    
    /// <summary>
    /// Rows follow street order, one row per street, and columns are indexed by stars achieved,
    /// zero to three; a street with no stars gets 0. Example: Pizza at two stars pays 70.
    /// </summary>
    public static int[,] dailyBonusAmountBasedOnStarsAchieved = new int[,]
    {
        {0,20,30,40}, // Pasta
        {0,60,70,85}, // Pizza
        {0,55,65,80}, // Tex Mex
        {0,75,85,100}, // Bakery
        {0,80,90,110}, //Deli
        {0,90,100,115}, //Chinese
        {0,55,65,75}, // BBQ
        {0,85,95,110}, // Breakfast
        {0,95,105,120}, // Waffle
        {0, 85, 95, 105}, // IceCream
        { 0, 85, 100, 115}, //Bubbletea
        { 0, 95, 105, 120}, // Fish And Chips
        { 0, 95, 105, 120}, // Sausages And Pretzels
        { 0, 95, 105, 120}, // Tapas
        { 0, 95, 105, 120 }, // Space 1
        { 0, 95, 105, 120 }, // Space 2
        { 0, 95, 105, 120 }, // Space 3
        { 0, 95, 105, 120 }, // Space 4
        { 0, 95, 105, 120 }, // Space 5
        { 0, 95, 105, 120 }, // Space 6
        { 0, 95, 105, 120 }, // Space 7
        { 0, 95, 105, 120 }, // Space 8
        { 0, 95, 105, 120 }, // Space 9
        { 0, 95, 105, 120 } // Space 10
    };

    /// <summary>
    /// One entry per street, in the same order as the rows of dailyBonusAmountBasedOnStarsAchieved,
    /// so both need 24 entries.
    /// </summary>
    public static int[] defaultDailyBonusAmount = new int[]
        {
        50,50,60,80,20,40,48,38,42,70,55,42,42,42,42,42,42,42,42,42,42,42,42,42
        };

    /// <summary>	The city names for analytics. </summary>
    public static string[] cityNamesForAnalytics = new string[]
    {
       "Pasta Street","Pizza Street","TexMex Street","Baker's Street","Sandwich Street","Oriental Street","BBQ Street","Breakfast Street","Waffle Street","Icecream Street","Bubbletea Street","Fish And Chips Street","Bratwurst Street",
        "Tapas Street","Space Street","Space Street","Space Street","Space Street","Space Street","Space Street","Space Street","Space Street","Space Street","Space Street"
    };    
    
    public static bool isChallengeOverPopUpShown = false;

    private static bool loadedQuestData = false;
    public static double timeFromChallengeUnlockedForAnalytic = 0;

    /// <summary>	Gift reward popup code. </summary>
    public void OnClickClaimForDataLossRewardPopup()
    {
        if (Global.isRewardGivenForDataLoss)
        {
            return;
        }
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        // The gems are added and the treasury display is refreshed before the popup closes, so the
        // new balance shows at once.
        GameManager.TG = GameManager.TG + Global.gemValueForDataLossReward;
        MainMenuState.instance.UpdateTreasury();

        // These globals are read by the currency_sourced event sent below, so each of them must be
        // set before that call.
        Global.sourceType = "Data Loss Reward";
        Global.gcSourced = "0";
        Global.pcSourced = Global.gemValueForDataLossReward.ToString();
        Global.gcSourcedDouble = 0;
        Global.pcSourcedDouble = Global.gemValueForDataLossReward;
        // Reward gems count as premium currency only, so the coin collection is left as it is and
        // only the premium total grows.
        Global.monetizedGCCollection = Global.monetizedGCCollection;
        Global.monetizedPCCollection = Global.monetizedPCCollection + Global.gemValueForDataLossReward;
        Global.sourceName = "null";
        Global.offerID = "null";
        Global.pitchResult = "null";
        Global.pitchID = "null";
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

        // This flag is set before the cloud push so that the saved data already records the reward
        // as given.
        Global.isRewardGivenForDataLoss = true;
        // The key -1 is queued only once, so claiming again does not push the cloud save a second
        // time.
        if (!Global.listOfKeysToBePushedtoCloud.Contains(-1))
        {
            Global.listOfKeysToBePushedtoCloud.Add(-1);
            GoogleCloudSave.instance.SavePBGameDataToCloud();
            Miveria.PBManager.instance.PostAllKeyDictionaryToCloud();
        }

        // The popup is closed 0.2 seconds later rather than at once.
        Invoke("DisableDataLossRewardPopup", 0.2f);
    }


    /// <summary>	Sets is play button clicked. </summary>
    ///
    ///
    ///
    /// <param name="isClicked">	true if is clicked. </param>

    public void SetIsPlayButtonClicked( bool isClicked)
    {
        isPlayButtonClicked = isClicked;
    }
}
