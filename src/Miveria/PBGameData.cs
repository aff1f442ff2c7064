using System;

namespace Miveria
{
	/// <summary>
	/// The player's global save record, stored on the backend under key "-1" as JsonUtility JSON.
	/// GoogleCloudSave copies the live values in (SavePBGameDataToCloud) and back out
	/// (WriteCloudPBGameDataToLocal). The arrays that DefineSize does not size are sized here, one
	/// slot per challenge level or restaurant.
	/// </summary>
	[Serializable]
	public class PBGameData
	{
		public int coins;
		public int gems;
		public int playerExperience;
		public int playerExperienceTarget;
		public int playerLevel;

		public bool isAutoCookerUnlockedForPasta;
		public bool isAutoCookerEnabledForPasta;
		public bool isAutoCookerPurchased;
		public bool isAutoCookerEnabledForMaxicon;
		public bool isAutoCookerUnlockedForMaxicon;
		public bool isAutoCookerPurchasedForMaxicon;
		public bool isAutoCookerEnabledForAsian;
		public bool isAutoCookerUnlockedForAsian;
		public bool isAutoCookerPurchasedForAsian;
		public bool isAutoCookerEnabledForBreakfast;
		public bool isAutoCookerPurchasedForBreakFast;
		public bool isAutoCookerUnlockedForBreakFast;
		public bool isAutoCookerEnabledForIceCream;
		public bool isAutoCookerPurchasedForIceCream;
		public bool isAutoCookerUnlockedForIceCream;
		public bool isAutoCookerEnabledForBubbleTea;
		public bool isAutoCookerPurchasedForBubbleTea;
		public bool isAutoCookerUnlockedForBubbleTea;
		public bool isAutoOvenEnabledForBBQ;
		public bool isAutoOvenPurchasedForBBQ;
		public bool isAutoOvenUnlockedForBBQ;

		public bool IsCityUnlockOnboardingDone;
		public bool canShowPitchingSystem;
		public bool isPitchingSystemVariableSet;
		public bool IsStarterPackShown;
		public bool IsPurchasedHigherThanStarterPack;
		public int PurchasedIAP_ID;
		public bool IsPurchasedStarterPack;
		public string CityIDStr;
		public bool IsStarterPackTimerEnded;
		public bool IsStarterPackTimerStarted;

		public int[] starsInEachLevel;
		public bool isCollectAllCoinsOnBoardingDone;
		public int IsSpecialItem_1_Unlocked;
		public int IsSpecialItem_2_Unlocked;
		public int ChocolateTruffleUnlocked;
		public int ChurrosUnlocked;
		public int DonutUnlocked;
		public int BBQKeyLimePieUnlock;
		public int asianPuddingUnlocked;
		public int BreakfastDanishPastryUnlock;
		public int CookiesUnlocked;
		public int CupCakeUnlocked;
		public int cherryTartUnlocked;
		public int CakePopUnlocked;
		public int FortuneCookiesUnlocked;

		public SaveCityAchievements[] saveCityAchievements;
		public int[] latestLevelUnlockedPerCity;
		public bool[] citiesUnlocked;

		public int[] starsAchievedPerChallangeLevel = new int[Global.starsAchievedPerChallangeLevel.Length];
		public bool[] isChallengeEnabled = new bool[Global.isChallengeEnabled.Length];
		public bool[] isChallangeUnlocked = new bool[Global.isChallangeUnlocked.Length];
		public bool[] isChallangeCompleted = new bool[Global.isChallangeCompleted.Length];
		public bool[] isChallangeRewardClaimed = new bool[Global.isChallangeRewardClaimed.Length];
		public int[] latestChallangeLevelUnlocked = new int[Global.latestChallangeLevelUnlocked.Length];
		public bool[] isChallangeTimerEnd;
		public string[] challangeTimer = new string[Global.challangeTimer.Length];
		public int challangeElapsedTime;
		public int challangeStartDate;
		public int challangeStartMonth;
		public int challangeStartYear;
		public string challangeStartTime;
		public bool challengeFirstTime;
		public int roundRobinIndexForChallenge;

		public bool isFBLaunchedOnce;
		public bool isTwitterFollowed;
		public bool twitterFollowedPopShown;
		public bool isFBLikedOnce;
		public bool fbLikePopShown;
		public bool isExteriorUpgradeOnBoardingDone;

		public string startDateAutoCookerAvailableForPasta = string.Empty;
		public string startDateAutoCookerAvailableForTexMex = string.Empty;
		public string startDateAutoOvenAvailableForBBQ = string.Empty;
		public string startDateAutoCookerAvailableForAsian = string.Empty;
		public string startDateAutoCookerAvailableForIceCream = string.Empty;
		public string startDateAutoCookerAvailableForBubbleTea = string.Empty;
		public string[] dailyBonusTimer = new string[Global.dailyBonusTimer.Length];

		public bool isRewardGivenForDataLoss;
		public TypeOfPayer playerTypePB;
		public int offerBuyCounterDuringChineseEventPB;
		public int noOfPurchasesDonePB;

		// Player properties; the backend also keeps them under "properties" (PBManager.SavePropertiesData).
		public string firstLaunchDate;
		public int sessionCount;
		public int totalChallengesBoughtin;
		public int challengeCountForAnalytics;
		public int totalOffersCompleted;
		public int statPastaLevel;
		public int totalPartiesStarted;
		public string lastPartyStartTime;
		public string lastPartyClaimTime;
		public float totalUsdSpentOnIap;
		public IapData iapData = new IapData();
	}

	/// <summary>
	/// One restaurant's record (restaurants 0 to 11), stored under its index as the key.
	/// </summary>
	[Serializable]
	public class SaveCityForPB
	{
		public bool isUnlocked;
		public int allStarLevelsCountPerCity;
		public bool lastLevelPopUpShowedPerCity;
		public int unlockedLevels;
		public SaveKitchenAppliances[] appliances;
		public SaveKitchenProducts[] products;
		public SaveKitchenIngredients[] ingredients;
		// Each entry is an InteriorUpgrade as JsonUtility JSON.
		public string[] interiorUpgrade;
		public SaveCityMissions[] cityMissions;
	}

	/// <summary>
	/// The record of restaurants 12 to 14, which also carry their own auto cooker and special item.
	/// </summary>
	[Serializable]
	public class SaveCityAfterBubbleTeaForPB : SaveCityForPB
	{
		public bool isAutoCookerEnabled;
		public bool isAutoCookerPurchased;
		public bool isAutoCookerUnlocked;
		public string startDateAutoCookerAvailable = string.Empty;
		public int specialItemUnlocked;
	}

	[Serializable]
	public class SaveKitchenAppliances
	{
		public string name;
		public int level;
		public bool isUnlocked;
	}

	[Serializable]
	public class SaveKitchenProducts
	{
		public string name;
		public int level;
		public bool isUnlocked;
	}

	[Serializable]
	public class SaveKitchenIngredients
	{
		public string name;
		public int level;
		public bool isUnlocked;
	}

	[Serializable]
	public class SaveCityMissions
	{
		public string name;
		public bool isUnlocked;
		public bool isClaimed;
	}

	[Serializable]
	public class SaveCityAchievements
	{
		public string name;
		public bool isUnlocked;
		public bool isClaimed;
	}
}

/// <summary>
/// Space Street's own progress, saved under "spaceStreet" (CitySelectionState.spaceStreetData).
/// </summary>
[Serializable]
public class SpaceStreetData
{
	public bool isAllLevelsCompleted;
}

/// <summary>
/// Which restaurants have shown their all-levels-three-star popup, saved under "regenPopUp"
/// (CitySelectionState.regenPopUpData).
/// </summary>
[Serializable]
public class SaveRegenPopUpDatas
{
	public bool[] lastLevelPopUpShowedPerCityWithAll3StarComplete;
}
