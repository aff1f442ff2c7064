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

		/// The served customer gone: walking out it would take the taps on the kitchen's top row.
		static void OutOfTheWay()
		{
			Assert.True(Boot.RunUntil(() => !CustomerHandler.instance.Customers.Any(t => t.GetComponent<MoveCustomer>().isGoing), 5f), "the customer gone");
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

		/// Tapas and space street: their managers have no touch handlers in the game's code, so nothing can be
		/// served; the kitchen wakes (the plates of the level's capacity out) and the first customer comes and orders.
		[Theory]
		[InlineData(13)]
		[InlineData(14)]
		public void KitchenWithoutTouchCode_Level1_LoadsAndTheFirstCustomerOrders(int city)
		{
			Play.ToLevel1(DataFolder, city);
			Transform[] slabs = city == 13 ? TapasKitchenManager.instance.slab : SpaceStreetKitchenManager.instance.slab;
			Assert.True(slabs[0].gameObject.activeSelf, "StartGameplay laid out the plates");
			Assert.True(Boot.RunUntil(() => CustomerHandler.instance.Customers.Any(t => t.gameObject.activeSelf
				&& t.childCount > CustomerHandler.customerDefaultChildCount), 20f), "a customer with an order bubble");
		}
	}
}
