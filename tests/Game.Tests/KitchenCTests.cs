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

		/// The ice cream city (whose manager has no serving code) and the bubble tea city (whose flavour makers, boba and
		/// toppings are not laid out): the kitchen wakes and the first customer comes and orders.
		[Theory]
		[InlineData(9, 372)]
		[InlineData(10, 480)]
		public void Level1_TheKitchenWakes_AndTheFirstCustomerOrders(int city, int product)
		{
			ToLevel1(city);
			Assert.True(Boot.RunUntil(() => Ordering(product) != null, 30f), "the first customer orders " + product);
		}
	}
}
