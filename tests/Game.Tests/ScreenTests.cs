using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// The menus' side screens (daily reward, party bus, daily quests, achievements and missions, exterior upgrades, mini
	/// store), opened from their buttons in the game started as the host starts it.
	public class ScreenTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		[Fact]
		public void DailyReward_ANewDayPaysItsReward_TheClaimClosesThePopup_AndTheSameDayPaysNoMore()
		{
			// A player who started the calendar yesterday.
			PlayerPrefs.SetString("DateInitialized", DateTime.UtcNow.AddDays(-1).ToString());
			PlayerPrefs.SetString("LastTimeUserArrived", DateTime.UtcNow.AddDays(-1).ToString());
			Play.ToMainMenu(DataFolder);
			int reward = DailyRewardSystem.claimAmount[0].coins;
			Assert.Equal(1, DailyRewardSystem.userCurrentDayInGame);
			Assert.True(DailyRewardSystem.instance.dailyRewardPopUp.activeSelf);
			Assert.Equal(reward, GameManager.TC);

			// The popup's claim button.
			Boot.Command("press DailyRewardSystem.ClaimAmount");
			Assert.True(Boot.RunUntil(() => !DailyRewardSystem.instance.dailyRewardPopUp.activeSelf, 2f), "popup closed");
			Assert.True(DailyRewardSystem.isRewardClaimed);

			// Back the same day: no popup, nothing more.
			Play.Leave();
			Play.ToMainMenu(DataFolder);
			Assert.False(DailyRewardSystem.instance.dailyRewardPopUp.activeSelf);
			Assert.Equal(1, DailyRewardSystem.userCurrentDayInGame);
			Assert.Equal(reward, GameManager.TC);
		}

		[Fact]
		public void PartyBus_TheFreeTripEndsWhenItsHoursHavePassed_AndTheClaimPaysItsGems()
		{
			Play.ToMainMenu(DataFolder);
			// The bus on the city map, then the trip's button.
			Boot.Command("press CitySelectionState.OnClickCruiseRoyale");
			Assert.Equal(StateID.SlotMachineState, Play.Screen());
			CoinToGemConverter bus = CoinToGemConverter.instance;
			Boot.Command("press CoinToGemConverter.ConvertCoinsToGems");
			Assert.True(CoinToGemConverter.IsCoolDownPeriodOn);

			// The trip's hours pass on the server's clock.
			SessionHandler.instance.currentTimeFromServer = SessionHandler.instance.currentTimeFromServer.AddHours(bus.cooldownDurationInHrs);
			Assert.True(Boot.RunUntil(() => CoinToGemConverter.CanClaimConvertedReward, 3f), "trip ended");
			Assert.False(CoinToGemConverter.IsCoolDownPeriodOn);

			Assert.True(bus.gemsOffered > 0);
			Boot.Command("press CoinToGemConverter.ClaimCovertedGems");
			Assert.Equal(bus.gemsOffered, GameManager.TG);
			Assert.False(CoinToGemConverter.CanClaimConvertedReward);
		}

		[Fact]
		public void DailyQuests_TheQuestButtonShowsACardPerQuest_AndClosesBackToTheMap()
		{
			// A player past level 7 of the first city gets the day's quests.
			Global.latestLevelUnlocked[0] = 8;
			Global.SaveCityDetails();
			PlayerPrefsX.SetBool("isDailyQuestGeneralOnBoardingDone", true);
			PlayerPrefs.SetFloat("Player_Percentage_UserBase", 0.5f);
			Play.ToMainMenu(DataFolder);
			Assert.True(DailyQuestManager.list_DailyQuest.Count > 0);

			Boot.Command("press DailyQuestUIHandler.OnClickShowUIButton");
			Assert.Equal(StateID.QuestUIState, Play.Screen());
			DailyQuestUIHandler panel = DailyQuestUIHandler.Instance;
			Assert.Equal(DailyQuestManager.list_DailyQuest.Count, panel.questUIObjects.Count(o => o.activeInHierarchy));
			for (int i = 0; i < panel.questUIObjects.Length; i++)
				Assert.Equal(Localization.Get(DailyQuestManager.list_DailyQuest[i].m_strTitleKey), panel.questUIObjects[i].GetComponent<UIForDailyQuest>().questTitle.text);

			// The same button closes it once its clip has played.
			Boot.Command("wait 1");
			Boot.Command("press DailyQuestUIHandler.OnClickShowUIButton");
			Assert.Equal(StateID.CitySelectionState, Play.Screen());
		}

		[Fact]
		public void DailyQuests_AQuestsGoOnACitysLevelMap_ShowsTheStatScreen()
		{
			Global.latestLevelUnlocked[0] = 8;
			Global.SaveCityDetails();
			PlayerPrefsX.SetBool("isDailyQuestGeneralOnBoardingDone", true);
			PlayerPrefs.SetFloat("Player_Percentage_UserBase", 0.5f);
			Global.isExteriorUpgradeOnBoardingDone = true;
			Play.ToLevelMap(DataFolder, 0);
			Boot.Command("press DailyQuestUIHandler.OnClickShowUIButton");
			Assert.Equal(StateID.QuestUIState, Play.Screen());

			// The first card's Go: the stat screen of the quest's city (CitySelectionState.SetStatScreen).
			DailyQuestUIHandler.Instance.go_DailyQuestGrid.transform.GetChild(0).GetComponent<UIForDailyQuest>().OnGoToButtonClick();
			Assert.True(Boot.RunUntil(() => CitySelectionState.instance.stats.statScreen.activeSelf, 2f), "stat screen");
		}

		[Fact]
		public void Achievements_OpenOnTheMapAndInCity1_AndCity1sTutorialButtonLeadsToTheClaim()
		{
			Play.ToMainMenu(DataFolder);
			AchievementsState screen = MenuSystem.instance.GetComponent<AchievementsState>();
			Boot.Command("press CitySelectionState.OnClickCustomAchievementButton");
			Assert.Equal(StateID.AchievementState, Play.Screen());
			Boot.Command("press AchievementsState.OnClickAchievementCategoryType 2");
			Assert.True(screen.categories[2].activeSelf);
			Boot.Command("press AchievementsState.OnClickCloseButton");
			Assert.Equal(StateID.CitySelectionState, Play.Screen());

			// City1 after the first customer served: the map's hint points at the achievements button.
			Global.isAchievementOnBoardingDone = false;
			Global.totalNoOfCustomersServed = 1;
			CitySelectionState.instance.LoadLevelSelectionScreen();
			CitySelectionState.instance.LoadNextScene(0);
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelSelectionState, 20f), "level map");
			Assert.Equal(InGameBoardingIDs.achievementTapOnMissionBtn, OnBoarding.instance.currentBoardingID);
			screen = MenuSystem.instance.GetComponent<AchievementsState>();
			Boot.Command("press LevelSelection.OnClickLevelSelectionEvents 4");
			Assert.Equal(StateID.AchievementState, Play.Screen());
			Assert.True(screen.categories[1].activeSelf);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.achievementClaimBtn, 2f), "claim hint");

			// The rows' buttons wait for the hint; the first row's claim, as its listener calls it, ends the tutorial.
			AchievementUI row = screen.achievementUI[0];
			Assert.False(row.claimButtonObject.transform.GetChild(0).GetComponent<Button>().enabled);
			CustomAchievementsManager.instance.ClaimAchievements(0, row.claimButtonObject.transform, row.claimButtonObject.transform);
			Assert.True(Global.isAchievementOnBoardingDone);
			Assert.False(OnBoarding.instance.onBoardingPlaying);
			Assert.True(row.claimButtonObject.transform.GetChild(0).GetComponent<Button>().enabled);
			Boot.Command("press AchievementsState.OnClickAchievementCategoryType 2");
			Assert.True(screen.categories[2].activeSelf);
			Boot.Command("press AchievementsState.OnClickCloseButton");
			Assert.Equal(StateID.LevelSelectionState, Play.Screen());
		}

		[Fact]
		public void ExteriorUpgrade_ABoughtItemStartsItsTimer_AndInstantInstallInstallsItForGems()
		{
			Global.isExteriorUpgradeOnBoardingDone = true;
			Play.ToLevelMap(DataFolder, 0);
			InteriorUpgrade item = UpgradeManager.exteriorUpgradePerCity[0].interiorUpgrade[0];
			int coins = item.upgradeCostCoins[1], gems = item.speedUpCostGems[1];
			GameManager.TC = coins + 5;
			GameManager.TG = gems + 3;

			// The map's exterior button, an item, its buy button.
			Boot.Command("press LevelSelection.OnClickLevelSelectionEvents 5");
			Assert.Equal(StateID.ExteriorUpgradeState, Play.Screen());
			Boot.Command("press ExteriorUpgradeState.OnClickItemSelect 0");
			Boot.Command("press ExteriorUpgradeState.OnClickBuyItem");
			Assert.True(item.isUpgradeStarted);
			Assert.Equal(5, GameManager.TC);
			Assert.Equal(0, item.upgradeLevel);

			Boot.Command("press ExteriorUpgradeState.OnClickInstantInstall");
			Assert.False(item.isUpgradeStarted);
			Assert.Equal(1, item.upgradeLevel);
			Assert.Equal(3, GameManager.TG);
		}

		[Fact]
		public void ExteriorUpgradeTutorial_ToursTheScreen_ThenItsItemIsBoughtAndItsTimerStarts()
		{
			Play.ToLevelMap(DataFolder, 0);
			Global.isExteriorUpgradeOnBoardingDone = false;
			InteriorUpgrade item = UpgradeManager.exteriorUpgradePerCity[0].interiorUpgrade[0];
			GameManager.TC = item.upgradeCostCoins[1];

			Boot.Command("press LevelSelection.OnClickLevelSelectionEvents 5");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.buyExteriorUpgrades, 2f), "first hint");
			// A tap on the hint; the tour follows and ends on the hint to pick an item.
			Boot.Command("wait 1.5");
			Boot.Command("press MainMenuState.OnTapOnBoarding");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.selectAnExteriorItem, 5f), "pick an item");
			Assert.False(MenuSystem.isBackDisabled);

			// The hint's item, then the buy button.
			Boot.Command("press ExteriorUpgradeState.SetAndShowTutorialItem");
			Assert.Equal(InGameBoardingIDs.purchaseExteriorItem, OnBoarding.instance.currentBoardingID);
			Boot.Command("press ExteriorUpgradeState.OnClickBuyItem");
			Assert.True(item.isUpgradeStarted);
			Assert.Equal(0, GameManager.TC);
			Assert.Equal(InGameBoardingIDs.waitForExteriorItemDelivery, OnBoarding.instance.currentBoardingID);
		}

		[Fact]
		public void OfferPopup_ItsButtonOpensTheStarterPack_WithThePacksPricesFromTheStore()
		{
			Play.ToMainMenu(DataFolder);
			Assert.True(Boot.RunUntil(() => InAppPurchaseScript.localizedPriceValue[0] != "null", 5f), "store prices");
			PitchSystem pitch = PitchSystem.instance;
			Boot.Command("press PitchSystem.EnableOfferPopup");
			Assert.True(pitch.starterPack.activeSelf);
			Assert.True(Boot.RunUntil(() => pitch.offerPackGemPrice[1].gameObject.activeSelf, 1f), "prices shown");
			Assert.Equal(InAppPurchaseScript.localizedPriceValue[14], pitch.starterCoinPackPrice.text);
			Assert.Equal(InAppPurchaseScript.localizedPriceValue[19], pitch.offerPackGemPrice[1].text);

			// Once the offer is due (level 3, checked on the city map), the store's labels take the starter prices too, as
			// the purchaser's start-up has them do on every later start.
			PlayerExperience.PL = 3;
			Boot.Command("press PitchSystem.CheckOfferPackTriggerCondition");
			Assert.True(PitchSystem.IsOfferAvailable);
			Assert.StartsWith("= called", Boot.Command("press InAppPurchaseScript.LocalizePrices"));
		}

		[Fact]
		public void MiniStore_OpensWhenTheGemsFallShort_AndItsCloseButtonResumesTheLevel()
		{
			Play.ToLevel(DataFolder, 0);
			GameManager.TG = 0;
			GameObject store = MiniStoreScript.instance.gameObject;
			// The booster's buy button with no gems.
			Boot.Command("press BoostUIHandler.BuyOneTimeBooster");
			Assert.True(store.transform.GetChild(0).gameObject.activeSelf);
			Assert.True(store.GetComponent<Image>().enabled);

			Boot.Command("press MiniStoreScript.DisableMiniStore");
			Assert.False(store.transform.GetChild(0).gameObject.activeSelf);
			Assert.False(store.GetComponent<Image>().enabled);
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
