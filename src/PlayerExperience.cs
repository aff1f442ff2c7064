/*
 * Tracks the player's experience points and level in PlayerPrefs, and turns them into rewards and
 * HUD updates. CalculatePlayerExperience reads the level and XP, grants at most one level-up per
 * call from the UpgradeManager.playerXP tables, then refreshes the level text, reward labels,
 * unlock panel, analytics and achievements. It also loads the in-memory Target that SetHUDValue
 * and the PlayerXPProgressBar coroutine divide by, so it must run before either of them.
 * ParseRefillCost is separate: it reads a JSON config and writes refill and waiting-time values
 * into UpgradeManager and KitchenManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public static class PlayerExperience
{
	/// <summary>
	/// Threshold for the current level, held only in memory; it is 0 until
	/// CalculatePlayerExperience loads it from the target table.
	/// </summary>
	static int target = 0;
	/// <summary>
	/// Set to true whenever CalculatePlayerExperience loads a target; nothing in this class clears
	/// or reads it.
	/// </summary>
	public static bool doUpdate;

	/// <summary>
	/// Experience earned toward the next level; it defaults to 0. The setter stores
	/// Global.Shuffle(value) rather than the raw number, so the "PX" key should only be read and
	/// written through this property.
	/// </summary>
	public static int PX
	{ //Player Experience
		get { return Global.GetSecureInt("PX", 0); }
		set { PlayerPrefs.SetInt("PX", Global.Shuffle(value)); }
	}

	/// <summary>
	/// Plain accessor for target; it is not persisted, so after a restart it is 0 until it is
	/// recalculated.
	/// </summary>
	public static int Target
	{
		get { return target; }
		set { target = value; }
	}

	/// <summary>
	/// Current level, 1-based with a default of 1, which is why the reward and target tables are
	/// indexed with PL - 1. It is stored shuffled, like PX.
	/// </summary>
	public static int PL
	{ //Player Level
		get { return Global.GetSecureInt("PL", 1); }
		set { PlayerPrefs.SetInt("PL", Global.Shuffle(value)); }
	}

	/// <summary>
	/// Target of the level most recently completed, saved on each level-up; before any level-up it
	/// falls back to UpgradeManager.playerXP.initialTarget.
	/// </summary>
	public static int lastTarget
	{
		get { return Global.GetSecureInt("lastTarget", UpgradeManager.playerXP.initialTarget); }
		set { PlayerPrefs.SetInt("lastTarget", Global.Shuffle(value)); }
	}

	/// <summary>
	/// Checks for one level-up and refreshes every XP-related display. The catch below swallows any
	/// exception, so a missing UI reference or an out-of-range table index ends the method silently
	/// and skips all later steps, including the HUD text and achievement checks.
	/// </summary>
	public static void CalculatePlayerExperience()
	{
		try
		{
			int XpLevel = PL;

			// Levels below the table length use their own row (index PL - 1), and higher levels
			// reuse the last row. The test uses rewardedCoins.Length while the else branch indexes
			// by target.Length, so the tables must be the same length. With 30 rows, levels 1 to
			// 29 read their own row and levels 30 and above read row 29, which for level 30 is the
			// same row either way.
			if (XpLevel < UpgradeManager.playerXP.rewardedCoins.Length)
			{
				Target = UpgradeManager.playerXP.target[XpLevel - 1];
				doUpdate = true;
				// Only one level-up happens per call: with a target of 100 and PX of 250, PX
				// becomes 150 and PL rises by one, and the remaining 150 is tested against the
				// next target only on a later call.
				if (PX >= Target)
				{
					// The excess over the target carries into the new level instead of being reset
					// to zero.
					PX -= Target;

					// Rewards go both to the lifetime totals and to the spendable balances
					// GameManager.TC and TG.
					Global.totalCoinsEarnedThroughoutTheGame += UpgradeManager.playerXP.rewardedCoins[XpLevel - 1];
					Global.totalGemsEarnedThroughoutTheGame += UpgradeManager.playerXP.rewardedGolds[XpLevel - 1];

					GameManager.TC += UpgradeManager.playerXP.rewardedCoins[XpLevel - 1];
					GameManager.TG += UpgradeManager.playerXP.rewardedGolds[XpLevel - 1];

					// Saved before PL is incremented, so it records the target just completed.
					lastTarget = Target;
					PL++; //Increasing the player level
					// These Global fields are the payload of the currency_sourced event and must
					// be filled before it is sent. sourceName is built after PL++, so moving from
					// level 4 to level 5 reports "Level 5".
					Global.sourceType = "Player Level Up Reward";
					Global.gcSourced = (UpgradeManager.playerXP.rewardedCoins[XpLevel - 1]).ToString();
					Global.pcSourced = (UpgradeManager.playerXP.rewardedGolds[XpLevel - 1]).ToString();
					Global.gcSourcedDouble = (UpgradeManager.playerXP.rewardedCoins[XpLevel - 1]);
					Global.pcSourcedDouble = (UpgradeManager.playerXP.rewardedGolds[XpLevel - 1]);
					Global.sourceName = "Level " + PL;
					Global.offerID = "null";
					Global.pitchResult = "null";
					Global.pitchID = "null";
					Global.monetizedGCCollection = Global.monetizedGCCollection + (UpgradeManager.playerXP.rewardedCoins[XpLevel - 1]);
					Global.monetizedPCCollection = Global.monetizedPCCollection + (UpgradeManager.playerXP.rewardedGolds[XpLevel - 1]);
					AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

					// XpLevel still holds the level before the increment, so this reloads the
					// target just passed; the PX / Target text set below shows that value until
					// the next call loads the new level's target.
					Target = UpgradeManager.playerXP.target[XpLevel - 1];

					//Enabling level up UI
					Global.isPlayerLevelUp = true;
				}
			}
			else
			{
				// Past the end of the table, every further level costs and pays the same as the
				// last row, and the level keeps rising.
				int size = UpgradeManager.playerXP.target.Length;
				Target = UpgradeManager.playerXP.target[size - 1];
				doUpdate = true;
				if (PX >= Target)
				{

					PX -= Target;

					Global.totalCoinsEarnedThroughoutTheGame += UpgradeManager.playerXP.rewardedCoins[size - 1];
					Global.totalGemsEarnedThroughoutTheGame += UpgradeManager.playerXP.rewardedGolds[size - 1];

					GameManager.TC += UpgradeManager.playerXP.rewardedCoins[size - 1];
					GameManager.TG += UpgradeManager.playerXP.rewardedGolds[size - 1];

					lastTarget = Target;
					PL++;
					// Same last-row target again, since the table has no entry beyond it.
					Target = UpgradeManager.playerXP.target[size - 1];
					//Enabling level up UI
					Global.isPlayerLevelUp = true;
					Global.sourceType = "Player Level Up Reward";
					Global.gcSourced = (UpgradeManager.playerXP.rewardedCoins[size - 1]).ToString();
					Global.pcSourced = (UpgradeManager.playerXP.rewardedGolds[size - 1]).ToString();
					Global.gcSourcedDouble = (UpgradeManager.playerXP.rewardedCoins[size - 1]);
					Global.pcSourcedDouble = (UpgradeManager.playerXP.rewardedGolds[size - 1]);
					Global.sourceName = "Level " + PL;
					Global.offerID = "null";
					Global.pitchResult = "null";
					Global.pitchID = "null";
					Global.monetizedGCCollection = Global.monetizedGCCollection + (UpgradeManager.playerXP.rewardedCoins[size - 1]);
					Global.monetizedPCCollection = Global.monetizedPCCollection + (UpgradeManager.playerXP.rewardedGolds[size - 1]);
					AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
				}
			}

			// Re-read so that the displays below show the level after any increment.
			XpLevel = PL;

			//Set Player Level Text
			MainMenuState.instance.playerLevelText.text = XpLevel.ToString();

			// At level 1 nothing has been completed, so the level-up reward texts and the unlock
			// panel are left untouched.
			if (XpLevel > 1)
			{
				//Handles buffer overflow
				if (XpLevel <= UpgradeManager.playerXP.rewardedCoins.Length)
				{
					// Index XpLevel - 2 is the row of the level just completed: at level 5 it
					// shows row 3, the reward paid when leaving level 4.
					MainMenuState.instance.levelUpCoinRewardText.text = UpgradeManager.playerXP.rewardedCoins[XpLevel - 2].ToString();
					MainMenuState.instance.levelUpGoldRewardText.text = UpgradeManager.playerXP.rewardedGolds[XpLevel - 2].ToString();
					MainMenuState.instance.levelUpCoinRewardTextCityUnlock.text = UpgradeManager.playerXP.rewardedCoins[XpLevel - 2].ToString();
					MainMenuState.instance.levelUpGoldRewardTextCityUnlock.text = UpgradeManager.playerXP.rewardedGolds[XpLevel - 2].ToString();
				}
				else
				{
					// Levels beyond the table show the last row, matching what the level-up branch
					// paid.
					int size = UpgradeManager.playerXP.target.Length;
					MainMenuState.instance.levelUpCoinRewardText.text = UpgradeManager.playerXP.rewardedCoins[size - 1].ToString();
					MainMenuState.instance.levelUpGoldRewardText.text = UpgradeManager.playerXP.rewardedGolds[size - 1].ToString();
					MainMenuState.instance.levelUpCoinRewardTextCityUnlock.text = UpgradeManager.playerXP.rewardedCoins[size - 1].ToString();
					MainMenuState.instance.levelUpGoldRewardTextCityUnlock.text = UpgradeManager.playerXP.rewardedGolds[size - 1].ToString();
				}
				//set common data for all unlock UIs

				//set city unlock Ui
				MainMenuState.instance.unlockScreenImage2.SetActive(false);
				// Together with hiding the second image, this puts the panel back in its default
				// layout on each call, with the main image at x = 0. Cases 4 and 8 to 10 move it
				// to x = -100 and show an extra image; without this reset, that layout would carry
				// into later levels.
				MainMenuState.instance.unlockScreenImage.transform.localPosition = new Vector3(0, MainMenuState.instance.unlockScreenImage.transform.localPosition.y, MainMenuState.instance.unlockScreenImage.transform.localPosition.z);

				// Picks the unlock-panel content for the current level. It runs on every call, not
				// just the call that levelled up, so the text and sprite are rebuilt each time;
				// levels above 34 match no case and keep whatever the panel last held. In the
				// Arabic branches the string goes through ArabicFixer.Fix, and a MiddleLeft
				// alignment is flipped to MiddleRight; nothing here flips it back.
				switch (XpLevel)
				{
					case 0:
					case 1:
					case 2:
						break;

					case 3:
						// Stamps the offer trigger time with the local time as a culture-formatted
						// string. Because the switch runs on every call, this is rewritten on each
						// call at level 3 while both conditions hold.
						if (!PitchSystem.IsStarterPackTimerEnded && !PitchSystem.IsOfferAvailable)
						{
							Global.OfferTriggerTime = DateTime.Now.ToString();

						}
						break;

					case 4:
						// The cruise object is shown only by the casino case, so most of the city
						// cases hide it.
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[1] + "\n" + Localization.Get("city7Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[1] + "\n" + Localization.Get("city7Available");
						}
						// In each case the sprite index matches the unlockCityExperienceLevel
						// index: 1 here, then 2, 3, 4 and 5, then 8, 7, 9 and up to 13. So levels
						// 22 to 26 use entry 8, and levels 27 to 28 use entry 7.
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[1];
						// Shifted left to make room for the second image shown next, with its
						// first child enabled.
						MainMenuState.instance.unlockScreenImage.transform.localPosition = new Vector3(-100f, MainMenuState.instance.unlockScreenImage.transform.localPosition.y, MainMenuState.instance.unlockScreenImage.transform.localPosition.z);
						MainMenuState.instance.unlockScreenImage2.SetActive(true);
						MainMenuState.instance.unlockScreenImage2.transform.GetChild(0).gameObject.SetActive(true);
						break;
					case 5:
					case 6:
					case 7:
						// With the casino disabled, levels 5 to 7 change nothing else, so the
						// panel keeps the reset layout and whatever text and sprite it held
						// before.
						if (Global.isCasinoEnabled)
						{
							if (Global.oldLanguageSelected == "Arabic")
							{
								MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCasinoExperienceLevel + "\n" + Localization.Get("partyBusAvailable"), false, false);
								if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
									MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
							}
							else
							{
								MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCasinoExperienceLevel + "\n" + Localization.Get("partyBusAvailable");
							}
							MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockCasinoImage;
							if (!MainMenuState.instance.cruiseRoyalObject.activeSelf)
							{
								MainMenuState.instance.cruiseRoyalObject.SetActive(true);
							}
							// The cruise object is shown here with its text cleared.
							MainMenuState.instance.cruiseRoyalTextText.text = string.Empty;
						}
						break;
					case 8:
					case 9:
					case 10:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						// The message depends on whether city slot 14 is unlocked. Only the locked
						// case moves the image left and shows the third image; both cases use
						// sprite 2.
						if (!Global.citiesUnlocked[14])
						{
							if (Global.oldLanguageSelected == "Arabic")
							{
								MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[2] + "\n" + Localization.Get("city7AvailableNew"), false, false);
								if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
									MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
							}
							else
							{
								MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[2] + "\n" + Localization.Get("city7AvailableNew");
							}
							MainMenuState.instance.unlockScreenImage.transform.localPosition = new Vector3(-100f, MainMenuState.instance.unlockScreenImage.transform.localPosition.y, MainMenuState.instance.unlockScreenImage.transform.localPosition.z);
							MainMenuState.instance.unlockScreenImage3.SetActive(true);
						}
						else
						{
							if (Global.oldLanguageSelected == "Arabic")
							{
								MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[2] + "\n" + Localization.Get("city3Available"), false, false);
								if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
									MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
							}
							else
							{
								MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[2] + "\n" + Localization.Get("city3Available");
							}
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[2];
						break;
					case 11:
					case 12:
					case 13:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[3] + "\n" + Localization.Get("city4Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[3] + "\n" + Localization.Get("city4Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[3];
						break;
					case 14:
					case 15:
					case 16:
					case 17:
					case 18:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[4] + "\n" + Localization.Get("city5Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[4] + "\n" + Localization.Get("city5Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[4];
						break;
					case 19:
					case 20:
					case 21:
						// Unlike the neighbouring cases, levels 19 to 26 leave cruiseRoyalObject
						// as it is.
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[5] + "\n" + Localization.Get("city6Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[5] + "\n" + Localization.Get("city6Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[5];
						break;
					case 22:
					case 23:
					case 24:
					case 25:
					case 26:
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[8] + "\n" + Localization.Get("city9Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[8] + "\n" + Localization.Get("city9Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[8];
						break;
					case 27:
					case 28:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[7] + "\n" + Localization.Get("city8Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[7] + "\n" + Localization.Get("city8Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[7];
						break;
					case 29:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[9] + "\n" + Localization.Get("city10Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[9] + "\n" + Localization.Get("city10Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[9];
						break;
					case 30:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[10] + "\n" + Localization.Get("city11Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[10] + "\n" + Localization.Get("city11Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[10];
						break;
					case 31:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[11] + "\n" + Localization.Get("city12Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[11] + "\n" + Localization.Get("city12Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[11];
						break;
					case 32:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[12] + "\n" + Localization.Get("city13Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[12] + "\n" + Localization.Get("city13Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[12];
						break;
					case 33:
					case 34:
						if (MainMenuState.instance.cruiseRoyalObject.activeSelf)
						{
							MainMenuState.instance.cruiseRoyalObject.SetActive(false);
						}
						if (Global.oldLanguageSelected == "Arabic")
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[13] + "\n" + Localization.Get("city14Available"), false, false);
							if (MainMenuState.instance.playerLevelTextCityUnlock.alignment == TextAnchor.MiddleLeft)
								MainMenuState.instance.playerLevelTextCityUnlock.alignment = TextAnchor.MiddleRight;
						}
						else
						{
							MainMenuState.instance.playerLevelTextCityUnlock.text = Localization.Get("youReachedXpLvl") + " " + Global.unlockCityExperienceLevel[13] + "\n" + Localization.Get("city14Available");
						}
						MainMenuState.instance.unlockScreenImage.sprite = MainMenuState.instance.unlockScreenSprite[13];
						break;
				}
			}

			// Runs once per save: the flag is set as soon as the level reaches the casino unlock
			// level, whether or not the event below is sent. seg_container[21] guards the event
			// separately. It and seg_temp_container[21] are set true before the event goes to the
			// analytics manager and, by its enum name, to the SDK tracker.
			if (Global.Slot_FtueSlotMachineUnlockPopUpShown == false && XpLevel >= Global.unlockCasinoExperienceLevel)
			{
				Global.Slot_FtueSlotMachineUnlockPopUpShown = true;
				if (Global.seg_container[21] == false)
				{
					Global.seg_container[21] = true;
					Global.seg_temp_container[21] = true;
					AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.Seg_party_bus_unlocked);
					DravaRio.DravaRioSDK.Instance.TrackCustomEvent(AnalyticsManager.AnalyticsEventName.Seg_party_bus_unlocked.ToString(), null, true);
				}
			}


			//set the xp level in main-menu hud
			MainMenuState.instance.menuHudPlayerXpLevel.text = XpLevel.ToString();
			//set the xp level in chef hud
			if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
			{
				MainMenuState.instance.inGameHudPlayerXpLevel.text = XpLevel.ToString();
			}

			//set the xp progress no main menu hud
			MainMenuState.instance.menuHudPlayerXpCurrentProgress.text = PX + " / " + Target;
			//set the xp progress no chef hud
			if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
			{
				MainMenuState.instance.inGameHudPlayerXpCurrentProgress.text = PX + " / " + Target;
			}

			//Check achievements if needed should not display in Main Menu or CitySelection State
			if (MenuSystem.instance.CurrentStateID != StateID.MainMenuState && MenuSystem.instance.CurrentStateID != StateID.CitySelectionState)
			{
				// Loaded first; then the three level milestones are checked in turn.
				CustomAchievementsManager.LoadCustomAchievements();
				CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.reachExperienceLevel10);
				CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.reachExperienceLevel20);
				CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.reachExperienceLevel30);
			}

			// Shows the reward for finishing the current level, from row XpLevel - 1: at level 5
			// that is row 4, the row paid when the level reaches 6. Beyond the table it shows the
			// last row, as the level-up branch would pay.
			if (XpLevel <= UpgradeManager.playerXP.rewardedCoins.Length)
			{
				MainMenuState.instance.nextLevelRewardCoinAmount.text = UpgradeManager.playerXP.rewardedCoins[XpLevel - 1].ToString();
				MainMenuState.instance.nextLevelRewardGemAmount.text = UpgradeManager.playerXP.rewardedGolds[XpLevel - 1].ToString();
			}
			else
			{
				int size = UpgradeManager.playerXP.target.Length;
				MainMenuState.instance.nextLevelRewardCoinAmount.text = UpgradeManager.playerXP.rewardedCoins[size - 1].ToString();
				MainMenuState.instance.nextLevelRewardGemAmount.text = UpgradeManager.playerXP.rewardedGolds[size - 1].ToString();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Coroutine that animates the XP bars up to PX / Target. Progress is computed once and clamped
	/// to the range 0 to 1, so later XP changes do not affect a running animation.
	/// </summary>
	public static IEnumerator PlayerXPProgressBar()
	{
		float progress = Mathf.Clamp01((float)PX / (float)Target);
		//wait for 0.5s
		yield return new WaitForSeconds(0.5f);
		// Fills by 0.005 per frame, so going from 0.2 to 0.5 takes 60 frames and an empty-to-full
		// bar takes 200. It only moves upward: if the bar is already past the goal, as after a
		// level-up lowers PX, the loop is skipped and the assignment below snaps it down.
		while (MainMenuState.instance.menuHudPlayerXpProgressBar.fillAmount < progress)
		{
			MainMenuState.instance.menuHudPlayerXpProgressBar.fillAmount += 0.005f;
			if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
			{
				// The in-game bar gets the same step whatever its own fill is, and the assignment
				// after the loop corrects it.
				MainMenuState.instance.inGameHudPlayerXpProgressBar.fillAmount += 0.005f;
			}
			yield return new WaitForEndOfFrame();
		}
		MainMenuState.instance.menuHudPlayerXpProgressBar.fillAmount = progress;
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			MainMenuState.instance.inGameHudPlayerXpProgressBar.fillAmount = progress;
		}
		// Runs after the bars settle, followed by the platform achievement checks for the three
		// level milestones.
		MainMenuState.instance.UpdateTreasury();

		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.reachExperienceLevel10);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.reachExperienceLevel20);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.reachExperienceLevel30);
	}

	/// <summary>
	/// Sets the bars immediately, with no animation or clamping. Target must already be loaded by
	/// CalculatePlayerExperience, or the division is by 0.
	/// </summary>
	public static void SetHUDValue()
	{
		float progress = (float)PX / (float)Target;
		MainMenuState.instance.menuHudPlayerXpProgressBar.fillAmount = progress;
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			MainMenuState.instance.inGameHudPlayerXpProgressBar.fillAmount = progress;
		}
	}

	/// <summary>
	/// Reads the "Refill" array from a JSON config and applies its values: refill_count goes to
	/// UpgradeManager.maxSI2 and increase_waitingtime goes to KitchenManager.increaseWaitingTime,
	/// while refill_cost is matched but ignored. There is no catch, so a malformed string, a
	/// missing "Refill" key (the dictionary indexer throws) or non-integer text raises to the
	/// caller.
	/// </summary>
	public static void ParseRefillCost(string jsonString)
	{
		// MiniJSON returns a Dictionary<string, object> for a JSON object; any other top-level
		// value leaves dict null.
		var dict = Json.Deserialize(jsonString) as Dictionary<string, object>;

		List<object> Refill = new List<object>();
		if (dict["Refill"] != null)
		{
			Refill = dict["Refill"] as List<object>;
		}

		int x = 0;

		if (dict["Refill"] != null)
		{

			// Each array element is expected to be an object. Elements are applied in order, so a
			// later element overwrites values set by an earlier one.
			foreach (var m in Refill)
			{

				var item = m as Dictionary<string, object>;


				foreach (var m1 in item)
				{

					switch (m1.Key)
					{
						case "refill_cost":
							break;
						case "refill_count":
							// int.Parse on the value's string form; non-integer text throws
							// FormatException.
							UpgradeManager.maxSI2 = int.Parse(m1.Value.ToString());
							break;
						case "increase_waitingtime":
							// The comma-separated integers fill the array by position: "5,10,15"
							// sets indexes 0, 1 and 2 and leaves later slots unchanged. More
							// values than the array holds throws IndexOutOfRangeException.
							string[] s = m1.Value.ToString().Split(',');
							for (int i = 0; i < s.Length; i++)
							{
								KitchenManager.increaseWaitingTime[i] = int.Parse(s[i]);
							}
							break;
					}

				}
				x++;
			}
		}
	}
}
