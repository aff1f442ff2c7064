/*
 * Runs a 28-day login reward cycle. StartCustom waits until a server time is known, and
 * SetStartDate then advances a stored day counter once per new calendar day and credits that day's
 * reward to GameManager.TC and TG at once. SetUI shows the popup with a HUD that shows the totals
 * minus that reward. ClaimAmount, called directly or by OnClickCloseButton, marks the day claimed,
 * plays the coin and gem animations, refreshes the treasury, sends analytics and schedules
 * InvokeDisableDailyRewardPopup, which hands control on to onboarding, offers and seasonal popups.
 * Progress lives in PlayerPrefs keys, while per-day amounts come from ParseDailyRewardData into
 * the static claimAmount array, which must be filled before a new day is processed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MiniJSON;

// UI for a single day of week
[System.Serializable]
public class DailyRewardUI {
	/// <summary>
	/// Widgets for each day's slot, indexed by day minus one; ResetDailyRewardUI locks every slot,
	/// while SetUI and ClaimAmount switch the unlock and claimed images for the current day.
	/// </summary>
	public GameObject unlockImage, claimedButton, lockImage, claimedImage;
	public Animator claimAnimator;
}

/// <summary>
/// One day's reward, filled from the "Coins" and "Gems" fields by ParseDailyRewardData; golds holds
/// the gem count.
/// </summary>
[System.Serializable]
public class DailyRewardAmount{

	public int coins;
	public int golds;
}

public class DailyRewardSystem : MonoBehaviour {


	/// <summary>
	/// Four row parents whose children ResetPosForArabic reverses.
	/// </summary>
	public Transform[] row;
	public Sprite coinColored;
	public Sprite coinGreay;
	public Sprite gemColored;
	public Sprite gemGreay;
	/// <summary>
	/// Day icons indexed by day minus one; the sprite is colored for today's unclaimed reward and
	/// grey otherwise, gem or coin depending on the day.
	/// </summary>
	public Image[] rewardImage;
	public Text[] rewardValueText;

	public GameObject CityMapScreenCanavs, SeasonalBG;
	public Text NextDailyRewardTimer ;

	public static DailyRewardSystem instance;
	public bool rewardRecieved;
	/// <summary>
	/// Indexed by day minus one, so day 5 reads claimAmount[4]; it is filled once by
	/// ParseDailyRewardData and needs at least 28 entries for the full cycle.
	/// </summary>
	public static DailyRewardAmount[] claimAmount;

	public GameObject dailyRewardPopUp;

	/// <summary>
	/// Start of the current cycle, loaded from or saved to the DateInitialized key in SetStartDate
	/// and reset after day 28 is claimed; GetDaysPassed measures from it.
	/// </summary>
	static DateTime startDate;
	public static DateTime today;

	/// <summary>
	/// Set by IsUserArrivingSameDay when more than one calendar day has passed; it resets the
	/// consecutive-days count and is sent as pitchID in analytics.
	/// </summary>
	[HideInInspector]
	public bool isDaySkipped = false;

	/// <summary>
	/// True after SetStartDate processes a new day, so StartCustom shows the popup even if the last
	/// reward was claimed; ClaimAmount clears it.
	/// </summary>
	private bool showUI = false;

	public DailyRewardUI[] dailyRewardUI;

	// Reward start and end position

	public Transform[] coinStartPos, goldStartPos;
	public Transform coinTargetPos, goldTargetPos;

	// Update HUD
	int currentTC;
	/// <summary>
	/// HUD totals shown while the popup is open, equal to the treasury minus the reward already
	/// credited.
	/// </summary>
	int currentTG;

	public Text menuHUDCoins, menuHUDGold;
	DateTime Currenttime;

	/// <summary>
	/// Saved with DateTime.ToString and read back with Convert.ToDateTime, so both sides use the
	/// current culture's format; when the key is missing the getter returns the current server time
	/// without saving it.
	/// </summary>
	public static DateTime firstLaunchDate
	{
		get{ return Convert.ToDateTime(PlayerPrefs.GetString("firstLaunchDate", SessionHandler.instance.currentTimeFromServer.ToString()));}
		set{ PlayerPrefs.SetString("firstLaunchDate", value.ToString());  } 
	}
	public static DateTime lastTimeUserArrived
	{
		get{ return Convert.ToDateTime(PlayerPrefs.GetString("LastTimeUserArrived", SessionHandler.instance.currentTimeFromServer.ToString()));}
		set{ PlayerPrefs.SetString("LastTimeUserArrived", value.ToString()); }
	}
	public static int userCurrentDayInGame
	{
		// Day of the cycle: 0 before the first new day, capped at 28, and set back to 0 after day
		// 28 is claimed.
		get{return PlayerPrefs.GetInt("UserCurrentDayInGame", 0);}
		set{PlayerPrefs.SetInt("UserCurrentDayInGame", value);}
	}
	public static bool isRewardClaimed
	{
		// False while today's reward waits to be claimed; SetUI clears it and ClaimAmount sets it,
		// so extra claim taps do nothing.
		get{return PlayerPrefsX.GetBool("isRewardClaimed", false);}
		set{PlayerPrefsX.SetBool("isRewardClaimed", value);}
	}
	public static bool isGoingOnlineFirstTime
	{
		// Starts true and is cleared on the first claim; while it is true, a gap of several days
		// does not count as skipped.
		get{return PlayerPrefsX.GetBool("isGoingOnlineFirstTime", true);}
		set{PlayerPrefsX.SetBool("isGoingOnlineFirstTime", value);	}
	}

	TimeSpan myTimeSpan;
	DateTime TargetTime;

	string stringtargettime;
	DateTime NewTargetTime;

	public GameObject[] ExtraReward;

	/// <summary>
	/// Keeps the first instance as the static one; later copies still run but do not replace it.
	/// </summary>
	void Awake()
	{
		if (instance == null) 
		{
			instance = this;
		}
		Currenttime = SessionHandler.instance.currentTimeFromServer;
	}

	void Start()
	{
		// Quest data is set up only when its handler exists.
		if (DailyQuestServerHandler.Instance) 
		{			
			DailyQuestServerHandler.Instance.initialiseQuestDatas ();
		}
	}
		
	public void StartCustom()
	{
		// A default DateTime means server time has not arrived yet, so the method does nothing
		// until it has.
		if (!SessionHandler.instance.currentTimeFromServer.Equals (new DateTime ())) {
			rewardRecieved = false;
			SetStartDate ();
			// The popup opens when a new day was just processed or the last shown reward is still
			// unclaimed; otherwise only the offer timer starts.
			if (showUI || !isRewardClaimed)
				SetUI ();
			else
				PitchSystem.instance.StartPitchTimer ();
		}
	}


	/// <summary>
	/// Allows the starter pack when onboarding is not running, level 1 is passed, and either level
	/// 19 is unlocked or at least one consecutive day was played; this method never clears the
	/// flag.
	/// </summary>
	public void ShowOfferPopup(){
		
		if (!OnBoarding.instance.onBoardingPlaying && Global.latestLevelUnlocked [0] > 1) {
			
			if (Global.latestLevelUnlocked [0] >= 19 || Global.noOfDaysPlayerPlayed >= 1) {
				PitchSystem.canShowStarterPack = true;
			}

		}
			
	}

	/// <summary>
	/// Writes a day's text only when exactly one of coins or gems is nonzero, showing that amount;
	/// days with both or neither keep their existing text. claimAmount must be at least as long as
	/// rewardValueText.
	/// </summary>
	public void SetRewardValueText(){
		
		for (int i = 0; i < rewardValueText.Length; i++) {
			if (claimAmount [i].coins == 0 && claimAmount [i].golds == 0) {
				continue;
			} else if (claimAmount [i].coins != 0 && claimAmount [i].golds == 0) {
				rewardValueText [i].text = claimAmount [i].coins.ToString ();
			} else if (claimAmount [i].coins == 0 && claimAmount [i].golds != 0) {
				rewardValueText [i].text = claimAmount [i].golds.ToString ();
			}
		}

	}

	/// <summary>
	/// Loads the cycle start, or saves the current server time as the start, and then decides what
	/// today means. Zero days since the start resets the counter and the UI. A new calendar day
	/// since the last visit advances the counter and credits that day's reward at once.
	/// </summary>
	void SetStartDate(){

        if (PlayerPrefs.HasKey("DateInitialized") && !string.IsNullOrEmpty(PlayerPrefs.GetString("DateInitialized")))
        {
            startDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized"));
        }
        else
        {
            startDate = SessionHandler.instance.currentTimeFromServer;
            PlayerPrefs.SetString("DateInitialized", startDate.ToString());
        }

        // GetDaysPassed returns text that is parsed back here; it reads startDate, so the
        // assignment above must come first.
        if (int.Parse(GetDaysPassed()) == 0) {
			userCurrentDayInGame = 0;
			lastTimeUserArrived = SessionHandler.instance.currentTimeFromServer;
            ResetDailyRewardUI ();
		}
		else if (!IsUserArrivingSameDay ()) {
			
			Global.noOfLevelCompletedInADay = 0;
			// Caps the day at 28, the last day of the cycle: 27 becomes 28, and 28 stays 28 until
			// ClaimAmount resets it.
			if (userCurrentDayInGame < 28) {
				userCurrentDayInGame += 1;
			} else {
				userCurrentDayInGame = 28;
			}
			lastTimeUserArrived = SessionHandler.instance.currentTimeFromServer;
            showUI = true;

			//reward analytics
			Global.totalCoinsEarnedThroughoutTheGame += claimAmount [userCurrentDayInGame - 1].coins;
			Global.totalGemsEarnedThroughoutTheGame += claimAmount [userCurrentDayInGame - 1].golds;

            GameManager.TC += claimAmount [userCurrentDayInGame - 1].coins;
			GameManager.TG += claimAmount [userCurrentDayInGame - 1].golds;

			Global.sourceType = "Daily Reward Claim";
			Global.gcSourced =  claimAmount[userCurrentDayInGame - 1].coins.ToString();
		 	Global.pcSourced = claimAmount[userCurrentDayInGame - 1].golds.ToString();
			Global.gcSourcedDouble = claimAmount [userCurrentDayInGame - 1].coins;
			Global.pcSourcedDouble = claimAmount [userCurrentDayInGame - 1].golds;

			Global.monetizedGCCollection += claimAmount [userCurrentDayInGame - 1].coins;
			Global.monetizedPCCollection += claimAmount [userCurrentDayInGame - 1].golds;
				
			Global.sourceName = "D " + userCurrentDayInGame;
			Global.offerID = "null";
			Global.pitchResult = "null";
		    Global.pitchID = "" + isDaySkipped;

            AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sourced);

			Global.totalCoinsCollectedFromDailyReward+=claimAmount[userCurrentDayInGame-1].coins;
			Global.totalGemsCollectedFromDailReward+=claimAmount[userCurrentDayInGame-1].golds;

			GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn5000CoinsFromDailyReward);
			GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.collect10GemsFromDailyRewards);
			GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.Earn20000Coins);

			// A skip resets the consecutive-day count used by the ten-days-in-a-row achievement
			// and by ShowOfferPopup.
			if (!isDaySkipped) {
				Global.noOfDaysPlayerPlayed++;
			} else {
				Global.noOfDaysPlayerPlayed = 0;
			}

			GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.playTheGame10DaysInARow);		
		}        
    }

	/// <summary>
	/// Counts calendar days from startDate to server time by day of the month; across a month
	/// change it adds the days left in the start month, so a start on 30 January and today 2
	/// February gives 31 - 30 + 2 = 3. Returns "0" while server time is unset and stores the server
	/// time in the static today.
	/// </summary>
	public static string GetDaysPassed()
	{		
        int days = 0;

        if (!SessionHandler.instance.currentTimeFromServer.Equals(new DateTime()))
		{
			today = SessionHandler.instance.currentTimeFromServer;

			int daysInMonth = DateTime.DaysInMonth (startDate.Year, startDate.Month);
			if (startDate.Month != today.Month) {
				int days1 = daysInMonth - startDate.Day;
				days = days1 + today.Day;
			} else {
				days = today.Day - startDate.Day;
			}
		}
			
		return days.ToString("0");        
    }

	/// <summary>
	/// Exact elapsed days since startDate, fraction included, so 36 hours gives 1.5; returns -1
	/// while server time is unset.
	/// </summary>
	public static double GetDaysPassedDouble()
	{
		double TotalDays = -1;
        if (!SessionHandler.instance.currentTimeFromServer.Equals(new DateTime()))
		{
			today = SessionHandler.instance.currentTimeFromServer ;
			
			TotalDays =  today.Subtract (startDate).TotalDays;
		}

		return TotalDays;
	}

	/// <summary>
	/// Days from firstLaunchDate to the start of today's server date, rounded to a whole number as
	/// text, or "-1" while server time is unset.
	/// </summary>
	public static string GetDaysRetained()
	{
		double TotalDays = -1;
        
        if (!SessionHandler.instance.currentTimeFromServer.Equals(new DateTime()))
        {
            today = SessionHandler.instance.currentTimeFromServer.Date;

			TotalDays = today.Subtract (firstLaunchDate).TotalDays;

		}
		return TotalDays.ToString ("0");
	}

	/// <summary>
	/// Like GetDaysRetained but compares both dates at midnight, so the result is a whole number of
	/// days; returns -1 while server time is unset.
	/// </summary>
	public static double GetDaysRetainedDouble()
	{
		double TotalDays = -1;
		
		if (SessionHandler.instance.currentTimeFromServer != new DateTime ()) {
			today = SessionHandler.instance.currentTimeFromServer.Date;

			TotalDays = today.Subtract (firstLaunchDate.Date).TotalDays;		
		}
		
		return TotalDays;
	}


	/// <summary>
	/// Returns true when the server date falls on the same calendar day as lastTimeUserArrived,
	/// counting days as GetDaysPassed does. A last arrival on 31 March and now 1 April gives 31 -
	/// 31 + 1 = 1, so the result is false. With server time unset, days stays 0 and the result is
	/// true.
	/// </summary>
	public bool IsUserArrivingSameDay()
	{
		int days = 0;

        if (!SessionHandler.instance.currentTimeFromServer.Equals(new DateTime()))
		{
			int daysInMonth = DateTime.DaysInMonth (lastTimeUserArrived.Year, lastTimeUserArrived.Month);

			if (lastTimeUserArrived.Month != SessionHandler.instance.currentTimeFromServer.Month) {
				int days1 = daysInMonth - lastTimeUserArrived.Day;
					days = days1 + SessionHandler.instance.currentTimeFromServer.Day;
			} else {
				days = SessionHandler.instance.currentTimeFromServer.Day - lastTimeUserArrived.Day;
			}
		}

		// A gap of more than one day means a day was missed, unless no reward has been claimed
		// yet; this method sets the flag but does not clear it.
		if (days > 1 && !isGoingOnlineFirstTime) {
			isDaySkipped = true;
		}  
		if (days > 0)
        {
			return false;
		} 
		else
        {
			return true;
		}
	}

	/// <summary>
	/// Called only from StartCustom after SetStartDate, so today's reward is already in the
	/// treasury.
	/// </summary>
	private void SetUI() { 
		SetRewardValueText ();//Set Reward Amount

		// Day 0 has no reward to show, so the popup is hidden and the post-popup flow of
		// onboarding, offers and seasonal announcement runs directly.
		if (userCurrentDayInGame <= 0) {
			dailyRewardPopUp.transform.parent.gameObject.SetActive (false);
			dailyRewardPopUp.SetActive (false);
			Global.isShowingDailyReward = false;
			CitySelectionState.instance.ShowOnBoarding ();
			CitySelectionState.instance.ShowCruiseRoyaleOnBoarding ();
			ShowOfferPopup ();
			PitchSystem.instance.StartPitchTimer ();
			if (!SeasonalEventManager.ShownSeasonalEventAnnouncementPopUp && SeasonalEventManager.canEventAccouncementBeShown)
			{
				SeasonalEventManager.ShownSeasonalEventAnnouncementPopUp = true;
				SeasonalEventManager.instance.SetAnnouncementPopUp ();
			}
			return ;
		} 

		//Set endtime 
		TargetTime = SessionHandler.instance.currentTimeFromServer.AddDays(1);

        // Store HUD in temp variable as we have already added the daily reward TC to treasury.
        currentTC = GameManager.TC - claimAmount[userCurrentDayInGame -1].coins;
        currentTG = GameManager.TG - claimAmount[userCurrentDayInGame -1].golds;

        // The HUD shows totals from before today's reward: TC 1500 on a 100-coin day shows 1400
        // until ClaimAmount calls UpdateTreasury.
        menuHUDCoins.text = "" + currentTC;
        menuHUDGold.text = "" + currentTG;

        if (!dailyRewardPopUp.activeSelf) 
		{
            Debug.LogError("2");
            SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
        }
        dailyRewardPopUp.transform.parent.gameObject.SetActive (true);

        ResetPosForArabic ();
		dailyRewardPopUp.SetActive (true);
		Global.gcSourced = claimAmount[userCurrentDayInGame - 1].coins.ToString();
		Global.pcSourced = claimAmount[userCurrentDayInGame - 1].golds.ToString();
		Global.gcSourcedDouble = claimAmount[userCurrentDayInGame - 1].coins;
		Global.pcSourcedDouble = claimAmount[userCurrentDayInGame - 1].golds;

		// Stops the menu HUD from refreshing to the real totals until ClaimAmount sets this back.
		MainMenuState.dontUpdateHUD = true;
		//update in menu hud
		MainMenuState.instance.menuHudTotalCoins.text = currentTC.ToString();
		MainMenuState.instance.menuHudTotalGolds.text = currentTG.ToString();

		if(MenuSystem.instance.CurrentStateID == StateID.InGameState){
			MainMenuState.instance.refillPopupTotalGolds.text = currentTG.ToString();
		}

        // These eight days are gem days and get the colored gem icon; every other day gets the
        // colored coin icon.
        if ((userCurrentDayInGame == 3 || userCurrentDayInGame == 7 || userCurrentDayInGame == 10 || userCurrentDayInGame == 14 || userCurrentDayInGame == 17 || userCurrentDayInGame == 21 || userCurrentDayInGame == 24 || userCurrentDayInGame == 28)) 
		{
			if (userCurrentDayInGame <= 28)
            {
                dailyRewardUI [userCurrentDayInGame - 1].unlockImage.SetActive(true);
                rewardImage [userCurrentDayInGame - 1].sprite = gemColored;
			}

		}
        else
        {
			if (userCurrentDayInGame <= 28)
            {
                dailyRewardUI [userCurrentDayInGame - 1].unlockImage.SetActive(true);
                rewardImage [userCurrentDayInGame - 1].sprite = coinColored;
			}
		}
				
		AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.daily_reward_shown);
		Global.isShowingDailyReward = true;
        // Opens the claim guard in ClaimAmount for this day.
        isRewardClaimed = false;

        // Daily reward Logic
        for (int i = 0; i < userCurrentDayInGame - 1; i++)
        {
            // Every earlier day of the cycle shows as claimed.
            dailyRewardUI[i].claimedImage.SetActive(true);
           
        }

    }


	/// <summary>
	/// Runs once per shown reward: after it sets isRewardClaimed, further calls only play the tap
	/// sound until SetUI clears the flag again.
	/// </summary>
	public void ClaimAmount() 
	{  
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);

		if (!isRewardClaimed) {	


			rewardRecieved = true;
			Currenttime = SessionHandler.instance.currentTimeFromServer;
			isRewardClaimed = true;
			SoundManager.instance.PlaySFX (SoundState.SFX_REWARD_CLAIM);
			ShowCoinLerp();			
			showUI = false;
            
			// Moves the current day's slot from unlocked to claimed and greys its icon.
			dailyRewardUI[userCurrentDayInGame - 1].unlockImage.SetActive(false);
			dailyRewardUI [userCurrentDayInGame - 1].claimedImage.SetActive (true);


			if ((userCurrentDayInGame == 3 || userCurrentDayInGame == 7 || userCurrentDayInGame == 10 || userCurrentDayInGame == 14 || userCurrentDayInGame == 17 || userCurrentDayInGame == 21 || userCurrentDayInGame == 24 || userCurrentDayInGame == 28)) {

				rewardImage [userCurrentDayInGame - 1].sprite = gemGreay;

			} else {
                
				  rewardImage [userCurrentDayInGame - 1].sprite = coinGreay;
			}

			PitchSystem.instance.CheckOfferPackTriggerCondition ();
			PitchSystem.instance.StartPitchTimer ();

			MainMenuState.dontUpdateHUD = false;
			MainMenuState.instance.UpdateTreasury ();

			isGoingOnlineFirstTime = false;

            if (!OnBoarding.instance.onBoardingPlaying) {

				CitySelectionState.instance.LoadAnnouncementStartTime ();                
	
				if (!SeasonalEventManager.ShownSeasonalEventAnnouncementPopUp && SeasonalEventManager.canEventAccouncementBeShown)
                {
					SeasonalEventManager.ShownSeasonalEventAnnouncementPopUp = true;
					SeasonalEventManager.instance.SetAnnouncementPopUp ();
				}
			}

			Global.sourceType = "Daily Reward Claim";
			Global.gcSourced =  claimAmount[userCurrentDayInGame - 1].coins.ToString();
			Global.pcSourced = claimAmount[userCurrentDayInGame - 1].golds.ToString();
			Global.gcSourcedDouble = claimAmount [userCurrentDayInGame - 1].coins;
			Global.pcSourcedDouble = claimAmount [userCurrentDayInGame - 1].golds;
			Global.sourceName = "D " + userCurrentDayInGame;
			Global.offerID = "null";
			Global.pitchResult = "null";
		    Global.pitchID = "" + isDaySkipped;

			AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sourced);

			// Key -1 is queued for the cloud push only once; if it is already listed, both cloud
			// save calls are skipped as well.
			if (!Global.listOfKeysToBePushedtoCloud.Contains (-1)) {

				Global.listOfKeysToBePushedtoCloud.Add (-1);
				GoogleCloudSave.instance.SavePBGameDataToCloud ();
				Miveria.PBManager.instance.PostAllKeyDictionaryToCloud ();
			}
				
            // After day 28 is claimed the cycle restarts: the counter and the stored start date
            // are reset, and day 1 is shown unlocked with a colored coin.
            if (userCurrentDayInGame >= 28)
            {
                userCurrentDayInGame = 0;
                startDate = SessionHandler.instance.currentTimeFromServer;
                PlayerPrefs.SetString("DateInitialized", startDate.ToString());
                ResetDailyRewardUI();
                dailyRewardUI[0].unlockImage.SetActive(true);
                rewardImage[0].sprite = coinColored;
            }
			// The popup closes half a second later through Invoke, which finds the method by name,
			// so renaming InvokeDisableDailyRewardPopup means changing this string too.
			Invoke ("InvokeDisableDailyRewardPopup", 0.5f);        
        }
    }


	/// <summary>
	/// Shows the real treasury totals in this popup's HUD texts.
	/// </summary>
	public void UpdateDailyRewardRecieved()
	{
		currentTC = GameManager.TC;
		currentTG = GameManager.TG;
		menuHUDCoins.text="" + currentTC;
		menuHUDGold.text="" + currentTG;
	}

	/// <summary>
	/// Hides the city map canvas and its parent while this component is enabled; OnDisable shows
	/// them again.
	/// </summary>
	public void OnEnable(){
		if (CityMapScreenCanavs != null) {
            CityMapScreenCanavs.transform.parent.gameObject.SetActive(false);
			CityMapScreenCanavs.SetActive (false);
		}
	}
	public void OnDisable(){
		if (CityMapScreenCanavs != null) {
            CityMapScreenCanavs.transform.parent.gameObject.SetActive(true);
            CityMapScreenCanavs.SetActive (true);
		}
	}
		
	private void ShowCoinLerp() 
	{
		GenerateCollectableCoins.instance.isMenuHUD = true;
		// Seven pieces fly for days 1 to 4 and ten from day 5 on, since day minus one must be more
		// than 3.
		int NoOfCollectableCoins = 7; 
		if (userCurrentDayInGame - 1 > 3) {
			NoOfCollectableCoins = 10;
		}

        // Coins fly from the current day's slot on every day except the gem days.
        if (userCurrentDayInGame != 3 && userCurrentDayInGame != 7 && userCurrentDayInGame != 10 && userCurrentDayInGame != 14 && userCurrentDayInGame != 17 && userCurrentDayInGame != 21 && userCurrentDayInGame != 24 && userCurrentDayInGame != 28)
        {
			GenerateCollectableCoins.instance.GenerateCoins(NoOfCollectableCoins, coinStartPos [userCurrentDayInGame - 1].position, coinTargetPos.position);
		}
				
			// While the seasonal event has not ended by local device time, gems fly from the
			// current day's slot, so goldStartPos then needs one entry per day. Otherwise only gem
			// days fly two gems, from the slot numbered by the gem day's order, so day 10 uses
			// goldStartPos[2].
			if (SeasonalEventManager.seasonalFinalEndDate >= DateTime.Now) {
			GenerateCollectableCoins.instance.GenerateGolds (NoOfCollectableCoins, goldStartPos [userCurrentDayInGame - 1].position, goldTargetPos.position);
		} else {
			
			switch (userCurrentDayInGame) {
			case 3:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [0].position, goldTargetPos.position);
				break;
			case 7:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [1].position, goldTargetPos.position);
				break;
			case 10:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [2].position, goldTargetPos.position);
				break;
			case 14:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [3].position, goldTargetPos.position);
				break;
			case 17:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [4].position, goldTargetPos.position);
				break;
			case 21:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [5].position, goldTargetPos.position);
				break;
			case 24:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [6].position, goldTargetPos.position);
				break;
			case 28:
				GenerateCollectableCoins.instance.GenerateGolds (2, goldStartPos [7].position, goldTargetPos.position);
				break;
			}
		}            
	}

	/// <summary>
	/// Locks every slot and greys each icon, gem or coin by day; nothing changes while the Splash
	/// scene is active.
	/// </summary>
	private void ResetDailyRewardUI()
	{
		if (!SceneManager.GetActiveScene().name.Equals("Splash")) 
		{
			for (int i = 0; i < dailyRewardUI.Length; i++) {
                
				dailyRewardUI [i].unlockImage.SetActive (false);
				dailyRewardUI [i].claimedButton.SetActive (false);
				dailyRewardUI [i].lockImage.SetActive (true);
				dailyRewardUI [i].claimedImage.SetActive (false);

				int day = i + 1;
				if (day != 3 && day != 7 && day != 10 && day!=14 && day!=17 && day!=21 && day!=24 && day!=28) {
					rewardImage [i].sprite = coinGreay;
				} else {
					rewardImage [i].sprite = gemGreay;
				}	
			}
		}
	}

	public void OnClickCloseButton(){
        // Closing the open popup claims the reward, so it cannot be dismissed unclaimed.
        if (dailyRewardPopUp.activeSelf) 
		ClaimAmount ();
		
	}
	public void DisablePopup(){
	
	}

	/// <summary>
	/// Hides the popup and lets onboarding run. It then shows either the level-up screen or the
	/// Facebook popup, followed by the offer check and, outside onboarding, the seasonal
	/// offer-ended screen.
	/// </summary>
	public void InvokeDisableDailyRewardPopup(){
        dailyRewardPopUp.transform.parent.gameObject.SetActive (false);
		dailyRewardPopUp.SetActive (false);
		Global.isShowingDailyReward = false;
		  CitySelectionState.instance.ShowOnBoarding ();
        CitySelectionState.instance.ShowCruiseRoyaleOnBoarding();
        if (Global.isPlayerLevelUp) 
		{
			StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
        }
		else
		{
			// Show Facebook Popup
			FacebookManager.instance.CheckFacebookLikedPopup();
		}
        
		// Show Pitch Offer Pack
		ShowOfferPopup ();

		if (!OnBoarding.instance.onBoardingPlaying) {

            int dayOfChristmasOffer = ChristmasOffer.instance.GetOfferDay();
            int dayOfCNYOffer = ChineseNewYearEvent.instance.GetOfferDay();

			//Seasonal
			if (SeasonalEventManager.isEventEnded) {    

                SeasonalEventManager.instance.ShowOfferEndedFunction();
			}       
		}
    }

	/// <summary>
	/// Parses the daily reward data.
	/// </summary>
	/// <param name="jsonString">Json.</param>
	public static void ParseDailyRewardData(string jsonString)
	{
		        
		// Fills claimAmount only while it is still null, so later calls keep the first data. Each
		// item of the "Daily reward" list becomes one entry in order, so
		// [{"Coins":100},{"Gems":2}] gives day 1 100 coins and day 2 2 gems; an item with neither
		// key leaves its slot null.
		var dict = Json.Deserialize(jsonString) as Dictionary<string, object>;
		List<System.Object> listOfData = new List<System.Object> ();

		if(claimAmount == null)
		{ 
			if (dict ["Daily reward"] != null)
			{
				 listOfData = dict ["Daily reward"] as List<System.Object>;
			}
                
            claimAmount = new DailyRewardAmount[listOfData.Count];

			int outerValue = 0;			

			if (dict ["Daily reward"] != null)
			{
				foreach (var item in listOfData) {
					var dictionary = item as Dictionary<string, object>;
					foreach (var data in dictionary) 
					{
						switch (data.Key) {
                            case "Coins":
                                if (claimAmount[outerValue] == null) {
                                    claimAmount[outerValue] = new DailyRewardAmount();
								}
                                // int.Parse reads the value's text form, so amounts must be whole
                                // numbers.
                                claimAmount[outerValue].coins = int.Parse(data.Value.ToString());
								break;
                            case "Gems":
                                if (claimAmount[outerValue] == null) {
                                    claimAmount[outerValue] = new DailyRewardAmount();
								}
                                claimAmount[outerValue].golds = int.Parse(data.Value.ToString());	
							break;

						}
					}		
					outerValue += 1;
				}
			}
		}

	}

	/// <summary>
	/// For Arabic, moving each child to the front in turn reverses every row: A,B,C becomes A,B,C,
	/// then B,A,C, then C,B,A. All four rows are taken to have as many children as row 0.
	/// </summary>
	public void ResetPosForArabic(){
		if (Global.oldLanguageSelected.Equals ("Arabic")) {
			for (int i = 0; i < row [0].childCount; i++) {
				row [0].GetChild (i).SetAsFirstSibling ();
				row [1].GetChild (i).SetAsFirstSibling ();
				row [2].GetChild (i).SetAsFirstSibling ();
				row [3].GetChild (i).SetAsFirstSibling ();
			}

		}
	}
}
