/*
 * Saves tutorial progress flags, a few settings and lifetime counters to PlayerPrefs, and holds
 * per-session analytics values in plain static fields. Almost every property reads or writes one
 * fixed key, so a value set in one scene is seen in later scenes and after a restart. The key
 * string is the only link to saved data. Most flags default to false, so a new player sees every
 * tutorial step as not yet done, while IsFirstLaunch and isFbInviteDoneFirstTime default to true.
 * A few members do more: the level-up day methods measure time between saves, noOfPurchasesDone
 * reacts to a first purchase, and the two served counters go through Shuffle and GetSecureInt2.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public partial class Global {

	/// <summary>
	/// These statics are not saved and start empty on each run. ResetFlurryData puts most of them
	/// back to start values, and several of those values are fixed text rather than empty strings.
	/// </summary>
	public static string cancellationMessage;
	public static string dismissType;
	public static int tapCount;
	public static int totalItemsOrdered;
	public static int totalItemsServed;
	public static int tipAmount;
	public static string itemServed;
	public static string orderedItemsList;
	public static string missionAchievementID;
	public static float delayInDelivery;
	public static string invokedFromState;
	/// <summary>
	/// Starts at 1 after ResetFlurryData rather than 0, so code that reads it before any city is
	/// recorded gets the first city.
	/// </summary>
	public static int latestCityUnlocked;
	public static int missionCompletedCount;
	public static int achievementCompletedCount;
	/// <summary>
	/// ResetFlurryData never touches this field. Each read of UserFBAgeRange replaces it with a new
	/// two-item list, and each set replaces it with the list passed in.
	/// </summary>
	public static List<string> userFBAgeRange;
	
	//======================================== FTUE =========================================
	public static bool IsFTUECustomer01SauceDragStartedEventRegistered
	{
		// Passes false as the default, so a key that was never written reads as a step not yet
		// reached.
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01SauceDragStartedEventRegistered", false);
		}
		// Writes straight through on each set. The key text must stay exactly as it is, or earlier
		// saved progress is no longer found and the flag falls back to false.
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01SauceDragStartedEventRegistered", value);
		}
	}
	/// <summary>
	/// Each flag below uses the same pattern with its own key, one per tutorial event. Because the
	/// keys are independent, nothing here forces them to be set in any order; any ordering has to
	/// be kept by the callers.
	/// </summary>
	public static bool IsFTUECustomer01SauceDragFailureEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01SauceDragFailureEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01SauceDragFailureEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer01SauceDragSuccessEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01SauceDragSuccessEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01SauceDragSuccessEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer01PastaReadyToServeEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01PastaReadyToServeEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01PastaReadyToServeEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer01CookedPastaDragStartEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01CookedPastaDragStartEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01CookedPastaDragStartEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer01CookedPastaDragSuccessEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01CookedPastaDragSuccessEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01CookedPastaDragSuccessEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer01CookedPastaDragFailureEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01CookedPastaDragFailureEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01CookedPastaDragFailureEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer01TipPickupEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer01TipPickupEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer01TipPickupEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer02AppearEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer02AppearEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer02AppearEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer02PlaceOrderEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer02PlaceOrderEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer02PlaceOrderEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer02CoffeeDragStartEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer02CoffeeDragStartEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer02CoffeeDragStartEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer02CoffeeDragSuccessEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer02CoffeeDragSuccessEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer02CoffeeDragSuccessEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer02CoffeeDragFailureEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer02CoffeeDragFailureEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer02CoffeeDragFailureEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer02TipPickupEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer02TipPickupEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer02TipPickupEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer03AppearEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer03AppearEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer03AppearEventRegistered", value);
		}
	}
	public static bool IsFTUECustomer03PlaceOrderEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUECustomer03PlaceOrderEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUECustomer03PlaceOrderEventRegistered", value);
		}
	}
	public static bool IsFTUEFreeplayCustomerAppearEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUEFreeplayCustomerAppearEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUEFreeplayCustomerAppearEventRegistered", value);
		}
	}
	public static bool IsFTUEFreeplayCustomerPlaceOrderEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUEFreeplayCustomerPlaceOrderEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUEFreeplayCustomerPlaceOrderEventRegistered", value);
		}
	}
	public static bool IsFTUEFreeplayCustomerOrderDeliveredEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUEFreeplayCustomerOrderDeliveredEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUEFreeplayCustomerOrderDeliveredEventRegistered", value);
		}
	}
	public static bool IsFTUEFreeplayCustomerWalkoutEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUEFreeplayCustomerWalkoutEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUEFreeplayCustomerWalkoutEventRegistered", value);
		}
	}
	public static bool IsFTUEFirstGameOverEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUEFirstGameOverEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUEFirstGameOverEventRegistered", value);
		}
	}
	public static bool IsFTUEFirstGameOverButtonPressedEventRegistered
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUEFirstGameOverButtonPressedEventRegistered", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUEFirstGameOverButtonPressedEventRegistered", value);
		}
	}
	//pizza ftue
	public static bool IsFTUE029_L2_FTUETapOnPizzaBase_Done
	{
		// The number and suffix are part of the saved key name. A DragStart key and a Done key for
		// the same step are stored separately, so a step can record that a drag began without
		// being marked finished.
		get {return PlayerPrefsX.GetBool("IsFTUE029_L2_FTUETapOnPizzaBase_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE029_L2_FTUETapOnPizzaBase_Done", value);}
	}
	public static bool IsFTUE030_L2_FTUEPutSomeCheese_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE030_L2_FTUEPutSomeCheese_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE030_L2_FTUEPutSomeCheese_Done", value);}
	}
	public static bool IsFTUE031_L2_FTUEPutItInTheOven_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE031_L2_FTUEPutItInTheOven_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE031_L2_FTUEPutItInTheOven_DragStart", value);}
	}
	public static bool IsFTUE032_L2_FTUEPutItInTheOven_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE032_L2_FTUEPutItInTheOven_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE032_L2_FTUEPutItInTheOven_Done", value);}
	}
	public static bool IsFTUE033_L2_FTUEPizzaBaking_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE033_L2_FTUEPizzaBaking_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE033_L2_FTUEPizzaBaking_Done", value);}
	}
	public static bool IsFTUE034_L2_FTUEPizzaServeToCustomer_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE034_L2_FTUEPizzaServeToCustomer_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE034_L2_FTUEPizzaServeToCustomer_DragStart", value);}
	}
	public static bool IsFTUE035_L2_FTUEPizzaServeToCustomer_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE035_L2_FTUEPizzaServeToCustomer_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE035_L2_FTUEPizzaServeToCustomer_Done", value);}
	}
	public static bool IsFTUE036_L2_FTUECollectTip_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE036_L2_FTUECollectTip_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE036_L2_FTUECollectTip_Done", value);}
	}
	public static bool IsFTUE037_L2_FTUEStartMakingChickenWings_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE037_L2_FTUEStartMakingChickenWings_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE037_L2_FTUEStartMakingChickenWings_Done", value);}
	}
	public static bool IsFTUE038_L2_FTUETapOnPizzaBase2_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE038_L2_FTUETapOnPizzaBase2_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE038_L2_FTUETapOnPizzaBase2_Done", value);}
	}
	public static bool IsFTUE039_L2_FTUEPutSomeCheese2_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE039_L2_FTUEPutSomeCheese2_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE039_L2_FTUEPutSomeCheese2_Done", value);}
	}
	public static bool IsFTUE040_L2_FTUEPutItInTheOven2_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE040_L2_FTUEPutItInTheOven2_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE040_L2_FTUEPutItInTheOven2_DragStart", value);}
	}
	public static bool IsFTUE041_L2_FTUEPutItInTheOven2_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE041_L2_FTUEPutItInTheOven2_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE041_L2_FTUEPutItInTheOven2_Done", value);}
	}
	public static bool IsFTUE042_L2_FTUEPizzaBaking2_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE042_L2_FTUEPizzaBaking2_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE042_L2_FTUEPizzaBaking2_Done", value);}
	}
	public static bool IsFTUE043_L2_FTUEPizza1DragToEmptySLot_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE043_L2_FTUEPizza1DragToEmptySLot_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE043_L2_FTUEPizza1DragToEmptySLot_DragStart", value);}
	}
	public static bool IsFTUE044_L2_FTUEPizza1DragToEmptySLot_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE044_L2_FTUEPizza1DragToEmptySLot_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE044_L2_FTUEPizza1DragToEmptySLot_Done", value);}
	}
	public static bool IsFTUE045_L2_FTUEPizza2DragToEmptySLot_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE045_L2_FTUEPizza2DragToEmptySLot_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE045_L2_FTUEPizza2DragToEmptySLot_DragStart", value);}
	}
	public static bool IsFTUE046_L2_FTUEPizza2DragToEmptySLot_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE046_L2_FTUEPizza2DragToEmptySLot_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE046_L2_FTUEPizza2DragToEmptySLot_Done", value);}
	}
	public static bool IsFTUE047_L2_FTUEPizza2ServeToCustomer_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE047_L2_FTUEPizza2ServeToCustomer_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE047_L2_FTUEPizza2ServeToCustomer_DragStart", value);}
	}
	public static bool IsFTUE048_L2_FTUEPizza2ServeToCustomer_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE048_L2_FTUEPizza2ServeToCustomer_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE048_L2_FTUEPizza2ServeToCustomer_Done", value);}
	}
	public static bool IsFTUE049_L2_FTUETapOnPizzaBase3_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE049_L2_FTUETapOnPizzaBase3_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE049_L2_FTUETapOnPizzaBase3_Done", value);}
	}
	public static bool IsFTUE050_L2_FTUEPutSomeCheese3_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE050_L2_FTUEPutSomeCheese3_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE050_L2_FTUEPutSomeCheese3_Done", value);}
	}
	public static bool IsFTUE051_L2_FTUEAddSomeTomatoSauce_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE051_L2_FTUEAddSomeTomatoSauce_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE051_L2_FTUEAddSomeTomatoSauce_Done", value);}
	}
	public static bool IsFTUE052_L2_FTUEPutItInTheOven3_DragStart
	{
		get {return PlayerPrefsX.GetBool("IsFTUE052_L2_FTUEPutItInTheOven3_DragStart", false);}
		set {PlayerPrefsX.SetBool("IsFTUE052_L2_FTUEPutItInTheOven3_DragStart", value);}
	}
	public static bool IsFTUE053_L2_FTUEPutItInTheOven3_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE053_L2_FTUEPutItInTheOven3_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE053_L2_FTUEPutItInTheOven3_Done", value);}
	}
	public static bool IsFTUE054_L2_FTUEPizzaBaking3_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE054_L2_FTUEPizzaBaking3_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE054_L2_FTUEPizzaBaking3_Done", value);}
	}
	public static bool IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done
	{
		get {return PlayerPrefsX.GetBool("IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done", false);}
		set {PlayerPrefsX.SetBool("IsFTUE055_L2_FTUEPizzaServeToCustomer3_Done", value);}
	}
	public static bool IsFTUE056_L2_FTUENonLinearPizzaBurned
	{
		get {return PlayerPrefsX.GetBool("IsFTUE056_L2_FTUENonLinearPizzaBurned", false);}
		set {PlayerPrefsX.SetBool("IsFTUE056_L2_FTUENonLinearPizzaBurned", value);}
	}
	//slot machine ftue
	public static bool Slot_FtueSlotMachineUnlockPopUpShown
	{
		// These four flags use the same false-by-default pattern under their own key prefix,
		// separate from the numbered tutorial keys.
		get {return PlayerPrefsX.GetBool("Slot_FtueSlotMachineUnlockPopUpShown", false);}
		set {PlayerPrefsX.SetBool("Slot_FtueSlotMachineUnlockPopUpShown", value);}
	}
	public static bool Slot_FtueSlotMachineHintInLevelSelectionShown
	{
		get {return PlayerPrefsX.GetBool("Slot_FtueSlotMachineHintInLevelSelectionShown", false);}
		set {PlayerPrefsX.SetBool("Slot_FtueSlotMachineHintInLevelSelectionShown", value);}
	}
	public static bool Slot_FtueSlotMachineFirstTimeShown
	{
		get {return PlayerPrefsX.GetBool("Slot_FtueSlotMachineFirstTimeShown", false);}
		set {PlayerPrefsX.SetBool("Slot_FtueSlotMachineFirstTimeShown", value);}
	}
	public static bool Slot_FtueSlotMachineFirstTimeRun
	{
		get {return PlayerPrefsX.GetBool("Slot_FtueSlotMachineFirstTimeRun", false);}
		set {PlayerPrefsX.SetBool("Slot_FtueSlotMachineFirstTimeRun", value);}
	}
	
	public static string oldLanguageSelected
	{
		// The key is "Language", not the property name. A player who never stored a language reads
		// "English".
		get{return PlayerPrefs.GetString("Language", "English");}
		set{PlayerPrefs.SetString("Language", value);}
	}
	
	public static int levelPlayedSincePlayerLevelUp
	{
		// ResetData sets this back to 0, so the count covers only the levels played since the last
		// level-up day was recorded.
		get{return PlayerPrefs.GetInt("levelPlayedSincePlayerLevelUp", 0);}
		set{PlayerPrefs.SetInt("levelPlayedSincePlayerLevelUp", value);}
	}
	public static void LoadPlayerLevelUpDay()
	{
		// If no day was saved, the default is the current time turned into text. The gap that
		// ResetData later measures then starts from about the moment of loading.
		string _date = PlayerPrefs.GetString("currentDay", String.Empty + System.DateTime.Now);
		// Convert.ToDateTime parses with the current culture, so the saved text must be in a form
		// that culture accepts. It is written by SavePlayerLevelUpDay using DateTime's default
		// string form.
		savedDate = Convert.ToDateTime(_date);
	}
	public static void SavePlayerLevelUpDay()
	{
		// ResetData must run before the write. It measures the gap from the old savedDate and then
		// moves savedDate to now, so the day stored is the moment of saving.
		ResetData();
		// Concatenating with an empty string turns the DateTime into its default text form, which
		// LoadPlayerLevelUpDay parses back.
		PlayerPrefs.SetString("currentDay", string.Empty + savedDate);
	}
	public static void ResetData(){
		// Whole hours (full days included) plus the Minutes and Seconds parts of the gap are used.
		// For a gap of 1 day 2 h 3 min 4 s: 26*3600 + 3*60 + 4 = 93784 seconds.
		float hrs = (int)(DateTime.Now - savedDate).TotalHours;
		// Minutes and Seconds are only the 0 to 59 remainders of the same gap, so adding them to
		// the whole hours counts no time twice. For example, a gap of 59 seconds gives 0 hours, 0
		// minutes and 59 seconds.
		float min = (DateTime.Now - savedDate).Minutes;
		float sec = (DateTime.Now - savedDate).Seconds;
		// If the clock went backwards, each part is negative. A gap of minus 1 h 30 min gives
		// TotalHours -1.5, which the cast truncates toward zero to -1, and Minutes gives -30, so
		// the total is -3600 - 1800 = -5400.
		totalSecondsForPlayerLevelUp = hrs * 3600 + min * 60 + sec;
		// This writes through to PlayerPrefs, so the played-levels count restarts at the same
		// moment the interval does.
		levelPlayedSincePlayerLevelUp = 0;
		// Moving savedDate to now starts the next interval. SavePlayerLevelUpDay relies on this
		// value when it writes.
		savedDate = DateTime.Now;
	}
	
	public static int noOfInvitesUsed
	{
		// This is saved and is not cleared by ResetFlurryData, so it survives restarts and
		// per-event resets alike.
		get{return PlayerPrefs.GetInt("noOfInvitesUsed", 0);}
		set{PlayerPrefs.SetInt("noOfInvitesUsed", value);}
	}
	
	/// <summary>
	/// Only assigns start values. It reads nothing and touches none of the PlayerPrefs-backed
	/// properties of this file, so saved flags and counters are unaffected.
	/// </summary>
	public static void ResetFlurryData(){
		invokedFromState = "NullStateID";
		cancellationMessage = "no_internet_connection";
		latestCityUnlocked = 1;
		newScreenTab = string.Empty;
		dismissType = "close_button";
		loadDelay = 0;
		// ResetData's computed result is cleared here too, so anything that needs that value must
		// read it before this method runs.
		totalSecondsForPlayerLevelUp = 0;
		tapCount = 0;
		tappedInside = false;
		totalItemsOrdered = 0;
		totalItemsServed = 0;
		tipAmount = 0;
		itemCurrentUpgradeLevel = 0;
		upgradeItemID = 0;
		itemNextUpgradeLevel = 0;
		inviteCount = 0;
		itemServed = string.Empty;
		orderedItemsList = string.Empty;
		missionAchievementID = string.Empty;
		delayInDelivery = 0;
		missionCompletedCount = 0;
		achievementCompletedCount = 0;
		noOfFriendsInvited = 0;
	}
	
	/// <summary>
	/// These older tutorial flags use the same false-by-default boolean pattern, each under a key
	/// equal to the property name.
	/// </summary>
	public static bool IsFTUE008_SecondPrompt
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE008_SecondPrompt", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE008_SecondPrompt", value);
		}
	}
	
	public static bool IsFTUE009
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE009", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE009", value);
		}
	}
	
	public static bool IsFTUE010
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE010", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE010", value);
		}
	}
	
	public static bool IsFTUE015
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE015", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE015", value);
		}
	}
	
	public static bool IsFTUE016_CoffeeReadyCompleted
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE016_CoffeeReadyCompleted", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE016_CoffeeReadyCompleted", value);
		}
	}
	
	public static bool IsFTUE019
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE019", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE019", value);
		}
	}
	
	public static bool IsFTUE021_SecondLevelStart
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE021_SecondLevelStart", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE021_SecondLevelStart", value);
		}
	}
	
	public static bool IsFTUE022
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE022", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE022", value);
		}
	}
	
	public static bool IsFTUE023
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE023", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE023", value);
		}
	}
	
	public static bool IsFTUE024
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE024", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE024", value);
		}
	}
	
	public static bool IsFTUE025_SecondLevelClear
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE025_SecondLevelClear", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE025_SecondLevelClear", value);
		}
	}
	
	public static bool IsFTUE026_SecondUpgradeDone
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE026_SecondUpgradeDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE026_SecondUpgradeDone", value);
		}
	}
	
	public static bool IsFTUE027_WhiteSaucePastaFTUEPrompt
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE027_WhiteSaucePastaFTUEPrompt", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE027_WhiteSaucePastaFTUEPrompt", value);
		}
	}
	
	public static bool IsFTUE028_WhiteSaucePastaFTUEDone
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUE028_WhiteSaucePastaFTUEDone", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUE028_WhiteSaucePastaFTUEDone", value);
		}
	}
	
	/// <summary>
	/// The NonLinear flags share the false-by-default pattern, and each one is written separately
	/// from the numbered chain above.
	/// </summary>
	public static bool IsFTUENonLinear_RetryFirstLevel
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUENonLinear_RetryFirstLevel", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUENonLinear_RetryFirstLevel", value);
		}
	}
	
	public static bool IsFTUENonLinear_GoHomeAtLevel1End
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUENonLinear_GoHomeAtLevel1End", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUENonLinear_GoHomeAtLevel1End", value);
		}
	}
	
	public static bool IsFTUENonLinear_FTUELevelUp
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUENonLinear_FTUELevelUp", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUENonLinear_FTUELevelUp", value);
		}
	}
	
	public static bool IsFTUENonLinear_MissionFTUE
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUENonLinear_MissionFTUE", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUENonLinear_MissionFTUE", value);
		}
	}
	
	public static bool IsFTUENonLinear_SauceBurntPromptShown
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUENonLinear_SauceBurntPromptShown", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUENonLinear_SauceBurntPromptShown", value);
		}
	}
	
	public static bool IsFTUENonLinear_SauceBurntCompleted
	{
		get
		{
			return PlayerPrefsX.GetBool("IsFTUENonLinear_SauceBurntCompleted", false);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFTUENonLinear_SauceBurntCompleted", value);
		}
	}
	
	public static int NumberOfUpgardesDoneThroughoutTheGame
	{
		get
		{
			// The key keeps the spelling of the property name. Correcting the spelling in only one
			// place would make the counter read 0 again.
			return PlayerPrefs.GetInt("NumberOfUpgardesDoneThroughoutTheGame", 0);
		}
		set
		{
			PlayerPrefs.SetInt("NumberOfUpgardesDoneThroughoutTheGame", value);
		}
	}
	//Session Logics
	public static int SessionCount
	{
		get
		{
			// These session values are plain saved numbers. Incrementing or accumulating them, if
			// it happens at all, is up to the callers.
			return PlayerPrefs.GetInt("SessionCount", 0);
		}
		set
		{
			PlayerPrefs.SetInt("SessionCount", value);
		}
	}
	
	public static float LifeTimeSessionTime
	{
		get
		{
			// Stored as floats with a default of 0. Adding small session times to a large lifetime
			// total loses precision as the total grows.
			return PlayerPrefs.GetFloat("LifeTimeSessionTime", 0f);
		}
		set
		{
			PlayerPrefs.SetFloat("LifeTimeSessionTime", value);
		}
	}
	
	public static float CurrentSessionTime
	{
		get
		{
			return PlayerPrefs.GetFloat("CurrentSessionTime", 0f);
		}
		set
		{
			PlayerPrefs.SetFloat("CurrentSessionTime", value);
		}
	}
	public static int noOfPurchasesDone
	{	get{return PlayerPrefs.GetInt("noOfPurchasesDone", 0);}
		set
		{
			// The old value is read before the write so the first-purchase check below can see the
			// count that was in place before this set.
			int prev = PlayerPrefs.GetInt("noOfPurchasesDone", 0);
			PlayerPrefs.SetInt("noOfPurchasesDone", value);
			// Fires only when the count moves from 0 to a nonzero value. Going from 0 to 1 runs
			// the block, while 1 to 2 or 0 to 0 does not, and the Instance check skips the block
			// when no handler is available.
			if(prev==0 && value!=0 && ServerIAPHandler.Instance)
			{
				InAppPurchaseScript.typeOfPayer = TypeOfPayer.Payer;
				ServerIAPHandler.Instance.coroutine=null;
				ServerIAPHandler.Instance.StartProcessRef();
			}
			// Runs on every set, even when the value is unchanged, and even when the handler block
			// above was skipped.
			TopicsAndProperties.PropertiesManager.GetInstance().SetPlayerTotalConversions(value);
		}
	}
	public static int totalChallengesBoughtin
	{
		// Plain saved counter with a default of 0 and no side effects on set.
		get{return PlayerPrefs.GetInt("totalChallengesBoughtin", 0);}
		set{PlayerPrefs.SetInt("totalChallengesBoughtin", value);}
	}
	
	
	
	//first time Fb Invite logic
	public static bool isFbInviteDoneFirstTime
	{	get{ return PlayerPrefsX.GetBool("isFbInviteDoneFirstTime",true); }
		// Unlike most flags here, the getter defaults to true, so a player who never set this key
		// reads true.
		set{ PlayerPrefsX.SetBool("isFbInviteDoneFirstTime",value);}
	}
	
	//Network Detection
	public static string NetworkType
	{
		get
		{
			// Reads reachability fresh on each get, so the result can change between two reads in
			// the same frame sequence.
			switch (Application.internetReachability)
			{
				case NetworkReachability.ReachableViaLocalAreaNetwork:
				{
					return "wifi";
				}
				case NetworkReachability.ReachableViaCarrierDataNetwork:
				{
					return "mobiledata";
				}
				// Any reachability value other than the two above, including NotReachable, maps to
				// "nonetwork".
				default:
				{
					return "nonetwork";
				}
			}
		}
		set
		{
			// The value is always read live from reachability, so a set has no effect.
		}
	}
	
	//First Launch bool
	public static bool IsFirstLaunch
	{
		get
		{
			// Defaults to true, so the first launch is detected by the key being absent. Setting
			// it to false marks every later launch as not first.
			return PlayerPrefsX.GetBool("IsFirstLaunch", true);
		}
		set
		{
			PlayerPrefsX.SetBool("IsFirstLaunch", value);
		}
	}
	
	//First Launch Date
	public static string FirstLaunchDate { 
		get
		{
			// The default argument is evaluated on every read, even when the key exists, so
			// SessionHandler.instance must be non-null whenever this getter runs. Until something
			// sets the property, each read returns a fresh server-time string rather than a fixed
			// date.
			return PlayerPrefs.GetString("FirstLaunchDate", SessionHandler.instance.CurrentTimeFromServer.ToString());
		}
		set
		{
			PlayerPrefs.SetString("FirstLaunchDate", value);
			// Each set also calls SavePropertiesData, so changing this value has a side effect
			// beyond PlayerPrefs.
			Miveria.PBManager.instance.SavePropertiesData();
		}
	}

	//monetized currency collection
	public static int monetizedGCCollection {
		get {
			// The saved key is "mGCC", not the property name, and it defaults to 0.
			return PlayerPrefs.GetInt ("mGCC", 0);
		}
		set {
			PlayerPrefs.SetInt ("mGCC", value);
		}
	}
	public static int monetizedPCCollection
	{
		get {
			// The saved key is "mPCC" with a default of 0, and it is kept apart from the "mGCC"
			// counter above.
			return PlayerPrefs.GetInt ("mPCC", 0);
		}
		set 
		{
			PlayerPrefs.SetInt ("mPCC", value);
		}
	}
	//Friends Count From Facebook
	public static int FBFriendsCount
	{
		get {
			// Plain saved count with a default of 0 and no side effects on set.
			return PlayerPrefs.GetInt("FBFriendsCount", 0);
		}
		set {
			PlayerPrefs.SetInt("FBFriendsCount", value);
		}
	}
	
	//FbAgeRange
	public static List<string> UserFBAgeRange
	{
		get {
			// This reads two keys, "UFBAR0" and "UFBAR1", each defaulting to the string "null". It
			// puts them in a fresh list held in userFBAgeRange.
			userFBAgeRange = new List<string>();
			// The getter reads exactly two entries whatever was last stored, and an unset slot
			// reads as the text "null" rather than a null reference.
			for(int i=0;i<2;i++)
			{
				userFBAgeRange.Add(PlayerPrefs.GetString("UFBAR"+i, "null"));	
			}
			return userFBAgeRange;
		}
		set {
			// value must not be null, because .Count is read straight away. Only the first Count
			// keys are written: a one-item list leaves any older "UFBAR1" in place, and a
			// three-item list writes "UFBAR2", which the getter never reads.
			userFBAgeRange=value;
			for(int i=0;i<userFBAgeRange.Count;i++)
				PlayerPrefs.SetString("UFBAR"+i, userFBAgeRange[i]);
		}
	}
	
	//FbGender
	public static string userFBGender {
		// An unknown gender reads as the text "null", not a null reference, so checks must compare
		// against that string.
		get { return PlayerPrefs.GetString("userFBGender", "null");}
		set { PlayerPrefs.SetString("userFBGender", value);}
	}
	
	//GPlayID
	public static string userGPlayID {
		// Same text "null" default as userFBGender, so an absent ID and a stored "null" look the
		// same.
		get { return PlayerPrefs.GetString("userGPlayID", "null");}
		set { PlayerPrefs.SetString("userGPlayID", value);}
	}
	
	//Kitchen_lifetime_stats_nocustomer_currency_times_played
	
	public static int totalNoOfCustomersServed {
		// The read and the write must stay paired. The setter stores Shuffle(value) instead of
		// value, and the getter reads through GetSecureInt2, so any other code touching this key
		// needs the same pair.
		get{return GetSecureInt2("totalNoOfCustomersServed", 0);}
		set{PlayerPrefs.SetInt("totalNoOfCustomersServed", Shuffle(value));}
	}
	
	public static int totalNoOfPastaServed {
		// Uses the same Shuffle and GetSecureInt2 pairing as totalNoOfCustomersServed, under its
		// own key.
		get{return GetSecureInt2("totalNoOfPastaServed", 0);}
		set{PlayerPrefs.SetInt("totalNoOfPastaServed", Shuffle(value));}
	}
}
