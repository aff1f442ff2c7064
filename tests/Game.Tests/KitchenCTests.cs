using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 9-11 (Global.cityID 8-10) from a fresh data folder, played with the game's own touch code
	/// on the kitchens the host lays out (Host.CityKitchens.C).
	/// </summary>
	public class KitchenCTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		/// The city's level 1 started from its map, its customers loaded.
		void ToLevel1(int city)
		{
			Play.ToLevelMap(DataFolder, city);
			MenuSystem.instance.GetComponent<LevelSelection>().SelectLevel(0);
			Assert.True(Boot.RunUntil(() => Play.Screen() == StateID.InGameState && GameManager.instance != null
				&& GameManager.instance.isActiveAndEnabled && CustomerHandler.instance.customerDetails.Count > 0, 30f), "level 1");
		}

		/// The figure waiting at the counter whose order bubble is the product.
		static Transform Ordering(int product)
		{
			return CustomerHandler.instance.Customers.FirstOrDefault(t => t.gameObject.activeSelf && !t.GetComponent<MoveCustomer>().isComing
				&& t.Cast<Transform>().Any(c => c.name == product.ToString()));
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
			ToLevel1(8);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Ordering(272)) != null, 40f), "the customer ordering 272 waits");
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

		/// The ice cream city, whose manager has no serving code: the kitchen wakes and the first customer comes and orders.
		[Theory]
		[InlineData(9, 372)]
		public void Level1_TheKitchenWakes_AndTheFirstCustomerOrders(int city, int product)
		{
			ToLevel1(city);
			Assert.True(Boot.RunUntil(() => Ordering(product) != null, 30f), "the first customer orders " + product);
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
			ToLevel1(10);
			Assert.False(BubbleTeaKitchenManager.instance.pretzelOvenMaker.activeSelf, "no pretzel oven");
			Assert.DoesNotContain(CustomerHandler.instance.customerDetails, c => c.ItemID.Contains(528));
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Ordering(480)) != null, 40f), "the customer ordering 480 waits");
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
			Assert.True(Boot.RunUntil(() => (customer = Ordering(477)) != null, 60f), "the customer ordering 477 waits");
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
	}
}
