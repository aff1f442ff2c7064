using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Level 1 of the cities 2-5 (Global.cityID 1-4) from a fresh data folder, on the kitchens the host lays out
	/// (Host.CityKitchens.A): the pizza and Maxicon cities played with their touch code; the others (whose managers have
	/// no tap handlers) started, their customers coming in.
	/// </summary>
	public class KitchenATests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		/// Pizza, a fresh player: the first order (12) is a round pizza with cheese, made as level 1's own tutorial asks
		/// (its hints start with the order): the base tapped onto a plate, the cheese dragged onto it, the plate into an
		/// oven; once baked, the pizza dragged from the oven to the customer; the bill's coin.
		[Fact]
		public void Pizza_Level1_CheesePizzaBakedServedAndPaid()
		{
			Play.ToLevel1(DataFolder, 1);
			Boot.RunUntil(() => false, 0.5f);
			Transform customer = null;
			Assert.True(Boot.RunUntil(() => (customer = Play.Ordering(12)) != null, 40f), "the customer ordering 12 waits");
			Assert.Equal(InGameBoardingIDs.roundPizzatapOnTheBaseMsg, OnBoarding.instance.currentBoardingID);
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

		/// Bakery, sandwich: the kitchen wakes and runs, and the first customer comes in and orders.
		[Theory]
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
