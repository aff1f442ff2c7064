/*
 * Keeps the player's save record, pBGameData, and the per-city save objects, and rebuilds that
 * record for a new game before posting it through PBManager. Awake registers the component as the
 * static instance and keeps it alive across scene loads. ResetAndSavePBGameDataToCloud first calls
 * DefineSize to reallocate the arrays sized from Global and CustomAchievementsManager. It then
 * zeroes progress values, copies many flags from the current static state of Global, PitchSystem,
 * StoreMenuState and others, and posts last. InitializeCity separately builds empty per-city save
 * objects sized from UpgradeManager and NewMissionManager.
 */
using UnityEngine;
using Miveria;

public class GameData : MonoBehaviour {
	
	/// <summary>
	/// Set unconditionally in Awake, so when several GameData objects wake the last one wins;
	/// ResetAndSavePBGameDataToCloud calls DefineSize through it, so Awake must have run first.
	/// </summary>
	public static GameData instance = null;
    public PBGameData pBGameData;

    /// <summary>
    /// Static, so once DefineSize sets it, it stays true across scenes; nothing here clears it.
    /// </summary>
    public static bool isAllGameDataInit = false;

    public int objectDataLengthForIOS;
    public string serverDataForIOS;

	public SaveCityForPB city;
	public SaveCityAfterBubbleTeaForPB saveCityAfterBubbleTeaForPB;

	void Awake()
	{
		instance = this;
		// DontDestroyOnLoad keeps the whole GameObject, and with it pBGameData and the city
		// objects, alive when scenes change.
		DontDestroyOnLoad(this);	
	}



    //Define the Dimensions of the array for the stored variables
    public void DefineSize()
    {
        // Stars in each level
        pBGameData.starsInEachLevel = new int[Global.starsAchievedPerLevel.Length];

        // Latest Level Unlocked per city
		pBGameData.latestLevelUnlockedPerCity = new int[Global.latestLevelUnlocked.Length];

        // City Unlocked status
        pBGameData.citiesUnlocked = new bool[Global.citiesUnlocked.Length];

		// Achievements
		pBGameData.saveCityAchievements = new SaveCityAchievements[CustomAchievementsManager.achIDs.Length];
        // Unlike the arrays above, this one has a fixed 24 slots; the reset later writes
        // Global.isChallangedtimerEnd.Length entries into it, so that Global array must hold no
        // more than 24.
        pBGameData.isChallangeTimerEnd = new bool[24];
        for (int i = 0; i < Global.citiesUnlocked.Length; i++) {

				if (i > Global.totalCitiesImplemented) {
                    break;
                }
            }
		// Raised only after the arrays above are allocated; each call allocates new arrays, so
		// values already held in those pBGameData arrays are dropped.
		isAllGameDataInit = true;
    }

	/// <summary>
	/// Both city and saveCityAfterBubbleTeaForPB are replaced on every call, but only one of them
	/// gets its arrays, depending on the range cityIndex falls in.
	/// </summary>
	public void InitializeCity(int cityIndex){
		if (city != null) {
			city = null;
		}
		city = new SaveCityForPB();
		saveCityAfterBubbleTeaForPB = null;
		saveCityAfterBubbleTeaForPB = new SaveCityAfterBubbleTeaForPB ();

		// Indices outside 0 to 14 reach default and leave both new objects with no arrays
		// allocated.
		switch (cityIndex) {
		// City 0 takes its sizes from the one-dimensional UpgradeManager level arrays and mission
		// list 0.
		case 0:
			{
				// Appliance Upgrade
				city.appliances = new SaveKitchenAppliances[UpgradeManager.applianceUpgradeLevel.Length];

				// Products
				city.products = new SaveKitchenProducts[UpgradeManager.productUpgradeLevel.Length];

				// Ingredients
				city.ingredients = new SaveKitchenIngredients[UpgradeManager.ingredientUpgradeLevel.Length];
				
				city.interiorUpgrade = new string[UpgradeManager.interiorUpgradeLevel.Length];

				// City Missions
				city.cityMissions = new SaveCityMissions[NewMissionManager._newMissionLIst[0].Length];
			}
		break;

		// Cities 1 to 11 share the two-dimensional level tables and use their second dimension as
		// the item count; a table declared [12, 6] gives GetLength(1) = 6 slots. Interior upgrades
		// and missions are sized per city through cityIndex.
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
				// Appliance Upgrade
				city.appliances = new SaveKitchenAppliances[UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1)];

				// Products
				city.products = new SaveKitchenProducts[UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1)];

				// Ingredients
				city.ingredients = new SaveKitchenIngredients[UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1)];
				
				city.interiorUpgrade = new string[UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length];

				// City Missions
				city.cityMissions = new SaveCityMissions[NewMissionManager._newMissionLIst[cityIndex].Length];
				break;

		// Cities 12 to 14 fill saveCityAfterBubbleTeaForPB instead, sized the same way as 1 to 11,
		// so city keeps all its arrays null.
		case 12:
		case 13:
		case 14:
				// Appliance Upgrade
				saveCityAfterBubbleTeaForPB.appliances = new SaveKitchenAppliances[UpgradeManager.newCitiesApplianceUpgradeLevel.GetLength(1)];

				// Products
				saveCityAfterBubbleTeaForPB.products = new SaveKitchenProducts[UpgradeManager.newCitiesProductUpgradeLevel.GetLength(1)];

				// Ingredients
				saveCityAfterBubbleTeaForPB.ingredients = new SaveKitchenIngredients[UpgradeManager.newCitiesIngredientUpgradeLevel.GetLength(1)];
				
				saveCityAfterBubbleTeaForPB.interiorUpgrade = new string[UpgradeManager.exteriorUpgradePerCity[cityIndex].interiorUpgrade.Length];

				// City Missions
				saveCityAfterBubbleTeaForPB.cityMissions = new SaveCityMissions[NewMissionManager._newMissionLIst[cityIndex].Length];
				break;

		default:
			break;
		}
	}
	//Save Data to Cloud
    public void ResetAndSavePBGameDataToCloud()
    {
        // Reallocates every array DefineSize owns before anything is written, so the index loops
        // below stay in range for those arrays.
        instance.DefineSize();

        // Reads pBGameData back from the GameData component on this GameObject; with a single such
        // component that is this object's own field.
        pBGameData = GetComponent<GameData>().pBGameData;

        //Coins 
        pBGameData.coins = 0;
        pBGameData.gems = 0;


        //Player Experience
        pBGameData.playerExperience = 0;
        // Experience and level restart at zero, with a first experience target of 50.
        pBGameData.playerExperienceTarget = 50;
        pBGameData.playerLevel = 0;


        //Automatic Cookers
        pBGameData.isAutoCookerUnlockedForPasta = Global.isAutoCookerUnlockedForPasta;
        // These auto-cooker, auto-oven, onboarding and pitch-system flags are not reset but copied
        // from the running session's static values, so whatever the session holds is what gets
        // saved.
        pBGameData.isAutoCookerEnabledForPasta = Global.isAutoCookerEnabledForPasta;
        pBGameData.isAutoCookerPurchased = Global.isAutoCookerPurchased;
        //Auto Cooker for Maxicon
        pBGameData.isAutoCookerEnabledForMaxicon = Global.isAutoCookerEnabledForMaxicon;
        pBGameData.isAutoCookerUnlockedForMaxicon = Global.isAutoCookerUnlockedForMaxicon;
        pBGameData.isAutoCookerPurchasedForMaxicon = Global.isAutoCookerPurchasedForMaxicon;

        //Auto Cooker for Asian
        pBGameData.isAutoCookerEnabledForAsian = Global.isAutoCookerEnabledForAsian;
        pBGameData.isAutoCookerUnlockedForAsian = Global.isAutoCookerUnlockedForAsian;
        pBGameData.isAutoCookerPurchasedForAsian = Global.isAutoCookerPurchasedForAsian;

        //Auto Cooker for BreakFast
        pBGameData.isAutoCookerEnabledForBreakfast = Global.isAutoCookerEnabledForBreakfast;
        pBGameData.isAutoCookerPurchasedForBreakFast = Global.isAutoCookerPurchasedForBreakFast;
        pBGameData.isAutoCookerUnlockedForBreakFast = Global.isAutoCookerUnlockedForBreakFast;

        // Auto Cooker for Ice-Cream
        pBGameData.isAutoCookerEnabledForIceCream = Global.isAutoCookerEnabledForIceCream;
        pBGameData.isAutoCookerPurchasedForIceCream = Global.isAutoCookerPurchasedForIceCream;
        pBGameData.isAutoCookerUnlockedForIceCream = Global.isAutoCookerUnlockedForIceCream;

        //Auto Cooker for Bubbletea
        pBGameData.isAutoCookerEnabledForBubbleTea = Global.isAutoCookerEnabledForBubbleTea;
        pBGameData.isAutoCookerPurchasedForBubbleTea = Global.isAutoCookerPurchasedForBubbleTea;
        pBGameData.isAutoCookerUnlockedForBubbleTea = Global.isAutoCookerUnlockedForBubbleTea;



        //Exteriors Unlock Onboarding
        pBGameData.IsCityUnlockOnboardingDone = Global.IsCityUnlockOnBoardingDone;



        // Auto Oven BBQ
        pBGameData.isAutoOvenEnabledForBBQ = Global.isAutoOvenEnabledForBBQ;
        pBGameData.isAutoOvenPurchasedForBBQ = Global.isAutoOvenPurchasedForBBQ;
        pBGameData.isAutoOvenUnlockedForBBQ = Global.isAutoOvenUnlockedForBBQ;

        //CheckPitSystem
        pBGameData.canShowPitchingSystem = true;

        // Pitch System
        pBGameData.isPitchingSystemVariableSet = Global.isPitchingSystemVariableSet;
        pBGameData.IsStarterPackShown = PitchSystem.IsStarterPackShown;
        pBGameData.IsPurchasedHigherThanStarterPack = PitchSystem.IsPurchasedHigherThanStarterPack;
        // The purchase id alone in this block is forced to -1 rather than copied.
        pBGameData.PurchasedIAP_ID = -1;
        pBGameData.IsPurchasedStarterPack = PitchSystem.IsPurchasedStarterPack;
        pBGameData.CityIDStr = PitchSystem.CityIDStr;

        pBGameData.IsStarterPackTimerEnded = PitchSystem.IsStarterPackTimerEnded;
        pBGameData.IsStarterPackTimerStarted = PitchSystem.IsStarterPackTimerStarted;

        // Stars in each Level
        for (int i = 0; i < Global.starsAchievedPerLevel.Length; i++)
        {
            // The loop runs over Global.starsAchievedPerLevel, the same array DefineSize took this
            // length from, so the indices match.
            pBGameData.starsInEachLevel[i] = 0;
        }


        //Collect All Coins Onboarding
        pBGameData.isCollectAllCoinsOnBoardingDone = Global.isCollectAllCoinsOnBoardingDone;


        // Special Items Unlocked
        pBGameData.IsSpecialItem_1_Unlocked = Global.IsSpecialItem_1_Unlocked;
        pBGameData.IsSpecialItem_2_Unlocked = Global.IsSpecialItem_2_Unlocked;
        
		pBGameData.ChocolateTruffleUnlocked = Global.ChocolateTruffleUnlocked;
        pBGameData.ChurrosUnlocked = Global.ChurrosUnlocked;
        pBGameData.DonutUnlocked = Global.DonutUnlocked;
        pBGameData.BBQKeyLimePieUnlock = Global.BBQKeyLimePieUnlock;
        pBGameData.asianPuddingUnlocked = Global.AsianPuddingUnlocked;
        pBGameData.BreakfastDanishPastryUnlock = Global.BreakfastDanishPastryUnlock;



        // Achievements

        for (int i = 0; i < CustomAchievementsManager.achIDs.Length; i++)
        {
            // Each entry is newly created, locked, unclaimed and named from customAchievements[i],
            // so customAchievements needs at least as many entries as achIDs.
            pBGameData.saveCityAchievements[i] = new SaveCityAchievements();
			pBGameData.saveCityAchievements[i].isUnlocked = false;
            pBGameData.saveCityAchievements[i].isClaimed = false;
            pBGameData.saveCityAchievements[i].name = CustomAchievementsManager.customAchievements[i].title;
        }
		CustomAchievementsManager.LoadCustomAchievements ();



// latestLevelUnlockedPerCity Varable      
for (int i = 0; i < Global.latestLevelUnlocked.Length; i++)
        {
            // Every city restarts at level 1, not 0.
            pBGameData.latestLevelUnlockedPerCity[i] = 1;
        }


        // Unlock Status for Cities
        for (int i = 0; i < Global.citiesUnlocked.Length; i++)
        {
            // Only the first city starts unlocked; with three cities the array becomes true,
            // false, false.
            if(i == 0)
        {
            pBGameData.citiesUnlocked[i] = true;
        }
            else
            {
                pBGameData.citiesUnlocked[i] = false;
            }
        }


        //challanges
        for (int i = 0; i < Global.starsAchievedPerChallangeLevel.Length; i++)
        {
            // The challenge arrays from here on are not allocated by DefineSize, so they must
            // already exist on pBGameData with at least as many slots as the matching Global
            // arrays.
            pBGameData.starsAchievedPerChallangeLevel[i] = 0;
        }


        for (int i = 0; i < Global.isChallengeEnabled.Length; i++)
        {
            pBGameData.isChallengeEnabled[i] = false;
        }

        for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
        {
            pBGameData.isChallangeUnlocked[i] = false;
        }

        for (int i = 0; i < Global.isChallangeCompleted.Length; i++)
        {
            pBGameData.isChallangeCompleted[i] = false;
        }

        for (int i = 0; i < Global.isChallangeRewardClaimed.Length; i++)
        {
            pBGameData.isChallangeRewardClaimed[i] = false;
        }

        for (int i = 0; i < Global.latestChallangeLevelUnlocked.Length; i++)
        {
            // Challenge levels also restart at 1.
            pBGameData.latestChallangeLevelUnlocked[i] = 1;
        }

        for (int i = 0; i < Global.isChallangedtimerEnd.Length; i++)
        {
            pBGameData.isChallangeTimerEnd[i] = false;
        }

        for (int i = 0; i < Global.challangeTimer.Length; i++)
        {
            pBGameData.challangeTimer[i] = "";
        }

        pBGameData.challangeElapsedTime = Global.challangeElapsedTime;
        // The start date parts are zeroed and the start time emptied, while elapsed time and the
        // round-robin index keep their Global values.
        pBGameData.challangeStartDate = 0;
        pBGameData.challangeStartMonth = 0;
        pBGameData.challangeStartYear = 0;
        pBGameData.challangeStartTime = "";

        pBGameData.challengeFirstTime = true;
        pBGameData.roundRobinIndexForChallenge = Global.RoundRobinIndexForChallenge;

        pBGameData.CookiesUnlocked = Global.CookiesUnlocked;
        pBGameData.CupCakeUnlocked = Global.CupCakeUnlocked;
        pBGameData.cherryTartUnlocked = Global.FishAndChipsCherryTratUnlock;
        pBGameData.CakePopUnlocked = Global.CakePopUnlock;
        pBGameData.FortuneCookiesUnlocked = Global.BubbleTeaFortuneCookiesUnlock;

        // Facebook
        pBGameData.isFBLaunchedOnce = FacebookManager.launchedOnce;


        //Follow on Twitter,like facebook page

        pBGameData.isTwitterFollowed = StoreMenuState.isTwitterFollowed;
        pBGameData.twitterFollowedPopShown = StoreMenuState.twitterFollowedPopShown;
        pBGameData.isFBLikedOnce = StoreMenuState.isFBPageLiked;
        pBGameData.fbLikePopShown = StoreMenuState.fbLikePopShown;

        //Exterior Upgrates Onboarding
        pBGameData.isExteriorUpgradeOnBoardingDone = Global.isExteriorUpgradeOnBoardingDone;


        //Game Designers Required - Set These Keys
        pBGameData.startDateAutoCookerAvailableForPasta = PlayerPrefs.GetString("startDateAutoCookerTimer", "");   //Auto Cooker Pasta
        // These timer start dates, like the pasta one above, come from PlayerPrefs and so survive
        // the reset; a missing key yields an empty string.
        pBGameData.startDateAutoCookerAvailableForTexMex = PlayerPrefs.GetString("startDateAutoCookerTimerTexMex", ""); // Auto Cooker Tex-Mex
        pBGameData.startDateAutoOvenAvailableForBBQ = PlayerPrefs.GetString("startDateAutoOvenTimerBBQ", "");   // Auto Oven BBQ
        pBGameData.startDateAutoCookerAvailableForAsian = PlayerPrefs.GetString("startDateAutoCookerTimerAsian", ""); // Auto Cooker Asian
        pBGameData.startDateAutoCookerAvailableForIceCream = PlayerPrefs.GetString("startDateAutoCookerAvailableForIceCream", ""); // Auto Cooker Ice-Cream
        pBGameData.startDateAutoCookerAvailableForBubbleTea = PlayerPrefs.GetString("startDateAutoCookerAvailableForBubbleTea", ""); // Auto Cooker Bubbletea

        // daily Bonus Timer
        if (pBGameData.dailyBonusTimer != null)
        {
            Global.LoadDailyBonus();

            // The loop runs over Global's length, so pBGameData.dailyBonusTimer needs at least
            // that many slots, and a null slot in it stays null instead of taking the Global
            // value.
            for (int i = 0; i < Global.dailyBonusTimer.Length; i++)
            {
                if (pBGameData.dailyBonusTimer[i] != null)
                {
                    pBGameData.dailyBonusTimer[i] = Global.dailyBonusTimer[i];
                }
            }
        }

        //Data Loss Reward Respective city
        pBGameData.isRewardGivenForDataLoss = Global.isRewardGivenForDataLoss;

        pBGameData.playerTypePB = InAppPurchaseScript.typeOfPayer;
        pBGameData.offerBuyCounterDuringChineseEventPB = ChineseNewYearEvent.OfferBuyCounterDuringChineseEvent;
        pBGameData.noOfPurchasesDonePB = Global.noOfPurchasesDone;

		// Posting comes last, so every field above is set before the record is sent.
		PBManager.instance.PostAppData ("appData", "-1");
    }
}
