/*
 * Saves game progress for several food-truck locations as static properties on Global. Each
 * property reads and writes one PlayerPrefs key, named by a string literal. Most counters and
 * unlock values are written as Global.Shuffle(value) and read back through GetSecureInt, or
 * through GetSecureInt2 for several plate counts, so a getter and its setter must name the same
 * key and use a matching helper pair. A few integers, such as city IDs and challenge indices, go
 * straight through PlayerPrefs.GetInt/SetInt. Flags use PlayerPrefsX.GetBool/SetBool with a false
 * default, and times and messages are raw strings that default to string.Empty. There are no
 * fields: every get reads PlayerPrefs again, and no setter calls PlayerPrefs.Save.
 */
using UnityEngine;
using DG.Tweening;

public partial class Global
{
	#region ASIAN STREET

	/// <summary>
	/// The key actually stored is NoOfMainDishesServedInAsianStreat, not the property name, so
	/// saved data depends on that literal. If the key in either accessor changes, the saved count
	/// is orphaned and the getter gets only its 0 fallback. The setter stores
	/// Global.Shuffle(value), not value, which is why the getter must read through GetSecureInt
	/// rather than PlayerPrefs.GetInt.
	/// </summary>
	public static int NoOfCustomersServedInAsiaStreat
	{
		get
		{
			return GetSecureInt ("NoOfMainDishesServedInAsianStreat", 0);
		}
		set
		{
			PlayerPrefs.SetInt("NoOfMainDishesServedInAsianStreat",Global.Shuffle(value));
		}
	}

	/// <summary>
	/// An increment is a read-modify-write: NoOfAsianPuddingServed++ calls the getter, adds one,
	/// passes the sum to Shuffle and stores it. There is no atomic add, so the stored value is
	/// whatever the last assignment wrote.
	/// </summary>
	public static int NoOfAsianPuddingServed
	{

		get
		{
			return GetSecureInt ("NoOfAsianPuddingServed", 0);
		}
		set
		{

			PlayerPrefs.SetInt("NoOfAsianPuddingServed",Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The getter and setter both name NoOfAsianFishServed. Keeping the two literals identical is
	/// what lets a value written through Shuffle come back through GetSecureInt.
	/// </summary>
	public static int NoOfAsianFishServed
	{
		get
		{
			return GetSecureInt ("NoOfAsianFishServed", 0);

		}
		set
		{

			PlayerPrefs.SetInt("NoOfAsianFishServed",Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Soy gravy counter, same Shuffle-on-write and GetSecureInt-on-read pairing, with 0 as the
	/// fallback for a fresh save.
	/// </summary>
	public static int NoOfAsianSoyGravyServed
	{
		get
		{
			return GetSecureInt ("NoOfAsianSoyGravyServed", 0);
		}
		set
		{

			PlayerPrefs.SetInt("NoOfAsianSoyGravyServed",Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Flag kept through PlayerPrefsX with false passed as the default, so a save that never wrote
	/// this key reads false.
	/// </summary>
	public static bool IsBuyYourFoodTruckAMahjong
	{
		set
		{

			PlayerPrefsX.SetBool("IsBuyYourFoodTruckAMahjong", value);
		}
		get
		{

			return PlayerPrefsX.GetBool("IsBuyYourFoodTruckAMahjong", false);
		}
	}

	/// <summary>
	/// Same PlayerPrefsX flag pattern with a false default; the value is independent of every other
	/// key here.
	/// </summary>
	public static bool IsMakeYourFoodTruckmoreEntertaining
	{
		set
		{

			PlayerPrefsX.SetBool("IsMakeYourFoodTruckmoreEntertaining", value);
		}
		get
		{

			return PlayerPrefsX.GetBool("IsMakeYourFoodTruckmoreEntertaining", false);
		}
	}

	/// <summary>
	/// Unlike the counters above, this is stored and read as a plain int with no Shuffle step. Keep
	/// both accessors on the plain PlayerPrefs calls, because pairing SetInt with GetSecureInt, or
	/// Shuffle with GetInt, would read a value in a different form from the one written.
	/// </summary>
	public static int MakeEverySingleAsianDish
	{
		get
		{
			return PlayerPrefs.GetInt("MakeEverySingleAsianDish", 0);
		}
		set
		{
			PlayerPrefs.SetInt("MakeEverySingleAsianDish", value);
		}
	}

	/// <summary>
	/// Plain unshuffled int with default 0. Nothing in this property resets it, so a daily total
	/// returns to 0 only when some caller assigns 0.
	/// </summary>
	public static int TotalDailyCoinCollectInAsianStreat
	{
		get
		{
			return PlayerPrefs.GetInt("TotalDailyCoinCollectInAsianStreat", 0);
		}
		set
		{
			PlayerPrefs.SetInt("TotalDailyCoinCollectInAsianStreat", value);
		}
	}

	/// <summary>
	/// Flag with a false default, stored through PlayerPrefsX.
	/// </summary>
	public static bool IsAsianNinePanAreUsedOnce
	{
		set
		{
			PlayerPrefsX.SetBool ("IsAsianNinePanAreUsedOnce", value);
		}
		get
		{
			return PlayerPrefsX.GetBool ("IsAsianNinePanAreUsedOnce", false);
		}
	}

	/// <summary>
	/// Flag with a false default; the key keeps the spelling shown, and any rename must change both
	/// accessors together.
	/// </summary>
	public static bool IsAllCustermerServedInComingOrder
	{
		set
		{
			PlayerPrefsX.SetBool ("IsAllCustermerServedInComingOrder", value);
		}
		get
		{
			return PlayerPrefsX.GetBool ("IsAllCustermerServedInComingOrder", false);
		}
	}

	#region BBQ / WHARF ISLAND UNLOCKS

	/// <summary>
	/// The BBQ unlock values follow the secure pattern with 0 as the fallback, so an untouched save
	/// reads 0. Which nonzero values count as unlocked is decided by the callers.
	/// </summary>
	public static int BBQGrilledCornUnlock
	{
		get
		{
			return GetSecureInt("BBQGrilledCornUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQGrilledCornUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQRootBeerUnlock
	{
		get
		{
			return GetSecureInt("BBQRootBeerUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQRootBeerUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQGrilledZucchiniUnlock
	{
		get
		{
			return GetSecureInt("BBQGrilledZucchiniUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQGrilledZucchiniUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQMacCheeseUnlock
	{
		get
		{
			return GetSecureInt("BBQMacCheeseUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQMacCheeseUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQBreadUnlock
	{
		get
		{
			return GetSecureInt("BBQBreadUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQBreadUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQBakedBeansUnlock
	{
		get
		{
			return GetSecureInt("BBQBakedBeansUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQBakedBeansUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQCornDogUnlock
	{
		get
		{
			return GetSecureInt("BBQCornDogUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQCornDogUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQKeyLimePieUnlock
	{
		get
		{
			return GetSecureInt("BBQKeyLimePieUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQKeyLimePieUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQLollipopUnlock
	{
		get
		{
			return GetSecureInt("BBQLollipopUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQLollipopUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQMugsUnlock
	{
		get
		{
			return GetSecureInt("BBQMugsUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQMugsUnlock", Global.Shuffle(value));
		}
	}

	public static int BBQCapsUnlock
	{
		get
		{
			return GetSecureInt("BBQCapsUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BBQCapsUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Plate count read through GetSecureInt2 with a fallback of 8, where the unlock values use
	/// GetSecureInt with 0. The setter still writes through Shuffle, so GetSecureInt2 is the reader
	/// paired with it for this key.
	/// </summary>
	public static int BBQKeyLimeCount
	{
		get
		{
			return GetSecureInt2("BBQKeyLimeCount", 8);
		}

		set
		{
			PlayerPrefs.SetInt("BBQKeyLimeCount", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Pork chop counter, same secure pairing as the other counters, fallback 0.
	/// </summary>
	public static int NoOfBBQPorkChopServed
	{
		get
		{
			return GetSecureInt("NoOfBBQPorkChopServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfBBQPorkChopServed", Global.Shuffle(value));
		}
	}

	#endregion

	#endregion

	#region HOME SCREEN

	/// <summary>
	/// City IDs are stored unshuffled with default 0, so a fresh save reports city 0 as both the
	/// latest unlocked and the latest played city.
	/// </summary>
	public static int LatestUnlockedCityID
	{
		get
		{
			return PlayerPrefs.GetInt("LatestUnlockedCityID", 0);
		}
		set
		{
			PlayerPrefs.SetInt("LatestUnlockedCityID", value);
		}
	}

	/// <summary>
	/// Independent of LatestUnlockedCityID; nothing here stops the played ID from exceeding the
	/// unlocked one.
	/// </summary>
	public static int LatestPlayedCityID
	{
		get
		{
			return PlayerPrefs.GetInt("LatestPlayedCityID", 0);
		}
		set
		{
			PlayerPrefs.SetInt("LatestPlayedCityID", value);
		}
	}

	#endregion

	#region MILK SHAKE & CUP CAKES

	/// <summary>
	/// Region placement has no effect on storage; only the key string matters, and a false default
	/// means the onboarding reads as not done on a new save.
	/// </summary>
	public static bool isMashPotatoOnBoardingDone
	{
		get
		{
			return PlayerPrefsX.GetBool("isMashPotatoOnBoardingDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isMashPotatoOnBoardingDone", value);
		}
	}

	#region GRILLED CORN ONBOARDING

	/// <summary>
	/// Onboarding flag, false until a caller sets it.
	/// </summary>
	public static bool isGrilledCornOnBoardingDone
	{
		get
		{
			return PlayerPrefsX.GetBool("isGrilledCornOnBoardingDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isGrilledCornOnBoardingDone", value);
		}
	}

	#endregion

	#region MAC N CHEESE ONBOARDING

	/// <summary>
	/// Same onboarding flag pattern, false by default.
	/// </summary>
	public static bool isMacNCheeseOnBoardingDone
	{
		get
		{
			return PlayerPrefsX.GetBool("isMacNCheeseOnBoardingDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isMacNCheeseOnBoardingDone", value);
		}
	}

	#endregion

	#region CORN DOG ONBOARDING

	/// <summary>
	/// Same onboarding flag pattern, false by default.
	/// </summary>
	public static bool isCornDogOnBoardingDone
	{
		get
		{
			return PlayerPrefsX.GetBool("isCornDogOnBoardingDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isCornDogOnBoardingDone", value);
		}
	}
	#endregion
	#endregion

	#region CHALLENGE EVENT

	/// <summary>
	/// Stored verbatim as a string. When the key was never set, the fallback string.Empty comes
	/// back, so callers must handle that case before using the text.
	/// </summary>
	public static string FirebaseMessage
	{
		get
		{
			return PlayerPrefs.GetString("FirebaseMessage", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("FirebaseMessage", value);
		}
	}

	/// <summary>
	/// Times here are plain strings, and the property enforces no format. A parser must expect
	/// whatever format the writer used, and must deal with the empty fallback before parsing.
	/// </summary>
	public static string ServerTime
	{
		set
		{
			PlayerPrefs.SetString("ServerTime", value);
		}
		get
		{
			return PlayerPrefs.GetString("ServerTime", string.Empty);
		}
	}

	/// <summary>
	/// Same raw string storage as ServerTime, with the same empty fallback.
	/// </summary>
	public static string OfferTriggerTime
	{
		get
		{
			return PlayerPrefs.GetString("OfferTriggerTime", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("OfferTriggerTime", value);
		}
	}

	/// <summary>
	/// Raw string; nothing here checks that the end time falls after ChallengeTriggerTime.
	/// </summary>
	public static string ChallengeEndTime
	{
		get
		{
			return PlayerPrefs.GetString("ChallengeEndTime", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("ChallengeEndTime", value);
		}
	}

	/// <summary>
	/// Raw string with an empty fallback, set and read independently of ChallengeEndTime.
	/// </summary>
	public static string ChallengeTriggerTime
	{
		get
		{
			return PlayerPrefs.GetString("ChallengeTriggerTime", string.Empty);
		}
		set
		{
			PlayerPrefs.SetString("ChallengeTriggerTime", value);
		}
	}

	/// <summary>
	/// Flag with a false default; it is not linked to the time strings above, so callers must keep
	/// them consistent.
	/// </summary>
	public static bool IsChallengeTimerStarted
	{
		get
		{
			return PlayerPrefsX.GetBool("IsChallengeTimerStarted", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsChallengeTimerStarted", value);
		}
	}

	/// <summary>
	/// Breakfast counters use the secure pairing: Shuffle on write, GetSecureInt on read, fallback
	/// 0.
	/// </summary>
	public static int NoOfBreakfastPanCakeServed
	{
		get
		{
			return GetSecureInt("NoOfBreakfastPanCakeServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfBreakfastPanCakeServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Same secure counter pattern with fallback 0.
	/// </summary>
	public static int NoOfBreakfastIngredientsServed
	{
		get
		{
			return GetSecureInt("NoOfBreakfastIngredientsServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfBreakfastIngredientsServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Unlock value with fallback 0, stored through Shuffle.
	/// </summary>
	public static int BreakfastDanishPastryUnlock
	{
		get
		{
			return GetSecureInt("BreakfastDanishPastryUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BreakfastDanishPastryUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Plate count read through GetSecureInt2 with a fallback of 8, matching the other counts read
	/// by that helper.
	/// </summary>
	public static int BreakfastDanishPastryCount
	{
		get
		{
			return GetSecureInt2("BreakfastDanishPastryCount", 8);
		}

		set
		{
			PlayerPrefs.SetInt("BreakfastDanishPastryCount", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Breakfast unlock values, each on its own key with the secure pairing and fallback 0.
	/// </summary>
	public static int PancakeUnlocked
	{
		get
		{
			return GetSecureInt("PancakeUnlocked", 0);
		}

		set
		{
			PlayerPrefs.SetInt("PancakeUnlocked", Global.Shuffle(value));
		}
	}

	public static int BaconUnlocked
	{
		get
		{
			return GetSecureInt("BaconUnlocked", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BaconUnlocked", Global.Shuffle(value));
		}
	}

	public static int SausageUnlocked
	{
		get
		{
			return GetSecureInt("SausageUnlocked", 0);
		}

		set
		{
			PlayerPrefs.SetInt("SausageUnlocked", Global.Shuffle(value));
		}
	}

	public static int BakedBeanUnlocked
	{
		get
		{
			return GetSecureInt("BakedBeanUnlocked", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BakedBeanUnlocked", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfCornPancakeServed
	{
		get
		{
			return GetSecureInt("NoOfCornPancakeServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfCornPancakeServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0; it has its own key and is separate from the Asian street
	/// customer count.
	/// </summary>
	public static int NoOfCustomersServedInBreakfast
	{
		get
		{
			return GetSecureInt("NoOfCustomersServedInBreakfast", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfCustomersServedInBreakfast", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The four breakfast auto-cooker flags sit on separate keys, and no accessor checks the
	/// others. For example, setting this one true does not require
	/// isAutoCookerPurchasedForBreakFast to be true.
	/// </summary>
	public static bool isAutoCookerEnabledForBreakfast
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerEnabledForBreakfast", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerEnabledForBreakfast", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerPurchasedForBreakFast
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerPurchasedForBreakFast", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerPurchasedForBreakFast", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerUnlockedForBreakFast
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerUnlockedForBreakFast", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerUnlockedForBreakFast", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default; resetting it is left to callers.
	/// </summary>
	public static bool isAutoCookerPurchasedTimerEndBreakFast
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndBreakFast", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndBreakFast", value);
		}
	}

	#region ROUND ROBIN INDEX FOR CHALLENGE

	/// <summary>
	/// Plain int with default 0. The property does no modulo or bounds check, so a stored value can
	/// pass any range a caller expects unless the caller wraps it before assigning.
	/// </summary>
	public static int RoundRobinIndexForChallenge
	{
		get
		{
			return PlayerPrefs.GetInt("RoundRobinIndexForChallenge", 0);
		}
		set
		{
			PlayerPrefs.SetInt("RoundRobinIndexForChallenge", value);
		}
	}

	#endregion

	#region UNIQUE INDEX FOR RANDOM CHALLENGE

	/// <summary>
	/// Plain int with default 0, with no bounds check, the same as RoundRobinIndexForChallenge.
	/// </summary>
	public static int UniqueIndexForRandomChallenge
	{
		get
		{
			return PlayerPrefs.GetInt("UniqueIndexForRandomChallenge", 0);
		}
		set
		{
			PlayerPrefs.SetInt("UniqueIndexForRandomChallenge", value);
		}
	}

	#endregion

	#endregion 

	#region IN GAME RATING POPUP

	/// <summary>
	/// Flag with a false default; once set to true, it stays true until a caller writes false.
	/// </summary>
	public static bool IsRatingPopUpShown
	{
		set
		{
			PlayerPrefsX.SetBool("IsRatingPopUpShown", value);
		}

		get
		{
			return PlayerPrefsX.GetBool("IsRatingPopUpShown", false);
		}
	}

	#endregion

	#region DISCOUNT POP UP

	/// <summary>
	/// Discount state is split over a flag, a start-time string and an expiry flag. None of the
	/// three updates the others.
	/// </summary>
	public static bool IsLocationDiscountShownNew
	{
		set
		{
			PlayerPrefsX.SetBool("IsLocationDiscountShownNew", value);
		}

		get
		{
			return PlayerPrefsX.GetBool("IsLocationDiscountShownNew", false);
		}
	}

	/// <summary>
	/// Raw string with an empty fallback; its format is whatever the writer chose.
	/// </summary>
	public static string LocationDiscountStartTimeNew
	{
		set
		{
			PlayerPrefs.SetString("LocationDiscountStartTimeNew", value);
		}

		get
		{
			return PlayerPrefs.GetString("LocationDiscountStartTimeNew", string.Empty);
		}
	}

	/// <summary>
	/// Expiry flag with a false default. Nothing here derives it from LocationDiscountStartTimeNew.
	/// </summary>
	public static bool IsLocationDiscountTimerExpiredNew
	{
		set
		{
			PlayerPrefsX.SetBool("IsLocationDiscountTimerExpiredNew", value);
		}

		get
		{
			return PlayerPrefsX.GetBool("IsLocationDiscountTimerExpiredNew", false);
		}
	}

	#endregion

	#region MILK SHAKE AND CUP CAKES

	#region PLATES

	/// <summary>
	/// Unlock value with the secure pairing and fallback 0.
	/// </summary>
	public static int CupCakeUnlocked
	{
		get
		{
			return GetSecureInt("CupCakeUnlocked", 0);
		}

		set
		{
			PlayerPrefs.SetInt("CupCakeUnlocked", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Count read through GetSecureInt2 with a fallback of 8, like the other plate counts that use
	/// that helper.
	/// </summary>
	public static int CupCakeCount
	{
		get
		{
			return GetSecureInt2("CupCakeCount", 8);
		}

		set
		{
			PlayerPrefs.SetInt("CupCakeCount", Global.Shuffle(value));
		}
	}

	#endregion

	#region INGREDIENTS

	/// <summary>
	/// Ingredient unlocks each use their own key with Shuffle on write and GetSecureInt on read,
	/// fallback 0.
	/// </summary>
	public static int VanilaMilkShakeUnlock
	{
		get
		{
			return GetSecureInt("VanilaMilkShakeUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("VanilaMilkShakeUnlock", Global.Shuffle(value));
		}
	}

	public static int ChocolateMilkShakeUnlock
	{
		get
		{
			return GetSecureInt("ChocolateMilkShakeUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("ChocolateMilkShakeUnlock", Global.Shuffle(value));
		}
	}

	public static int StrawberryUnlock
	{
		get
		{
			return GetSecureInt("StrawberryUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("StrawberryUnlock", Global.Shuffle(value));
		}
	}

	public static int BlackberryUnlock
	{
		get
		{
			return GetSecureInt("BlackberryUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BlackberryUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The key literal is IceCreanUnlock, spelled exactly like the property. Saved data lives under
	/// that spelling, so it must stay unchanged in both accessors.
	/// </summary>
	public static int IceCreanUnlock
	{
		get
		{
			return GetSecureInt("IceCreanUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("IceCreanUnlock", Global.Shuffle(value));
		}
	}

	#endregion
	#endregion

	#region WAFFLE

	#region UNLOCKS

	/// <summary>
	/// Unlock value with the secure pairing and fallback 0.
	/// </summary>
	public static int WaffleDomePlateUnlocked
	{
		get
		{
			return GetSecureInt("WaffleDomePlateUnlocked", 0);
		}

		set
		{
			PlayerPrefs.SetInt("WaffleDomePlateUnlocked", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The stored key is WaffleMapleSyrup, without the Unlock suffix the property name carries.
	/// Saves are found by the key, not by the property name.
	/// </summary>
	public static int WaffleMapleSyrupUnlock
	{
		get
		{
			return GetSecureInt("WaffleMapleSyrup", 0);
		}

		set
		{
			PlayerPrefs.SetInt("WaffleMapleSyrup", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The key WaffleStrawberrySyrup differs from the property name in the same way.
	/// </summary>
	public static int WaffleStrawberrySyrupUnlock
	{
		get
		{
			return GetSecureInt("WaffleStrawberrySyrup", 0);
		}

		set
		{
			PlayerPrefs.SetInt("WaffleStrawberrySyrup", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The key WaffleBlueBerrySyrup differs from the property name in the same way.
	/// </summary>
	public static int WaffleBlueBerrySyrupUnlock
	{
		get
		{
			return GetSecureInt("WaffleBlueBerrySyrup", 0);
		}
		set
		{

			PlayerPrefs.SetInt("WaffleBlueBerrySyrup", Global.Shuffle(value));
		}
	}

	#endregion

	#region ONBOARDING

	/// <summary>
	/// Per-level onboarding flags, one key per level number, each false until set.
	/// </summary>
	public static bool isLevel_1_OnboardingInWaffleStreetDone
	{
		get
		{
			return PlayerPrefsX.GetBool ("isLevel_1_OnboardingInWaffleStreetDone", false);

		}
		set
		{

			PlayerPrefsX.SetBool ("isLevel_1_OnboardingInWaffleStreetDone", value);
		}
	}


	/// <summary>
	/// Same flag pattern for the next onboarding step.
	/// </summary>
	public static bool isLevel_5_OnboardingInWaffleStreetDone
	{
		get
		{
			return PlayerPrefsX.GetBool ("isLevel_5_OnboardingInWaffleStreetDone", false);

		}
		set
		{

			PlayerPrefsX.SetBool ("isLevel_5_OnboardingInWaffleStreetDone", value);
		}
	}


	/// <summary>
	/// Same flag pattern, separate key.
	/// </summary>
	public static bool isLevel_15_OnboardingInWaffleStreetDone
	{
		get
		{
			return PlayerPrefsX.GetBool ("isLevel_15_OnboardingInWaffleStreetDone", false);

		}
		set
		{

			PlayerPrefsX.SetBool ("isLevel_15_OnboardingInWaffleStreetDone", value);
		}
	}


	/// <summary>
	/// Same flag pattern, separate key.
	/// </summary>
	public static bool isLevel_25_OnboardingInWaffleStreetDone
	{
		get
		{
			return PlayerPrefsX.GetBool ("isLevel_25_OnboardingInWaffleStreetDone", false);

		}
		set
		{

			PlayerPrefsX.SetBool ("isLevel_25_OnboardingInWaffleStreetDone", value);
		}
	}

	#endregion

	#region COUNTERS

	/// <summary>
	/// Counters in this region use the secure pairing with fallback 0.
	/// </summary>
	public static int NoOfIceCreamDishesMade
	{
		get
		{
			return GetSecureInt("NoOfIceCreamDishesMade", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfIceCreamDishesMade", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfVanillaShakesServed
	{
		get
		{
			return GetSecureInt("NoOfVanillaShakesServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfVanillaShakesServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfCupCakesServed
	{
		get
		{
			return GetSecureInt("NoOfCupCakesServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfCupCakesServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfWafflesMade
	{
		get
		{
			return GetSecureInt("NoOfWafflesMade", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfWafflesMade", Global.Shuffle(value));
		}
	}

	#endregion

	#endregion

	#region CANDYFLOSS ICECREAM

	/// <summary>
	/// Candyfloss and ice cream unlocks follow the secure pattern: Shuffle on write, GetSecureInt
	/// on read, 0 for a fresh save.
	/// </summary>
	public static int SpearmintSmoothieUnlock
	{
		get
		{
			return GetSecureInt("SpearmintSmoothieUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("SpearmintSmoothieUnlock", Global.Shuffle(value));
		}
	}

	public static int ToffeePopcornUnlock
	{
		get
		{
			return GetSecureInt("ToffeePopcornUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("ToffeePopcornUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// The key keeps the spelling shown; changing it would orphan saved values.
	/// </summary>
	public static int CaramalIcecreamUnlock
	{
		get
		{
			return GetSecureInt("CaramalIcecreamUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("CaramalIcecreamUnlock", Global.Shuffle(value));
		}
	}

	public static int WaferCigarUnlock
	{
		get
		{
			return GetSecureInt("WaferCigarUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("WaferCigarUnlock", Global.Shuffle(value));
		}
	}

	public static int RoseSmoothieUnlock
	{
		get
		{
			return GetSecureInt("RoseSmoothieUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("RoseSmoothieUnlock", Global.Shuffle(value));
		}
	}

	public static int MatchaIcecreamUnlock
	{
		get
		{
			return GetSecureInt("MatchaIcecreamUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("MatchaIcecreamUnlock", Global.Shuffle(value));
		}
	}

	public static int ChocolateCandyUnlock
	{
		get
		{
			return GetSecureInt("ChocolateCandyUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("ChocolateCandyUnlock", Global.Shuffle(value));
		}
	}

	public static int CrystalizedFlowerUnlock
	{
		get
		{
			return GetSecureInt("CrystalizedFlowerUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("CrystalizedFlowerUnlock", Global.Shuffle(value));
		}
	}

	public static int ForestBerrySmoothieUnlock
	{
		get
		{
			return GetSecureInt("ForestBerrySmoothieUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("ForestBerrySmoothieUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Unlock value with fallback 0.
	/// </summary>
	public static int CakePopUnlock
	{
		get
		{
			return GetSecureInt("CakePopUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("CakePopUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Reads through GetSecureInt with a fallback of 8, and writes through Shuffle like the other
	/// secure values.
	/// </summary>
	public static int CakePopCount
	{
		get
		{
			return GetSecureInt("CakePopCount", 8);
		}

		set
		{
			PlayerPrefs.SetInt("CakePopCount", Global.Shuffle(value));
		}
	}

	#region AUTO COOKER

	/// <summary>
	/// The ice cream auto-cooker flags are four separate keys with false defaults; no accessor
	/// validates one against another.
	/// </summary>
	public static bool isAutoCookerPurchasedTimerEndIceCream
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndIceCream", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndIceCream", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerEnabledForIceCream
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerEnabledForIceCream", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerEnabledForIceCream", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerPurchasedForIceCream
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerPurchasedForIceCream", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerPurchasedForIceCream", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerUnlockedForIceCream
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerUnlockedForIceCream", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerUnlockedForIceCream", value);
		}
	}

	#endregion

	#region FRIDGE & RECYCLING BIN

	/// <summary>
	/// Secure unlock value for the fridge, fallback 0.
	/// </summary>
	public static int fridgeUnlockedForIceCream
	{
		get
		{
			return GetSecureInt("fridgeUnlockedForIceCream", 0);
		}
		set
		{
			PlayerPrefs.SetInt("fridgeUnlockedForIceCream", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure unlock value for the dispenser, fallback 0.
	/// </summary>
	public static int smoothieDispenserUnlockedForIceCream
	{
		get
		{
			return GetSecureInt("smoothieDispenserUnlockedForIceCream", 0);
		}
		set
		{
			PlayerPrefs.SetInt("smoothieDispenserUnlockedForIceCream", Global.Shuffle(value));
		}
	}

	#endregion

	#region COUNTERS

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfCandyFlossIceCreamServed
	{
		get
		{
			return GetSecureInt("NoOfCandyFlossIceCreamServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfCandyFlossIceCreamServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfIceCreamSmoothiesServed
	{
		get
		{
			return GetSecureInt("NoOfIceCreamSmoothiesServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfIceCreamSmoothiesServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfIceCreamsServedInIceCreamStreet
	{
		get
		{
			return GetSecureInt("NoOfIceCreamsServedInIceCreamStreet", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfIceCreamsServedInIceCreamStreet", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfIceCreamsCandyPopsServed
	{
		get
		{
			return GetSecureInt("NoOfIceCreamsCandyPopsServed", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfIceCreamsCandyPopsServed", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Secure counter, fallback 0.
	/// </summary>
	public static int NoOfIceCreamsSmoothieInTheRecycleBin
	{
		get
		{
			return GetSecureInt("NoOfIceCreamsSmoothieInTheRecycleBin", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfIceCreamsSmoothieInTheRecycleBin", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Only stores a count. Any time window the name refers to must be measured by the callers.
	/// </summary>
	public static int NoOfIceCreamIn10Seconds
	{
		get
		{
			return GetSecureInt("NoOfIceCreamIn10Seconds", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOfIceCreamIn10Seconds", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Same as above: a stored count with fallback 0, with no timing logic here.
	/// </summary>
	public static int NoOf3SmoothiesIn15SecInIceCream
	{
		get
		{
			return GetSecureInt("NoOf3SmoothiesIn15SecInIceCream", 0);
		}

		set
		{
			PlayerPrefs.SetInt("NoOf3SmoothiesIn15SecInIceCream", Global.Shuffle(value));
		}
	}

	#endregion

	#region ONBOARDING

	/// <summary>
	/// Onboarding flag with a false default.
	/// </summary>
	public static bool IsLevel1_IceCreamStreetOnboardinDone
	{
		get
		{
			return PlayerPrefsX.GetBool("IsLevel1_IceCreamStreetOnboardinDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsLevel1_IceCreamStreetOnboardinDone", value);
		}
	}

	/// <summary>
	/// Onboarding flag with a false default, independent of the level 1 flag.
	/// </summary>
	public static bool IsIceCreamStreetFridgeOnboardingDone
	{
		set
		{
			PlayerPrefsX.SetBool("IsIceCreamStreetFridgeOnboardingDone", value);
		}

		get
		{
			return PlayerPrefsX.GetBool("IsIceCreamStreetFridgeOnboardingDone", false);
		}
	}

	#endregion


	#endregion

	//Bubble TEA

	#region ACCESSORIES
	public static int BubbleTeaPretzelOvenUnlock
	{
		// Bubble tea unlocks use the secure pairing, with Shuffle on write and GetSecureInt on
		// read, and fallback 0.
		get
		{
			return GetSecureInt("BubbleTeaPretzelOvenUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaPretzelOvenUnlock", Global.Shuffle(value));
		}
	}
	#endregion

	#region INGREDIENTS
	/// <summary>
	/// Ingredient unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaCoconutAndVanillaUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaCoconutAndVanillaUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaCoconutAndVanillaUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Ingredient unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaMangoAndPassionFruitUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaMangoAndPassionFruitUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaMangoAndPassionFruitUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Ingredient unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaFruitGarnishUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaFruitGarnishUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaFruitGarnishUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Ingredient unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaBlackberryAndBlueberryUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaBlackberryAndBlueberryUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaBlackberryAndBlueberryUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Ingredient unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaStrawberryAndRaspberryUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaStrawberryAndRaspberryUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaStrawberryAndRaspberryUnlock", Global.Shuffle(value));
		}
	}
	#endregion

	#region CUP AND BALLOON
	/// <summary>
	/// Unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaBalloonUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaBalloonUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaBalloonUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaCupsUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaCupsUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaCupsUnlock", Global.Shuffle(value));
		}
	}
	#endregion

	#region GARNISH
	/// <summary>
	/// Unlock value, fallback 0; its key is separate from BBQLollipopUnlock.
	/// </summary>
	public static int BubbleTeaLollipopUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaLollipopUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaLollipopUnlock", Global.Shuffle(value));
		}
	}
	#endregion

	#region TOPPING
	/// <summary>
	/// Topping unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaPretzelUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaPretzelUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaPretzelUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Topping unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaPopcornUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaPopcornUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaPopcornUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Topping unlock value, fallback 0.
	/// </summary>
	public static int BubbleTeaFortuneCookiesUnlock
	{
		get
		{
			return GetSecureInt("BubbleTeaFortuneCookiesUnlock", 0);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaFortuneCookiesUnlock", Global.Shuffle(value));
		}
	}

	/// <summary>
	/// Count read through GetSecureInt2 with a fallback of 8, alongside the unlock value above it.
	/// </summary>
	public static int BubbleTeaFortuneCookiesCount
	{
		get
		{
			return GetSecureInt2("BubbleTeaFortuneCookiesCount", 8);
		}

		set
		{
			PlayerPrefs.SetInt("BubbleTeaFortuneCookiesCount", Global.Shuffle(value));
		}
	}
	#endregion

	#region AUTO COOKER

	/// <summary>
	/// The bubble tea auto-cooker flags are separate keys with false defaults, with no checks
	/// between them.
	/// </summary>
	public static bool isAutoCookerPurchasedTimerEndBubbleTea
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerPurchasedTimerEndBubbleTea", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerPurchasedTimerEndBubbleTea", value);
		}
	}

	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerEnabledForBubbleTea
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerEnabledForBubbleTea", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerEnabledForBubbleTea", value);
		}
	}


	/// <summary>
	/// Independent flag with a false default.
	/// </summary>
	public static bool isAutoCookerUnlockedForBubbleTea
	{
		get
		{
			return PlayerPrefsX.GetBool("isAutoCookerUnlockedForBubbleTea", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isAutoCookerUnlockedForBubbleTea", value);
		}
	}

	#endregion
}
