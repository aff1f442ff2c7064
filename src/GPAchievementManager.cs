/*
 * Turns game counters into platform achievement unlocks and keeps their unlocked and reported
 * flags in player preferences. Callers pass an achievement id to CheckGPAchievement, which
 * compares one counter from Global, PlayerExperience or CustomAchievementsManager with the
 * matching inspector entry in gpAchievement. When the goal is met and the entry is still locked,
 * it calls AddAchievement. AddAchievement reports full progress through Unity's Social API, marks
 * the entry only when the platform confirms success, and then persists every entry.
 * LoadGPAchievements restores the flags by array index, so it should run before checks if entries
 * already earned are to be skipped.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPAchievementManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several managers wake, the last one assigned is the one other code reaches.
	/// </summary>
	public static GPAchievementManager instance;

	/// <summary>
	/// Entries are filled in the inspector and addressed by fixed index in CheckGPAchievement,
	/// which reads indexes up to 59, so the array needs at least 60 entries for every case to run
	/// without an index error. The save and load keys are also built from these indexes.
	/// </summary>
	public GPAchievement[] gpAchievement;

	private void Awake()
	{
		GPAchievementManager.instance = this;
	}

	private IEnumerator CheckForPlayTime()
	{
		yield return new WaitForSeconds(120f);
		yield break;
	}

	/// <summary>
	/// Each case follows the same pattern: a counter must reach the entry's targetProgress, or a
	/// flag must be set, and the entry must still be locked before AddAchievement runs. Because
	/// isUnlocked changes only after a successful report, a report that fails leaves the entry
	/// eligible on the next call.
	/// </summary>
	public void CheckGPAchievement(GPAchievementID id)
	{
		// The serve quest event fires on every call with this id, whether or not the achievement
		// itself qualifies.
		if (id == GPAchievementID.serveACustomers)
		{
			DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(1, e_Quest_Activity_Type.Serve, false);
		}
		switch (id)
		{
		case GPAchievementID.complete15LevelsWithoutBurningDishInARow:
			// Indexes 0, 2 and 32 all read the same consecutive no-burn counter, so one counter
			// value can satisfy several goals that differ only in their targets.
			if (Global.noOfLevelClearedWithoutBurningDishInARow >= this.gpAchievement[0].targetProgress && !this.gpAchievement[0].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_00", 0);
			}
			break;
		case GPAchievementID.loseTotal50Customers:
			if (Global.totalNoCustomersLost >= this.gpAchievement[1].targetProgress && !this.gpAchievement[1].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_01", 1);
			}
			break;
		case GPAchievementID.complete5LevelsWithoutBurningDishInARow:
			if (Global.noOfLevelClearedWithoutBurningDishInARow >= this.gpAchievement[2].targetProgress && !this.gpAchievement[2].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_02", 2);
			}
			break;
		case GPAchievementID.earn1000CoinsInTips:
			if (Global.totalTipsEarned >= this.gpAchievement[3].targetProgress && !this.gpAchievement[3].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_03", 3);
			}
			break;
		case GPAchievementID.serve50CustomersWithSpectacles:
			if (Global.noOfCustomerServedWearingGlasses >= this.gpAchievement[4].targetProgress && !this.gpAchievement[4].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_04", 4);
			}
			break;
		case GPAchievementID.dontLoseAnyCustomerFor7LevelsInARow:
			if (Global.noOfLevelsClearedWithoutLosingCustomerConsecutively >= this.gpAchievement[5].targetProgress && !this.gpAchievement[5].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_05", 5);
			}
			break;
		case GPAchievementID.playFor1HourStraight:
			// Elapsed seconds since Global.gameStartTime, measured on Unity's Time.time clock.
			float time = Time.time - Global.gameStartTime;
			// TimeSpan.Hours is the whole-hour component: 3700 seconds gives 1 and passes, while
			// 3599 seconds gives 0 and does not.
			if (TimeSpan.FromSeconds((double)time).Hours >= 1f && !this.gpAchievement[6].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_06", 6);
			}
			break;
		case GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel:
            if (Global.isDishDumpInDustbinWhileEarningZero && !this.gpAchievement[7].isUnlocked)
			{
			}
			break;
		case GPAchievementID.serveACustomers:
			if (Global.totalNoOfCustomersServed >= this.gpAchievement[8].targetProgress && !this.gpAchievement[8].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_08", 8);
			}
			break;
		case GPAchievementID.burn100Dishes:
			if (Global.totalNoOfDishesBurned >= this.gpAchievement[9].targetProgress && !this.gpAchievement[9].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_09", 9);
			}
			break;
		case GPAchievementID.earn3000CoinsInTips:
			if (Global.totalTipsEarned >= this.gpAchievement[10].targetProgress && !this.gpAchievement[10].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_10", 10);
			}
			break;
		case GPAchievementID.serve200CupsOfCoffee:
			if (Global.totalNoOfCoffeeServed >= this.gpAchievement[11].targetProgress && !this.gpAchievement[11].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_11", 11);
			}
			break;
		case GPAchievementID.serve700Customers:
			if (Global.totalNoOfCustomersServed >= this.gpAchievement[12].targetProgress && !this.gpAchievement[12].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_12", 12);
			}
			break;
		case GPAchievementID.serve500CupsOfCoffee:
			if (Global.totalNoOfCoffeeServed >= this.gpAchievement[13].targetProgress && !this.gpAchievement[13].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_13", 13);
			}
			break;
		case GPAchievementID.completeEveryLevelInPastaStreetWith3Stars:
			// ContainsKey guards the indexer, so the count is read only once key 0 has an entry.
			// The goal is met when the number of entries under that key reaches targetProgress.
			if (Global.levelAllStars.ContainsKey(0) && Global.levelAllStars[0].Count >= this.gpAchievement[14].targetProgress && !this.gpAchievement[14].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_14", 14);
			}
			break;
		case GPAchievementID.serve1500Customers:
			if (Global.totalNoOfCustomersServed >= this.gpAchievement[15].targetProgress && !this.gpAchievement[15].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_15", 15);
			}
			break;
		case GPAchievementID.earn1000CoinsFromCompletedTasks:
			if (Global.totalCoinsCollectedByCompletingTask >= this.gpAchievement[16].targetProgress && !this.gpAchievement[16].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_16", 16);
			}
			break;
		case GPAchievementID.spend50Gems:
			if (Global.totalGemsSpent >= this.gpAchievement[17].targetProgress && !this.gpAchievement[17].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_17", 17);
			}
			break;
		case GPAchievementID.spend10000CoinsOnUpgrades:
			if (Global.totalCoinsSpent >= this.gpAchievement[18].targetProgress && !this.gpAchievement[18].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_18", 18);
			}
			break;
		case GPAchievementID.spend25000CoinsOnUpgrades:
            if (Global.totalCoinsSpent >= this.gpAchievement[19].targetProgress && !this.gpAchievement[19].isUnlocked)
			{
			}

			break;
		case GPAchievementID.reachExperienceLevel10:
			// PlayerExperience.PL is compared directly with targetProgress; indexes 20, 21 and 22
			// differ only in their inspector targets.
			if (PlayerExperience.PL >= this.gpAchievement[20].targetProgress && !this.gpAchievement[20].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_20", 20);
			}
			break;
		case GPAchievementID.reachExperienceLevel20:
			if (PlayerExperience.PL >= this.gpAchievement[21].targetProgress && !this.gpAchievement[21].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_21", 21);
			}
			break;
		case GPAchievementID.reachExperienceLevel30:
			if (PlayerExperience.PL >= this.gpAchievement[22].targetProgress && !this.gpAchievement[22].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_22", 22);
			}
			break;
		case GPAchievementID.earn5000CoinsFromDailyReward:
			if (Global.totalCoinsCollectedFromDailyReward >= this.gpAchievement[23].targetProgress && !this.gpAchievement[23].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_23", 23);
			}
			break;
		case GPAchievementID.complete21LevelsWithoutLosingACustomer:
			if (Global.noOfAnyLevelClearedWithoutLosingCustomer >= this.gpAchievement[24].targetProgress && !this.gpAchievement[24].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_24", 24);
			}
			break;
		case GPAchievementID.playTheGame10DaysInARow:
			if (Global.noOfDaysPlayerPlayed >= this.gpAchievement[25].targetProgress && !this.gpAchievement[25].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_25", 25);
			}
			break;
		case GPAchievementID.complete20LevelsInADay:
			if (Global.noOfLevelCompletedInADay >= this.gpAchievement[26].targetProgress && !this.gpAchievement[26].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_26", 26);
			}
			break;
		case GPAchievementID.Earn20000Coins:
			if (Global.totalCoinsEarnedThroughoutTheGame >= this.gpAchievement[27].targetProgress && !this.gpAchievement[27].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_27", 27);
			}
			break;
		case GPAchievementID.earn200MoreCoinsThanTheTargetScore:
            // Some cases test a boolean flag set elsewhere instead of a counter, so targetProgress
            // is not read for them.
            if (Global.isEarningDifferenceFromTargetIs200 && !this.gpAchievement[28].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_28", 28);
			}

			break;
		case GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel:
			if (Global.discardDishesIntoDustbinInALevel >= this.gpAchievement[29].targetProgress && !this.gpAchievement[29].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_29", 29);
			}
			break;
		case GPAchievementID.serve4CustomerIn3Secs:
            // This entry unlocks when the CustomAchievementsManager entry at the same index is
            // unlocked, so the game's own tracking decides it.
            if (CustomAchievementsManager.customAchievements[30].isUnlocked && !this.gpAchievement[30].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_30", 30);
			}

			break;
		case GPAchievementID.loseALevel3TimesInARow:
			if (Global.totalNoOfTimesLevelFailed >= this.gpAchievement[31].targetProgress && !this.gpAchievement[31].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_31", 31);
			}
			break;
		case GPAchievementID.complete30LevelsWithoutBurningDishInARow:
			if (Global.noOfLevelClearedWithoutBurningDishInARow >= this.gpAchievement[32].targetProgress && !this.gpAchievement[32].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_32", 32);
			}
			break;
		case GPAchievementID.collect10GemsFromDailyRewards:
			if (Global.totalGemsCollectedFromDailReward >= this.gpAchievement[33].targetProgress && !this.gpAchievement[33].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_33", 33);
			}
			break;
		case GPAchievementID.completeWithoutMakingAnyOfMainDish:
            if (MenuSystem.instance.CurrentStateID == StateID.InGameState && !Global.isMainDishMadeInKitchen && !this.gpAchievement[34].isUnlocked)
			{
			}

			break;
		case GPAchievementID.spent50000CoinsOnUpgrades:
            if (Global.totalCoinsSpent >= this.gpAchievement[35].targetProgress && !this.gpAchievement[35].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_35", 35);
			}

			break;
		case GPAchievementID.serve5000Customers:
			if (Global.totalNoOfCustomersServed >= this.gpAchievement[36].targetProgress && !this.gpAchievement[36].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_36", 36);
			}
			break;
		case GPAchievementID.serve3000Drinks:
			if (Global.totalNoOfDrinksServed >= this.gpAchievement[37].targetProgress && !this.gpAchievement[37].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_37", 37);
			}
			break;
		case GPAchievementID.completeAllLevelInPizzaStreetWith3Stars:
            if (Global.levelAllStars.ContainsKey(1) && Global.levelAllStars[1].Count >= this.gpAchievement[38].targetProgress && !this.gpAchievement[38].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_38", 38);
			}

			break;
		case GPAchievementID.unlock1AdditionalLocation:
            // From here on, entries tied to CustomAchievementsManager read that list one index
            // lower than their own. For example, entry 39 follows custom entry 38 and entry 59
            // follows custom entry 58.
            if (!this.gpAchievement[39].isUnlocked && CustomAchievementsManager.customAchievements[38].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_39", 39);
			}
			break;
		case GPAchievementID.buy6Speakers:
			if (Global.totalNooFSpeakersOwned >= this.gpAchievement[40].targetProgress && !this.gpAchievement[40].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_40", 40);
			}
			break;
		case GPAchievementID.throwAwayFood:
            if (!this.gpAchievement[41].isUnlocked && CustomAchievementsManager.customAchievements[40].isUnlocked)
			{
				// The ID string and the index are passed separately. The string goes to the
				// platform and the index picks which local entry gets its flags, so they need not
				// carry the same number.
				AddAchievement("ACHIEVEMENT_ID_07", 41);
			}

			break;
		case GPAchievementID.leaveBurntMeal:
            if (Global.leaveBurntMealMoreThanAMinute && !this.gpAchievement[42].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_42", 42);
			}

			break;
		case GPAchievementID.spend200000CoinsOnUpgrades:
            // The goal here comes from the custom entry's targetProgress at index 42, not from
            // this entry's own value, so changing gpAchievement[43].targetProgress does not affect
            // this check.
            if (Global.totalCoinsSpent >= CustomAchievementsManager.customAchievements[42].targetProgress && !this.gpAchievement[43].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_43", 43);
			}

			break;
		case GPAchievementID.earn1000000Coins:
            if (Global.totalCoinsEarnedThroughoutTheGame >= CustomAchievementsManager.customAchievements[43].targetProgress && !this.gpAchievement[44].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_44", 44);
			}

			break;
		case GPAchievementID.earn5000CoinsForCompletedMissions:
            if (Global.totalCoinsCollectedByCompletingTask >= CustomAchievementsManager.customAchievements[44].targetProgress && !this.gpAchievement[45].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_45", 45);
			}

			break;
		case GPAchievementID.fullyUpgradeThreeFoodTrucks:
            if (!this.gpAchievement[46].isUnlocked && CustomAchievementsManager.customAchievements[45].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_46", 46);
			}

			break;
		case GPAchievementID.earn500XpFromSingleUpgrade:
            if (!this.gpAchievement[47].isUnlocked && CustomAchievementsManager.customAchievements[46].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_47", 47);
			}

			break;
		case GPAchievementID.Spend2000diamonds:
			if (Global.totalGemsSpent >= this.gpAchievement[48].targetProgress && !this.gpAchievement[48].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_48", 48);
			}
			break;
		case GPAchievementID.Earn100000tips:
			if (Global.totalTipsEarned >= this.gpAchievement[49].targetProgress && !this.gpAchievement[49].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_49", 49);
			}
			break;
		case GPAchievementID.CompleteAllLevelsInTexMexStreetWith3Stars:
			if (Global.levelAllStars.ContainsKey(2) && Global.levelAllStars[2].Count >= this.gpAchievement[50].targetProgress && !this.gpAchievement[50].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_50", 50);
			}
			break;
		case GPAchievementID.CompleteAllLevelsInBakerStreetWith3Stars:
			if (Global.levelAllStars.ContainsKey(3) && Global.levelAllStars[3].Count >= this.gpAchievement[51].targetProgress && !this.gpAchievement[51].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_51", 51);
			}
			break;
		case GPAchievementID.CompleteAllLevelsinSandwichStreetWith3Stars:
            if (!this.gpAchievement[55].isUnlocked && CustomAchievementsManager.customAchievements[54].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_52", 55);
			}

			break;
		case GPAchievementID.Earn10000CoinsForCompletedMissions:
            if (!this.gpAchievement[53].isUnlocked && CustomAchievementsManager.customAchievements[52].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_34", 53);
			}

			break;
		case GPAchievementID.FullyUpgradeFiveFoodTrucks:
            if (!this.gpAchievement[54].isUnlocked && CustomAchievementsManager.customAchievements[53].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_41", 54);
			}

			break;
		case GPAchievementID.Complete200Levels:
            if (!this.gpAchievement[52].isUnlocked && CustomAchievementsManager.customAchievements[51].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_19", 52);
			}

			break;
		case GPAchievementID.CompleteAllLevelsInAsianStreetWith3Stars:
            if (!this.gpAchievement[56].isUnlocked && CustomAchievementsManager.customAchievements[55].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_54", 56);
			}

			break;
		case GPAchievementID.Complete250LevelsWith3Stars:
            if (!this.gpAchievement[57].isUnlocked && CustomAchievementsManager.customAchievements[56].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_55", 57);
			}

			break;
		case GPAchievementID.fullyUpgradeSevenFoodTrucks:
            if (!this.gpAchievement[58].isUnlocked && CustomAchievementsManager.customAchievements[57].isUnlocked)
			{
				this.AddAchievement("ACHIEVEMENT_ID_56", 58);
			}

			break;
		case GPAchievementID.unlock6AdditionalLocation:
            if (!this.gpAchievement[59].isUnlocked && CustomAchievementsManager.customAchievements[58].isUnlocked)
			{
				AddAchievement("ACHIEVEMENT_ID_57", 59);
			}
			break;
		}
	}

	/// <summary>
	/// Reports 100 percent progress, which the Social API treats as full completion. Nothing is
	/// sent or saved unless there is an internet connection and a signed-in local user.
	/// </summary>
	public void AddAchievement(string achievementID, int index)
	{
		if (MenuSystem.CheckInternetConnection() && Social.localUser.authenticated)
		{
            Social.ReportProgress(achievementID, 100.0, delegate(bool success)
              {
                  // Both flags are set only when the platform reports success; on failure the
                  // entry stays locked and can be reported on a later check.
                  if (success)
                  {
                      this.gpAchievement[index].isReported = true;
                      this.gpAchievement[index].isUnlocked = true;
                  }
              });

            // The save writes the flags as they stand when it runs, whether or not the callback
            // above has already set them.
            this.SaveGPAchievements();
		}
	}

	/// <summary>
	/// Runs CheckGPAchievement for every integer from 0 to gpAchievement.Length - 1, cast to
	/// GPAchievementID, so an id is rechecked only if its numeric value falls within that range.
	/// </summary>
	public void AddAchivementAgain()
	{
		for (int i = 0; i < this.gpAchievement.Length; i++)
		{
			this.CheckGPAchievement((GPAchievementID)i);
		}
	}

	public void ReportAllAchievement()
	{
		if (Social.localUser.authenticated)
		{
			for (int i = 0; i < this.gpAchievement.Length; i++)
			{
				if (this.gpAchievement[i].isUnlocked && !this.gpAchievement[i].isReported)
				{
					string achievementID = this.gpAchievement[i].achievementID;
				}
			}
		}
		// Saving happens whether or not the local user is signed in.
		this.SaveGPAchievements();
	}

	/// <summary>
	/// Each entry gets two bool keys made from a fixed prefix and its array index; for example,
	/// entry 3 writes GPAchievementisUnlocked3 and GPAchievementisReported3. Reordering the array
	/// would attach saved flags to different achievements.
	/// </summary>
	public void SaveGPAchievements()
	{
		for (int i = 0; i < this.gpAchievement.Length; i++)
		{
			PlayerPrefsX.SetBool("GPAchievementisUnlocked" + i, this.gpAchievement[i].isUnlocked);
			PlayerPrefsX.SetBool("GPAchievementisReported" + i, this.gpAchievement[i].isReported);
		}
	}

	/// <summary>
	/// Missing keys load as false, so with no saved data every entry starts locked and unreported.
	/// </summary>
	public void LoadGPAchievements()
	{
		for (int i = 0; i < this.gpAchievement.Length; i++)
		{
			this.gpAchievement[i].isUnlocked = PlayerPrefsX.GetBool("GPAchievementisUnlocked" + i, false);
			this.gpAchievement[i].isReported = PlayerPrefsX.GetBool("GPAchievementisReported" + i, false);
			if (Global.isCheatEnabled)
			{
				// In cheat mode the inspector cheatValue replaces the goal for this session. Only
				// the flags are saved, so the swapped targets are never written back.
				this.gpAchievement[i].targetProgress = this.gpAchievement[i].cheatValue;
			}
		}
	}

	public void ShowAchievementsUI()
	{
		// No achievement screen is shown while the bubble tea onboarding flag is on.
		if (CitySelectionState.instance.isbubbleTeaOnboardingEnabled)
		{
			return;
		}
		// The friend sorter is reset to its current index before opening, but only while sorting
		// is active in the city selection state.
		if (FacebookFriendDisplaySorter.instance.isSort && MenuSystem.instance.CurrentStateID == StateID.CitySelectionState)
		{
			FacebookFriendDisplaySorter.instance.ReSet(FacebookFriendDisplaySorter.instance.currentIndex);
		}
		GooglePlayServices.instance.DisplayAchievement();
	}
}
