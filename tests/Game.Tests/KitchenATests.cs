using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 2-5 (Global.cityID 1-4) from a fresh data folder, on the kitchens the host lays out
	/// (host/CityKitchens.PizzaToSandwich.cs): the pizza, bakery, Maxicon and sandwich cities played with their touch
	/// code.
	/// </summary>
	public class KitchenATests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		/// Pizza, a fresh player taking level 1's own tutorial slowly (its hints start with the first order, 12, a round
		/// pizza with cheese; the player waits 40 s, more than the customer's 30 s, while the tutorial holds the clock):
		/// the base tapped onto a plate, the cheese dragged onto it, the plate into an oven; once baked, the pizza dragged
		/// from the oven to the customer; the bill's coin. Then the wings fried and a pizza baked in advance put on the
		/// table; the second customer served from it ends the tutorial. The customers' clock goes on from the level time
		/// the tutorial began at (5 s): the third customer (due at 24 s) comes some 19 s later, and the level ends.
		[Fact]
		public void Pizza_Level1_TheTutorialTakenSlowly_EndsAndTheCustomersComeInTheirRhythm()
		{
			Play.ToLevel1(DataFolder, 1);
			Boot.RunUntil(() => false, 0.5f);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(12)) != null, 40f), "the customer ordering 12 waits");
			Assert.Equal(InGameBoardingIDs.roundPizzatapOnTheBaseMsg, OnBoarding.instance.currentBoardingID);
			Boot.RunUntil(() => false, 40f);
			Assert.StartsWith("= ", Boot.Command("tap Ingredient_PizzaBaseRound_0"));
			Assert.StartsWith("= ", Boot.Command("drag PizzaCheese_0 Plate1"));
			Assert.Equal(12, PizzaKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Assert.StartsWith("= ", Boot.Command("drag Plate1 Slot1"));
			Transform oven = PizzaKitchenManager.instance.pizzaOven[0];
			Assert.True(Boot.RunUntil(() => oven.Find("Item").GetComponent<ProductManager>().isItemPrepared, 20f), "the pizza baked");
			Assert.Equal(InGameBoardingIDs.roundPizzaIsDoneBakingMsg, OnBoarding.instance.currentBoardingID);
			Play.Drag(oven.position, customer.position);
			Assert.Equal(InGameBoardingIDs.roundPizzacollectMoneyMsg, OnBoarding.instance.currentBoardingID);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			Assert.Contains(CustomerHandler.instance.customerDetails, c => c.IsCoinCollected);

			Assert.StartsWith("= ", Boot.Command("tap Appetizer_Raw"));
			Assert.StartsWith("= ", Boot.Command("tap Ingredient_PizzaBaseRound_0"));
			Assert.StartsWith("= ", Boot.Command("drag PizzaCheese_0 Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag Plate1 Slot1"));
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceReadyMsg, 20f), "the pizza in advance baked");
			Assert.StartsWith("= ", Boot.Command("drag Slot1 Plate1"));
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(12)) != null, 20f), "the second customer waits");
			Assert.StartsWith("= ", Boot.Command("drag Plate1 " + customer.name));
			Assert.True(Global.isPizzaFirstOrderOnBoardingDone, "the tutorial ends with the second serve");
			float end = Time.time;
			Assert.True(Boot.RunUntil(() => CustomerHandler.instance.customerDetails[2].IsSpawned, 30f), "the third customer comes");
			Assert.InRange(Time.time - end, 15f, 22f);
			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 100f, 0.1f), "the level ends");
		}

		/// Bakery, a fresh player: level 1's own tutorial leads through the first order, 66 (the square butter cream
		/// cake): the base tapped onto a plate, the butter cream dragged onto it, the plate into an oven; once baked, the
		/// cake dragged from the oven to the customer. The second customer's hot chocolate (130) from a machine; the next
		/// cakes are made the same way (67 on a round base), every bill's coin is tapped, and the level ends won, with stars.
		[Fact]
		public void Bakery_Level1_TheTutorialCakeTheHotChocolateAndTheNextCakesAreServed_TheLevelIsWon()
		{
			Play.ToLevel1(DataFolder, 3);
			Assert.True(Boot.RunUntil(() => Play.Ordering(66) != null, 40f), "the customer ordering 66 waits");
			Assert.Equal(InGameBoardingIDs.TapOnSquareBaseCake, OnBoarding.instance.currentBoardingID);
			Transform oven = BakeryKitchenManager.instance.pizzaOven[0];
			BakeCake("Ingredient_SquareCakeBase_0", "Plate1");
			Assert.Equal(InGameBoardingIDs.SelectCakeFromOven, OnBoarding.instance.currentBoardingID);
			ServeCake(oven, 66);
			Assert.True(Global.isBakerFirstOrderOnBoardingDone, "the tutorial ends with the serve");
			Transform customer = null;
			GameObject cup = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(130)) != null
				&& (cup = BeverageManager.instance.colaDispencer.Select(d => d.gameObject).FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<BoxCollider>().enabled)) != null, 40f), "the hot chocolate's customer waits, a cup ready");
			ServeTo(cup.transform.position, customer);
			foreach (int order in new[] { 67, 66 })
			{
				BakeCake(order == 66 ? "Ingredient_SquareCakeBase_0" : "Ingredient_RoundCakeBase_0", order == 66 ? "Plate1" : "Plate4");
				ServeCake(oven, order);
			}
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 20f), "the result screen");
			Assert.True(CustomerHandler.instance.customerDetails.All(c => c.IsServed));
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0, "won with stars");
		}

		/// Bakery level 4 entered from its map with its glaze tutorial not yet taken (levels 1-3 won): the first customer,
		/// ordering 68 (the square glazed cake), starts it; its hints are followed: the base tapped onto a plate, the butter
		/// cream and the glaze dragged onto it, the plate into an oven; once baked, the cake dragged to the customer. The
		/// tutorial's two flags are then set, and the level runs on to its result.
		[Fact]
		public void Bakery_Level4_TheGlazeTutorialIsFollowedToItsEnd_TheLevelEnds()
		{
			ToLevel(DataFolder, 3, 4, true);
			Assert.True(Boot.RunUntil(() => Play.Ordering(68) != null, 40f), "the customer ordering 68 waits");
			Assert.Equal(InGameBoardingIDs.CanAddGlazeOnCake, OnBoarding.instance.currentBoardingID);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnSquareBaseCakeAgain, 10f), "the square base's hint");
			BakeCake("Ingredient_SquareCakeBase_0", "Plate1", "Glaze_0");
			Assert.Equal(InGameBoardingIDs.SelectCakeFromOvenAgain, OnBoarding.instance.currentBoardingID);
			ServeCake(BakeryKitchenManager.instance.pizzaOven[0], 68);
			Assert.True(Global.isBakerGlazeButterCakeOnBoardingDone && Global.IsGlazeUnlockingOnBoardingDone, "the tutorial ends with the serve");
			Assert.False(OnBoarding.instance.onBoardingPlaying);
			Assert.True(RunUntil(() => Play.Screen() == StateID.LevelResultState, 150f, 0.1f), "the level ends");
		}

		/// A cake base tapped onto its plate, the butter cream (and any toppings) dragged onto it, the plate into the first
		/// oven, baked.
		static void BakeCake(string cakeBase, string plate, params string[] toppings)
		{
			Assert.StartsWith("= ", Boot.Command("tap " + cakeBase));
			Assert.StartsWith("= ", Boot.Command("drag ButterCream_0 " + plate));
			foreach (string topping in toppings)
				Assert.StartsWith("= ", Boot.Command("drag " + topping + " " + plate));
			Assert.StartsWith("= ", Boot.Command("drag " + plate + " Oven1"));
			Assert.True(Boot.RunUntil(() => BakeryKitchenManager.instance.pizzaOven[0].Find("Item").GetComponent<ProductManager>().isItemPrepared, 20f), "the cake baked");
		}

		/// The oven's cake dragged to the customer ordering it, then the bill's coin tapped.
		static void ServeCake(Transform oven, int order)
		{
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(order)) != null, 40f), "the customer ordering " + order + " waits");
			Play.Drag(oven.position, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
		}

		/// Maxicon, a fresh player: level 1's customers order a quesadilla alone (39) or a smoothie (63), and each is served
		/// as it waits: the quesadilla tapped into a pan, a plate from the stack, the cooked quesadilla dragged onto it and
		/// the plate onto the customer; the smoothie from its machine; then the bill's coin. The level is won with stars.
		[Fact]
		public void Maxicon_Level1_QuesadillasAndSmoothiesServed_TheLevelIsWonWithStars()
		{
			Play.ToLevel1(DataFolder, 2);
			MaxiconKitchenManager km = MaxiconKitchenManager.instance;
			for (int served = 0; served < 4; served++)
			{
				Transform customer = null;
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(39) ?? Play.Ordering(63)) != null, 40f), "customer " + served + " orders");
				// Figures walking in or out pass over the others: a drop on one of them is no delivery.
				Func<bool> noneWalking = () => !CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf && t != customer
					&& (t.GetComponent<MoveCustomer>().isComing || t.GetComponent<MoveCustomer>().isGoing));
				if (customer.Cast<Transform>().Any(c => c.name == "39"))
				{
					Assert.StartsWith("= ", Boot.Command("tap QuesadillaChunk_0"));
					Assert.True(Boot.RunUntil(() => km.fryingPan[0].GetChild(0).name == "Quesadilla", 15f), "the quesadilla cooked");
					Assert.StartsWith("= ", Boot.Command("tap PlateChunk_0"));
					Assert.StartsWith("= ", Boot.Command("drag Quesadilla Plate1"));
					Assert.Equal(39, km.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
					Assert.True(Boot.RunUntil(noneWalking, 10f));
					Play.Drag(km.slab[0].position, customer.position);
				}
				else
				{
					Transform cup = BeverageManager.instance.colaTransform[0];
					Assert.True(Boot.RunUntil(() => cup.name == "Main Beverage" && cup.GetComponent<BoxCollider>().enabled, 15f), "the smoothie poured");
					Assert.True(Boot.RunUntil(noneWalking, 10f));
					Play.Drag(cup.position, customer.position);
				}
				GameObject coin = null;
				Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
				Play.Drag(coin.transform.position, coin.transform.position);
			}
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 60f), "the level ends");
			Assert.True(GameManager.coinsCollected >= LevelData.levelTarget[0]);
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0);
		}

		/// Sandwich, a fresh player serving level 1's orders as they come: the bread tapped onto a plate, the cheese (and
		/// for 140 the avocado) dragged onto it, the plate onto the grill; once toasted, the sandwich dragged from the grill
		/// to the customer. The cola (186) from a machine. Every bill's coin is tapped, and the level ends won, with stars.
		[Fact]
		public void Sandwich_Level1_TheSandwichesAndTheColaAreServed_TheLevelIsWon()
		{
			Play.ToLevel1(DataFolder, 4);
			ToastAndServe(133, "Cheese_0");
			Transform customer = null;
			GameObject cup = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(186)) != null
				&& (cup = BeverageManager.instance.colaDispencer.Select(d => d.gameObject).FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<BoxCollider>().enabled)) != null, 40f), "the cola's customer waits, a cola ready");
			ServeTo(cup.transform.position, customer);
			ToastAndServe(140, "Cheese_0", "Avocado_0");
			ToastAndServe(140, "Cheese_0", "Avocado_0");
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 20f), "the result screen");
			Assert.True(CustomerHandler.instance.customerDetails.All(c => c.IsServed));
			Assert.True(Global.starsAchievedPerLevel[GameManager.levelNumber] > 0, "won with stars");
		}

		/// Once the customer ordering it waits: the bread tapped onto the first plate, the fillings dragged onto it, the
		/// plate onto the first grill; the toasted sandwich dragged from the grill to the customer, then the bill's coin.
		static void ToastAndServe(int order, params string[] fillings)
		{
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(order)) != null, 40f), "the customer ordering " + order + " waits");
			Assert.StartsWith("= ", Boot.Command("tap Bread_0"));
			foreach (string filling in fillings)
				Assert.StartsWith("= ", Boot.Command("drag " + filling + " Plate1"));
			Assert.Equal(order, SandwichKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Assert.StartsWith("= ", Boot.Command("drag Plate1 Grill1"));
			Transform grill = SandwichKitchenManager.instance.fryingPan[0];
			Assert.True(Boot.RunUntil(() => grill.GetChild(0).GetComponent<ProductManager>().isItemPrepared, 20f), "the sandwich toasted");
			ServeTo(grill.position, customer);
		}

		/// Dragged from there to the customer, once no other customer walks by (in front of the counter), then the bill's
		/// coin tapped.
		static void ServeTo(Vector3 from, Transform customer)
		{
			Boot.RunUntil(() => CustomerHandler.instance.Customers.All(t => !t.gameObject.activeSelf || (!t.GetComponent<MoveCustomer>().isComing && !t.GetComponent<MoveCustomer>().isGoing)), 10f);
			Play.Drag(from, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
		}

		/// Level `level` of the city, the levels before it won, started from its map (a daily quest's hint cleared, unless
		/// the level's own tutorial is to play).
		static void ToLevel(string dataFolder, int city, int level, bool tutorial = false)
		{
			Global.citiesUnlocked[city] = true;
			Global.latestLevelUnlocked[city] = level;
			Global.SaveCityDetails();
			for (int l = 0; l < level - 1; l++) Global.starsAchievedPerLevel[city * Global.totalLevelsPerCity[city] + l] = 1;
			Global.SaveStarsAchievedPerLevel();
			Play.ToLevelMap(dataFolder, city);
			Boot.Command("press LevelSelection.SelectLevel " + (level - 1));
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& CustomerHandler.instance.customerDetails.Count > 0, 30f), "level " + level);
			if (!tutorial) Boot.Command("press OnBoarding.SwitchOffBoardingAndStartLevel");
		}

		/// Pizza street's and the bakery's levels order only pizzas and cakes the kitchen makes (a base, the pizza's cheese,
		/// which is always on the counter, or the cake's butter cream, and toppings) from toppings unlocked by then, and
		/// products unlocked by then: olives at 6, pepperoni at 9, jalapenos at 12; the glaze at 4 and topping 24 at 7 (the
		/// glaze's and the meringue's tutorials' levels), pineapple at 9, cherry at 12, kiwi at 16; the bakery's waffle at 8.
		[Theory]
		[InlineData(1)]
		[InlineData(3)]
		public void PizzaAndBakery_EveryLevel_OrdersOnlyDishesOfToppingsItHasUnlocked(int city)
		{
			ToLevel(DataFolder, city, 2);
			IngredientUpgrade[] ingredients = UpgradeManager.ingredientUpgardePerCity[city].ingredientUpgrade;
			var unlockedAt = UpgradeManager.productUpgradePerCity[city].productUpgrade.ToDictionary(p => p.productID, p => p.unlockLevel);
			// A cake: either base with its butter cream and any of the five toppings.
			var recipes = city == 1 ? PizzaKitchenManager.instance.productIDsDictionaryDelivery.Keys.Select(key => key.TrimEnd(',').Split(',').Select(int.Parse).ToArray())
				: Enumerable.Range(0, 64).Select(b => new[] { 20 + b % 2, 22 }.Concat(Enumerable.Range(23, 5).Where(id => (b >> (id - 22)) % 2 == 1)).ToArray());
			foreach (int[] ids in recipes)
			{
				ProductManager dish = new GameObject("Dish").AddComponent<ProductManager>();
				foreach (int id in ids) if (city == 1) dish.SetPlateItemsForPizza(id); else dish.SetPlateItemsForBakery(id);
				unlockedAt[dish.productID] = ids.Where(id => id != 10).Max(id => ingredients.First(i => i.ingredientID == id).unlockLevel);
			}
			for (Global.levelNumber = 1; Global.levelNumber <= Global.totalLevelsPerCity[city]; Global.levelNumber++)
			{
				LevelData.ReadFromFile();
				for (int c = 0; c < LevelData.maxCustomer; c++)
					foreach (int order in LevelData.level[c, 4].Split('|').Select(int.Parse))
						Assert.True(unlockedAt.ContainsKey(order) && unlockedAt[order] <= Global.levelNumber, "level " + Global.levelNumber + " orders " + order);
			}
		}

		/// City1 at level 6: the olives (from level 6) and the cheese (from level 3) stand on the counter, each dragged onto
		/// a red sauce pasta goes onto it: the olive pasta (2) is served to the first customer, who ordered it; the pasta
		/// with both (3) is made.
		[Fact]
		public void Pasta_Level6_TheOlivesAndTheCheeseGoOntoARedSaucePasta_TheOlivePastaIsServed()
		{
			ToLevel(DataFolder, 0, 6);
			KitchenManager km = KitchenManager.instance;
			foreach (string plate in new[] { "Plate1", "Plate2" })
			{
				Assert.StartsWith("= ", Boot.Command("tap Ingredient0_0"));
				Assert.StartsWith("= ", Boot.Command("tap Ingredient1_Raw0"));
				Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 15f), "the red sauce cooked");
				Assert.StartsWith("= ", Boot.Command("drag Ingredient1_Cooked0 " + plate));
			}
			Assert.StartsWith("= ", Boot.Command("drag Ingredient3_0 Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag Ingredient2_0 Plate2"));
			Assert.StartsWith("= ", Boot.Command("drag Ingredient3_0 Plate2"));
			Assert.Equal(2, km.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Assert.Equal(3, km.slab[1].GetChild(0).GetComponent<ProductManager>().productID);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(2)) != null, 30f), "the customer ordering 2 waits");
			Play.Drag(km.slab[0].position, customer.position);
			Assert.DoesNotContain(customer.Cast<Transform>(), c => c.name == "2");
		}

		/// City1 at level 3, every figure but the seated first customer's standing in the street (active, as guests still
		/// walking out are): the second customer, due at 12 s, waits and the level runs on; once a figure is free, it comes.
		[Fact]
		public void Pasta_Level3_EveryFigureBusyWhenTheNextCustomerIsDue_ItComesOnceOneIsFree()
		{
			ToLevel(DataFolder, 0, 3);
			CustomerHandler ch = CustomerHandler.instance;
			Assert.True(Boot.RunUntil(() => ch.customerDetails[0].IsSpawned, 20f), "the first customer comes");
			Transform[] idle = ch.Customers.Where(t => !t.gameObject.activeSelf).ToArray();
			foreach (Transform t in idle) t.gameObject.SetActive(true);
			Boot.RunUntil(() => false, 15f);
			Assert.False(ch.customerDetails[1].IsSpawned);
			idle[0].gameObject.SetActive(false);
			Assert.True(Boot.RunUntil(() => ch.customerDetails[1].IsSpawned, 5f), "the second customer comes");
		}

		/// City1's level 9, first played (the garlic bread comes with it): the first customer ordering garlic bread (7)
		/// shows the tutorial's first hint and holds the level clock; the raw bread tapped bakes, the bread dragged to the
		/// customer is served, and the tutorial ends.
		[Fact]
		public void Pasta_Level9_TheGarlicBreadTutorialStartsWithItsFirstOrder_AndEndsWithItsServe()
		{
			ToLevel(DataFolder, 0, 9);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.makeGarlicBreadMsg && (customer = Play.Ordering(7)) != null, 40f), "the hint asks for the garlic bread");
			Assert.True(OnBoarding.instance.disableTimer);
			Assert.StartsWith("= ", Boot.Command("tap Appetizer_Raw"));
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.garlicBreadReadyMsg, 15f), "the garlic bread baked");
			Play.Drag(PotatoWedgesManager.instance.potatoWedges[0].transform.position, customer.position);
			Assert.True(Global.isGarlicBreadOnBoardingDone, "the serve ends the tutorial");
			Assert.False(OnBoarding.instance.onBoardingPlaying);
		}

		/// City1's level 9, its olive hint not yet seen (the support grant of levels 1-8 leaves it so): the hint, let run out,
		/// shows while the first customer (the garlic bread alone) comes, so the tutorial does not start with it; nor with the
		/// later pasta and garlic bread order (2|7), whose bread served would not end the order, nor the tutorial: the clock
		/// runs on and the level comes to its result.
		[Fact]
		public void Pasta_Level9_TheOliveHintLetRunOut_NoPastaAndBreadOrderStartsTheGarlicBreadTutorial_TheLevelEnds()
		{
			Global.isCheeseUnlockedOnBoardingDone = true;
			ToLevel(DataFolder, 0, 9, true);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.canAddOlives, 10f), "the olive hint");
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 180f), "the level's result");
			Assert.False(OnBoarding.instance.onBoardingPlaying);
		}

		/// City1 at level 12 (the garlic bread's tray opens at 9): the raw bread tapped bakes in the oven, the breads come
		/// out onto the tray's open plates (as many as its appliance's capacity, none onto a locked one); one dragged to
		/// the customer ordering a pasta with garlic bread (7) is served.
		[Fact]
		public void Pasta_Level12_TheGarlicBreadIsBakedAndServed()
		{
			ToLevel(DataFolder, 0, 12);
			Assert.StartsWith("= ", Boot.Command("tap Appetizer_Raw"));
			GameObject bread = PotatoWedgesManager.instance.potatoWedges[0];
			Assert.True(Boot.RunUntil(() => bread.activeSelf, 15f), "the garlic bread baked");
			ApplianceUpgrade tray = UpgradeManager.applianceUpgradePerCity[0].applianceUpgrade[3];
			Assert.Equal(tray.capacity[tray.upgradeLevel], PotatoWedgesManager.instance.potatoWedges.Count(b => b.activeSelf));
			Assert.Equal(7, bread.GetComponent<ProductDetails>().ID);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(7)) != null, 60f), "the customer ordering 7 waits");
			Play.Drag(bread.transform.position, customer.position);
			Assert.DoesNotContain(customer.Cast<Transform>(), c => c.name == "7");
			Assert.False(bread.activeSelf);
		}

		/// City1 at level 5, where the lemon iced tea opens, its tutorial not yet taken: the first customer orders the tea (8)
		/// and a pasta with cheese (1), and the tutorial's hints lead through the tea: the glass tapped fills, the filled tea
		/// dragged to the customer is served and ends the tutorial; the pasta served next, the customer pays.
		[Fact]
		public void Pasta_Level5_TheLemonTeaTutorialLeadsToTheTeaServed()
		{
			Global.isCheeseUnlockedOnBoardingDone = true;
			ToLevel(DataFolder, 0, 5, true);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.newlemonIcedTeatoMenu, 20f), "the tea's tutorial starts");
			Transform customer = Play.Ordering(8);
			Assert.StartsWith("= ", Boot.Command("tap \"Side Beverage1\""));
			Assert.Equal(InGameBoardingIDs.waitForLemonTeaToFill, OnBoarding.instance.currentBoardingID);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.lemonTeaReadyToServe, 10f), "the tea filled");
			Play.Drag(KitchenManager.instance.lemonTeaDispenser.transform.GetChild(0).position, customer.position);
			Assert.DoesNotContain(customer.Cast<Transform>(), c => c.name == "8");
			Assert.True(Global.isLemonTeaOnBoardingDone);
			Assert.False(OnBoarding.instance.onBoardingPlaying);
			Assert.StartsWith("= ", Boot.Command("tap Ingredient0_0"));
			Assert.StartsWith("= ", Boot.Command("tap Ingredient1_Raw0"));
			Assert.True(Boot.RunUntil(() => GameObject.Find("Ingredient1_Cooked0") != null, 15f), "the red sauce cooked");
			Assert.StartsWith("= ", Boot.Command("drag Ingredient1_Cooked0 Plate1"));
			Assert.StartsWith("= ", Boot.Command("drag Ingredient2_0 Plate1"));
			ServeTo(KitchenManager.instance.slab[0].position, customer);
			Assert.True(CustomerHandler.instance.customerDetails[0].IsServed);
		}

		/// City1 at level 20 (the bruschetta's) with the bruschetta bought: the coffee customer (the third) is to want one;
		/// served the coffee, it orders one (10), and a bruschetta from the tray dragged to it is served and billed.
		[Fact]
		public void Pasta_Level20_ABruschettaFromTheTrayIsServedToTheCustomerWhoOrderedIt()
		{
			Global.IsSpecialItem_1_Unlocked = 1;
			ToLevel(DataFolder, 0, 20);
			CustomerDetail coffee = CustomerHandler.instance.customerDetails[2];
			coffee.IsOrderedSpecialItem = true;
			coffee.SpecialItemID = 10;
			Assert.True(Boot.RunUntil(() => coffee.IsSpawned, 60f), "the coffee customer comes");
			Play.ServeCoffee(2, true);
			int bill = coffee.BillAmount;
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(10)) != null, 10f), "the customer orders a bruschetta");
			SpecialItem1 tray = GameObject.Find("Bruschetta Parent").GetComponent<SpecialItem1>();
			Transform piece = tray.transform.GetChild(0);
			Play.Drag(piece.position, customer.position);
			Assert.True(coffee.IsServedSpecialItem);
			Assert.True(coffee.BillAmount > bill);
			Assert.False(piece.gameObject.activeSelf);
			Assert.Equal(tray.transform.childCount - 1, tray.count);
		}

		/// City1 at level 25 with its cheesecakes bought: the coffee customer (the seventh) is to want a cheesecake; served
		/// the coffee, it orders one (11), and a piece from the tray dragged to it is served and billed.
		[Fact]
		public void Pasta_Level25_ACheesecakeFromTheTrayIsServedToTheCustomerWhoOrderedIt()
		{
			Global.SI_2_Count = UpgradeManager.maxSI2;
			ToLevel(DataFolder, 0, 25);
			CustomerDetail coffee = CustomerHandler.instance.customerDetails[6];
			coffee.IsOrderedSpecialItem = true;
			coffee.SpecialItemID = 11;
			Assert.True(Boot.RunUntil(() => coffee.IsSpawned, 60f), "the coffee customer comes");
			Play.ServeCoffee(6, true);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(11)) != null, 10f), "the customer orders a cheesecake");
			Play.Drag(SpecialItem2.instance.transform.GetChild(0).position, customer.position);
			Assert.True(coffee.IsServedSpecialItem);
			Assert.Equal(UpgradeManager.maxSI2 - 1, Global.SI_2_Count);
		}
	}
}
