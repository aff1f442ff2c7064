using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 9-11 (Global.cityID 8-10) from a fresh data folder, played with the game's own touch code
	/// on the kitchens the host lays out (host/CityKitchens.WaffleIcecreamBubbleTea.cs).
	/// </summary>
	public class KitchenCTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		static void Drag(Vector3 from, Vector3 to)
		{
			Engine.PointerDown(from);
			Boot.Frame();
			for (int i = 1; i <= 5; i++)
			{
				Engine.PointerMove(Vector3.Lerp(from, to, i / 5f));
				Boot.Frame();
			}
			Engine.PointerUp(to);
			Boot.Frame();
			Boot.Frame();
		}

		static void Tap(string name)
		{
			Vector3 at = GameObject.Find(name).transform.position;
			Drag(at, at);
		}

		/// Waffle street, a fresh player: level 1's own tutorial is followed (the waffle maker tapped, the waffle and the
		/// chocolate syrup dragged onto the slab, a plate taken, the dressed waffle put on it and served to the customer
		/// ordering it, 272), then the bill's coin is tapped.
		[Fact]
		public void Waffle_Level1_TheTutorialWaffleIsServedAndPaid()
		{
			Play.ToLevel1(DataFolder, 8);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(272)) != null, 40f), "the customer ordering 272 waits");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnWaffleMaker, 15f), "the tutorial asks for the waffle maker");
			Tap("WaffleMaker");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToTable, 20f), "the waffle is cooked");
			Drag(GameObject.Find("Waffle_0").transform.position, GameObject.Find("WaffleSlab").transform.position);
			Drag(GameObject.Find("ChocolateSyrup_0").transform.position, GameObject.Find("WaffleSlab").transform.position);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnWafflePlate, 15f), "the tutorial asks for a plate");
			Tap("PlateChunk_0");
			Drag(GameObject.Find("WaffleSlab").transform.position, GameObject.Find("Plate1").transform.position);
			Assert.Equal(272, GameObject.Find("Plate1").transform.GetChild(0).GetComponent<ProductManager>().productID);
			Drag(GameObject.Find("Plate1").transform.position, customer.position);
			Assert.True(Global.isLevel_1_OnboardingInWaffleStreetDone, "the tutorial ends with the serve");
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			Assert.Contains(CustomerHandler.instance.customerDetails, c => c.IsServed && c.IsCoinCollected);
		}

		/// Waffle street's level 2: the banana put on the plate first, the dressed waffle (chocolate syrup) then put on
		/// it, makes the waffle with chocolate syrup and banana (273), which the first customer, who ordered it, takes.
		[Fact]
		public void Waffle_Level2_AFruitPutOnThePlateFirst_TakesTheDressedWaffle_AndIsServed()
		{
			BubbleTeaLevel(DataFolder, 2, 8);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(273)) != null, 40f), "the customer ordering 273 waits");
			Tap("WaffleMaker");
			GameObject waffle = null;
			Assert.True(Boot.RunUntil(() => (waffle = WaffleMaker.instance.waffleStack.LastOrDefault(w => w.activeSelf)) != null, 20f), "the waffle is cooked");
			Drag(waffle.transform.position, GameObject.Find("WaffleSlab").transform.position);
			Drag(GameObject.Find("ChocolateSyrup_0").transform.position, GameObject.Find("WaffleSlab").transform.position);
			Tap("PlateChunk_0");
			Drag(GameObject.Find("Banana_0").transform.position, GameObject.Find("Plate1").transform.position);
			Drag(GameObject.Find("WaffleSlab").transform.position, GameObject.Find("Plate1").transform.position);
			Assert.Equal(273, GameObject.Find("Plate1").transform.GetChild(0).GetComponent<ProductManager>().productID);
			Drag(GameObject.Find("Plate1").transform.position, customer.position);
			Assert.DoesNotContain(customer.Cast<Transform>(), t => t.name == "273");
		}

		/// Waffle street's level 20: a waffle taken from the maker to the slab, the maker tapped for the next batch; the
		/// maker stays empty while it cooks (the taken waffle is not shown again), then holds the new waffle.
		[Fact]
		public void Waffle_Level20_AWaffleTakenToTheSlab_TheMakerStaysEmptyTillTheNextBatchIsCooked()
		{
			BubbleTeaLevel(DataFolder, 20, 8);
			GameObject waffle = WaffleMaker.instance.waffleStack[0];
			Tap("WaffleMaker");
			Assert.True(Boot.RunUntil(() => waffle.activeSelf, 20f), "the waffle is cooked");
			Drag(waffle.transform.position, GameObject.Find("WaffleSlab").transform.position);
			Assert.False(waffle.activeSelf);
			Tap("WaffleMaker");
			Assert.True(WaffleMaker.instance.fryerParticle.gameObject.activeSelf, "the next batch cooks");
			Assert.False(waffle.activeSelf, "the maker is empty");
			Assert.True(Boot.RunUntil(() => waffle.activeSelf, 20f), "the next batch is cooked");
			Assert.False(WaffleMaker.instance.fryerParticle.gameObject.activeSelf);
		}

		/// The ice cream city, a fresh player: level 1's own tutorial is followed (the candy floss maker tapped, its cone
		/// dragged onto the lavender slot, the nozzle started and stopped once the lavender is in, the sour patch dragged
		/// on, the ice cream served to the customer ordering it, 372); then the spearmint smoothie and two lavender cones
		/// are made and served, each bill's coin tapped, and the level is won with stars.
		[Fact]
		public void Icecream_Level1_TheTutorialIceCreamAndTheOtherOrdersAreServed_TheLevelIsWon()
		{
			Play.ToLevel1(DataFolder, 9);
			Transform customer = null;
			ProductManager icecream = GameObject.Find("IcecreamSlot_0").transform.GetChild(0).GetComponent<ProductManager>();
			GameObject[] cones = CandyFlossMaker.instance.candyFlossCone;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(372)) != null, 40f), "the customer ordering 372 waits");
			Assert.True(Step(InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker, 10f), "the tutorial asks for the candy floss maker");
			Boot.Command("tap CandyFlossMaker");
			Assert.Equal(InGameBoardingIDs.WaitForCandyFloss, OnBoarding.instance.currentBoardingID);
			Assert.True(Boot.RunUntil(() => cones[0].activeSelf, 15f), "a cone is ready");
			Assert.Equal(InGameBoardingIDs.TapOnCandyFlossWafer, OnBoarding.instance.currentBoardingID);
			Boot.Command("drag Cone_0 IcecreamSlot_0");
			Assert.Equal(InGameBoardingIDs.TapOnTheIceCreamMakerButtonStart, OnBoarding.instance.currentBoardingID);
			Boot.Command("tap IcecreamMakerButton_0");
			Assert.Equal(InGameBoardingIDs.TapOnTheIceCreamMakerButtonStop, OnBoarding.instance.currentBoardingID);
			Assert.True(Boot.RunUntil(() => icecream.ingredientIDs.Contains(67), 15f), "the lavender is in");
			Boot.Command("tap IcecreamMakerButton_0");
			// The hints on overflowing and melting go on with a tap (the bin, closed during the tutorial, takes none).
			for (int i = 0; i < 6 && OnBoarding.instance.currentBoardingID != InGameBoardingIDs.PickTheSourPatch; i++)
			{
				Boot.Command("wait 1.1");
				Boot.Command("tap DustBin");
			}
			Assert.Equal(InGameBoardingIDs.PickTheSourPatch, OnBoarding.instance.currentBoardingID);
			Boot.Command("drag SourPatch_0 IcecreamSlot_0");
			Assert.Equal(InGameBoardingIDs.ServeIceCreamToCustomer, OnBoarding.instance.currentBoardingID);
			Assert.Equal(372, icecream.productID);
			Boot.Command("drag IcecreamSlot_0 " + customer.name);
			Assert.True(Global.IsLevel1_IceCreamStreetOnboardinDone, "the tutorial ends with the serve");
			Pay();

			// The next cone cooks while the smoothie fills.
			Boot.Command("tap CandyFlossMaker");
			Boot.Command("tap DrinkMachine1");
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(376)) != null && BeverageManager.instance.productDetails[0].ID == 376, 30f), "the smoothie is ready for its customer");
			Play.Drag(BeverageManager.instance.colaTransform[0].position, customer.position);
			Pay();
			for (int n = 0; n < 2; n++)
			{
				Assert.True(Boot.RunUntil(() => cones[0].activeSelf, 15f), "a cone is ready");
				Boot.Command("drag Cone_0 IcecreamSlot_0");
				Boot.Command("tap CandyFlossMaker");
				Boot.Command("tap IcecreamMakerButton_0");
				Assert.True(Boot.RunUntil(() => icecream.ingredientIDs.Contains(67), 15f), "the lavender is in");
				Boot.Command("tap IcecreamMakerButton_0");
				Assert.Equal(377, icecream.productID);
				Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(377)) != null, 30f), "a customer orders 377");
				Boot.Command("drag IcecreamSlot_0 " + customer.name);
				Pay();
			}
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.LevelResultState, 30f), "the level ends");
			Assert.All(CustomerHandler.instance.customerDetails, c => Assert.True(c.IsServed));
			Assert.True(Global.starsAchievedPerLevel[9 * Global.totalLevelsPerCity[9]] > 0, "won with stars");
		}

		/// Taps the coin a served customer's bill leaves on the counter.
		static void Pay()
		{
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
		}

		static bool Step(InGameBoardingIDs id, float seconds)
		{
			return Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == id, seconds);
		}

		/// The bubble tea city, a fresh player: level 1's kitchen makes teas (the pretzel oven comes with level 18's
		/// tutorial, and no customer orders a pretzel, 528, before it). Level 1's own tutorial is followed (the
		/// lime-matcha picker tapped, a glass taken once the juice is ready, the juice dragged into it, the boba steamer
		/// held until a boba portion is cooked, the boba and the whipped cream dragged into the glass, the tea served to
		/// the customer ordering it, 480), then the bill's coin is tapped.
		[Fact]
		public void BubbleTea_Level1_OrdersTeasOnly_TheTutorialTeaIsServedAndPaid()
		{
			Play.ToLevel1(DataFolder, 10);
			Assert.False(BubbleTeaKitchenManager.instance.pretzelOvenMaker.activeSelf, "no pretzel oven");
			Assert.DoesNotContain(CustomerHandler.instance.customerDetails, c => c.ItemID.Contains(528));
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(480)) != null, 40f), "the customer ordering 480 waits");
			Assert.True(Step(InGameBoardingIDs.TapOnLimematcha, 15f), "the tutorial asks for the lime-matcha");
			Tap("Lime_Matcha_0");
			Assert.True(Step(InGameBoardingIDs.TapOnglass, 20f), "the lime juice is ready");
			Tap("GlassChunk_0");
			Assert.True(Step(InGameBoardingIDs.DragLimemtchaOnGlass, 5f), "a glass is taken");
			Drag(GameObject.Find("Lime_Matcha_Juice").transform.position, GameObject.Find("Glass_1").transform.position);
			Assert.True(Step(InGameBoardingIDs.TapAndHoldOnBoba, 15f), "the tutorial asks for the boba steamer");
			Assert.StartsWith("= ", Boot.Command("hold BobaSteamer 8"));
			Assert.Equal(InGameBoardingIDs.DragBobaToGlass, OnBoarding.instance.currentBoardingID);
			Drag(GameObject.Find("Boba_1").transform.position, GameObject.Find("Glass_1").transform.position);
			Assert.True(Step(InGameBoardingIDs.DragWhippedcream, 5f), "the boba is in the glass");
			Drag(GameObject.Find("WhippedCream_0").transform.position, GameObject.Find("Glass_1").transform.position);
			Assert.True(Step(InGameBoardingIDs.ServerLimeTeaToCustomer, 5f), "the whipped cream is on");
			Assert.Equal(480, GameObject.Find("Glass_1").transform.GetChild(0).GetComponent<ProductManager>().productID);
			Drag(GameObject.Find("Glass_1").transform.position, customer.position);
			Assert.True(Global.Islevel_1_BubbleteaOnboardingDone, "the tutorial ends with the serve");
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			Assert.Contains(CustomerHandler.instance.customerDetails, c => c.IsServed && c.IsCoinCollected);
			// The next order, lime and matcha with boba (477), made the same way without the hints: the maker starts
			// again, and the steamer is held for the boba.
			int paid = GameManager.coinsCollected;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(477)) != null, 60f), "the customer ordering 477 waits");
			Tap("Lime_Matcha_0");
			JuiceDetails maker = JuiceMaker.instance.juiceMakers[4].juiceMaker.GetComponent<JuiceDetails>();
			Assert.True(Boot.RunUntil(() => maker.isItemReady, 10f), "the lime juice is ready again");
			Tap("GlassChunk_0");
			Drag(GameObject.Find("Lime_Matcha_Juice").transform.position, GameObject.Find("Glass_1").transform.position);
			Assert.StartsWith("= ", Boot.Command("hold BobaSteamer 8"));
			Drag(GameObject.Find("Boba_1").transform.position, GameObject.Find("Glass_1").transform.position);
			Assert.Equal(477, GameObject.Find("Glass_1").transform.GetChild(0).GetComponent<ProductManager>().productID);
			Drag(GameObject.Find("Glass_1").transform.position, customer.position);
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the second bill's coin");
			Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > paid);
		}

		/// The city (the bubble tea city by default) with the levels before level won (the bubble tea city's level-1
		/// tutorial done), level started from its map.
		static void BubbleTeaLevel(string dataFolder, int level, int city = 10)
		{
			Global.Islevel_1_BubbleteaOnboardingDone = true;
			Global.citiesUnlocked[city] = true;
			Global.latestLevelUnlocked[city] = level;
			Global.SaveCityDetails();
			for (int l = 0; l < level - 1; l++) Global.starsAchievedPerLevel[city * Global.totalLevelsPerCity[city] + l] = 1;
			Global.SaveStarsAchievedPerLevel();
			Play.ToLevelMap(dataFolder, city);
			Boot.Command("press LevelSelection.SelectLevel " + (level - 1));
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null && GameManager.instance.isActiveAndEnabled
				&& CustomerHandler.instance.customerDetails.Count > 0, 30f), "level " + level);
			// The daily quests' first hint holds the customers: it is closed as the player would.
			if (Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dailyQuestEnable, 5f))
				Boot.Command("press OnBoarding.SwitchOffBoardingAndStartLevel");
		}

		/// The figure at the counter whose order bubble is the product (others may walk behind it).
		static Transform Waiting(int product)
		{
			return CustomerHandler.instance.Customers.FirstOrDefault(t => t.gameObject.activeSelf && !t.GetComponent<MoveCustomer>().isComing
				&& !t.GetComponent<MoveCustomer>().isGoing && t.Cast<Transform>().Any(c => c.name == product.ToString()));
		}

		/// Bubble tea's level 18, first played: its hint asks for the pretzel oven and holds the level's clock; the oven's
		/// tap ends it and bakes; a pretzel is served to the first customer, who ordered one (528).
		[Fact]
		public void BubbleTea_Level18_TheOvensHintIsFollowed_APretzelIsServed()
		{
			BubbleTeaLevel(DataFolder, 18);
			Assert.True(Step(InGameBoardingIDs.TapOnPretzelOven, 15f), "the hint asks for the pretzel oven");
			Assert.StartsWith("= ", Boot.Command("tap \"Pretzel Oven Maker\""));
			Assert.True(Global.Islevel_18_BubbleteaOnboardingDone, "the oven's tap ends the hint");
			Assert.False(OnBoarding.instance.disableTimer);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(528)) != null && GameObject.Find("Pretzel_0") != null, 30f), "a pretzel baked for its customer");
			Assert.StartsWith("= ", Boot.Command("drag Pretzel_0 " + customer.name));
			Assert.DoesNotContain(customer.Cast<Transform>(), t => t.name == "528");
		}

		/// Bubble tea's level 8, where the balloon (524) first shows: a customer who ordered one is served it.
		[Fact]
		public void BubbleTea_Level8_ABalloonIsServed()
		{
			BubbleTeaLevel(DataFolder, 8);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Waiting(524)) != null, 60f), "a customer orders a balloon");
			Assert.StartsWith("= ", Boot.Command("drag Baloon_0 " + customer.name));
			Assert.DoesNotContain(customer.Cast<Transform>(), t => t.name == "524");
		}

		/// Bubble tea's level 20, where the fortune cookies (530) first show: the lollipop customer (the fourth) is the one
		/// to be offered cookies; once served the lollipop, the customer asks for cookies and is served one from the tray;
		/// another dragged onto the bin is thrown away.
		[Fact]
		public void BubbleTea_Level20_AServedCustomerIsOfferedFortuneCookies_AndServedOne_AndTheBinTakesAnother()
		{
			BubbleTeaLevel(DataFolder, 20);
			CustomerDetail lollipop = CustomerHandler.instance.customerDetails[3];
			lollipop.IsOrderedSpecialItem = true;
			lollipop.SpecialItemID = 530;
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Waiting(526)) != null, 60f), "the customer orders a lollipop");
			Assert.StartsWith("= ", Boot.Command("drag Lolipop_0 " + customer.name));
			Assert.True(Boot.RunUntil(() => Waiting(530) == customer, 5f), "the customer asks for fortune cookies");
			int cookies = Global.BubbleTeaFortuneCookiesCount;
			Assert.StartsWith("= ", Boot.Command("drag \"SpecialItem Parent\" " + customer.name));
			Assert.True(lollipop.IsServedSpecialItem, "the cookie is served");
			Assert.Equal(cookies - 1, Global.BubbleTeaFortuneCookiesCount);
			Assert.StartsWith("= ", Boot.Command("drag \"SpecialItem Parent\" DustBin"));
			Assert.Equal(cookies - 2, Global.BubbleTeaFortuneCookiesCount);
		}
	}
}
