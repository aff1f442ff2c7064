using System;
using System.Linq;
using CompleteProject;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// Progress and money outside the levels: upgrades, cities, the shop, settings reset, daily quests; in the game
	/// started as the host starts it.
	public class MetaTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		[Fact]
		public void IngredientUpgrade_TakesItsPriceAndSavesTheLevel_ButNotWithTooFewCoins()
		{
			Play.ToLevelMap(DataFolder, 0);
			// The map's upgrade button (LevelSelection), then a buy button of an ingredient row.
			MenuSystem.instance.changeState(StateID.UpgradeMenuState, true);
			UpgradeMenuState upgrades = MenuSystem.instance.GetComponent<UpgradeMenuState>();
			IngredientUpgrade[] rows = UpgradeManager.ingredientUpgardePerCity[0].ingredientUpgrade;
			int id = Array.FindIndex(rows, r => r.upgradeLevel < r.maxUpgradeLevel && r.upgradeCostCoins[r.upgradeLevel + 1] > 0 && r.upgradeCostGolds[r.upgradeLevel + 1] == 0);
			int level = rows[id].upgradeLevel;
			int price = rows[id].upgradeCostCoins[level + 1];

			GameManager.TC = price - 1;
			upgrades.OnIngredientsBuyClick(id);
			Assert.Equal(price - 1, GameManager.TC);
			Assert.Equal(level, rows[id].upgradeLevel);

			GameManager.TC = price + 7;
			upgrades.OnIngredientsBuyClick(id);
			Assert.Equal(7, GameManager.TC);
			Assert.Equal(level + 1, rows[id].upgradeLevel);

			// Kept across a restart.
			Engine.Reset();
			UpgradeManager.LoadUpgradeLevel();
			Assert.Equal(level + 1, UpgradeManager.ingredientUpgradeLevel[id]);
			Assert.Equal(level + 1, rows[id].upgradeLevel);
			Assert.Equal(7, GameManager.TC);
		}

		[Fact]
		public void CityUnlock_AtItsLevel_ShowsItsPrice_TakesItsCoinsAndGems_OpensItsStatScreen_AndIsSaved()
		{
			Play.ToMainMenu(DataFolder);
			Assert.False(Global.citiesUnlocked[1]);
			int coins = Global.unlockCityCoinsRequired[1], gems = Global.unlockCityGemsRequired[1];
			Assert.True(coins + gems > 0);
			PlayerExperience.PL = Global.unlockCityExperienceLevel[1];
			GameManager.TC = coins + 5;
			GameManager.TG = gems + 3;

			// The locked city's card: its popup shows the price and, the level reached, the green unlock button.
			Boot.Command("press CitySelectionState.OnSelectCity 1");
			CityUnlockInfoObjects popup = CitySelectionState.instance.cityUnlockInfoObjects;
			Assert.True(popup.cityLockedPopUp.activeSelf);
			Assert.Equal(coins.ToString(), popup.coinsForUnlock.text);
			Assert.Equal(gems.ToString(), popup.gemsForUnlock.text);
			Assert.Equal("More challenging levels await. Bake pizzas for a hungry crowd!", popup.cityInfo1.text);
			Assert.True(popup.unlockGreen.activeSelf);

			Boot.Command("press CitySelectionState.OnClickUnlockCityButton");
			Assert.True(Global.citiesUnlocked[1]);
			Assert.Equal(5, GameManager.TC);
			Assert.Equal(3, GameManager.TG);
			Assert.True(Boot.RunUntil(() => CitySelectionState.instance.stats.statScreen.activeInHierarchy, 2f), "stat screen");

			Engine.Reset();
			Global.citiesUnlocked[1] = false;
			Global.LoadCityDetails();
			Assert.True(Global.citiesUnlocked[1]);
			Assert.Equal(5, GameManager.TC);
		}

		/// The ice-cream city's level map (its trucks are balloons; its cake pops' upgrade row has a refill button) opens
		/// to its end: the upgrade buttons show once their tutorial is done.
		[Fact]
		public void IceCreamLevelMap_Opens_AndShowsItsUpgradeButtons()
		{
			Global.isUpgradeScreenOnBoardingDone = true;
			Play.ToLevelMap(DataFolder, 9);
			LevelSelection map = MenuSystem.instance.GetComponent<LevelSelection>();
			Assert.True(map.upgradeButton.activeSelf);
			Assert.True(map.exteriorUpgradeButton.activeSelf);
		}

		/// The ice-cream city's upgrade screen, its cake pops run out while the waffle city's cupcakes remain: the cake
		/// pops' row shows its gem refill price.
		[Fact]
		public void IceCreamUpgradeScreen_CakePopsRunOut_ShowsTheirRefillPrice()
		{
			Global.isUpgradeScreenOnBoardingDone = true;
			Play.ToLevelMap(DataFolder, 9);
			Global.CakePopUnlock = 1;
			Global.CakePopCount = 0;
			Global.CupCakeCount = UpgradeManager.maxCountCupcake;
			MenuSystem.instance.changeState(StateID.UpgradeMenuState, true);
			var price = MenuSystem.instance.GetComponent<UpgradeMenuState>().productUpgradeDetails[0].upgradeDetailsForProduct[3].gemForRefill;
			Assert.True(price.transform.parent.gameObject.activeSelf, "the refill price shown");
			Assert.Equal(UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[9].productUpgrade[3].upgradeLevel].ToString(), price.text);
		}

		[Fact]
		public void Challenge_JoinedForItsPrice_City1OpensOnTheChallengeMap_AndItsFirstLevelStarts()
		{
			Play.ToMainMenu(DataFolder);
			try
			{
				// This month's challenge is the first city's, begun today (as the server's config sets them).
				Global.cityIDForEnableChallenge = 0;
				Global.ChallengeTriggerTime = Global.ServerTime;
				Boot.Command("press SessionHandler.CheckChallengeOver");
				Assert.True(Global.isChallangeUnlocked[0]);
				Global.cityID = 0;
				Global.latestLevelUnlocked[0] = Global.Lfirebase_allproductUnlockedIncity[0] + 1;
				GameManager.TC = Global.challengeCoinCost[0] + 5;
				GameManager.TG = Global.challengeGemCost[0];
				// The challenge popup's participate button, then the stat screen's challenge button (after a city played from its Play button).
				Boot.Command("press CitySelectionState.OnClickPaticipate");
				Assert.True(Global.isChallengeEnabled[0]);
				Assert.Equal(5, GameManager.TC);
				// The city's stat screen opens on the challenge's road: none of its levels has its star yet.
				Stat stats = CitySelectionState.instance.stats;
				Assert.True(Boot.RunUntil(() => stats.challangestatScreen.activeSelf, 2f), "the challenge's stat screen");
				Assert.Equal(stats.challangeStarImgGrey, stats.challangeStatRoadImg[Global.totalChallengeLevelsPerCity[0] - 1].sprite);
				CitySelectionState.isPlayButtonClicked = true;
				Assert.StartsWith("= ", Boot.Command("tap StatChallengeButton"));
				Assert.True(Boot.RunUntil(() => SceneManager.GetActiveScene().name == "City1" && Play.Screen() == StateID.LevelSelectionState
					&& !MenuSystem.isBackDisabled, 20f), "City1");
				Assert.True(MenuSystem.instance.GetComponent<LevelSelection>().levelSelectChallangeScreen.activeInHierarchy);

				Boot.Command("press LevelSelection.SelectLevel 0");
				Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState, 20f), "the challenge's level 1");
				Assert.Equal(1, Global.challangeLevelNumber);
			}
			finally { Global.isChallangeUnlocked[0] = Global.isChallengeEnabled[0] = false; }
		}

		/// The challenge's bar on the city map, begun 25 hours ago: 71 of its 96 hours are left, the whole days with them,
		/// and the hours since it began (for analytics) count the day too.
		[Fact]
		public void ChallengeBar_BegunADayAgo_ShowsTheDaysLeft()
		{
			Play.ToMainMenu(DataFolder);
			try
			{
				Global.cityIDForEnableChallenge = 0;
				Global.ChallengeTriggerTime = Convert.ToDateTime(Global.ServerTime).AddHours(-25).ToString();
				Boot.Command("press SessionHandler.CheckChallengeOver");
				Assert.True(Global.isChallangeUnlocked[0]);
				Boot.Command("press CitySelectionState.settingChallengeUI");
				Boot.RunUntil(() => false, 2f);
				Assert.Equal(71f / 96f, CitySelectionState.instance.stats.challangeTimerProgressBar.fillAmount, 2);
				Assert.Equal(25, CitySelectionState.timeFromChallengeUnlockedForAnalytic);
			}
			finally { Global.isChallangeUnlocked[0] = Global.isChallengeEnabled[0] = false; }
		}

		/// The main menu's weekly challenge pick with the seventh city (BBQ) unlocked: its eligibility event is kept in
		/// segment slot 23, as the code numbers it, and the pick runs through.
		[Fact]
		public void ChallengePick_WithTheSeventhCityUnlocked_KeepsItsSegmentSlot()
		{
			Play.ToMainMenu(DataFolder);
			PlayerExperience.PL = Global.unlockCityExperienceLevel[6];
			for (int i = 0; i <= 6; i++) Global.citiesUnlocked[i] = true;
			Global.cityIDForEnableChallenge = -1;
			Assert.StartsWith("= ", Boot.Command("press CitySelectionState.GetCityIDForEnableChallenge"));
			Assert.True(Global.seg_container[23]);
		}

		/// The party bus's trip tapped before the server's clock has come: no trip starts on the unset time, so none ends
		/// at once when the clock comes; tapped again then, the trip runs its hours.
		[Fact]
		public void PartyBus_ATripTappedBeforeTheServersTime_DoesNotEndAtOnceWhenTheTimeComes()
		{
			Play.ToMainMenu(DataFolder);
			Boot.Command("press CitySelectionState.OnClickCruiseRoyale");
			SessionHandler.instance.currentTimeFromServer = default(DateTime);
			Boot.Command("press CoinToGemConverter.ConvertCoinsToGems");
			Boot.Command("press SessionHandler.GetServerTime");
			Assert.True(Boot.RunUntil(() => SessionHandler.instance.currentTimeFromServer.Year > 1, 5f), "server time");
			Boot.RunUntil(() => false, 2f);
			Assert.False(CoinToGemConverter.CanClaimConvertedReward);

			Boot.Command("press CoinToGemConverter.ConvertCoinsToGems");
			Boot.RunUntil(() => false, 2f);
			Assert.True(CoinToGemConverter.IsCoolDownPeriodOn);
			Assert.False(CoinToGemConverter.CanClaimConvertedReward);
		}

		[Fact]
		public void ShopCoinPack_UnpaidCreditsNothing_APaidOneCreditsThePack()
		{
			Play.ToMainMenu(DataFolder);
			Assert.True(Boot.RunUntil(() => Purchaser.storeController != null, 5f), "store");
			int pack = InAppPurchaseScript.purchaseValueForCoinPack[0].coins;
			Assert.True(pack > 0);

			// The shop's first coin pack button.
			InAppPurchaseScript shop = InAppPurchaseScript.instance;
			int purchases = Global.noOfPurchasesDone;
			Boot.Command("press InAppPurchaseScript.PurchaseCoinItem 0");
			Boot.RunUntil(() => false, 2f);
			Assert.Equal(purchases, Global.noOfPurchasesDone);
			Assert.Equal(PackRequested.Default, shop.packRequested);
			Assert.Equal(0, GameManager.TC);

			UnityPurchasing.ApproveNextPurchase(InAppPurchaseScript.SKU_coinpack1);
			Boot.Command("press InAppPurchaseScript.PurchaseCoinItem 0");
			Assert.True(Boot.RunUntil(() => GameManager.TC > 0, 10f), "paid " + shop.packRequested);
			Assert.Equal(pack, GameManager.TC);
			Assert.Equal(purchases + 1, Global.noOfPurchasesDone);
		}

		[Fact]
		public void MiniStorePack_APaidOneIsCredited()
		{
			Play.ToMainMenu(DataFolder);
			Assert.True(Boot.RunUntil(() => ServerControlPurchaser.serverControlStoreController != null && MiniStoreScript.coinsOne > 0, 5f), "mini store");
			int coins = MiniStoreScript.coinsOne;

			// The mini store's first offer button, paid at the store.
			UnityPurchasing.ApproveNextPurchase(Purchaser.Mini_Store_1);
			MiniStoreScript.instance.firstOffer.onClick.Invoke();
			Assert.True(Boot.RunUntil(() => GameManager.TC > 0, 10f), "not credited");
			Assert.Equal(coins, GameManager.TC);
		}

		/// The exterior upgrade screen asks the ad manager for its speed-up button: with no video loaded the disabled
		/// button's text tells the placement's reward. The ad manager is still live there (the capped TV check, off on
		/// the server, hides the free-gem button's group on the screen change, not the ad manager).
		[Fact]
		public void ExteriorSpeedUp_WithNoVideo_ShowsTheDisabledAdButton()
		{
			Play.ToLevelMap(DataFolder, 0);
			Boot.Command("press LevelSelection.OnClickLevelSelectionEvents 5");
			AdManager.itemSelectedForExterior = -1;
			Assert.True(Global.isAdEnabledFromServer);
			Assert.Equal("= 1", Boot.Command("press AdManager.CheckAdStatus Exterior_Upgrade_Speedup").Trim());
			Assert.Equal("Watch a video to speed up by 50%", AdManager.instance.exteriorUpgradeSpeedupObjects.rewardInfoTextForDisableButton.text);
		}

		/// A free pack taken in the store clears the first city's store mission; its row's claim button on the missions
		/// tab pays the mission's coins, once.
		[Fact]
		public void StoreFreePack_ClearsTheStoreMission_WhoseClaimPaysItsCoins()
		{
			Play.ToLevelMap(DataFolder, 0);
			Boot.Command("press StoreMenuState.OnClickStoreState");
			int coins = GameManager.TC;
			Boot.Command("press StoreMenuState.FreeRewardSelector 2");
			Assert.Equal(coins + StoreMenuState.instance.freePackCoinValues[2], GameManager.TC);
			NewMissionManager.MissionUI mission = NewMissionManager._newMissionLIst[0][2];
			Assert.True(mission.isUnlocked);

			// Back to the map, its achievements button, the missions tab, the mission's claim button.
			Boot.Command("press StoreMenuState.OnBack");
			Boot.Command("press LevelSelection.OnClickLevelSelectionEvents 4");
			Boot.Command("press AchievementsState.OnClickAchievementCategoryType 2");
			UIForAchievement row = UnityEngine.Object.FindObjectsOfType<UIForAchievement>()
				.First(r => r.achievementUI.id == 2 && r.transform.parent.parent == MenuSystem.instance.GetComponent<AchievementsState>().missionGrid);
			coins = GameManager.TC;
			row.OnClickClaim();
			Assert.True(mission.isClaimed);
			Assert.True(Boot.RunUntil(() => GameManager.TC > coins, 5f), "not paid");
			Boot.RunUntil(() => false, 1f);
			Assert.Equal(coins + mission.coins, GameManager.TC);
		}

		[Fact]
		public void SettingsReset_WipesProgress_ButKeepsPurchasesAndTheAcceptedAgreement()
		{
			Play.ToMainMenu(DataFolder);
			GameManager.TC = 500;
			Global.latestLevelUnlocked[0] = 5;
			Global.citiesUnlocked[1] = true;
			Global.SaveCityDetails();
			Global.noOfPurchasesDone = 2;
			int sessions = Global.SessionCount;

			// The reset popup's confirm button; the wipe follows under the closed cloud, then the game starts over: the
			// agreement stays accepted, and the guest login takes the player into the game again.
			Boot.Command("press SettingScript.OnClickResetConfirmEvent 0");
			Assert.True(Boot.RunUntil(() => SceneManager.GetActiveScene().name == "AgreementScene", 10f));
			Assert.True(Boot.RunUntil(() => ServerDataHandler.instance != null && ServerDataHandler.instance.facebookButtonParent.activeSelf, 20f), "sign-in");
			Boot.Command("press ServerDataHandler.GuestLogin");
			Assert.True(Boot.RunUntil(() => SceneManager.GetActiveScene().name == "City1", 30f), "the game");
			PlayerPrefs.Save();
			Engine.Reset();
			Global.LoadCityDetails();
			Assert.Equal(0, GameManager.TC);
			Assert.Equal(1, Global.latestLevelUnlocked[0]);
			Assert.False(Global.citiesUnlocked[1]);
			Assert.Equal(2, Global.noOfPurchasesDone);
			Assert.True(Global.IsAgreementPopUpShown);
			Assert.Equal(sessions, Global.SessionCount);
		}

		/// A player past level 7 who has not yet been shown the quests: the city map's hint points at the quest button,
		/// the panel's at a quest's go button; from then on the quests count play, and a finished one's claim pays it.
		[Fact]
		public void DailyQuest_TheOnboardingHints_LetTheQuestsCount_AndAFinishedOneIsClaimed()
		{
			Global.latestLevelUnlocked[0] = 8;
			Global.SaveCityDetails();
			PlayerPrefs.SetFloat("Player_Percentage_UserBase", 0.5f);
			Play.ToMainMenu(DataFolder);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestEnable, 10f), "the quest button's hint");
			Boot.Command("press DailyQuestUIHandler.OnClickShowUIButton");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestGoto, 3f), "the go button's hint");
			DailyQuestUIHandler.Instance.go_DailyQuestGrid.transform.GetChild(0).GetComponent<UIForDailyQuest>().OnGoToButtonClick();
			Assert.True(Global.isDailyQuestGeneralOnBoardingDone);

			// As the kitchens report the bills taken in a level; then the quest card's claim button.
			int index = DailyQuestManager.list_DailyQuest.FindIndex(q => q.mActivityType == e_Quest_Activity_Type.CoinsCollect);
			DailyQuest quest = DailyQuestManager.list_DailyQuest[index];
			DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(quest.m_iTarget, e_Quest_Activity_Type.CoinsCollect, false);
			Assert.True(quest.m_bIsCompleted);
			int coins = GameManager.TC;
			DailyQuestUIHandler.Instance.questUIObjects[index].GetComponent<UIForDailyQuest>().OnClaimQuestButtonClick();
			Boot.RunUntil(() => false, 1f);
			Assert.True(quest.m_bIsClaimed);
			Assert.Equal(coins + quest.m_iCoinRewards, GameManager.TC);
		}

		[Fact]
		public void DailyQuest_CoinsTakenInALevelAdvanceTheCoinsQuest_UntilItsTarget()
		{
			// A player past level 7 of the first city gets the day's quests (from the server's quest data).
			Global.latestLevelUnlocked[0] = 8;
			Global.SaveCityDetails();
			PlayerPrefsX.SetBool("isDailyQuestGeneralOnBoardingDone", true);
			PlayerPrefs.SetFloat("Player_Percentage_UserBase", 0.5f);
			Play.ToMainMenu(DataFolder);
			DailyQuest quest = DailyQuestManager.list_DailyQuest.Skip(3).FirstOrDefault(q => q.mActivityType == e_Quest_Activity_Type.CoinsCollect);
			Assert.NotNull(quest);
			int targetCount = PlayerPrefs.GetInt(quest.m_sPlayerPrefToChange, 1);
			// The city's card on the map opens its stat screen; its Play button leads to the city's levels.
			Boot.Command("press CitySelectionState.SetStatScreen 0");
			Assert.True(Boot.RunUntil(() => CitySelectionState.instance.stats.statScreen.activeInHierarchy, 2f), "stat screen");
			Assert.StartsWith("= ", Boot.Command("tap StatPlayButton"));
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelSelectionState, 20f), "level map");

			// As the kitchens report a bill taken from the counter.
			DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(quest.m_iTarget - 1, e_Quest_Activity_Type.CoinsCollect, false);
			Assert.Equal(quest.m_iTarget - 1, quest.m_iProgression);
			Assert.False(quest.m_bIsCompleted);
			DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(50, e_Quest_Activity_Type.CoinsCollect, false);
			Assert.True(quest.m_bIsCompleted);
			Assert.Equal(quest.m_iTarget, quest.m_iProgression);
			// The next quest for coins asks for more.
			Assert.Equal(targetCount + 1, PlayerPrefs.GetInt(quest.m_sPlayerPrefToChange, 1));
		}

		/// City1's day of red sauce pasta (cook, serve, serve to happy customers), played from its stat screen: the
		/// cooked sauce poured on a pasta cooks one; served to the customer who waits for it, it counts for the other two.
		[Fact]
		public void DailyQuest_ARedSaucePastaCookedAndServed_MovesTheCookServeAndHappyCustomerQuests()
		{
			Global.latestLevelUnlocked[0] = 8;
			Global.SaveCityDetails();
			Global.isExteriorUpgradeOnBoardingDone = true;
			PlayerPrefsX.SetBool("isDailyQuestGeneralOnBoardingDone", true);
			PlayerPrefs.SetFloat("Player_Percentage_UserBase", 0.5f);
			Play.ToMainMenu(DataFolder);
			DailyQuest[] quests = DailyQuestManager.list_DailyQuest.Take(3).ToArray();
			Assert.All(quests, q => Assert.Equal(1, q.m_iIngredientID));
			Boot.Command("press CitySelectionState.SetStatScreen 0");
			Assert.True(Boot.RunUntil(() => CitySelectionState.instance.stats.statScreen.activeInHierarchy, 2f), "stat screen");
			Boot.Command("tap StatPlayButton");
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelSelectionState && !MenuSystem.isBackDisabled, 20f), "level map");
			Boot.Command("press LevelSelection.SelectLevel 0");
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& (customer = Play.Ordering(0)) != null, 30f), "a customer ordering red sauce pasta");

			Boot.Command("tap Ingredient0_0");
			Boot.Command("tap Ingredient1_Raw0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 20f), "the sauce");
			Boot.Command("drag Ingredient1_Cooked0 Plate1");
			Assert.Equal(new[] { 1, 0, 0 }, quests.Select(q => q.m_iProgression));
			Boot.Command("drag Plate1 " + customer.name);
			Assert.Equal(new[] { 1, 1, 1 }, quests.Select(q => q.m_iProgression));
			// A pasta with its cheese put on before the sauce is cooked when the sauce goes on (the plate's last ingredient).
			ProductManager pasta = GameObject.Find("Plate1").transform.GetChild(0).GetComponent<ProductManager>();
			foreach (int id in new[] { 0, 2, 1 }) pasta.SetPlateItems(id);
			Assert.Equal(2, quests[0].m_iProgression);
		}
	}
}