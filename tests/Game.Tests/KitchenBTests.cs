using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 6-8 (Global.cityID 5-7: Asian, BBQ and breakfast street) from a fresh data folder, on the
	/// kitchens the host lays out (host/CityKitchens.AsianBBQBreakfast.cs), each played with its touch code to the result
	/// screen.
	/// </summary>
	public class KitchenBTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		/// Asian street, a fresh player: level 1's customers order the tofu dish alone (189) or a green tea (213), and each
		/// is served as it waits: the tofu tapped into a wok, a plate from the stack, the cooked tofu dragged onto it and the
		/// plate onto the customer; the tea from its pot; then the bill's coin. The level is won with stars.
		[Fact]
		public void Asian_Level1_TofuAndGreenTeaServed_TheLevelIsWonWithStars()
		{
			Play.ToLevel1(DataFolder, 5);
			AsianKitchenManager km = AsianKitchenManager.instance;
			for (int served = 0; served < 4; served++)
			{
				Transform customer = null;
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(189) ?? Play.Ordering(213)) != null, 40f), "customer " + served + " orders");
				Transform from;
				if (customer.Cast<Transform>().Any(c => c.name == "189"))
				{
					Assert.StartsWith("= ", Boot.Command("tap TofuChunk_0"));
					Assert.True(Boot.RunUntil(() => km.fryingPan[0].GetChild(0).name == "Tofu", 15f), "the tofu cooked");
					Assert.StartsWith("= ", Boot.Command("tap PlateChunk_0"));
					Assert.StartsWith("= ", Boot.Command("drag Tofu Plate1"));
					Assert.Equal(189, km.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
					from = km.slab[0];
				}
				else
				{
					from = BeverageManager.instance.colaTransform[0];
					Assert.True(Boot.RunUntil(() => from.name == "Main Beverage" && from.GetComponent<BoxCollider>().enabled, 15f), "the tea brewed");
				}
				// Dropped once no customer walks in past the one served (a drop on the one walking would be no delivery).
				Assert.True(Boot.RunUntil(() => !CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf && t.GetComponent<MoveCustomer>().isComing), 10f), "the others seated");
				Play.Drag(from.position, customer.position);
				GameObject coin = null;
				Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
				Play.Drag(coin.transform.position, coin.transform.position);
				// The served customer walks out past the others: a drop on it would be no delivery.
				Assert.True(Boot.RunUntil(() => !CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf && t.GetComponent<MoveCustomer>().isGoing), 10f), "the customer left");
			}
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 60f), "the level ends");
			Assert.True(GameManager.coinsCollected >= LevelData.levelTarget[0]);
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0);
		}

		/// BBQ street, a fresh player: level 1's own tutorial is followed (the mashed potato dragged onto the tray and
		/// served to the first customer, 217, and its coin taken; a pork chop grilled, a plate taken, the pork chop put on
		/// it and served to the second, 216), then the other two are served (mashed potato, hush puppies 218) and each
		/// bill's coin taken: the level ends won with stars.
		[Fact]
		public void BBQ_Level1_TheTutorialAndTheLevelArePlayedAndWonWithStars()
		{
			void Drag(string from, string to) { Assert.StartsWith("= ", Boot.Command("drag " + from + " " + to)); }
			bool Step(InGameBoardingIDs id, float seconds) { return Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == id, seconds); }
			// The plate or tray served to the customer ordering product once it waits, then the bill's coin taken.
			void Serve(int product, string plate)
			{
				Transform customer = null;
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(product)) != null, 60f), "the customer ordering " + product + " waits");
				Assert.Equal(product, GameObject.Find(plate).transform.GetChild(0).GetComponent<ProductManager>().productID);
				int coins = GameManager.coinsCollected;
				Play.Drag(GameObject.Find(plate).transform.position, customer.position);
				GameObject coin = null;
				Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
				Play.Drag(coin.transform.position, coin.transform.position);
				Assert.True(GameManager.coinsCollected > coins, "paid for " + product);
			}

			Play.ToLevel1(DataFolder, 6);
			Assert.True(Step(InGameBoardingIDs.tapOnMashPotato, 40f), "the tutorial asks for the mashed potato");
			Drag("MashedPotato_0", "Tray1");
			Assert.Equal(InGameBoardingIDs.serveMashPotatoToCustomer, OnBoarding.instance.currentBoardingID);
			Serve(217, "Tray1");
			Assert.True(Step(InGameBoardingIDs.tapOnPorkChop, 40f), "the second customer comes for a pork chop");
			Assert.StartsWith("= ", Boot.Command("tap PorkChopChunk_0"));
			Assert.True(Step(InGameBoardingIDs.tapOnPlate, 20f), "the pork chop is grilled");
			Assert.StartsWith("= ", Boot.Command("tap PlateChunk_0"));
			Drag("PorkChopCooked", "Plate1");
			Assert.Equal(InGameBoardingIDs.servePorkChopToCustomer, OnBoarding.instance.currentBoardingID);
			Serve(216, "Plate1");
			Assert.True(Global.isMashPotatoOnBoardingDone && !OnBoarding.instance.onBoardingPlaying, "the tutorial ends with the pork chop");
			Drag("MashedPotato_0", "Tray1");
			Serve(217, "Tray1");
			Drag("HushPuppies_0", "Tray1");
			Serve(218, "Tray1");
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 30f), "the level ends");
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0, "won with stars");
		}

		/// Breakfast street, level 1: an egg fried, a plate taken, the egg put on it and served to the first customer
		/// (257), orange juice served to the other three (252), and each bill's coin taken: the level ends won with stars.
		[Fact]
		public void Breakfast_Level1_TheLevelIsPlayedAndWonWithStars()
		{
			// The item dragged to the customer ordering product once it waits, then the bill's coin taken.
			void Serve(int product, Func<GameObject> item)
			{
				Transform customer = null;
				GameObject held = null;
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(product)) != null && (held = item()) != null, 60f), "the customer ordering " + product + " waits, its item ready");
				int coins = GameManager.coinsCollected;
				Play.Drag(held.transform.position, customer.position);
				GameObject coin = null;
				Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
				Play.Drag(coin.transform.position, coin.transform.position);
				Assert.True(GameManager.coinsCollected > coins, "paid for " + product);
			}

			Play.ToLevel1(DataFolder, 7);
			Assert.StartsWith("= ", Boot.Command("tap EggChunk_0"));
			Assert.True(Boot.RunUntil(() => GameObject.Find("EggCooked") != null, 20f), "the egg is fried");
			Assert.StartsWith("= ", Boot.Command("tap PlateChunk_0"));
			Assert.StartsWith("= ", Boot.Command("drag EggCooked Plate1"));
			Serve(257, () => BreakfastKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID == 257 ? BreakfastKitchenManager.instance.slab[0].gameObject : null);
			for (int i = 0; i < 3; i++)
				Serve(252, () => BeverageManager.instance.productDetails.Where(d => d.ID == 252 && d.gameObject.activeInHierarchy).Select(d => d.gameObject).FirstOrDefault());
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 30f), "the level ends");
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0, "won with stars");
		}

		/// Asian street with its 31 levels done: the auto cooker bought on the upgrade screen takes the woks' place, level 1
		/// starts with it, it cooks the tofu by itself, and its tofu put on a plate is served to the customer, who pays; the
		/// pan then cooks a second tofu, which goes on a plate too; no exception is logged.
		[Fact]
		public void Asian_AutoCookerBought_ItsTofuIsServed()
		{
			for (int l = 0; l < 31; l++) Global.starsAchievedPerLevel[5 * Global.totalLevelsPerCity[5] + l] = 3;
			Global.SaveStarsAchievedPerLevel();
			var log = new System.IO.StringWriter();
			Boot.KeepLog = true;
			Console.SetError(log);
			Play.ToLevelMap(DataFolder, 5);
			GameManager.TG = 30;
			MenuSystem.instance.changeState(StateID.UpgradeMenuState, true);
			Boot.Command("press UpgradeMenuState.UnlockAutoCookerForAsian");
			Assert.True(Global.isAutoCookerEnabledForAsian);
			Boot.Command("press MainMenuState.DisableLevelUpScreen");
			MenuSystem.instance.changeState(StateID.LevelSelectionState, true);
			Boot.Command("press LevelSelection.SelectLevel 0");
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& (customer = Play.Ordering(189)) != null && GameObject.Find("Tofu") != null, 60f), "a customer orders the tofu, the cooker's tofu is cooked");
			Assert.False(AsianKitchenManager.instance.fryingPanParentObj.gameObject.activeSelf);
			Assert.StartsWith("= ", Boot.Command("tap PlateChunk_0"));
			Assert.StartsWith("= ", Boot.Command("drag Tofu Plate1"));
			Assert.Equal(189, AsianKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Play.Drag(AsianKitchenManager.instance.slab[0].position, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			// The pan cooks again: its second tofu, with its sprite, goes on the next plate.
			GameObject tofu = null;
			Assert.True(Boot.RunUntil(() => (tofu = GameObject.Find("Tofu")) != null, 10f), "the cooker's second tofu");
			Assert.NotNull(tofu.GetComponent<SpriteRenderer>().sprite);
			Assert.StartsWith("= ", Boot.Command("tap PlateChunk_0"));
			Assert.StartsWith("= ", Boot.Command("drag Tofu Plate1"));
			Assert.Equal(189, AsianKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Assert.DoesNotContain("Exception", log.ToString());
		}

		/// Asian street, level 1, the pudding bought: the puddings thrown away one by one run the stock out; the refill button shown on the tray
		/// is tapped and opens the refill popup, whose button (UpgradeMenuState.RefillSpecialItem2) buys the stock back for
		/// gems: the tray is full again, the button (InGameState's refillSpecialItem2, which the refill hides) is gone from
		/// in front of it and a pudding is taken from it; no exception is logged.
		[Fact]
		public void Asian_PuddingsRunOut_TheTraysRefillButtonRefillsThem()
		{
			var log = new System.IO.StringWriter();
			Boot.KeepLog = true;
			Console.SetError(log);
			Global.AsianPuddingUnlocked = 1;
			Play.ToLevel1(DataFolder, 5);
			AsianKitchenManager km = AsianKitchenManager.instance;
			for (int i = 0; i < 12 && Global.AsianPuddingCount > 0; i++)
				Assert.StartsWith("= ", Boot.Command("drag \"SpecialItem Parent\" DustBin"));
			Assert.Equal(0, Global.AsianPuddingCount);
			Assert.True(km.refillSpecialItem.activeInHierarchy, "the refill button shown");
			Assert.StartsWith("= ", Boot.Command("tap PuddingRefillButton"));
			Assert.True(InGameState.instance.refillPopup.activeSelf, "the refill popup");
			GameManager.TG = 20;
			Assert.StartsWith("= ", Boot.Command("press UpgradeMenuState.RefillSpecialItem2"));
			Assert.Equal(UpgradeManager.maxCountPudding, Global.AsianPuddingCount);
			Assert.True(SpecialItem2.instance.transform.GetChild(0).gameObject.activeSelf, "the tray full again");
			Assert.False(km.refillSpecialItem.activeSelf, "the refill button hidden");
			Assert.StartsWith("= ", Boot.Command("drag \"SpecialItem Parent\" DustBin"));
			Assert.Equal(UpgradeManager.maxCountPudding - 1, Global.AsianPuddingCount);
			Assert.DoesNotContain("Exception", log.ToString());
		}
	}
}
