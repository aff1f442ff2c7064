/// <summary>
/// The languages of the settings list, in its order: the index is stored and multiplied into
/// notification IDs, and a name is parsed from the upper-case language name.
/// </summary>
public enum Languages
{
	ENGLISH,
	CHINESE,
	GERMAN,
	SPANISH,
	FRENCH,
	INDONESIAN,
	ITALIAN,
	JAPANESE,
	KOREAN,
	PORTUGUESE,
	RUSSIAN,
	ARABIC,
}

/// <summary>
/// Music and sound effects. SoundManager plays the clip at the same index of its clip list. The
/// star sounds are parsed from "SFX_STAR_ACHIEVED_" + n.
/// </summary>
public enum SoundState
{
	BG_MUSIC_GAMEPLAY,
	BG_MUSIC_MAIN,
	BG_PARTY_SOUND,
	PARTY_BUS_SEA_AMBIENCE,
	SFX_ASIAN_DUMPLING_BOILING,
	SFX_ASIAN_DUMPLING_VESSEL_PICK,
	SFX_ASIAN_PLATE_PICK,
	SFX_BBQ_BG,
	SFX_BBQ_LOLLIPOP_PICK,
	SFX_BEER_FILLING,
	SFX_BOARD_FALLS,
	SFX_BOILING,
	SFX_BREAKFAST_JUICE_ON,
	SFX_BREAKFAST_PANCAKE,
	SFX_BUS_DRIVES_AWAY,
	SFX_BUS_START,
	SFX_BUS_STOP,
	SFX_BUTTON_TAP,
	SFX_BUTTON_TAP_DISABLE,
	SFX_CANDYFLOSS_MAKER_TAP,
	SFX_CANDYFLOSS_MAKING,
	SFX_CHICKEN_WINGS_FRYING,
	SFX_CLOUD_WOOSH,
	SFX_COIN_ADD_HUD,
	SFX_COIN_PICK,
	SFX_CORN_DOG_FRY,
	SFX_CUP_FILLING,
	SFX_Claim_Grand_Reward,
	SFX_DROP_WAFFLE_ICECREAM_ON_PLATE,
	SFX_DUST_BIN_DUMP,
	SFX_EU_PUR_SUC,
	SFX_EXPRESSO_START,
	SFX_FIREWORK,
	SFX_FOOD_DELIVERY,
	SFX_FRYER_ON,
	SFX_GAMEOVER,
	SFX_GAME_START,
	SFX_GEM_ADD_HUD,
	SFX_GLASS_RETURN,
	SFX_GREAT_WIN,
	SFX_GRILL_CORN,
	SFX_HOT_PLATE,
	SFX_ICECREAM_MAKER_TAP,
	SFX_ITEM_PICK_FROM_OVEN,
	SFX_ITEM_PREPARED,
	SFX_ITEM_PURCHASE_SUCCESS,
	SFX_ITEM_READY,
	SFX_MAIN_BEVERAGE_DELIVERY,
	SFX_MAIN_BEVERAGE_SELECT,
	SFX_MEX_COSTER,
	SFX_MILKSHAKE_PICK,
	SFX_MILKSHAKE_RELEASE,
	SFX_MILKSHAKE_SERVED,
	SFX_ON_PLATE,
	SFX_OVEN,
	SFX_OVEN_LID_CLOSE,
	SFX_OVEN_LID_OPEN,
	SFX_PICK1,
	SFX_PICK2,
	SFX_PICK3,
	SFX_PICK_PAN,
	SFX_PICK_WAFFLE_ICECREAM,
	SFX_PLATE_ON_WOOD,
	SFX_PLATE_PICK_UP,
	SFX_PLATE_PUT_DOWN,
	SFX_POUR_SAUCE,
	SFX_REWARDED,
	SFX_REWARD_CLAIM,
	SFX_SELECT_APPETIZER,
	SFX_SIDE_BEVERAGE_DELIVERY,
	SFX_SIDE_BEVERAGE_SELECT,
	SFX_SMOOTHI_FILLING,
	SFX_SYRUP_PICK,
	SFX_TOPPING_PICK,
	SFX_TRUCK_POOF,
	SFX_WAFFLE_CLOSE,
	SFX_WAFFLE_COOK,
	SFX_WAFFLE_MAKER,
	SFX_WIN_3_STARS,
	SFX_XP_ADD_HUD,
	SFX_STAR_ACHIEVED_1,
	SFX_STAR_ACHIEVED_2,
	SFX_STAR_ACHIEVED_3,
}

public enum AdPlacement
{
	Default,
	Capped_TV,
	Free_Coins,
	Free_Spin,
	Exterior_Upgrade_Speedup,
	Level_Earning_Booster,
}

/// <summary>
/// NonPayer must stay 0: the server IAP data is chosen by testing the value against 0.
/// </summary>
public enum TypeOfPayer
{
	NonPayer,
	Payer,
	OfferConvertedPayer,
}

/// <summary>
/// Cities by cityID, used as array indices.
/// </summary>
public enum WorldTypeID
{
	PastaStreet,
	PizzaStreet,
}

public enum AnimationType
{
	ScaleAnimation,
}

/// <summary>
/// Each value is the index in GPAchievementManager.gpAchievement of the goal its case checks; the
/// values are also looped over as ints.
/// </summary>
public enum GPAchievementID
{
	complete15LevelsWithoutBurningDishInARow,
	loseTotal50Customers,
	complete5LevelsWithoutBurningDishInARow,
	earn1000CoinsInTips,
	serve50CustomersWithSpectacles,
	dontLoseAnyCustomerFor7LevelsInARow,
	playFor1HourStraight,
	discardAnyDishWhileYouHave0CoinsInALevel,
	serveACustomers,
	burn100Dishes,
	earn3000CoinsInTips,
	serve200CupsOfCoffee,
	serve700Customers,
	serve500CupsOfCoffee,
	completeEveryLevelInPastaStreetWith3Stars,
	serve1500Customers,
	earn1000CoinsFromCompletedTasks,
	spend50Gems,
	spend10000CoinsOnUpgrades,
	spend25000CoinsOnUpgrades,
	reachExperienceLevel10,
	reachExperienceLevel20,
	reachExperienceLevel30,
	earn5000CoinsFromDailyReward,
	complete21LevelsWithoutLosingACustomer,
	playTheGame10DaysInARow,
	complete20LevelsInADay,
	Earn20000Coins,
	earn200MoreCoinsThanTheTargetScore,
	discard10DishesIntoTheRecycleBinInOneLevel,
	serve4CustomerIn3Secs,
	loseALevel3TimesInARow,
	complete30LevelsWithoutBurningDishInARow,
	collect10GemsFromDailyRewards,
	completeWithoutMakingAnyOfMainDish,
	spent50000CoinsOnUpgrades,
	serve5000Customers,
	serve3000Drinks,
	completeAllLevelInPizzaStreetWith3Stars,
	unlock1AdditionalLocation,
	buy6Speakers,
	throwAwayFood,
	leaveBurntMeal,
	spend200000CoinsOnUpgrades,
	earn1000000Coins,
	earn5000CoinsForCompletedMissions,
	fullyUpgradeThreeFoodTrucks,
	earn500XpFromSingleUpgrade,
	Spend2000diamonds,
	Earn100000tips,
	CompleteAllLevelsInTexMexStreetWith3Stars,
	CompleteAllLevelsInBakerStreetWith3Stars,
	Complete200Levels,
	Earn10000CoinsForCompletedMissions,
	FullyUpgradeFiveFoodTrucks,
	CompleteAllLevelsinSandwichStreetWith3Stars,
	CompleteAllLevelsInAsianStreetWith3Stars,
	Complete250LevelsWith3Stars,
	fullyUpgradeSevenFoodTrucks,
	unlock6AdditionalLocation,
}

/// <summary>
/// In the order of CustomAchievementsManager.achIDs, which is also the index of each achievement's
/// record; the values are looped over as ints.
/// </summary>
public enum CustomAchievementsIDs
{
	serveACustomers,
	dontLoseASingleCustomerForAny7LevelsInARow,
	serve50CustomersWithSpectacles,
	complete15LevelsInARowWithoutBurningDish,
	collectATotalOf100CoinsInTipsFromCustomers,
	serve75CupsOfCoffee,
	reachExperienceLevel10,
	complete30LevelsInARowWithoutBurningDish,
	completeEveryLevelInPastaStreetWith3Stars,
	earn500CoinsFromCompletedTasks,
	serve700Customers,
	reachExperienceLevel20,
	complete5LevelsWithoutLosingACustomer,
	reachExperienceLevel30,
	serve1000CupsOfCoffee,
	complete21LevelsWithoutLosingACustomer,
	serve1500Customers,
	lose50Customers,
	spend10000CoinsOnUpgrades,
	burn100Dishes,
	earn50000Coins,
	Earn10000CoinsInTips,
	playTheGame10DaysInARow,
	playFor1HourStraight,
	complete20LevelsInADay,
	fullyUpgradeYourFoodTruck,
	earn200MoreCoinsThanTheTargetScore,
	spend20Gems,
	spend50Gems,
	discard10DishesIntoTheRecycleBinInOneLevel,
	serve4CustomerIn3Secs,
	loseALevel3TimesInARow,
	get5000CoinsJustFromDailyReward,
	get10GemsJustFromDailyRewards,
	spent50000CoinsOnUpgrades,
	serve5000Customers,
	serve3000Drinks,
	completeAllLevelInPizzaStreetWith3Stars,
	unlock1AdditionalLocation,
	buy6Speakers,
	throwAwayFood,
	leaveBurntMeal,
	spend200000CoinsOnUpgrades,
	earn1000000Coins,
	earn5000CoinsForCompletedMissions,
	fullyUpgradeThreeFoodTrucks,
	earn500XpFromSingleUpgrade,
	Spend2000diamonds,
	Earn100000tips,
	CompleteAllLevelsInTexMexStreetWith3Stars,
	CompleteAllLevelsInBakerStreetWith3Stars,
	Complete200Levels,
	Earn10000CoinsForCompletedMissions,
	FullyUpgradeFiveFoodTrucks,
	CompleteAllLevelsinSandwichStreetWith3Stars,
	CompleteAllLevelsInAsianStreetWith3Stars,
	Complete250LevelsWith3Stars,
	fullyUpgradeSevenFoodTrucks,
	unlock6AdditionalLocation,
}

/// <summary>
/// Products that share the upgrade menu's product rows but are not sold in every city; a row whose
/// id equals one of these values is hidden in the pasta city.
/// </summary>
public enum ItemType
{
	Pudding = 100,
	TwiceCookedPork = 101,
	IPABeer = 102,
}
