using UnityEngine;

public partial class IcecreamKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Checks a delivered item against each order bubble the customer carries (the children from
	/// CustomerHandler.customerDefaultChildCount on, each with a ProductDetails) and, on a match, bills the customer.
	/// The item is the one picked up (itemSelected): an ice cream (the "Item" of a maker or fridge slot, with a
	/// ProductManager), a smoothie cup (ProductDetails 376, 396 or 419, under its dispenser) or a cake pop from the
	/// tray (475, offered once the order is served). One item serves one bubble; matched tells the touch code.
	/// </summary>
	private void CheckProduct(Transform customer, Transform item)
	{
		bool served = false;
		if (customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			// Bubbles are scanned from the last one down, so destroying the matched one keeps the others' indexes.
			for (int j = customer.childCount - 1; j > CustomerHandler.customerDefaultChildCount - 1; j--)
			{
				int itemToDeliver = customer.GetChild(j).GetComponent<ProductDetails>().ID;
				if (item.GetComponent<ProductManager>())
				{
					ProductManager icecream = item.GetComponent<ProductManager>();
					// Only an exact id counts: a spoiled (overflowed) ice cream has none.
					if (icecream.productID == itemToDeliver)
					{
						DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(icecream, e_Quest_Type.Serve, IsHappyServe(customer));
						Global.NoOfIceCreamsServedInIceCreamStreet++;
						if (icecream.ingredientIDs.Contains(66))
						{
							Global.NoOfCandyFlossIceCreamServed++;
						}
						// Level 1's tutorial ends when its ice cream, the lavender cone with sour patch, is served: the
						// level's clock runs again and the bin can be used.
						if (itemToDeliver == 372 && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServeIceCreamToCustomer &&
							OnBoarding.instance.onBoardingPlaying && Global.levelNumber == 1)
						{
							OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ServeIceCreamToCustomer);
							CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
							OnBoarding.instance.disableTimer = false;
							OnBoarding.instance.onBoardingPlaying = false;
							Global.IsLevel1_IceCreamStreetOnboardinDone = true;
							dustbin.GetComponent<BoxCollider>().enabled = true;
						}
						SoundManager.instance.PlaySFX(SoundState.SFX_FOOD_DELIVERY);
						BillCustomer(customer, itemToDeliver, icecream.productPrice, icecream.XP);
						Global.itemServed = "icecream";
						// The slot is free for the next cup or cone.
						EmptyIcecreamSlot(item.parent);
						Destroy(customer.GetChild(j).gameObject);
						served = true;
					}
				}
				else if (item.GetComponent<ProductDetails>() && item.GetComponent<ProductDetails>().ID == itemToDeliver)
				{
					switch (itemToDeliver)
					{
						// The smoothies: spearmint, rose, forest berry.
						case 376:
						case 396:
						case 419:
							DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, IsHappyServe(customer));
							Global.NoOfIceCreamSmoothiesServed++;
							// The first smoothie of a window checks, 15 seconds later, whether three were served.
							if (Global.NoOf3SmoothiesIn15SecInIceCream == 0)
							{
								Invoke("Serve3SmoothiesIn15Sec", 15f);
							}
							Global.NoOf3SmoothiesIn15SecInIceCream++;
							SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
							BillCustomer(customer, itemToDeliver, item.GetComponent<ProductDetails>().price, item.GetComponent<ProductDetails>().XP);
							Global.itemServed = "smoothie";
							// The cup goes back to its dispenser, empty, and every dispenser can start a smoothie again.
							BeverageManager.instance.ResetAfterRightDelivery(item.GetComponent<BeverageDispenser>().ID);
							Destroy(customer.GetChild(j).gameObject);
							served = true;
							break;
						// The cake pop is billed only while it is offered and not timed out; it leaves the tray in any
						// case. Its bubble goes with the offer.
						case 475:
							DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(item.GetComponent<ProductDetails>(), e_Quest_Type.Serve, IsHappyServe(customer));
							AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);
							MoveCustomer mc = customer.GetComponent<MoveCustomer>();
							if (mc.customerOrderedSpecialItem != null && mc.customerOrderedSpecialItem[0].IsOrdered && !mc.customerOrderedSpecialItem[0].IsTimeOver)
							{
								mc.customerOrderedSpecialItem[0].IsServed = true;
								CustomerHandler.instance.customerDetails[mc.customerID].IsServedSpecialItem = true;
								CustomerHandler.instance.customerDetailsForTotal[mc.customerID].IsServedSpecialItem = true;
								int id = customer.GetComponent<CustomerID>().ID;
								CustomerHandler.instance.customerDetails[id].BillAmount += item.GetComponent<ProductDetails>().price;
								CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += item.GetComponent<ProductDetails>().price;
								CustomerHandler.instance.customerDetails[id].XP += item.GetComponent<ProductDetails>().XP;
								CustomerHandler.instance.customerDetailsForTotal[id].XP += item.GetComponent<ProductDetails>().XP;
								wrongDelivery = false;
								SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
								mc.DestroySpecialItem();
								Global.NoOfIceCreamsCandyPopsServed++;
								Global.itemServed = "cake_pop";
							}
							SpecialItem2.instance.ResetAfterRightDelivery();
							served = true;
							break;
					}
				}
				if (served)
				{
					break;
				}
			}
		}

		// The item is used up: the dragged copy goes, and every customer and order bubble gets its scale back.
		if (served)
		{
			matched = true;
			KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
			for (int i = 0; i < scaleCustomers.Length; i++)
			{
				scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
			}
			ResetCustomerOrderScale();
		}
	}

	/// <summary>
	/// A waiting bar above half its height marks the serve for the daily quest's happy variant.
	/// </summary>
	bool IsHappyServe(Transform customer)
	{
		return customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f;
	}

	/// <summary>
	/// Bills the customer for one ordered item: price and XP go on both records, the item leaves the order, and the
	/// customer waits longer for what is left (increaseWaitingTime by the items left, never past the starting
	/// patience). The last item serves the customer.
	/// </summary>
	void BillCustomer(Transform customer, int itemToDeliver, int price, int value)
	{
		int id = customer.GetComponent<CustomerID>().ID;
		CustomerHandler.instance.customerDetails[id].BillAmount += price;
		CustomerHandler.instance.customerDetails[id].XP += value;
		CustomerHandler.instance.customerDetailsForTotal[id].BillAmount += price;
		CustomerHandler.instance.customerDetailsForTotal[id].XP += value;
		wrongDelivery = false;
		int count = CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
		if (count > 0)
		{
			CustomerHandler.instance.customerDetails[id].ItemID.Remove(itemToDeliver);
			count--;
			if (count != 0)
			{
				CustomerHandler.instance.customerDetails[id].WaitingTime += increaseWaitingTime[count];
				customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[count] * customer.GetComponent<MoveCustomer>().decreamentAmount;
				if (CustomerHandler.instance.customerDetails[id].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime)
				{
					CustomerHandler.instance.customerDetails[id].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime;
				}
			}
			CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered = count;
		}
		if (count == 0)
		{
			CustomerServed(customer, id, price);
		}
		Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered;
		Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered - CustomerHandler.instance.customerDetails[id].NumberOfItemOrdered;
		Global.orderedItemsList = CustomerHandler.instance.customerDetails[id].ItemName;
		ResetCustomerOrderScale();
	}

	/// <summary>
	/// The whole order is served: the counters and quests move, a customer who waited less than half their patience
	/// tips, and the customer is offered a cake pop (when the level gave them one) or leaves.
	/// </summary>
	void CustomerServed(Transform customer, int id, int price)
	{
		int tipAmount = 0;
		bool questActive = CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone;
		bool questHere = CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID;
		Global.totalNoOfCustomersServed++;
		if (questActive)
		{
			CustomQuestManager.totalCustServed++;
			if (questHere)
			{
				CustomQuestManager.totalCustServedInLoc++;
			}
			if (CustomerHandler.instance.customerDetailsForTotal[id].NumberOfItemOrdered >= 2)
			{
				if (questHere)
				{
					CustomQuestManager.served2orMoreOrderInLoc++;
				}
				CustomQuestManager.served2orMoreOrder++;
			}
		}
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

		if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime / 2 < CustomerHandler.instance.customerDetails[id].WaitingTime)
		{
			tipAmount = 4;
			Global.noOfCustomersGaveTipInALevel++;
		}
		CustomerHandler.instance.customerDetails[id].IsServed = true;
		CustomerHandler.instance.customerDetailsForTotal[id].IsServed = true;
		CustomerHandler.instance.customerDetails[id].TipAmount = tipAmount;
		CustomerHandler.instance.customerDetailsForTotal[id].TipAmount = tipAmount;
		Global.tipEarnedInCurrentLevel += tipAmount;
		Global.noOfCustomersServedInCurrentLevel++;
		// Served within 3 seconds of patience.
		if (CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime - CustomerHandler.instance.customerDetails[id].WaitingTime <= 3 && questActive)
		{
			if (questHere)
			{
				CustomQuestManager.servedWithin3SecInLoc++;
			}
			CustomQuestManager.servedWithin3Sec++;
		}
		Global.totalTipsEarned += tipAmount;
		if (tipAmount > 0)
		{
			if (questActive)
			{
				CustomQuestManager.noOfCustGaveTips++;
				if (questHere)
				{
					CustomQuestManager.noOfCustGaveTipsInLoc++;
				}
			}
			Global.noOfCustomerWhoPayedTipInALevel++;
		}
		Global.totalTipRecievedInALevel += tipAmount;
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
		DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tipAmount, e_Quest_Activity_Type.TipsCollect, false);
		DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(price + tipAmount, e_Quest_Activity_Type.CoinsCollect, false);

		// The happy voice, on about half of the serves.
		MoveCustomer mc = customer.GetComponent<MoveCustomer>();
		if (GameManager.instance.RandomBoolean())
		{
			if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
			{
				SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
			}
			else
			{
				SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
			}
		}
		if ((mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious")) && questActive)
		{
			if (questHere)
			{
				CustomQuestManager.totalNoOfAngryCustServedInLoc++;
			}
			CustomQuestManager.totalNoOfAngryCustServed++;
		}
		if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses)
		{
			Global.noOfCustomerServedWearingGlasses++;
		}

		// A customer the level gave a cake pop is offered it (once) and waits for it; any other leaves.
		if (mc.customerOrderedSpecialItem != null)
		{
			SpecialItemDetail specialItem = mc.customerOrderedSpecialItem[0];
			if ((specialItem.IsTimeOver == false || specialItem.IsServed == false) && !specialItem.IsOrdered && specialItem.ItemId == 475)
			{
				mc.InstantiateCakePop();
			}
		}
		else
		{
			mc.isGoing = true;
			for (int i = 0; i < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length; i++)
			{
				GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i].sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
			}
			mc.target = mc.customerGoingTarget[Random.Range(0, 2)];
		}
		CheckAllCoinsCollected();
		Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[id].WaitingTime - CustomerHandler.instance.customerDetails[id].WaitingTime;
		Global.tipAmount = tipAmount;
	}
}
