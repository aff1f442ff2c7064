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

		/// Waffle street, a returning player (its tutorial, which serves a dressed waffle, done): the customer ordering a
		/// vanilla shake (360) gets the shake dragged from the counter, then the bill's coin is tapped.
		[Fact]
		public void Waffle_Level1_AVanillaShakeIsServedAndPaid()
		{
			Global.isLevel_1_OnboardingInWaffleStreetDone = true;
			ToLevel1(8);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Ordering(360)) != null, 40f), "the customer ordering 360 waits");
			Drag(GameObject.Find("VanilaMilkShake_0").transform.position, customer.position);
			GameObject coin = null;
			Assert.True(Boot.RunUntil(() => (coin = CustomerSpawnHandler.instance.coinObj.FirstOrDefault(g => g.activeSelf)) != null, 10f), "the bill's coin");
			Drag(coin.transform.position, coin.transform.position);
			Assert.True(GameManager.coinsCollected > 0);
			Assert.Contains(CustomerHandler.instance.customerDetails, c => c.IsServed && c.IsCoinCollected);
		}

		/// The ice cream city (whose manager has no serving code) and the bubble tea city (whose teas get no product id
		/// and whose pretzel oven reads an appliance the city's table lacks): the kitchen wakes and the first customer
		/// comes and orders.
		[Theory]
		[InlineData(9, 372)]
		[InlineData(10, 476)]
		public void Level1_TheKitchenWakes_AndTheFirstCustomerOrders(int city, int product)
		{
			ToLevel1(city);
			Assert.True(Boot.RunUntil(() => Ordering(product) != null, 30f), "the first customer orders " + product);
		}
	}
}
