using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game started as the host starts it (Host.Boot: the stand-in server, the scene builder), for a returning
	/// player (the demo level done): agreement accepted, guest login, main menu; then a city's level map and a level,
	/// entered through the game's own calls.
	/// </summary>
	internal static class Play
	{
		public static void ToMainMenu(string dataFolder)
		{
			Global.IsDemoLevelCompleted = true;
			Global.isWelcomingOnBoardingDone = true;
			Global.isPastaOnBoardingDone = true;
			Global.isCoffeeOnBoardingDone = true;
			Global.isAchievementOnBoardingDone = true;
			Global.isMissionOnBoardingDone = true;
			PlayerPrefs.Save();
			// Statics an earlier test may have left: the screen MenuSystem.Start opens, the back lock, the clock, the
			// three-star levels (loaded from the save only into an empty list).
			Global.isGamePlayState = false;
			Global.levelAllStars.Clear();
			Global.loadLevelSelectionScreen = Global.loadCitySelectionState = Global.loadCitySelectionStateFromIngame = false;
			Global.loadExteriorUpgradeScreen = Global.loadInteriorUpgradeScreen = false;
			MenuSystem.isBackDisabled = false;
			CitySelectionState.isPlayButtonClicked = false;
			Time.timeScale = 1f;
			Boot.Start(dataFolder);
			Boot.RunUntil(() => false, 0.5f);
			Boot.Command("press AgreementChecker.DisableAgreementPopup");
			Boot.RunUntil(() => false, 5f);
			Boot.Command("press ServerDataHandler.GuestLogin");
			Assert.True(Boot.RunUntil(() => Boot.ReachedMainMenu && MenuSystem.instance != null, 60f), "main menu");
			Boot.RunUntil(() => false, 2f);
		}

		/// The level map of city (as CitySelectionState sends the player there).
		public static void ToLevelMap(string dataFolder, int city)
		{
			ToMainMenu(dataFolder);
			Global.cityID = city;
			CitySelectionState.instance.LoadLevelSelectionScreen();
			CitySelectionState.instance.LoadNextScene(city);
			Assert.True(Boot.RunUntil(() => Screen() == StateID.LevelSelectionState, 20f), "level map");
		}

		/// Level levelNo (0-based) of city 0 started from its map, its customers loaded.
		public static void ToLevel(string dataFolder, int levelNo)
		{
			ToLevelMap(dataFolder, 0);
			MenuSystem.instance.GetComponent<LevelSelection>().SelectLevel(levelNo);
			Assert.True(Boot.RunUntil(() => Screen() == StateID.InGameState && GameManager.instance != null
				&& GameManager.instance.isActiveAndEnabled && CustomerHandler.instance.customerDetails.Count > 0, 20f), "level");
			Boot.RunUntil(() => false, 0.2f);
		}

		/// Serves customer c of the level a coffee (the order of city 0's coffee customers) once it waits at the
		/// counter: a ready cup dragged onto it; then taps the coin its bill leaves on the counter (unless leaveCoin).
		public static void ServeCoffee(int c, bool leaveCoin = false)
		{
			CustomerHandler ch = CustomerHandler.instance;
			Transform figure = null;
			GameObject cup = null;
			Assert.True(RunFrames(() =>
			{
				figure = ch.Customers.FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<CustomerID>().ID == ch.customerDetails[c].Id && !t.GetComponent<MoveCustomer>().isComing);
				if (ch.Customers.Any(t => t.gameObject.activeSelf && (t.GetComponent<MoveCustomer>().isGoing || t.GetComponent<MoveCustomer>().isComing))) figure = null;
				cup = BeverageManager.instance.colaDispencer.Select(d => d.gameObject).FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<BoxCollider>().enabled);
				return figure != null && cup != null;
			}, 40f), "customer " + c + " waiting, a cup ready");
			Drag(cup.transform.position, figure.position, 0.05f);
			if (leaveCoin) return;
			GameObject coin = null;
			Assert.True(RunFrames(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 5f), "coin");
			Drag(coin.transform.position, coin.transform.position, 0.05f);
		}

		/// A finger down on from, moved over a few frames (of dt seconds; 0: the host's) to to, lifted there.
		public static void Drag(Vector3 from, Vector3 to, float dt = 0f)
		{
			Engine.PointerDown(from);
			Frame(dt);
			for (int i = 1; i <= 5; i++)
			{
				Engine.PointerMove(Vector3.Lerp(from, to, i / 5f));
				Frame(dt);
			}
			Engine.PointerUp(to);
			Frame(dt);
			Frame(dt);
		}

		static void Frame(float dt)
		{
			if (dt > 0f) Engine.Step(dt);
			else Boot.Frame();
		}

		static readonly TextWriter consoleError = Console.Error;

		/// The city's level 1 started from its map, the level running; no exception came from the level's sprite loading
		/// (InGameState.AssignSprites), read in the game's log.
		public static void ToLevel1(string dataFolder, int city)
		{
			var log = new StringWriter();
			Boot.KeepLog = true;
			Console.SetError(log);
			ToLevelMap(dataFolder, city);
			MenuSystem.instance.GetComponent<LevelSelection>().SelectLevel(0);
			Assert.True(Boot.RunUntil(() => Screen() == StateID.InGameState && GameManager.instance != null
				&& GameManager.instance.isActiveAndEnabled && CustomerHandler.instance.customerDetails.Count > 0, 30f), "level 1");
			Assert.DoesNotContain("AssignSprites", log.ToString());
		}

		/// The waiting figure whose order bubble is the product, once no one walks past the counter (a figure walking in or
		/// out would take the drop).
		public static Transform Ordering(int product)
		{
			CustomerHandler ch = CustomerHandler.instance;
			if (ch.Customers.Any(t => t.gameObject.activeSelf && (t.GetComponent<MoveCustomer>().isComing || t.GetComponent<MoveCustomer>().isGoing))) return null;
			return ch.Customers.FirstOrDefault(t => t.gameObject.activeSelf && t.Cast<Transform>().Any(c => c.name == product.ToString()));
		}

		static bool RunFrames(Func<bool> cond, float seconds)
		{
			for (float t = 0; t < seconds; t += 0.1f)
			{
				if (cond()) return true;
				Engine.Step(0.1f);
			}
			return cond();
		}

		/// Stops the host's server and puts back the process-wide state a test may leave: the clock, the scene
		/// builder, a cloud send cut off mid-way (PBManager.saveDataCalled would block every later send), the
		/// achievements won (read again from the next data folder), the save record's sizes (the next boot's GameData
		/// is sized afresh, as at a launch).
		public static void Leave()
		{
			Time.timeScale = 1f;
			Engine.SceneBuilder = null;
			Miveria.PBManager.saveDataCalled = false;
			CustomAchievementsManager.isAchievementsLoaded = false;
			GameData.isAllGameDataInit = false;
			Boot.KeepLog = false;
			Console.SetError(consoleError);
			Boot.Stop();
		}

		public static StateID Screen()
		{
			return MenuSystem.instance == null ? StateID.NullStateID : MenuSystem.instance.CurrentStateID;
		}
	}

	public class GameRulesTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		[Fact]
		public void LevelPlayed_ServedCustomersPay_TheLateOneIsLost_TheEndPaysTheCoinsAndGivesStarsAgainstTheTargets()
		{
			Play.ToLevel(DataFolder, 0);
			CustomerHandler ch = CustomerHandler.instance;
			// The three stars' thresholds rise.
			Assert.True(LevelData.levelTarget[0] < LevelData.levelTarget[1] && LevelData.levelTarget[1] < LevelData.levelTarget[2], string.Join(",", LevelData.levelTarget));
			// Level 1: a pasta order, then three coffee orders; the player serves the coffees only.
			int[] coffees = Enumerable.Range(0, ch.customerDetails.Count).Where(c => ch.customerDetails[c].ItemID[0] == 4).ToArray();
			Assert.Equal(3, coffees.Length);
			int earned = 0;
			foreach (int c in coffees)
			{
				Play.ServeCoffee(c);
				earned += ch.customerDetails[c].BillAmount + ch.customerDetails[c].TipAmount;
				Assert.Equal(earned, GameManager.coinsCollected);
			}
			Assert.True(earned > 0);
			int stars = LevelData.levelTarget.Count(t => earned >= t);

			// The pasta customer waits out its time and leaves as lost; the level ends before the clock runs out.
			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 120f, 0.1f));
			Assert.True(GameManager.instance.timeRemaining > 0);
			for (int c = 0; c < ch.customerDetails.Count; c++) Assert.Equal(!coffees.Contains(c), ch.customerDetails[c].IsLost);
			Assert.Equal(earned, GameManager.TC);
			Assert.Equal(stars, Global.starsAchievedPerLevel[0]);
			Assert.Equal(2, Global.latestLevelUnlocked[0]);
			// The result screen shows the coins earned and the player's total.
			LevelResultState result = MenuSystem.instance.GetComponent<LevelResultState>();
			Assert.Equal(earned.ToString(), result.scoreLabel.text);
			Assert.Equal(GameManager.TC.ToString(), result.totalBalanceLabel.text);

			// Kept across a restart.
			PlayerPrefs.Save();
			Engine.Reset();
			Global.LoadStarsAchievedPerLevel();
			Global.LoadCityDetails();
			Assert.Equal(earned, GameManager.TC);
			Assert.Equal(stars, Global.starsAchievedPerLevel[0]);
			Assert.Equal(2, Global.latestLevelUnlocked[0]);
		}

		/// The city's missions count what play produces, each kind as its title names it: serves, runs of serves
		/// within seconds, coins, levels with three stars, bought upgrades. Two coffees served within three seconds (the
		/// coffee machine upgraded to two cups) clear the first coffee rush.
		[Fact]
		public void CityMissions_CountWhatPlayProduces_TwoQuickCoffeesClearTheCoffeeRush()
		{
			PlayerPrefs.SetInt("applianceUpgradeLevel2", 1); // the coffee machine, bought earlier
			Play.ToLevel(DataFolder, 0);
			CustomerHandler ch = CustomerHandler.instance;
			int[] coffees = Enumerable.Range(0, ch.customerDetails.Count).Where(c => ch.customerDetails[c].ItemID[0] == 4).ToArray();
			Transform[] waiting = null;
			BeverageDispenser[] cups = null;
			Assert.True(RunUntil(() =>
			{
				waiting = coffees.Take(2).Select(c => ch.Customers.FirstOrDefault(t => t.gameObject.activeSelf
					&& t.GetComponent<CustomerID>().ID == ch.customerDetails[c].Id && !t.GetComponent<MoveCustomer>().isComing)).ToArray();
				cups = BeverageManager.instance.colaDispencer.Where(d => d.gameObject.activeInHierarchy && d.GetComponent<BoxCollider>().enabled).ToArray();
				// No one walking in over the counter.
				return waiting.All(t => t != null) && cups.Length >= 2 && ch.Customers.All(t => !t.GetComponent<MoveCustomer>().isComing);
			}, 40f, 0.1f), "two coffee customers waiting, two cups ready");
			// Both served, each once nothing lies over the cup (a bill) or the counter (a customer walking off); each bill
			// taken as it comes.
			for (int k = 0; k < 2; k++)
			{
				Assert.True(RunUntil(() => Front(cups[k].transform) && ch.Customers.All(t => !t.GetComponent<MoveCustomer>().isGoing && !t.GetComponent<MoveCustomer>().isComing), 2f, 0.05f),
					"cup in reach, no one walking off");
				Play.Drag(cups[k].transform.position, waiting[k].position, 0.05f);
				GameObject coin = null;
				Assert.True(RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 2f), "coin");
				Play.Drag(coin.transform.position, coin.transform.position, 0.05f);
			}
			Assert.True(RunUntil(() => Mission("Coffee Rush 1").isUnlocked, 4f, 0.1f), "coffee rush");
			Play.ServeCoffee(coffees[2]);

			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 120f, 0.1f));
			Assert.Equal(3, Mission("Busy Street 1").currentProgress);
			Assert.InRange(Mission("Quick Hands 1").currentProgress, 2, 3);
			Assert.Equal(GameManager.TC, Mission("Coin Collector 1").currentProgress);
			Assert.Equal(Global.starsAchievedPerLevel[0] == 3 ? 1 : 0, Mission("Star Cook 1").currentProgress);
			Assert.Equal(1, Mission("Upgrader 1").currentProgress);
		}

		/// Level 1 played from the city's stat screen (its Play button) and won with three stars counts for the city's
		/// three-star levels, which its Star Cook mission counts.
		[Fact]
		public void LevelPlayedFromThePlayButton_WonWithThreeStars_CountsForTheStarCookMission()
		{
			Play.ToMainMenu(DataFolder);
			Boot.Command("press CitySelectionState.SetStatScreen 0");
			Assert.True(Boot.RunUntil(() => CitySelectionState.instance.stats.statScreen.activeInHierarchy, 2f), "stat screen");
			Boot.Command("tap StatPlayButton");
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelSelectionState && !MenuSystem.isBackDisabled, 20f), "level map");
			MenuSystem.instance.GetComponent<LevelSelection>().SelectLevel(0);
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null
				&& GameManager.instance.isActiveAndEnabled && CustomerHandler.instance.customerDetails.Count > 0, 20f), "level");
			CustomerHandler ch = CustomerHandler.instance;
			foreach (int c in Enumerable.Range(0, ch.customerDetails.Count).Where(c => ch.customerDetails[c].ItemID[0] == 4))
				Play.ServeCoffee(c);

			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 120f, 0.1f));
			Assert.Equal(3, Global.starsAchievedPerLevel[0]);
			Assert.Equal(1, Global.allStarLevelsCountPerCity[0]);
			Assert.Equal(1, Mission("Star Cook 1").currentProgress);
		}

		/// Nothing lies over the object where it is touched.
		static bool Front(Transform t)
		{
			RaycastHit hit;
			return Physics.Raycast(Camera.main.ScreenPointToRay(t.position), out hit) && (hit.collider.transform == t || hit.collider.transform.parent == t);
		}

		static NewMissionManager.MissionUI Mission(string title)
		{
			return NewMissionManager._newMissionLIst[0].First(m => m.title == title);
		}

		[Fact]
		public void BurntSauceLeftInItsPanOverAMinute_EarnsItsAchievementAtTheLevelsEnd()
		{
			Play.ToLevel(DataFolder, 0);
			Assert.StartsWith("= ", Boot.Command("tap Ingredient1_Raw0"));
			Assert.True(RunUntil(() => Global.isDishBurned, 30f, 0.1f), "the sauce burnt");
			Assert.False(Global.leaveBurntMealMoreThanAMinute);
			// A served coffee's coin left on the counter keeps the level on until its clock runs out (90 s).
			Play.ServeCoffee(1, true);
			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 100f, 0.1f));
			Assert.True(Global.leaveBurntMealMoreThanAMinute);
			Assert.True(CustomAchievementsManager.customAchievements[41].isUnlocked);
		}

		[Fact]
		public void TimeUpWithCustomersStillIn_LetsNoOneElseIn_OffersTheBooster_AndDecliningItFailsTheLevel()
		{
			Play.ToLevel(DataFolder, 0);
			Global.isBoosterEnabledFromServer = true;
			LevelData.levelTimer = 8f;
			// A discard costs coins, never below none.
			GameManager.coinsCollected = 2;
			GameManager.coinsLost = 5;
			Engine.Step(0.1f);
			Assert.Equal(0, GameManager.coinsCollected);
			Assert.Equal(0, GameManager.coinsLost);

			// The first customer (in at 2 s, waiting 30 s) is still at the counter when the clock runs out.
			Assert.True(RunUntil(() => Time.timeScale == 0f, 10f, 0.1f));
			int came = CustomerHandler.instance.customerDetails.Count(c => c.IsSpawned);
			Assert.InRange(came, 1, CustomerHandler.instance.customerDetails.Count - 1);
			Assert.False(GameManager.canGoInside);
			Assert.Equal(StateID.InGameState, Play.Screen());

			BoostUIHandler.instance.DisableBoostPopUp();
			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 5f, 0.1f));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(came, CustomerHandler.instance.customerDetails.Count(c => c.IsSpawned));
			Assert.Equal(0, GameManager.TC);
			Assert.Equal(0, Global.starsAchievedPerLevel[0]);
			Assert.Equal(1, Global.latestLevelUnlocked[0]);
		}

		/// Time up with customers in: the booster popup hides the level's HUD for the menu's, and its combo button buys
		/// the pack of boosters for gems.
		[Fact]
		public void TimeUp_TheBoosterPopupsComboButtonBuysBoosters()
		{
			Play.ToLevel(DataFolder, 0);
			Global.isBoosterEnabledFromServer = true;
			LevelData.levelTimer = 3f;
			Assert.True(RunUntil(() => BoostUIHandler.instance.BoostPopUp.activeSelf, 10f, 0.1f), "the booster popup");
			Assert.False(InGameState.instance.inGameHUD.activeSelf);
			Assert.True(CitySelectionState.instance.menuHUD.activeSelf);
			BoostUIHandler boost = BoostUIHandler.instance;
			GameManager.TG = BoostUIHandler.comboTimeBoostprice;
			GameManager.TB = 0;
			boost.BoostCBuyButton.onClick.Invoke();
			Assert.Equal(0, GameManager.TG);
			Assert.Equal(BoostUIHandler.comboTimeBoostCount, GameManager.TB);
		}

		/// City1 with the auto cooker bought in the upgrades: level 3 shows it in place of the pans; it cooks the red
		/// sauce by itself, its sauce is poured on a pasta that a customer pays for, and it cooks the next one.
		[Fact]
		public void AutoCookerBought_Level3_ItCooksTheSauceForThePastaThatIsPaid()
		{
			Global.latestLevelUnlocked[0] = 3;
			Global.SaveCityDetails();
			Global.starsAchievedPerLevel[0] = Global.starsAchievedPerLevel[1] = 1;
			Global.SaveStarsAchievedPerLevel();
			Global.isAutoCookerUnlockedForPasta = true;
			Play.ToLevelMap(DataFolder, 0);
			GameManager.TG = 15;
			MenuSystem.instance.changeState(StateID.UpgradeMenuState, true);
			Boot.Command("press UpgradeMenuState.UnlockAutoCookerForPasta");
			Assert.True(Global.isAutoCookerEnabledForPasta);
			Boot.Command("press MainMenuState.DisableLevelUpScreen");
			MenuSystem.instance.changeState(StateID.LevelSelectionState, true);
			Boot.Command("press LevelSelection.SelectLevel 2");
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& (customer = Play.Ordering(0)) != null, 30f), "a customer ordering red sauce pasta");
			Assert.False(KitchenManager.instance.fryingPanParentObj.gameObject.activeInHierarchy);

			Assert.StartsWith("= ", Boot.Command("tap Ingredient0_0"));
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 10f), "the cooker's sauce");
			Assert.StartsWith("= ", Boot.Command("drag Ingredient1_Cooked0 Plate1"));
			Assert.Null(GameObject.Find("Ingredient1_Cooked0"));
			Assert.StartsWith("= ", Boot.Command("drag Plate1 " + customer.name));
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 5f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 10f), "the next sauce");
		}

		/// City1, level 14, where the food warmer unlocks: a cooked red sauce dragged onto the warmer's slot is kept
		/// there, then poured from it on a pasta, which makes a red sauce pasta; the slot, free again, keeps a white
		/// sauce; no step throws.
		[Fact]
		public void FoodWarmer_Level14_ASauceKeptInItsSlotIsPouredOnAPasta_AndTheSlotTakesTheNext()
		{
			for (int l = 0; l < 13; l++) Global.starsAchievedPerLevel[l] = 1;
			Global.SaveStarsAchievedPerLevel();
			Global.isWhitePastaOnBoardingDone = Global.isBasilUnlockedOnBoardingDone = Global.isCheeseUnlockedOnBoardingDone = Global.isOlivesUnlockedOnBoardingDone = true;
			Play.ToLevel(DataFolder, 13);
			var log = new StringWriter();
			Boot.KeepLog = true;
			Console.SetError(log);
			Boot.Command("tap Ingredient0_0");
			Boot.Command("tap Ingredient1_Raw0");
			Boot.Command("tap Ingredient5_Raw0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null && GameObject.Find("Ingredient5_Cooked0_0") != null, 20f), "the sauces");
			Transform slot = KitchenManager.instance.storage[0];
			Assert.StartsWith("= ", Boot.Command("drag Ingredient1_Cooked0 " + slot.name));
			Assert.Same(slot, GameObject.Find("Ingredient1_Cooked0").transform.parent);
			Assert.StartsWith("= ", Boot.Command("drag Ingredient1_Cooked0 Plate1"));
			Assert.Equal(0, KitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Assert.StartsWith("= ", Boot.Command("drag Ingredient5_Cooked0_0 " + slot.name));
			Assert.Same(slot, GameObject.Find("Ingredient5_Cooked0_0").transform.parent);
			Assert.DoesNotContain("Exception", log.ToString());
		}

		/// City1, level 1: a cooked sauce dragged into the bin is thrown away (the pan is free again, its price is
		/// lost); one held when the level ends goes with it, and the result's exit leads to the level map.
		[Fact]
		public void SauceThrownInTheBin_FreesThePan_AndTheExitWorksWithASauceInHand()
		{
			Play.ToLevel(DataFolder, 0);
			Global.isBoosterEnabledFromServer = false;
			FryingPanDetails pan = KitchenManager.instance.fryingPan[0].GetComponent<FryingPanDetails>();
			Boot.Command("tap Ingredient1_Raw0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 20f), "the sauce");
			Assert.StartsWith("= ", Boot.Command("drag Ingredient1_Cooked0 DustBin"));
			Assert.True(pan.IsEmpty);
			Assert.Equal(1, Global.discardDishesIntoDustbinInALevel);

			Boot.Command("tap Ingredient1_Raw0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 20f), "the sauce again");
			Vector3 sauce = GameObject.Find("Ingredient1_Cooked0").transform.position;
			Engine.PointerDown(sauce);
			Boot.Frame();
			Engine.PointerMove(sauce + new Vector3(200f, 0f, 0f));
			Boot.Frame();
			LevelData.levelTimer = 0f;
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 10f), "the result");
			Assert.Equal("= called LevelResultState.ExitInGame", Boot.Command("press LevelResultState.ExitInGame").Trim());
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelSelectionState, 10f), "the level map");
		}
	}
}