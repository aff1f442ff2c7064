using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 12-15 (Global.cityID 11-14) from a fresh data folder, played with the game's own touch
	/// code on the kitchens the host lays out (host/CityKitchens.FishAlpineTapasSpace.cs).
	/// </summary>
	public class KitchenDTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		static void Tap(string name) { Assert.StartsWith("= ", Boot.Command("tap " + name)); }

		/// Fish and chips, a first visit, level 1 played to its end. The tutorial leads through the first order (531), a
		/// fried cod on a plate: cod into the batter, the battered cod into a pan; once fried a plate from the stack, the
		/// cod dragged onto it, the plate onto the customer; the bill's coin. Then the cider (548); the cod with chips
		/// (533, the chips from the deep fryer) and the cod with ketchup (532), each served on the level's one plate. The
		/// four bills beat the target: the level is won and the next one opens.
		[Fact]
		public void FishAndChips_Level1_TheTutorialsCodAndTheLevelsOtherOrdersAreServed_AndTheLevelIsWon()
		{
			Play.ToLevel1(DataFolder, 11);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnCod, 30f), "the tutorial asks for the cod");
			Tap("CodChunk_0");
			Tap("BeerBatter_Cod_Raw0");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPlateFishAndChips, 20f), "the cod fried");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag CodCooked Plate1"));
			Assert.True(Global.Islevel_1_FishAndOnboardingDone);
			Serve(531);

			Play.ServeCoffee(1);
			OutOfTheWay();
			Tap("CodChunk_0");
			Tap("BeerBatter_Cod_Raw0");
			Tap("DeepFryer");
			Assert.True(Boot.RunUntil(() => GameObject.Find("CodCooked") != null && GameObject.Find("HandCutChips_0") != null, 20f), "the cod and the chips fried");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag CodCooked Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag HandCutChips_0 Plate1"));
			Serve(533);
			Tap("CodChunk_0");
			Tap("BeerBatter_Cod_Raw0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("CodCooked") != null, 20f), "the cod fried");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag CodCooked Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag Ketchup_0 Plate1"));
			Serve(532);

			Assert.True(CustomerHandler.instance.customerDetails.All(c => c.IsServed && c.IsCoinCollected));
			Assert.True(GameManager.coinsCollected >= LevelData.levelTarget[0], GameManager.coinsCollected + " coins");
			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 60f, 0.1f), "the level ends");
			Assert.Equal(2, Global.latestLevelUnlocked[11]);
		}

		/// Fish and chips with its cherry tarts at their top upgrade: level 1 starts, the tart's sprite (one a level) found.
		[Fact]
		public void FishAndChips_CherryTartsAtTheirTopUpgrade_Level1Starts()
		{
			Play.ToMainMenu(DataFolder);
			PlayerPrefs.SetInt("newCitiesProductUpgradeLevel10_2", UpgradeManager.productUpgradePerCity[11].productUpgrade[2].maxUpgradeLevel);
			Play.ToLevel1(DataFolder, 11);
		}

		/// Fish and chips at level 6, the levels before it won: the mustard (from level 3) and the mushy beans (from level 6)
		/// stand on the counter, and each, dragged onto a plate with a fried cod, goes onto the dish; the dish is thrown in the bin.
		[Fact]
		public void FishAndChips_Level6_TheMustardAndTheMushyBeansGoOntoAPlatedCod_AndTheBinTakesTheDish()
		{
			Global.Islevel_1_FishAndOnboardingDone = true;
			Global.citiesUnlocked[11] = true;
			Global.latestLevelUnlocked[11] = 6;
			Global.SaveCityDetails();
			for (int l = 0; l < 5; l++) Global.starsAchievedPerLevel[11 * Global.totalLevelsPerCity[11] + l] = 1;
			Global.SaveStarsAchievedPerLevel();
			Play.ToLevelMap(DataFolder, 11);
			Boot.Command("press LevelSelection.SelectLevel 5");
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& CustomerHandler.instance.customerDetails.Count > 0, 30f), "level 6");
			Tap("CodChunk_0");
			Tap("BeerBatter_Cod_Raw0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("CodCooked") != null, 20f), "the cod fried");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag CodCooked Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag Mustard_0 Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag MushyBeans_0 Plate1"));
			Assert.Equal(new[] { 86, 88, 89 }, GameObject.Find("Plate1").transform.GetChild(0).GetComponent<ProductManager>().ingredientIDs);
			// The plate dragged onto the bin is emptied.
			Assert.StartsWith("= ", Boot.Command("drag Plate1 DustBin"));
			Assert.Empty(GameObject.Find("Plate1").transform.GetChild(0).GetComponent<ProductManager>().ingredientIDs);
		}

		/// Space street, a first visit, level 1 played to its end. The tutorial leads through the first order (650), the
		/// star steak alone: the star steak tapped into a pan; once cooked a plate from the stack, the star steak dragged
		/// onto it, the plate onto the customer; the bill's coin. Then the neutron zings (649) and the other star steak
		/// are served as their customers wait, each bill's coin taken: the level is won with stars.
		[Fact]
		public void SpaceStreet_Level1_TheTutorialsStarSteakAndTheLevelsOtherOrdersAreServed_AndTheLevelIsWonWithStars()
		{
			Play.ToLevel1(DataFolder, 14);
			SpaceStreetKitchenManager km = SpaceStreetKitchenManager.instance;
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnStarSteak, 30f), "the tutorial asks for the star steak");
			for (int served = 0; served < 4; served++)
			{
				Transform customer = null;
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(650) ?? Play.Ordering(649)) != null, 40f), "customer " + served + " orders");
				Transform from;
				if (customer.Cast<Transform>().Any(c => c.name == "650"))
				{
					// The tutorial's hints (on the first) follow the player's steps.
					Tap("StarSteakChunk_0");
					Assert.True(served > 0 || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.waitForStarSteakToCook);
					Assert.True(Boot.RunUntil(() => km.fryingPan[0].GetChild(0).name == "StarSteak0", 15f), "the star steak cooked");
					Assert.True(served > 0 || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnSpacePlate);
					Tap("PlateChunk_0");
					Assert.True(served > 0 || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dragStarSteakOnPlate);
					Assert.StartsWith("= ", Boot.Command("drag StarSteak0 Plate1"));
					Assert.True(served > 0 || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dragStarSteakToCustomer);
					Assert.Equal(650, km.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
					from = km.slab[0];
				}
				else
				{
					from = BeverageManager.instance.colaTransform[0];
					Assert.True(Boot.RunUntil(() => from.GetComponent<ProductDetails>().ID == 649 && from.GetComponent<BoxCollider>().enabled, 15f), "the neutron zing poured");
				}
				// Dropped once no customer walks in past the one served (a drop on the one walking would be no delivery).
				Assert.True(Boot.RunUntil(() => !CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf && t.GetComponent<MoveCustomer>().isComing), 10f), "the others seated");
				Play.Drag(from.position, customer.position);
				Assert.True(Global.IsSpaceStreetGamePlayBoardingDone, "the tutorial ends with its star steak served");
				GameObject coin = null;
				Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
				Play.Drag(coin.transform.position, coin.transform.position);
				OutOfTheWay();
			}
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 60f), "the level ends");
			Assert.True(GameManager.coinsCollected >= LevelData.levelTarget[0], GameManager.coinsCollected + " coins");
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0);
		}

		/// The dish on the level's plate served to the customer ordering it, once it waits; then the bill's coin.
		static void Serve(int product)
		{
			Assert.Equal(product, FishAndChipsKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(product)) != null, 40f), "the customer ordering " + product + " waits");
			Play.Drag(FishAndChipsKitchenManager.instance.slab[0].position, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
			OutOfTheWay();
		}

		/// No one walking in or out: a customer walking past would take the taps and drops on the kitchen's top row.
		static void OutOfTheWay()
		{
			Assert.True(Boot.RunUntil(() => !CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf
				&& (t.GetComponent<MoveCustomer>().isGoing || t.GetComponent<MoveCustomer>().isComing)), 10f), "no one walking past the counter");
		}

		/// Alpine street, level 1 played to its end. The bratwurst tutorial leads through the first order (580): the
		/// sausage maker's raw sausage roasted in a pan, a plate from the stack, the pretzel bun, the sausage and the
		/// ketchup dragged onto it, served. Then the schorle (588), another bratwurst with ketchup (580) and one without
		/// (581), each with its bill's coin: the level ends won with stars.
		[Fact]
		public void Alpine_Level1_TheTutorialsBratwurstAndTheLevelsOtherOrdersAreServed_AndTheLevelIsWon()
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
			// A sausage made, roasted and put in a pretzel bun on the plate (with ketchup if asked), served.
			void Bratwurst(int product, bool ketchup)
			{
				Tap("SausageMaker");
				Assert.True(Boot.RunUntil(() => GameObject.Find("SausageRaw0") != null, 20f), "a raw sausage");
				Tap("SausageRaw0");
				Assert.True(Boot.RunUntil(() => GameObject.Find("SausageCooked") != null, 20f), "the sausage roasted");
				Tap("PlateChunk_0");
				Assert.StartsWith("= ", Boot.Command("drag PretzelBun_0 Plate1"));
				Assert.StartsWith("= ", Boot.Command("drag SausageCooked Plate1"));
				if (ketchup) Assert.StartsWith("= ", Boot.Command("drag Ketchup_0 Plate1"));
				Serve(product, () => AlpineKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID == product ? AlpineKitchenManager.instance.slab[0].gameObject : null);
			}

			Play.ToLevel1(DataFolder, 12);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WeWillNeedToPrepareSausage, 30f), "the tutorial asks for a sausage");
			Tap("SausageMaker");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.SausageIsNowReadyTapToCook, 20f), "the raw sausage made");
			Tap("SausageRaw0");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapHereOnPlate, 20f), "the sausage roasted");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag PretzelBun_0 Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag SausageCooked Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag Ketchup_0 Plate1"));
			Assert.Equal(InGameBoardingIDs.BratwurstIsReadyToServe, OnBoarding.instance.currentBoardingID);
			Assert.True(Boot.RunUntil(() => Global.TeachBratwurstDone && !OnBoarding.instance.onBoardingPlaying, 10f), "the tutorial ends");
			Serve(580, () => AlpineKitchenManager.instance.slab[0].gameObject);

			Serve(588, () => GameObject.Find("Schorle_0"));
			Bratwurst(580, true);
			Bratwurst(581, false);
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 60f), "the level ends");
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0, "won with stars");
		}

		/// Tapas street, level 1 played to its end: twice a calamari fried in a pan, a plate from the stack, the calamari
		/// and the marinated olives dragged onto it and the plate onto the customer ordering it (630); the cucumber fresca
		/// from its tap (643) to the other two. Each bill's coin is taken: the level ends won with stars.
		[Fact]
		public void Tapas_Level1_TheCalamariPlatesAndTheFrescasAreServed_AndTheLevelIsWonWithStars()
		{
			// The product dragged from where it stands to the customer ordering it once it waits (no one walking past),
			// then the bill's coin.
			void Serve(int product, Transform from)
			{
				Transform customer = null;
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(product)) != null, 40f), "the customer ordering " + product + " waits");
				OutOfTheWay();
				int coins = GameManager.coinsCollected;
				Play.Drag(from.position, customer.position);
				GameObject coin = null;
				Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
				Play.Drag(coin.transform.position, coin.transform.position);
				Assert.True(GameManager.coinsCollected > coins, "paid for " + product);
			}

			Play.ToLevel1(DataFolder, 13);
			TapasKitchenManager km = TapasKitchenManager.instance;
			for (int i = 0; i < 2; i++)
			{
				Tap("CalamariChunk_0");
				Assert.True(Boot.RunUntil(() => GameObject.Find("CalamariCooked") != null, 20f), "the calamari fried");
				Tap("PlateChunk_0");
				Assert.StartsWith("= ", Boot.Command("drag CalamariCooked Plate1"));
				Assert.StartsWith("= ", Boot.Command("drag MarinatedOlive_0 Plate1"));
				Assert.Equal(630, km.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
				Serve(630, km.slab[0]);
				Assert.True(Boot.RunUntil(() => km.cucumberFrescaManager.productDetails[0].ID == 643, 20f), "the fresca poured");
				Serve(643, km.cucumberFrescaManager.colaTransform[0]);
			}
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 30f), "the level ends");
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0, "won with stars");
		}

		/// Tapas street, level 1: the fresca served and its bill's coin left on the counter; a calamari plate dragged onto
		/// the olives, where nothing takes it, and the coin tapped as the plate slides back. The tap drops the plate (its
		/// source shown again) and the next tap takes the coin. No exception is logged.
		[Fact]
		public void Tapas_ACoinTappedWhileARefusedPlateSlidesBack_DropsThePlate_AndTheNextTapTakesTheCoin()
		{
			Play.ToLevel1(DataFolder, 13);
			var log = new StringWriter();
			Console.SetError(log);
			TapasKitchenManager km = TapasKitchenManager.instance;
			Tap("CalamariChunk_0");
			Assert.True(Boot.RunUntil(() => GameObject.Find("CalamariCooked") != null, 20f), "the calamari fried");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag CalamariCooked Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag MarinatedOlive_0 Plate1"));
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(643)) != null && km.cucumberFrescaManager.productDetails[0].ID == 643, 40f), "the fresca's customer waits, the fresca poured");
			OutOfTheWay();
			Play.Drag(km.cucumberFrescaManager.colaTransform[0].position, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			int coins = GameManager.coinsCollected;
			Play.Drag(km.slab[0].position, GameObject.Find("MarinatedOlive_0").transform.position);
			Play.Drag(coin.transform.position, coin.transform.position);
			Boot.RunUntil(() => false, 1f);
			Assert.True(km.slab[0].GetChild(0).GetComponent<SpriteRenderer>().enabled, "the plate shown again");
			Play.Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > coins, "the coin taken");
			Assert.DoesNotContain("Exception", log.ToString());
		}

		/// Fish and chips at level 24, the levels before it won: a plate takes the fried cod, then each side in turn, and
		/// is numbered by its sides, a bit each (ketchup, chips, mustard, mushy beans: 531-546); the plate with all four,
		/// first ordered on this level, is served to its customer. No exception is logged.
		[Fact]
		public void FishAndChips_Level24_APlateIsNumberedByItsSides_AndTheOneWithAllFourIsServed()
		{
			StringWriter log = FishAndChipsLevel(24);
			FishAndChipsKitchenManager km = FishAndChipsKitchenManager.instance;
			Tap("CodChunk_0");
			Tap("BeerBatter_Cod_Raw0");
			Tap("DeepFryer");
			Assert.True(Boot.RunUntil(() => GameObject.Find("CodCooked") != null && GameObject.Find("HandCutChips_0") != null, 20f), "the cod and the chips fried");
			Tap("PlateChunk_0");
			string[] steps = { "CodCooked", "Ketchup_0", "HandCutChips_0", "Mustard_0", "MushyBeans_0" };
			int[] plates = { 531, 532, 534, 538, 546 };
			for (int i = 0; i < steps.Length; i++)
			{
				Assert.StartsWith("= ", Boot.Command("drag " + steps[i] + " Plate1"));
				Assert.Equal(plates[i], km.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			}
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(546)) != null, 40f), "the customer ordering 546 waits");
			int served = Global.NoOfCodServed;
			Play.Drag(km.slab[0].position, customer.position);
			Assert.Equal(served + 1, Global.NoOfCodServed);
			Assert.DoesNotContain(customer.Cast<Transform>(), b => b.name == "546");
			Assert.DoesNotContain("Exception", log.ToString());
		}

		/// Fish and chips at level 20, where the cherry tarts come: a customer the level marks for a tart is served its
		/// plates, made as the level goes; the tart's bubble shows, and a tart from the tray is served to it. No exception
		/// is logged.
		[Fact]
		public void FishAndChips_Level20_ACustomersPlatesAreServed_ThenACherryTart()
		{
			StringWriter log = FishAndChipsLevel(20);
			FishAndChipsKitchenManager km = FishAndChipsKitchenManager.instance;
			CustomerHandler ch = CustomerHandler.instance;
			CustomerDetail order = ch.customerDetails.Where(d => d.IsOrderedSpecialItem && d.ItemID.All(id => id <= 546)).OrderBy(d => d.ItemID.Count).First();
			Transform customer = null;
			foreach (int plate in order.ItemID.ToList())
			{
				int sides = plate - 531;
				Tap("CodChunk_0");
				Tap("BeerBatter_Cod_Raw0");
				if ((sides & 2) != 0) Tap("DeepFryer");
				Assert.True(Boot.RunUntil(() => GameObject.Find("CodCooked") != null && ((sides & 2) == 0 || GameObject.Find("HandCutChips_0") != null), 20f), "fried");
				Tap("PlateChunk_0");
				string[] steps = { "CodCooked", "Ketchup_0", "HandCutChips_0", "Mustard_0", "MushyBeans_0" };
				for (int i = 0; i < steps.Length; i++)
					if (i == 0 || (sides & 1 << (i - 1)) != 0) Assert.StartsWith("= ", Boot.Command("drag " + steps[i] + " Plate1"));
				Assert.True(Boot.RunUntil(() => Play.Ordering(plate) != null
					&& (customer = ch.Customers.FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponent<CustomerID>().ID == order.Id)) != null, 120f), "the customer waits");
				Play.Drag(km.slab[0].position, customer.position);
			}
			Assert.True(Boot.RunUntil(() => customer.Cast<Transform>().Any(b => b.name == "549"), 5f), "the tart's bubble");
			int tarts = Global.NoOfCherryTartServed;
			Play.Drag(GameObject.Find("SpecialItem Parent").transform.position, customer.position);
			Assert.Equal(tarts + 1, Global.NoOfCherryTartServed);
			Assert.DoesNotContain("Exception", log.ToString());
		}

		/// Fish and chips at level 8, where the crumpet (547) is first ordered: one baked in its pan and served to its
		/// customer as soon as the customer waits, with more than half the waiting time left, gives the tip (4) with the
		/// bill, and the bill's coin pays both.
		[Fact]
		public void FishAndChips_Level8_ACrumpetServedAtOnce_PaysItsTip()
		{
			FishAndChipsLevel(8);
			Tap("Crumpetpan");
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(547)) != null && GameObject.Find("Crumpet_0") != null, 60f), "a crumpet baked for its customer");
			Play.Drag(GameObject.Find("Crumpet_0").transform.position, customer.position);
			CustomerDetail order = CustomerHandler.instance.customerDetails[customer.GetComponent<CustomerID>().ID];
			Assert.True(order.IsServed);
			Assert.Equal(4, order.TipAmount);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			int coins = GameManager.coinsCollected;
			Play.Drag(coin.transform.position, coin.transform.position);
			Assert.Equal(coins + order.BillAmount + 4, GameManager.coinsCollected);
		}

		/// Fish and chips' level, the levels before it won, started from the map (a daily quest's hint cleared); the game's log.
		StringWriter FishAndChipsLevel(int level)
		{
			var log = new StringWriter();
			Boot.KeepLog = true;
			Console.SetError(log);
			Global.Islevel_1_FishAndOnboardingDone = true;
			Global.citiesUnlocked[11] = true;
			Global.latestLevelUnlocked[11] = level;
			Global.SaveCityDetails();
			for (int l = 0; l < level - 1; l++) Global.starsAchievedPerLevel[11 * Global.totalLevelsPerCity[11] + l] = 1;
			Global.SaveStarsAchievedPerLevel();
			Play.ToLevelMap(DataFolder, 11);
			Boot.Command("press LevelSelection.SelectLevel " + (level - 1));
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& CustomerHandler.instance.customerDetails.Count > 0, 30f), "level " + level);
			Boot.Command("press OnBoarding.SwitchOffBoardingAndStartLevel");
			return log;
		}
	}
}
