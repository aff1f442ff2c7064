using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 2-5 (Global.cityID 1-4) from a fresh data folder, on the kitchens the host lays out
	/// (Host.CityKitchens.A): the pizza city played with the game's own touch code; the others (whose managers have no
	/// tap handlers) started, their customers coming in.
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

		/// Maxicon, bakery, sandwich: the kitchen wakes and runs, and the first customer comes in and orders.
		[Theory]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		public void Level1_KitchenStartsAndCustomersOrder(int city)
		{
			Play.ToLevel1(DataFolder, city);
			Boot.RunUntil(() => false, 0.5f);
			Assert.True(CityKitchenManager(city).isActiveAndEnabled, "the kitchen runs");
			Assert.True(Boot.RunUntil(() => CustomerHandler.instance.customerDetails.Any(c => c.IsOrdered), 20f), "a customer ordered");
		}

		static MonoBehaviour CityKitchenManager(int city)
		{
			Type type = city == 2 ? typeof(MaxiconKitchenManager) : city == 3 ? typeof(BakeryKitchenManager) : typeof(SandwichKitchenManager);
			return (MonoBehaviour)UnityEngine.Object.FindObjectOfType(type);
		}
	}
}
