using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a customer figure to its counter place (isComing), runs its waiting bar while it waits,
/// and walks it away (isGoing). A served customer leaves its bill as a coin on its place; one whose
/// time ran out leaves the place free. After the order a customer may be offered the city's
/// dessert (the Instantiate methods), and waits for it before leaving.
/// </summary>
public class MoveCustomer : MonoBehaviour
{
	public List<CustomerDetail> customerDetail;
	public int customerID;
	public int placeID;
	/// <summary>
	/// Index of the figure in CustomerHandler.Customers.
	/// </summary>
	public int customerNumber;
	public Transform target;
	public Transform[] customerGoingTarget;
	public bool isComing;
	public bool isGoing;
	public float speed = 5f;

	/// <summary>
	/// Its vertical scale is the share of waiting time left (1 full, 0 gone).
	/// </summary>
	public GameObject waitingBar;
	/// <summary>
	/// Bar scale lost per second; increaseBy is bar scale given back once (by partly serving).
	/// </summary>
	public float decreamentAmount;
	public float increaseBy;
	public Animator customerAnimator;
	public AudioClip[] customerVoices;
	/// <summary>
	/// The dessert offered to this customer, or null when none is ordered.
	/// </summary>
	public List<SpecialItemDetail> customerOrderedSpecialItem;
	/// <summary>
	/// Seconds a customer waits for an offered dessert.
	/// </summary>
	public float specialItemWaitTime = 10f;

	private bool isWaiting;
	private bool isBillPlaced;
	private float specialItemTimer;
	private GameObject specialItemBubble;
	private string expression = "";
	private static float lastServeTime = -10f;
	private static int quickServes;

	void Update()
	{
		if (isComing)
		{
			if (WalkTo(target.position))
			{
				isComing = false;
				StartWaiting();
			}
			return;
		}

		if (isGoing)
		{
			if (!isBillPlaced)
			{
				Leave();
			}
			if (WalkTo(target.position))
			{
				isGoing = false;
				isWaiting = false;
				gameObject.SetActive(false);
				enabled = false;
			}
			return;
		}

		// A customer's patience holds while a tutorial step holds the level clock.
		if (isWaiting && !(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.disableTimer))
		{
			Wait();
		}
	}

	bool WalkTo(Vector3 position)
	{
		transform.position = Vector3.MoveTowards(transform.position, position, speed * Time.deltaTime);
		return Vector3.Distance(transform.position, position) < 0.01f;
	}

	void StartWaiting()
	{
		isWaiting = true;
		isBillPlaced = false;
		increaseBy = 0;
		specialItemBubble = null;
		CustomerDetail detail = customerDetail[0];
		decreamentAmount = detail.WaitingTime > 0 ? 1f / detail.WaitingTime : 1f;
		waitingBar.SetActive(true);
		SetBar(1f);
		SetExpression("Normal");
		if (customerVoices != null && customerVoices.Length > 0)
		{
			SoundManager.instance.PlayCustomerVoice(customerVoices[0]);
		}
		// The first pasta and the first coffee order of the pasta tutorial start their hints; the clock stops meanwhile.
		if (Global.cityID == 0 && OnBoarding.instance.onBoardingPlaying && detail.ItemID.Count > 0 && (detail.ItemID[0] == 0 ? !Global.isPastaOnBoardingDone && !OnBoarding.instance.orderedPastaFirstTime : detail.ItemID[0] == 4 && !Global.isCoffeeOnBoardingDone && !OnBoarding.instance.orderedCoffeeFirstTime))
		{
			OnBoarding.instance.orderedPastaFirstTime = detail.ItemID[0] == 0;
			OnBoarding.instance.orderedCoffeeFirstTime = detail.ItemID[0] == 4;
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(detail.ItemID[0] == 0 ? InGameBoardingIDs.firstCustomerCameMsg : InGameBoardingIDs.customerWantsCoffeeMsg);
			if (detail.ItemID[0] == 4)
			{
				KitchenManager.instance.StartPreparingMainBeverage();
			}
		}
		// The waffle, ice cream, bubble tea and fish and chips tutorials (level 1) start with their first customer in the same way.
		else if ((Global.cityID == 8 || Global.cityID == 9 || Global.cityID == 10 || Global.cityID == 11) && Global.levelNumber == 1 && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID)
		{
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(Global.cityID == 8 ? InGameBoardingIDs.FirstCustomerInWaffleStreet : Global.cityID == 9 ? InGameBoardingIDs.WelcomeToTheFloatingIslands : Global.cityID == 10 ? InGameBoardingIDs.LetsmakeBubbleTea : InGameBoardingIDs.FirstCustomerFishAndChips);
		}
		// Waffle street's later tutorials (the ice cream at level 15, the blueberry syrup at level 25), which InGameState
		// arms, start with their first customer in the same way.
		else if (Global.cityID == 8 && (Global.levelNumber == 15 || Global.levelNumber == 25) && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID)
		{
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(Global.levelNumber == 15 ? InGameBoardingIDs.TapOnIceCream_Level15 : InGameBoardingIDs.TapOnIceCreamAgain);
		}
		// Alpine street's tutorials (the bratwurst at level 1, the rosti at level 12) start with their first customer in
		// the same way.
		else if (Global.cityID == 12 && (Global.levelNumber == 1 || Global.levelNumber == 12) && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID)
		{
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(Global.levelNumber == 1 ? InGameBoardingIDs.HelloWillTeachHowToMakeBratwurst : InGameBoardingIDs.YouHaveUnlockedRosti);
		}
		// The bakery's first cake (level 1) and its glazed cake (level 4) start their tutorials with the first customer in the
		// same way.
		else if (Global.cityID == 3 && (Global.levelNumber == 1 ? !Global.isBakerFirstOrderOnBoardingDone : Global.levelNumber == 4 && !Global.isBakerGlazeButterCakeOnBoardingDone) && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID)
		{
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(Global.levelNumber == 1 ? InGameBoardingIDs.TapOnSquareBaseCake : InGameBoardingIDs.CanAddGlazeOnCake);
		}
		// The first pizza order (level 1) starts the pizza tutorial; the second customer, sent for by it, its last hint.
		else if (Global.cityID == 1 && Global.levelNumber == 1 && OnBoarding.instance.onBoardingPlaying && !Global.isPizzaFirstOrderOnBoardingDone && (!OnBoarding.instance.pizzaOrderedFirstTime || OnBoarding.instance.spawnSecondCustomerForOnBoarding))
		{
			if (!OnBoarding.instance.pizzaOrderedFirstTime)
			{
				HoldLevelClock();
			}
			OnBoarding.instance.DisplayInGameOnBoarding(OnBoarding.instance.pizzaOrderedFirstTime ? InGameBoardingIDs.pizzaInAdvanceAnotherCustomerMsg : InGameBoardingIDs.roundPizzatapOnTheBaseMsg);
			OnBoarding.instance.pizzaOrderedFirstTime = true;
		}
		// The olive tutorial, which the pizza kitchen's unlock check arms from the olives' level on, starts with the first
		// order of the round pizza with olives (13) in the same way.
		else if (Global.cityID == 1 && OnBoarding.instance.onBoardingPlaying && !Global.isPizzaBakeWithOliveOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID && detail.ItemID.Contains(13))
		{
			HoldLevelClock();
			OnBoarding.instance.pizzaBakeWithOliveTutorial = true;
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaBaseSelectMsg);
		}
		// BBQ street's tutorials start with their first customer in the same way: level 1's with the mashed potato
		// order (its second customer, sent for by it, with the pork chop), the oven's and the fryer's at the levels
		// that unlock them.
		else if (Global.cityID == 6 && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID && FirstBBQHint() != InGameBoardingIDs.defaultID)
		{
			if (!OnBoarding.instance.spawnSecondCustomerForOnBoarding)
			{
				HoldLevelClock();
			}
			OnBoarding.instance.DisplayInGameOnBoarding(FirstBBQHint());
		}
		// Space street's level-1 tutorial starts with its first customer in the same way: the star steak is tapped first.
		else if (Global.cityID == 14 && Global.levelNumber == 1 && OnBoarding.instance.onBoardingPlaying && !Global.IsSpaceStreetGamePlayBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID)
		{
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnStarSteak);
		}
		// The first order of the garlic bread (7) alone at its unlock level starts the garlic bread tutorial InGameState
		// arms there, in the same way (its serve, ending the order, ends the tutorial); a level-start hint (the cheese's or
		// the olives') may have ended, and disarmed, it before.
		else if (Global.cityID == 0 && Global.levelNumber == UpgradeManager.productUpgradePerCity[0].productUpgrade[1].unlockLevel && !Global.isGarlicBreadOnBoardingDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.defaultID && detail.ItemID.Count == 1 && detail.ItemID[0] == 7)
		{
			OnBoarding.instance.onBoardingPlaying = true;
			OnBoarding.instance.orderedGarlicBreadFirstTime = true;
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.makeGarlicBreadMsg);
		}
		// The lemon iced tea's tutorial (InGameState arms it at the tea's unlock level) starts with the first customer
		// ordering the tea in the same way.
		else if (Global.cityID == 0 && OnBoarding.instance.onBoardingPlaying && !Global.isLemonTeaOnBoardingDone && !OnBoarding.instance.orderedLemonTeaFirstTime && detail.ItemID.Count > 0 && detail.ItemID[0] == 8)
		{
			OnBoarding.instance.orderedLemonTeaFirstTime = true;
			HoldLevelClock();
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.newlemonIcedTeatoMenu);
		}
	}

	/// <summary>
	/// Stops the level clock for a tutorial, keeping the level time it stopped at (the tutorial's end starts the
	/// customers' clock again from it).
	/// </summary>
	static void HoldLevelClock()
	{
		OnBoarding.instance.disableTimer = true;
		OnBoarding.instance.timeBeforeOnBoarding = Time.time - CustomerHandler.instance.startTime;
	}

	/// <summary>
	/// The first hint of the BBQ street tutorial InGameState starts for the level (picked as it picks them), or none.
	/// </summary>
	static InGameBoardingIDs FirstBBQHint()
	{
		IngredientUpgrade[] ingredients = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade;
		if (!Global.isMashPotatoOnBoardingDone && Global.levelNumber == 1)
		{
			return OnBoarding.instance.spawnSecondCustomerForOnBoarding ? InGameBoardingIDs.timeToBBQ : InGameBoardingIDs.customerOrderMashPotato;
		}
		if (!Global.isMacNCheeseOnBoardingDone && Global.levelNumber == ingredients[6].unlockLevel)
		{
			return InGameBoardingIDs.macNCheeseOvenReady;
		}
		if (!Global.isCornDogOnBoardingDone && Global.levelNumber == ingredients[9].unlockLevel)
		{
			return InGameBoardingIDs.cornDogFryerAvailable;
		}
		return InGameBoardingIDs.defaultID;
	}

	void Wait()
	{
		CustomerDetail detail = customerDetail[0];
		float bar = waitingBar.transform.localScale.y;
		// Time given back by serving part of the order is added to the bar once.
		if (increaseBy > 0)
		{
			bar += increaseBy;
			increaseBy = 0;
		}

		// While a dessert is offered the customer waits for it on its own timer.
		if (specialItemBubble != null)
		{
			specialItemTimer -= Time.deltaTime;
			if (specialItemTimer <= 0)
			{
				customerOrderedSpecialItem[0].IsTimeOver = true;
				RemoveSpecialItemBubble();
				GoAway();
			}
			return;
		}

		detail.WaitingTime -= Time.deltaTime;
		bar -= decreamentAmount * Time.deltaTime;
		SetBar(bar);

		if (bar > 0.5f)
		{
			SetExpression("Normal");
		}
		else if (bar > 0.25f)
		{
			SetExpression("Angry");
		}
		else
		{
			SetExpression("Furious");
		}

		if (detail.WaitingTime <= 0)
		{
			// Time is up: whatever is still on the order is lost.
			detail.IsLost = detail.NumberOfItemOrdered > 0;
			if (detail.IsLost)
			{
				Global.isCustomerLost = true;
				Global.isCustomerWentSad = true;
				Global.noOfCustomersLostInALevel++;
				if (customerVoices != null && customerVoices.Length > 0)
				{
					SoundManager.instance.PlayCustomerVoice(customerVoices[customerVoices.Length - 1]);
				}
			}
			RemoveOrderBubbles();
			GoAway();
		}
	}

	void SetBar(float value)
	{
		Vector3 scale = waitingBar.transform.localScale;
		waitingBar.transform.localScale = new Vector3(scale.x, Mathf.Clamp01(value), scale.z);
	}

	void SetExpression(string state)
	{
		if (expression != state && customerAnimator != null)
		{
			expression = state;
			customerAnimator.Play(state);
		}
	}

	void GoAway()
	{
		isWaiting = false;
		isGoing = true;
		target = customerGoingTarget[Random.Range(0, customerGoingTarget.Length)];
	}

	/// <summary>
	/// Runs once when the customer starts leaving: a customer with a bill leaves it as a coin on
	/// its place, which stays busy until the coin is collected; otherwise the place is freed now.
	/// </summary>
	void Leave()
	{
		isBillPlaced = true;
		isWaiting = false;
		waitingBar.SetActive(false);
		CustomerDetail detail = customerDetail[0];
		detail.IsLeft = true;
		if (detail.NumberOfItemOrdered <= 0)
		{
			detail.IsServed = true;
			// The city's missions count the serve, and the run of serves each within three seconds of the last.
			quickServes = Time.time - lastServeTime <= 3f ? quickServes + 1 : 1;
			lastServeTime = Time.time;
			NewMissionManager.AddMissionProgress("Busy Street", 1, false);
			NewMissionManager.AddMissionProgress("Quick Hands", quickServes, true);
		}
		CustomerSpawnDetail place = CustomerSpawnHandler.instance.placeDetails[placeID];
		if (detail.BillAmount > 0)
		{
			GameObject coin = CustomerSpawnHandler.instance.coinObj[placeID];
			CoinValue coinValue = coin.GetComponent<CoinValue>();
			// The interior upgrades' extra tip comes only with a tip.
			coinValue.amount = detail.BillAmount + detail.TipAmount + (detail.TipAmount > 0 ? UpgradeManager.extraTipAmount : 0);
			coinValue.XP = detail.XP;
			coinValue.placeID = placeID;
			coin.SetActive(true);
			if (coin.transform.childCount > 0)
			{
				coin.transform.GetChild(0).gameObject.SetActive(detail.TipAmount > 0);
			}
		}
		else
		{
			place.IsBusy = false;
			place.CustomerID = -1;
			detail.IsCoinCollected = true;
		}
	}

	/// <summary>
	/// Removes the order bubbles still shown (children past the figure's own).
	/// </summary>
	void RemoveOrderBubbles()
	{
		for (int i = transform.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
	}

	#region Desserts
	/// <summary>
	/// Offers the ordered dessert: its bubble shows over the customer, who waits for it.
	/// </summary>
	void InstantiateSpecialItem()
	{
		if (customerOrderedSpecialItem == null || specialItemBubble != null)
		{
			return;
		}
		SpecialItemDetail special = customerOrderedSpecialItem[0];
		specialItemBubble = CustomerHandler.instance.CreateOrderBubble(special.ItemId, transform, 0);
		special.IsOrdered = true;
		specialItemTimer = specialItemWaitTime;
		isWaiting = true;
	}

	void RemoveSpecialItemBubble()
	{
		if (specialItemBubble != null)
		{
			Destroy(specialItemBubble);
			specialItemBubble = null;
		}
	}

	/// <summary>
	/// The dessert was served: its bubble goes and the customer leaves.
	/// </summary>
	public void DestroySpecialItem()
	{
		RemoveSpecialItemBubble();
		GoAway();
	}

	public void InstantiateBruschetta() { InstantiateSpecialItem(); }
	public void InstantiateCheeseCake() { InstantiateSpecialItem(); }
	public void InstantiateChocolateTruffle() { InstantiateSpecialItem(); }
	public void Instantiatechurros() { InstantiateSpecialItem(); }
	public void InstantiateDonut() { InstantiateSpecialItem(); }
	public void InstantiateCookies() { InstantiateSpecialItem(); }
	public void InstantiatePudding() { InstantiateSpecialItem(); }
	public void InstantiateKeyLimePie() { InstantiateSpecialItem(); }
	public void InstantiateDanishPastry() { InstantiateSpecialItem(); }
	public void InstantiateCupCake() { InstantiateSpecialItem(); }
	public void InstantiateCakePop() { InstantiateSpecialItem(); }
	public void InstantiateFortuneCookies() { InstantiateSpecialItem(); }
	public void InstantiateCherryTart() { InstantiateSpecialItem(); }
	public void InstantiateBlackForest() { InstantiateSpecialItem(); }
	public void InstantiateTresLechesCake() { InstantiateSpecialItem(); }
	public void InstantiateTessaractChurros() { InstantiateSpecialItem(); }
	#endregion
}
