/*
 * Settles a delivery when the player drops a prepared item on a waiting customer. The item is
 * matched against the customer's order bubbles, then the bill, XP, tip and many level, quest and
 * achievement counters are updated. The customer then waits for more items, waits for a special
 * dessert, or walks out. Plated food carries a ProductManager and takes one path, while drinks and
 * the cake carry a ProductDetails and take a per-ID path through a switch. Per-customer state
 * lives in two parallel CustomerHandler lists indexed by the customer's CustomerID:
 * customerDetails holds what is still open (remaining items, remaining wait) and
 * customerDetailsForTotal keeps the full order and full wait, so most results come from comparing
 * the two. The define turns on calls that Unity compiles only when UNITY_ASSERTIONS is set.
 */
#define UNITY_ASSERTIONS
using System;
using System.Linq;
using UnityEngine;

public partial class AlpineKitchenManager : MonoBehaviour
{
    #region Custom Methods

    /// <summary>
    /// Compares the dragged item against each order bubble on the customer, scanning from the last
    /// child down to the first child above customerDefaultChildCount; children at or below that
    /// index are never read. A match charges the customer, updates the open order and, when nothing
    /// is left, completes the visit. A bubble that does not match leaves everything unchanged. For
    /// a match to run, the customer needs MoveCustomer, CustomerID and CustomerCharacterstics
    /// components, and the item needs either a ProductManager or a ProductDetails.
    /// </summary>
    void CheckProduct(Transform customer, Transform item)
    {
        // Only customers with more children than the default have bubbles to check; otherwise the
        // scan is skipped and only the final scale reset can run.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Walks from the last child backwards. Example: a default count of 2 and a childCount
            // of 4 visits i = 3 and then i = 2.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                int pId = -1;
                // Each bubble child must carry a ProductDetails; its ID is the product that bubble
                // asks for and is what every branch below compares against.
                pId = customer.GetChild(i).GetComponent<ProductDetails>().ID;

                // Bill, XP and tip are reset for each bubble, so amounts from an earlier bubble in
                // the scan never carry into this one.
                int billAmount = 0;
                int XP = 0;
                int tip = 0;

                // Plated food is recognised by a ProductManager component; Unity's object-to-bool
                // conversion makes this false when the component is missing, which sends the item
                // to the ProductDetails branch.
                if (item.GetComponent<ProductManager>()) {
	                // Only the bubble whose ID equals the plate's productID is settled; other
	                // bubbles fall through untouched and the scan moves on.
	                if (item.GetComponent<ProductManager>().productID == pId) {
		                bool golden = false;
		                // A waiting bar scaled above half height counts as a golden serve for the
		                // daily quest. For example, a y scale of 0.6 is golden and exactly 0.5 is
		                // not.
		                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
			                golden = true;

		                // The serve is reported with the plate's own ProductManager here, before
		                // the plate is reset further down.
		                DailyQuestManager.OnEventForQuest(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, golden);

		                // Every dipping platter variant shares one counter and one timed window;
		                // other plated IDs skip this switch.
		                switch (pId) {
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter2:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter3:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter4:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter5:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter6:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter7:
			                case (int) FoodCategoryAndIDs.FoodIDs.DippingPlatter8:
			                case (int) FoodCategoryAndIDs.FoodIDs.PremiumDippingPlatter:
				                Global.NoOfPotSServed += 1;
				                // The first platter in a window schedules
				                // CheckServe3PotSIn5Seconds five seconds later, and later platters
				                // in that window only raise the counter. Serving three inside five
				                // seconds therefore leaves currentServePotSIn5Seconds at 3 by the
				                // time the scheduled call runs, unless something else changes it
				                // first.
				                if (currentServePotSIn5Seconds == 0)
					                Invoke ("CheckServe3PotSIn5Seconds", 5f);
				                currentServePotSIn5Seconds += 1;
				                break;
		                }

                        // Clears the plate the item sits on, which requires item.parent to carry
                        // PlateDetails.
                        item.parent.GetComponent<PlateDetails>().ResetPlate();

		                // CustomerID.ID is the index into both CustomerHandler lists; every record
		                // lookup in this branch uses it.
		                int listCustomerID = customer.GetComponent<CustomerID>().ID;
		                // Price and XP are read from ProductManager now, while it still holds
		                // them; its Reset at the end of the branch runs after every read.
		                billAmount = item.GetComponent<ProductManager>().productPrice;
		                XP = item.GetComponent<ProductManager>().XP;

		                // Bill and XP go into both lists, so the open record and the full record
		                // always agree on these sums.
		                CustomerHandler.instance.customerDetails[listCustomerID].BillAmount += billAmount;
		                CustomerHandler.instance.customerDetails[listCustomerID].XP += XP;

		                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].BillAmount += billAmount;
		                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].XP += XP;

		                SoundManager.instance.PlaySFX (SoundState.SFX_FOOD_DELIVERY);

		                // This is the item count still open before this serve;
		                // customerDetailsForTotal keeps the original count untouched.
		                int numberOfItemsOrdered =
			                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;

		                // Runs only while something is still open. If the count was already zero,
		                // this block is skipped and the completion block below runs anyway.
		                if (numberOfItemsOrdered > 0) {
			                for (int i1 = 0; i1 < numberOfItemsOrdered; i1++) {
				                // Removes only the first matching ID, so an order holding two of
				                // the same platter needs two serves. The count below is lowered
				                // even if no ID in the list matches.
				                if (CustomerHandler.instance.customerDetails[listCustomerID].ItemID[i1] == pId) {
					                CustomerHandler.instance.customerDetails[listCustomerID].ItemID.RemoveAt(i1);
					                break;
				                }
			                }

			                // Example: an order of 3 with 2 still open drops to 1 here.
			                numberOfItemsOrdered--;
			                // A partial serve buys more patience. The remaining wait grows by
			                // increaseWaitingTime indexed by the count still open, and
			                // MoveCustomer.increaseBy gets the same amount scaled by
			                // decreamentAmount. Say the full wait is 60, the remaining wait 20 and
			                // increaseWaitingTime[1] is 15: the remaining wait becomes 35.
			                // increaseWaitingTime must have an entry for every count that can
			                // remain.
			                if (numberOfItemsOrdered != 0) {
				                CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime +=
					                increaseWaitingTime[numberOfItemsOrdered];
				                customer.GetComponent<MoveCustomer>().increaseBy =
					                increaseWaitingTime[numberOfItemsOrdered] * customer.GetComponent<MoveCustomer>()
						                .decreamentAmount;

				                // Caps the remaining wait at the full wait. For example, 50 plus
				                // 15 would be 65 and is clamped to 60, so the tip and delay math
				                // below never sees more time left than the full wait.
				                if (CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime >
				                    CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime) {
					                CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime =
						                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime;
				                }
			                }

			                // Writes the lowered count back; this is the only place in the plated
			                // path where the open count changes.
			                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered =
				                numberOfItemsOrdered;
		                }

		                // Completes the customer: all the visit-end bookkeeping below runs on the
		                // serve that empties the order, and also whenever the count was already
		                // zero.
		                if (numberOfItemsOrdered == 0) {
			                Global.totalNoOfCustomersServed += 1;

                            // Quest counters only move when the player is quest-eligible, online,
                            // and has a stored levelCompletedForQuest of at least 6. A missing key
                            // reads as 0, which fails the gate.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                            {
                                // The overall quest counters additionally require the quest
                                // onboarding flag to be set.
                                if(Global.IsQuestActivatedOnBoardingDone == true)
                                {
                                    CustomQuestManager.totalCustServed++;
                                }

                                // The in-location counter also needs the active quest location,
                                // picked by specificQuestLocationIndex, to equal the current
                                // cityID; that index must be within specificQuestLocation.
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID && Global.IsQuestActivatedOnBoardingDone == true)
                                {
                                    CustomQuestManager.totalCustServedInLoc++;
                                }

                                // Multi-item orders are judged on the original count in
                                // customerDetailsForTotal, because the open count is zero by now.
                                // The in-location variant compares the active location to a fixed
                                // value instead of cityID.
                                if (CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered >= 2 && Global.IsQuestActivatedOnBoardingDone == true)
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                        CustomQuestManager.served2orMoreOrderInLoc += 1;
                                    CustomQuestManager.served2orMoreOrder += 1;
                                }

                            }

		                    // Achievement checks are called only after totalNoOfCustomersServed
		                    // has been raised above.
		                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
		                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
		                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

		                    // A tip is earned when more than half the patience remains. Full 60
		                    // with remaining 35 gives 30 < 35, so there is a tip; remaining 30
		                    // gives 30 < 30, which is false, so there is none. Plated food tips a
		                    // fixed 4.
		                    if ((CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime / 2f) <
		                        CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime) {
			                    tip = 4;
			                    Global.noOfCustomersGaveTipInALevel += 1;

			                    // Once the count of tipping customers reaches the size of
			                    // customerDetails, the every-customer flag is set and missions are
			                    // rechecked. With 5 customers in the list, this fires on the fifth
			                    // tip and again on any later tip while the counter stays that
			                    // high.
			                    if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count) {
				                    Global.isCollectTipFromEveryCustomerInAlpine = true;
				                    MissionSystemManager.instance.CheckMissions();
			                    }
		                    }


		                    // Both records are marked served and given the same tip, so either
		                    // list gives the same answer for this customer.
		                    CustomerHandler.instance.customerDetails[listCustomerID].IsServed = true;
		                    CustomerHandler.instance.customerDetailsForTotal[listCustomerID].IsServed = true;

		                    CustomerHandler.instance.customerDetails[listCustomerID].TipAmount = tip;
		                    CustomerHandler.instance.customerDetailsForTotal[listCustomerID].TipAmount = tip;

		                    // Level, lifetime and per-level totals all take the same tip; a zero
		                    // tip still adds zero to each.
		                    Global.tipEarnedInCurrentLevel += tip;
			                Global.noOfCustomersServedInCurrentLevel += 1;

                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                            {
                                // Uses the wait consumed, full minus remaining. Full 60 with
                                // remaining 58 is 2 used and counts; remaining 56 is 4 used and
                                // does not. The gate is the same as for the other quest counters.
                                if ((CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime - CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime) <= 3)
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                        CustomQuestManager.servedWithin3SecInLoc += 1;
                                    CustomQuestManager.servedWithin3Sec += 1;
                                }
                            }

		                    Global.totalTipsEarned += tip;

		                    // Only a real tip counts as a tipping customer, for the quest totals
		                    // and for noOfCustomerWhoPayedTipInALevel alike.
		                    if (tip > 0) {

                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                                {
                                    if (Global.IsQuestActivatedOnBoardingDone == true)
                                    {
                                        CustomQuestManager.noOfCustGaveTips++;
                                        
                                    }

                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID && Global.IsQuestActivatedOnBoardingDone == true)
                                    {
                                        CustomQuestManager.noOfCustGaveTipsInLoc++;
                                    }

                                }

                                Global.noOfCustomerWhoPayedTipInALevel += 1;
		                    }

		                    Global.totalTipRecievedInALevel += tip;
		                    // The bill is added to totalNoOfCoinsEarnedFromServingPasta only in
		                    // this plated branch; the drink branches do not raise it.
		                    Global.totalNoOfCoinsEarnedFromServingPasta += billAmount;


		                    // Tip and coin achievements are checked after the tip totals above
		                    // have been raised.
		                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
		                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
		                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

		                    //OnEventForQuest for Questset 2:*************************
		                    DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip,
			                    e_Quest_Activity_Type.TipsCollect);
		                    // The coin quest gets bill plus tip. For example, a bill of 20 with a
		                    // tip of 4 reports 24.
		                    DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(billAmount + tip,
			                    e_Quest_Activity_Type.CoinsCollect);
		                    //****************************************

		                    MoveCustomer customerScript = customer.GetComponent<MoveCustomer>();

		                    // When RandomBoolean returns true, the customer speaks: voice 4 if the
		                    // base animator layer is in the Normal or NoExpression state,
		                    // otherwise voice 5. customerVoices must therefore hold at least six
		                    // clips.
		                    if (GameManager.instance.RandomBoolean()) {
			                    if (customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") ||
			                        customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
				                    SoundManager.instance.PlayCustomerVoice(customerScript.customerVoices[4]);
			                    else
				                    SoundManager.instance.PlayCustomerVoice(customerScript.customerVoices[5]);
		                    }

                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
                            {
                                // Customers whose base animator layer is in the Angry or Furious
                                // state at the moment of completion count toward the angry-served
                                // quest totals.
                                if (customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious"))
                                {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                    {
                                        CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
                                    }
                                    CustomQuestManager.totalNoOfAngryCustServed += 1;
                                }

                            }

		                    // A correct delivery clears wrongDelivery.
		                    wrongDelivery = false;

		                    // A non-null special-item array keeps the customer in place instead of
		                    // sending them out; only its first entry is read, so the array must
		                    // not be empty.
		                    if (customerScript.customerOrderedSpecialItem != null) {
			                    SpecialItemDetail itemDetail = customerScript.customerOrderedSpecialItem[0];


			                    // Nothing happens when the special item has both timed out and
			                    // been served. Otherwise, an item not yet ordered goes through the
			                    // switch, where only BlackForestCake has a case, calling
			                    // InstantiateBlackForest.
			                    if (itemDetail.IsTimeOver && itemDetail.IsServed) {
			                    }
			                    else {
				                    if (!itemDetail.IsOrdered) {
					                    switch (itemDetail.ItemId) {
						                    case (int) FoodCategoryAndIDs.FoodIDs.BlackForestCake:
							                    customerScript.InstantiateBlackForest ();
							                    break;
					                    }
				                    }
			                    }

			                    // The glasses counter rises on completion in both the staying path
			                    // and the leaving path.
			                    if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses) {
				                    Global.noOfCustomerServedWearingGlasses += 1;
			                    }
		                    }
		                    else {
			                    // Picks exit 0 or 1, because the int overload of Random.Range
			                    // excludes its upper bound; customerGoingTarget needs at least two
			                    // entries.
			                    int randTarget = UnityEngine.Random.Range (0, 2);
			                    customerScript.isGoing = true;

			                    // Same window pattern as the platter counter: the first departure
			                    // in a window schedules CheckNoOfCustomerServedIn7Secs seven
			                    // seconds later, and each departure adds one.
			                    if (Global.NoOfCustomersServedIn7SecondsAlpine == 0)
				                    Invoke ("CheckNoOfCustomerServedIn7Secs", 7f);
			                    Global.NoOfCustomersServedIn7SecondsAlpine += 1;


			                    if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses) {
				                    Global.noOfCustomerServedWearingGlasses += 1;
			                    }

			                    // Puts every sprite of this customer back on its default sorting
			                    // layer, looking up customerNumber in both GameManager's handler
			                    // list and Global.defaultCharacterLayer.
			                    for (int i1 = 0;
				                    i1 < GameManager.instance.customerSpriteHandler[customerScript.customerNumber].sprites.Length;
				                    i1++) {
				                    GameManager.instance.customerSpriteHandler[customerScript.customerNumber].sprites[i1]
					                    .sortingLayerName = Global.defaultCharacterLayer[customerScript.customerNumber];
			                    }

			                    customerScript.target = customerScript.customerGoingTarget[randTarget];
		                    }

		                    // Runs after this customer's bill and tip are final.
		                    CheckAllCoinsCollected ();

		                    // delayInDelivery is the wait used, full minus remaining. For example,
		                    // full 60 with remaining 35 gives 25.
		                    Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime -
		                                             CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime;
		                    Global.tipAmount = tip;
		                }


		                // These summary values are set on every plated match, partial or complete.
		                // Example: 3 ordered with 1 still open gives totalItemsServed 2.
		                Global.totalItemsOrdered =
			                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered;
		                Global.totalItemsServed =
			                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered -
			                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;
		                Global.orderedItemsList = CustomerHandler.instance.customerDetails[listCustomerID].ItemName;

		                // The item object stays active and emptied: its children are deactivated,
		                // whereas the drink branch destroys them.
		                item.gameObject.SetActive (true);
		                ResetCustomerOrderScale();
		                for (int j = 0; j < item.childCount; j++) {
			                item.GetChild (j).gameObject.SetActive (false);
		                }

		                // Removes the matched bubble from the customer. Unity's Destroy takes
		                // effect at the end of the frame, so the indices the loop still has to
		                // visit are unchanged during this call.
		                Destroy (customer.GetChild (i).transform.gameObject);



		                // Clears the drag state. selectedObject is given back the scale stored in
		                // scaleX and scaleY before it is destroyed, then the stored scale is
		                // zeroed and doScale set, so the next selection starts from zero.
		                isItemSelected = false;

		                if (selectedObject != null) {
			                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
			                Destroy (selectedObject);
			                scaleX = 0;
			                scaleY = 0;
			                doScale = true;
			                selectedObject = null;
		                }

		                // matched triggers the customer scale reset at the end of the method.
		                matched = true;
		                item.transform.parent.GetComponent<PlateDetails>().ResetPlate();

		                // The plate's sprite is cleared and its ProductManager reset last, after
		                // every read of productID, productPrice and XP above.
		                item.GetComponent<SpriteRenderer> ().sprite = null;
		                item.GetComponent<ProductManager> ().Reset ();

	                }
                } 
                else if (item.GetComponent<ProductDetails> ()) {

	                // The switch is on the bubble's ID, and each case then also requires the
	                // item's own ID to be that product.
	                switch (pId) {
		                case (int)FoodCategoryAndIDs.FoodIDs.Gespritzter:
			                if (item.GetComponent<ProductDetails> ().ID == (int)FoodCategoryAndIDs.FoodIDs.Gespritzter) {

				                // Same golden rule as the plated path: the waiting bar must be
				                // above half height.
				                bool golden = false;
				                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
					                golden = true;

				                // The quest receives a new ProductDetails carrying the
				                // serve-button ID, not the dragged item itself.
				                DailyQuestManager.OnEventForQuest(new ProductDetails() {ID = (int)FoodCategoryAndIDs.ServeButtons.Gespritzter}, e_Quest_Type.Serve, golden);

				                int listCustomerID = customer.GetComponent<CustomerID>().ID;
				                // Drinks read price and XP from ProductDetails, not from
				                // ProductManager.
				                billAmount = item.GetComponent<ProductDetails> ().price;
				                XP = item.GetComponent<ProductDetails> ().XP;

				                CustomerHandler.instance.customerDetails[listCustomerID].BillAmount += billAmount;
				                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].BillAmount += billAmount;

				                CustomerHandler.instance.customerDetails[listCustomerID].XP += XP;
				                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].XP += XP;

				                SoundManager.instance.PlaySFX (SoundState.SFX_MILKSHAKE_SERVED);

				                int numberOfItemsOrdered =
					                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;

				                // Same order bookkeeping as the plated path: remove the first
				                // Gespritzter entry, lower the count and, if items remain, extend
				                // the wait and cap it at the full wait.
				                if (numberOfItemsOrdered > 0) {
					                for (int i1 = 0; i1 < numberOfItemsOrdered; i1++) {
						                if (CustomerHandler.instance.customerDetails[listCustomerID].ItemID[i1] ==
						                    (int)FoodCategoryAndIDs.FoodIDs.Gespritzter) {
							                CustomerHandler.instance.customerDetails[listCustomerID].ItemID.RemoveAt(i1);
							                break;
						                }
					                }

					                numberOfItemsOrdered--;
					                if (numberOfItemsOrdered != 0) {
						                CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime +=
							                increaseWaitingTime[numberOfItemsOrdered];
						                customer.GetComponent<MoveCustomer>().increaseBy =
							                increaseWaitingTime[numberOfItemsOrdered] *
							                customer.GetComponent<MoveCustomer>().decreamentAmount;

						                if (CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime >
						                    CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime) {
							                CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime =
								                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime;
						                }
					                }

					                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered =
						                numberOfItemsOrdered;
				                }

				                // Completion follows the plated path, with these differences: the
				                // tip is merchandiseTipAmount, the fixed location value for
				                // multi-item orders is different, and the pasta coin total is not
				                // raised.
				                if (numberOfItemsOrdered == 0) {
					                Global.totalNoOfCustomersServed += 1;

					                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
					                {
						                if (Global.IsQuestActivatedOnBoardingDone == true)
						                {
							                CustomQuestManager.totalCustServed++;
						                }

						                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID && Global.IsQuestActivatedOnBoardingDone == true)
						                {
							                CustomQuestManager.totalCustServedInLoc++;
						                }

						                if (CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered >= 2 && Global.IsQuestActivatedOnBoardingDone == true)
						                {
							                // Compares the active quest location with this
							                // branch's fixed value before counting a multi-item
							                // order in that location.
							                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 12)
								                CustomQuestManager.served2orMoreOrderInLoc += 1;
							                CustomQuestManager.served2orMoreOrder += 1;
						                }

					                }


					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

					                if ((CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime / 2f) <
					                    CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime) {
						                // Drinks tip merchandiseTipAmount when more than half the
						                // wait remains.
						                tip = merchandiseTipAmount;
						                Global.noOfCustomersGaveTipInALevel += 1;

						                // Same every-customer-tipped check as the plated path,
						                // against the size of customerDetails.
						                if (Global.noOfCustomersGaveTipInALevel >=
						                    CustomerHandler.instance.customerDetails.Count) {
							                Global.isCollectTipFromEveryCustomerInAlpine = true;
							                MissionSystemManager.instance.CheckMissions();
						                }
					                }

					                CustomerHandler.instance.customerDetails[listCustomerID].IsServed = true;
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].IsServed = true;

					                CustomerHandler.instance.customerDetails[listCustomerID].TipAmount = tip;
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].TipAmount = tip;

					                Global.tipEarnedInCurrentLevel += tip;
					                Global.noOfCustomersServedInCurrentLevel += 1;

									Global.totalTipsEarned += tip;
									
					                // Only a positive tip counts toward the tipping-customer
					                // totals.
					                if (tip > 0)
					                {
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone == true)
											{
												CustomQuestManager.noOfCustGaveTips++;
											}

											if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID && Global.IsQuestActivatedOnBoardingDone == true)
											{
												CustomQuestManager.noOfCustGaveTipsInLoc++;
											}

										}

										Global.noOfCustomerWhoPayedTipInALevel += 1;
									}

					                Global.totalTipRecievedInALevel += tip;


					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID
						                .earn1000CoinsInTips);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID
						                .earn3000CoinsInTips);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

					                //OnEventForQuest for Questset 2:*************************
					                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip,
						                e_Quest_Activity_Type.TipsCollect);
					                // The coin quest receives bill plus tip, as in the plated
					                // path.
					                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(billAmount + tip,
						                e_Quest_Activity_Type.CoinsCollect);
					                //****************************************

					                MoveCustomer customerScript = customer.GetComponent<MoveCustomer>();

					                // Same voice choice as the plated path: clip 4 or 5 depending
					                // on the animator state.
					                if (GameManager.instance.RandomBoolean()) {
						                if (customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") ||
						                    customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
							                SoundManager.instance.PlayCustomerVoice(customerScript.customerVoices[4]);
						                else
							                SoundManager.instance.PlayCustomerVoice(customerScript.customerVoices[5]);
					                }

					                wrongDelivery = false;

					                // Whether the customer stays for a special item or leaves
					                // follows the same rule as the plated path.
					                if (customerScript.customerOrderedSpecialItem != null) {
						                SpecialItemDetail itemDetail = customerScript.customerOrderedSpecialItem[0];


						                if (itemDetail.IsTimeOver && itemDetail.IsServed) {
						                }
						                else {
							                if (!itemDetail.IsOrdered) {
								                switch (itemDetail.ItemId) {
									                case (int) FoodCategoryAndIDs.FoodIDs.BlackForestCake:
										                customerScript.InstantiateBlackForest ();
										                break;
								                }
							                }
						                }

						                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses) {
							                Global.noOfCustomerServedWearingGlasses += 1;
						                }
					                }
					                else {
						                // Chooses exit 0 or 1 and sends the customer toward it.
						                int randTarget = UnityEngine.Random.Range (0, 2);
						                customerScript.isGoing = true;

						                // Starts or extends the seven-second departure window, as
						                // in the plated path.
						                if (Global.NoOfCustomersServedIn7SecondsAlpine == 0)
							                Invoke ("CheckNoOfCustomerServedIn7Secs", 7f);
						                Global.NoOfCustomersServedIn7SecondsAlpine += 1;


						                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses) {
							                Global.noOfCustomerServedWearingGlasses += 1;
						                }

						                // Restores each sprite's default sorting layer for this
						                // customerNumber.
						                for (int i1 = 0;
							                i1 < GameManager.instance.customerSpriteHandler[customerScript.customerNumber]
								                .sprites.Length;
							                i1++) {
							                GameManager.instance.customerSpriteHandler[customerScript.customerNumber]
								                .sprites[i1].sortingLayerName =
								                Global.defaultCharacterLayer[customerScript.customerNumber];
						                }

						                customerScript.target = customerScript.customerGoingTarget[randTarget];
					                }

					                CheckAllCoinsCollected ();

					                // Wait used, full minus remaining, recorded for this drink.
					                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[listCustomerID]
						                .WaitingTime - CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime;
					                Global.tipAmount = tip;
				                }

				                // Set on every Gespritzter match, including partial ones.
				                Global.totalItemsOrdered =
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered;
				                Global.totalItemsServed =
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered -
					                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;
				                Global.orderedItemsList = CustomerHandler.instance.customerDetails[listCustomerID].ItemName;
				                // Records the label shown for this serve.
				                Global.itemServed = "Schorle";

				                item.gameObject.SetActive (true);
                                ResetCustomerOrderScale();
                                // Drink children are destroyed rather than deactivated.
                                for (int j = 0; j < item.childCount; j++) {
					                Destroy (item.GetChild (j).gameObject);
				                }

				                // Drops the matched Gespritzter bubble from the customer.
				                Destroy (customer.GetChild (i).transform.gameObject);

				                
				                isItemSelected = false;
				                // itemSelected is only cleared here; only the cake branch also
				                // hides and resets it.
				                if (itemSelected != null) {
                                    itemSelected = null;
				                }


				                if (selectedObject != null) {
					                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY,
						                selectedObject.transform.localScale.z);
					                Destroy (selectedObject);
					                // Setting i to 0 ends the scan: the loop's decrement makes it
					                // -1, which fails the loop test for any non-negative default
					                // child count. No further bubble is checked after a drink
					                // match while an object was selected.
					                i = 0;
					                scaleX = 0;
					                scaleY = 0;
					                doScale = true;
					                selectedObject = null;
				                }

				                // Marks the match so the customer scale reset runs after the loop.
				                matched = true;
                               
                                ResetCustomerOrderScale();
			                }

			                break;
		                // Cocktail follows the Gespritzter case step for step. It differs in the
		                // ID it matches, the quest button ID and the recorded label, and it leaves
		                // the item's children in place.
		                case (int)FoodCategoryAndIDs.FoodIDs.Cocktail:
			                if (item.GetComponent<ProductDetails> ().ID == (int)FoodCategoryAndIDs.FoodIDs.Cocktail) {
				                bool golden = false;
				                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
					                golden = true;

				                // The quest again receives a new ProductDetails with the Cocktail
				                // serve-button ID.
				                DailyQuestManager.OnEventForQuest(new ProductDetails() {ID = (int)FoodCategoryAndIDs.ServeButtons.Cocktail}, e_Quest_Type.Serve, golden);

				                int listCustomerID = customer.GetComponent<CustomerID>().ID;
				                // Price and XP come from the dragged item's ProductDetails.
				                billAmount = item.GetComponent<ProductDetails> ().price;
				                XP = item.GetComponent<ProductDetails>().XP;

				                CustomerHandler.instance.customerDetails[listCustomerID].BillAmount += billAmount;
				                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].BillAmount += billAmount;

				                CustomerHandler.instance.customerDetails[listCustomerID].XP += XP;
				                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].XP += XP;

				                SoundManager.instance.PlaySFX (SoundState.SFX_MILKSHAKE_SERVED);

				                int numberOfItemsOrdered =
					                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;

				                // Removes the first Cocktail entry, lowers the open count, and
				                // extends and caps the wait when items remain.
				                if (numberOfItemsOrdered > 0) {
					                for (int i1 = 0; i1 < numberOfItemsOrdered; i1++) {
						                if (CustomerHandler.instance.customerDetails[listCustomerID].ItemID[i1] ==
						                    (int)FoodCategoryAndIDs.FoodIDs.Cocktail) {
							                CustomerHandler.instance.customerDetails[listCustomerID].ItemID.RemoveAt(i1);
							                break;
						                }
					                }

					                numberOfItemsOrdered--;
					                if (numberOfItemsOrdered != 0) {
						                CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime +=
							                increaseWaitingTime[numberOfItemsOrdered];
						                customer.GetComponent<MoveCustomer>().increaseBy =
							                increaseWaitingTime[numberOfItemsOrdered] *
							                customer.GetComponent<MoveCustomer>().decreamentAmount;

						                if (CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime >
						                    CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime) {
							                CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime =
								                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime;
						                }
					                }

					                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered =
						                numberOfItemsOrdered;
				                }

				                // Cocktail completion uses the same bookkeeping as the Gespritzter
				                // case.
				                if (numberOfItemsOrdered == 0) {
					                Global.totalNoOfCustomersServed += 1;

					                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
					                {
						                if (Global.IsQuestActivatedOnBoardingDone == true)
						                {
							                CustomQuestManager.totalCustServed++;
						                }

						                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID && Global.IsQuestActivatedOnBoardingDone == true)
						                {
							                CustomQuestManager.totalCustServedInLoc++;
						                }

						                // The multi-item quest count uses the original order size
						                // from the total record.
						                if (CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered >= 2 && Global.IsQuestActivatedOnBoardingDone == true)
						                {
							                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 12)
								                CustomQuestManager.served2orMoreOrderInLoc += 1;
							                CustomQuestManager.served2orMoreOrder += 1;
						                }

					                }

					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);

					                if ((CustomerHandler.instance.customerDetailsForTotal[listCustomerID].WaitingTime / 2f) <
					                    CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime) {
						                // The tip is merchandiseTipAmount, earned when more than
						                // half the wait remains.
						                tip = merchandiseTipAmount;
						                Global.noOfCustomersGaveTipInALevel += 1;

						                if (Global.noOfCustomersGaveTipInALevel >=
						                    CustomerHandler.instance.customerDetails.Count) {
							                Global.isCollectTipFromEveryCustomerInAlpine = true;
							                MissionSystemManager.instance.CheckMissions();
						                }
					                }


					                CustomerHandler.instance.customerDetails[listCustomerID].IsServed = true;
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].IsServed = true;

					                CustomerHandler.instance.customerDetails[listCustomerID].TipAmount = tip;
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].TipAmount = tip;

					                Global.tipEarnedInCurrentLevel += tip;
					                Global.noOfCustomersServedInCurrentLevel += 1;

									Global.totalTipsEarned += tip;

					                // Only a positive tip counts as a tipping customer.
					                if (tip > 0)
					                {
										if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6)
										{
											if (Global.IsQuestActivatedOnBoardingDone == true)
											{
												CustomQuestManager.noOfCustGaveTips++;
											}

											if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID && Global.IsQuestActivatedOnBoardingDone == true)
											{
												CustomQuestManager.noOfCustGaveTipsInLoc++;
											}

										}

										Global.noOfCustomerWhoPayedTipInALevel += 1;
									}

					                Global.totalTipRecievedInALevel += tip;



					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID
						                .earn1000CoinsInTips);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID
						                .earn3000CoinsInTips);
					                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);

					                //OnEventForQuest for Questset 2:*************************
					                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip,
						                e_Quest_Activity_Type.TipsCollect);
					                // The coin quest receives bill plus tip.
					                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(billAmount + tip,
						                e_Quest_Activity_Type.CoinsCollect);
					                //****************************************

					                MoveCustomer customerScript = customer.GetComponent<MoveCustomer>();

					                if (GameManager.instance.RandomBoolean()) {
						                if (customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") ||
						                    customerScript.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression"))
							                SoundManager.instance.PlayCustomerVoice(customerScript.customerVoices[4]);
						                else
							                SoundManager.instance.PlayCustomerVoice(customerScript.customerVoices[5]);
					                }

					                wrongDelivery = false;

					                // A customer with a special-item array stays; otherwise they
					                // leave through a random exit.
					                if (customerScript.customerOrderedSpecialItem != null) {
						                SpecialItemDetail itemDetail = customerScript.customerOrderedSpecialItem[0];


						                if (itemDetail.IsTimeOver && itemDetail.IsServed) {
						                }
						                else {
							                if (!itemDetail.IsOrdered) {
								                switch (itemDetail.ItemId) {
									                case (int) FoodCategoryAndIDs.FoodIDs.BlackForestCake:
										                customerScript.InstantiateBlackForest ();
										                break;
								                }
							                }
						                }

						                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses) {
							                Global.noOfCustomerServedWearingGlasses += 1;
						                }
					                }
					                else {
						                // Chooses exit 0 or 1 for the departing customer.
						                int randTarget = UnityEngine.Random.Range (0, 2);
						                customerScript.isGoing = true;

						                // The first departure in the window schedules the
						                // seven-second check.
						                if (Global.NoOfCustomersServedIn7SecondsAlpine == 0)
							                Invoke ("CheckNoOfCustomerServedIn7Secs", 7f);
						                Global.NoOfCustomersServedIn7SecondsAlpine += 1;


						                if (customer.GetComponent<CustomerCharacterstics>().isWearingGlasses) {
							                Global.noOfCustomerServedWearingGlasses += 1;
						                }

						                for (int i1 = 0;
							                i1 < GameManager.instance.customerSpriteHandler[customerScript.customerNumber]
								                .sprites.Length;
							                i1++) {
							                GameManager.instance.customerSpriteHandler[customerScript.customerNumber]
								                .sprites[i1].sortingLayerName =
								                Global.defaultCharacterLayer[customerScript.customerNumber];
						                }

						                customerScript.target = customerScript.customerGoingTarget[randTarget];
					                }

					                // Runs once the bill and tip are final.
					                CheckAllCoinsCollected ();

					                // Wait used, full minus remaining.
					                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[listCustomerID]
						                .WaitingTime - CustomerHandler.instance.customerDetails[listCustomerID].WaitingTime;
					                Global.tipAmount = tip;
				                }

				                // Summary values are set on every Cocktail match.
				                Global.totalItemsOrdered =
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered;
				                Global.totalItemsServed =
					                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered -
					                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;
				                Global.orderedItemsList = CustomerHandler.instance.customerDetails[listCustomerID].ItemName;
				                // Records the label shown for this serve.
				                Global.itemServed = "ChocolateFondue";

				                item.gameObject.SetActive (true);
                                ResetCustomerOrderScale();

                                // Removes the matched Cocktail bubble; the item's own children are
                                // not touched in this case.
                                Destroy (customer.GetChild (i).transform.gameObject);

				                isItemSelected = false;
				                if (itemSelected != null) {
                                    itemSelected = null;
				                }

				                if (selectedObject != null) {
					                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY,
						                selectedObject.transform.localScale.z);
					                Destroy (selectedObject);
					                // Ends the scan on the next decrement, as in the Gespritzter
					                // case.
					                i = 0;
					                scaleX = 0;
					                scaleY = 0;
					                doScale = true;
					                selectedObject = null;
				                }

				                // Marks the match for the customer scale reset.
				                matched = true;
                                ResetCustomerOrderScale();
			                }

			                break;

		                // The cake is a special item: this case leaves the order count, the order
		                // ID list and the bubble child as they are.
		                case (int) FoodCategoryAndIDs.FoodIDs.BlackForestCake:
			                if (item.GetComponent<ProductDetails> ().ID == (int) FoodCategoryAndIDs.FoodIDs.BlackForestCake) {
				                bool golden = false;
				                // Golden is judged from the waiting bar, as for the other items.
				                if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > .5f)
					                golden = true;

				                DailyQuestManager.OnEventForQuest(new ProductDetails() {ID = (int)FoodCategoryAndIDs.ServeButtons.BlackForestCake}, e_Quest_Type.Serve, golden);

				                // The sold event fires on any ID match, before the checks that
				                // decide whether the cake is charged.
				                AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName
					                .special_item_sold);

				                MoveCustomer customerScript = customer.GetComponent<MoveCustomer> ();

				                // The cake is charged only when this customer has a special item
				                // that was ordered and has not timed out. Otherwise the code still
				                // clears the selection and sets matched, but adds no bill or XP.
				                if (customerScript.customerOrderedSpecialItem != null) {
					                if (customerScript.customerOrderedSpecialItem[0].IsOrdered &&
					                    !customerScript.customerOrderedSpecialItem[0].IsTimeOver) {
						                // Marks the special item served on the MoveCustomer entry
						                // and on both records. These records are indexed by
						                // MoveCustomer.customerID, while bill and XP below use the
						                // CustomerID component.
						                customerScript.customerOrderedSpecialItem[0].IsServed = true;
						                CustomerHandler.instance.customerDetails[customerScript.customerID].IsServedSpecialItem =
							                true;
						                CustomerHandler.instance.customerDetailsForTotal[customerScript.customerID]
							                .IsServedSpecialItem = true;
						                // Counts the cake only when it is actually charged.
						                Global.NoOfBlackForestCakeServed += 1;

						                int listCustomerID = customer.GetComponent<CustomerID>().ID;
						                // Price and XP come from the cake's ProductDetails.
						                billAmount = item.GetComponent<ProductDetails> ().price;
						                XP = item.GetComponent<ProductDetails> ().XP;

						                CustomerHandler.instance.customerDetails[listCustomerID].BillAmount += billAmount;
						                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].BillAmount +=
							                billAmount;

						                CustomerHandler.instance.customerDetails[listCustomerID].XP += XP;
						                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].XP += XP;

						                // A charged cake clears wrongDelivery.
						                wrongDelivery = false;

						                SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);

						                customerScript.DestroySpecialItem ();

						                // Summary values are set only when the cake is charged;
						                // the item counts they report are not changed by the cake.
						                Global.totalItemsOrdered =
							                CustomerHandler.instance.customerDetailsForTotal[listCustomerID].NumberOfItemOrdered;
						                Global.totalItemsServed =
							                CustomerHandler.instance.customerDetailsForTotal[listCustomerID]
								                .NumberOfItemOrdered -
							                CustomerHandler.instance.customerDetails[listCustomerID].NumberOfItemOrdered;
						                Global.orderedItemsList = CustomerHandler.instance.customerDetails[listCustomerID]
							                .ItemName;
						                // Records the label shown for this serve.
						                Global.itemServed = "Blackforest";
					                }
				                }


				                // The item stays active and its children are destroyed.
				                item.gameObject.SetActive (true);
                                ResetCustomerOrderScale();
                                for (int j = 0; j < item.childCount; j++) {
					                Destroy (item.GetChild (j).gameObject);
				                }

				                
				                isItemSelected = false;
				                if (itemSelected != null) {
                                    // The dragged cake object is hidden, its SpecialItem2 parent
                                    // reset and its renderer re-enabled; this requires
                                    // itemSelected to have a parent carrying SpecialItem2.
                                    itemSelected.SetActive (false);
					                itemSelected.transform.parent.GetComponent<SpecialItem2> ().ResetAfterRightDelivery ();
					                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
					                itemSelected = null;
				                }

				                // Restores and destroys the selected object as in the other
				                // branches; unlike the drink cases, this does not end the scan.
				                if (selectedObject != null) {
					                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY,
						                selectedObject.transform.localScale.z);
					                Destroy (selectedObject);
					                scaleX = 0;
					                scaleY = 0;
					                doScale = true;
					                selectedObject = null;
				                }

				                // Marks the match even when the cake was not charged.
				                matched = true;
			                }
			                break;
	                }

                }

			}

		}

		// After a match, every scaled customer goes back to its original X and Y scale with Z
		// forced to 1, and customerScaledObj is cleared. matched itself is not reset in this
		// method.
		if (matched) {
			for (int i = 0; i < scaleCustomers.Length; i++) {
				scaleCustomers[i].customerobj.localScale = new Vector3 (scaleCustomers[i].originalScaleX,
					scaleCustomers[i].originalScaleY, 1);
				customerScaledObj = null;
			}
            ResetCustomerOrderScale();
        }
    }
    #endregion
}
