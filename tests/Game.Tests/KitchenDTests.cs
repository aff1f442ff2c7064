using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 12-15 (Global.cityID 11-14) from a fresh data folder, played with the game's own touch
	/// code on the kitchens the host lays out (Host.CityKitchens.D).
	/// </summary>
	public class KitchenDTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		static void Tap(string name) { Assert.StartsWith("= ", Boot.Command("tap " + name)); }

		/// Fish and chips, a first visit: the tutorial leads through the first order (531), a fried cod on a plate. Cod
		/// into the batter, the battered cod into a pan; once fried a plate from the stack, the cod dragged onto it, the
		/// plate onto the customer; then the bill's coin.
		[Fact]
		public void FishAndChips_Level1_TheTutorialsCodOnAPlateIsServedAndPaid()
		{
			Play.ToLevel1(DataFolder, 11);
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnCod, 30f), "the tutorial asks for the cod");
			Tap("CodChunk_0");
			Tap("BeerBatter_Cod_Raw0");
			Assert.True(Boot.RunUntil(() => OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPlateFishAndChips, 20f), "the cod fried");
			Tap("PlateChunk_0");
			Assert.StartsWith("= ", Boot.Command("drag CodCooked Plate1"));
			Assert.True(Global.Islevel_1_FishAndOnboardingDone);
			Assert.Equal(531, FishAndChipsKitchenManager.instance.slab[0].GetChild(0).GetComponent<ProductManager>().productID);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(531)) != null, 40f), "the customer ordering 531 waits");
			Play.Drag(FishAndChipsKitchenManager.instance.slab[0].position, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Play.Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			Assert.Contains(CustomerHandler.instance.customerDetails, c => c.IsServed && c.IsCoinCollected);
		}

		/// Alpine, tapas and space street: their managers have no touch handlers in the game's code, so nothing can be
		/// served; the kitchen wakes (the plates of the level's capacity out) and the first customer comes and orders.
		[Theory]
		[InlineData(12)]
		[InlineData(13)]
		[InlineData(14)]
		public void KitchenWithoutTouchCode_Level1_LoadsAndTheFirstCustomerOrders(int city)
		{
			Play.ToLevel1(DataFolder, city);
			Transform[] slabs = city == 12 ? AlpineKitchenManager.instance.slab : city == 13 ? TapasKitchenManager.instance.slab : SpaceStreetKitchenManager.instance.slab;
			Assert.True(slabs[0].gameObject.activeSelf, "StartGameplay laid out the plates");
			Assert.True(Boot.RunUntil(() => CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf
				&& t.childCount > CustomerHandler.customerDefaultChildCount), 20f), "a customer with an order bubble");
		}
	}
}
