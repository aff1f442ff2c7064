/*
 * Drives the visual side of the in-game tutorial. CollectAllCoins closes the collect-all-coins
 * step by restoring game speed and customer timing, and DisplayOnBoardingAfterDelay shows a step
 * once a delay in unscaled time has passed. ToggleDragAnimation and ToggleGirlAnimation map
 * currentBoardingID to an Animator trigger: a hand-drag hint and a character pose. For the
 * burnt-sauce steps the drag hint also depends on fryingPanID, which DisplayBurntSauceTutorial
 * stores before showing the step. Each branch fires its trigger only when the Animator is not
 * already in the matching state, so calling these methods again does not restart a clip that is
 * playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public partial class OnBoarding : MonoBehaviour {

	/// <summary>
	/// Ends the collect-all-coins step. It clears the playing and timer flags, shifts the customer
	/// timer past the time spent in the tutorial, marks the step done in Global, restores normal
	/// game speed and resets the tap and current-step state.
	/// </summary>
	public void CollectAllCoins () {
		onBoardingPlaying = false;
		disableTimer = false;
		// Moves the customer start time forward by the time elapsed since timeBeforeOnBoarding, so
		// that time does not count against customers. For example, if timeBeforeOnBoarding is 40
		// and Time.time is now 55, startTime grows by 15.
		CustomerHandler.instance.startTime += Time.time-timeBeforeOnBoarding;
		Global.isCollectAllCoinsOnBoardingDone = true;
		// Returns game time to normal speed whatever scale was in use while the step was showing.
		Time.timeScale = 1;
		HideInGameOnBoarding (InGameBoardingIDs.collectAllCoins);
		Global.isTapped = false;
		// With defaultID set, later calls to ToggleDragAnimation and ToggleGirlAnimation fall
		// through to their default branches, which hide the hand and play idle.
		currentBoardingID = InGameBoardingIDs.defaultID;
	}

	/// <summary>
	/// Waits one frame, adds that frame's unscaled duration to the shared counter, then either
	/// starts a fresh copy of itself or shows the step once the counter reaches delay. Unscaled
	/// time lets the wait finish even when Time.timeScale is 0. At about 60 frames per second, a
	/// delay of 0.5 takes roughly 30 chained coroutines.
	/// </summary>
	public IEnumerator DisplayOnBoardingAfterDelay(InGameBoardingIDs onBoardingID, float delay) {
		yield return new WaitForEndOfFrame ();
		// counter is a field, not a local variable, so every delay running at the same moment adds
		// to the same total.
		counter += Time.unscaledDeltaTime;
		if (counter < delay) {
			// Each wait starts a new coroutine and lets the current one end, instead of looping
			// inside one coroutine.
			StartCoroutine (DisplayOnBoardingAfterDelay (onBoardingID, delay));
		} else {
			DisplayInGameOnBoarding (onBoardingID);
			// Resets the counter after the step is shown, so the next delayed display starts
			// timing from zero.
			counter = 0;
		}
	}

	/// <summary>
	/// Chooses the drag-hint clip for currentBoardingID. It hides the tap ripple, shows the drag
	/// hand's parent object and sets the trigger that matches the step. Steps with no drag hint
	/// reach the default branch, which hides the parent again. Nothing happens when dragAnimator is
	/// null.
	/// </summary>
	public void ToggleDragAnimation () {
		// Hides the tap ripple under the first child of handTapObject, so it does not show at the
		// same time as the drag hint.
		handTapObject.transform.GetChild (0).Find ("Tap With Ripple").gameObject.SetActive (false);
		if (dragAnimator != null) {
			// The parent is activated before the switch runs. Only the default branch turns it
			// back off.
			dragAnimator.transform.parent.gameObject.SetActive (true);
			switch (currentBoardingID) {
			case InGameBoardingIDs.PlacePretzelBunHere:
				// Each case follows the same rule: set the trigger only when the current state on
				// layer 0 is not already the target clip, so repeated calls leave a running
				// animation alone.
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-Drag Pretzel bun")) {
					dragAnimator.SetTrigger ("DragPretzelBun");
				}
				break;
			case InGameBoardingIDs.PlaceSausageHere:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-Drag Sausage Here")) {
					dragAnimator.SetTrigger ("DragSausage");
				}
				break;
			case InGameBoardingIDs.PlaceKetchupHere:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-Drag Ketchup Here")) {
					dragAnimator.SetTrigger ("DragKetchup");
				}
				break;
			case InGameBoardingIDs.PlaceCheeseHere:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level12-Drag Cheese here")) {
					dragAnimator.SetTrigger ("DragCheese");
				}
				break;
			// The butter-cream cake steps, their glazed variants and the "Again" repeats all reuse
			// one oven-drag clip.
			case InGameBoardingIDs.SelectTheButterCreamCake:
			case InGameBoardingIDs.DragOnBakersOven:
			case InGameBoardingIDs.SelectTheGlazedButterCreamCake:
			case InGameBoardingIDs.DragOnBakersOvenAgain:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragOnBakersOven")) {
					dragAnimator.SetTrigger ("DragCakeOnOven");
				}                            
				break;
			case InGameBoardingIDs.TapOnButterCream:
			case InGameBoardingIDs.DragOnButterCream:
			case InGameBoardingIDs.TapOnButterCreamAgain:
			case InGameBoardingIDs.DragOnButterCreamAgain:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragOnButterCream")) {
					dragAnimator.SetTrigger ("DragButterCreamOnCake");
				}                            
				break;
			case InGameBoardingIDs.SelectCakeFromOven:
			case InGameBoardingIDs.DragCakeToCustomer:
			case InGameBoardingIDs.SelectCakeFromOvenAgain:
			case InGameBoardingIDs.DragCakeToCustomerAgain:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Leve1-SelectCakeFromOven")) {
					dragAnimator.SetTrigger ("DragCakeToCustomer");
				}                            
				break;
			// Tapping the glaze and dragging it onto the cake share one clip.
			case InGameBoardingIDs.TapOnGlaze:
			case InGameBoardingIDs.DragGlazeOnCake:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level4-DragGlazeOnCake")) {
					dragAnimator.SetTrigger ("DragGlazeOnCake");
				}                            
				break;
			case InGameBoardingIDs.tapNPourRedSauceMsg:
			case InGameBoardingIDs.pourRedSauceHereMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Tap and Pour")) {
					dragAnimator.SetTrigger("TapAndPour");
				}
				break;
			case InGameBoardingIDs.roundPizzaAddSomeCheeseMsg:
			case InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg:
			case InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Add Cheese To Pizza")) {
					dragAnimator.SetTrigger("CheeseToPizza");
				}
				break;
			case InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Olive To Pizza")) {
					dragAnimator.SetTrigger("OliveToPizza");
				}
				break;
			case InGameBoardingIDs.pizzaInAdvanceReadyMsg:
			case InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Oven To Slab")) {
					dragAnimator.SetTrigger("OvenToSlab");
				}
				break;
			// Six different pizza steps from several levels share the slab-to-oven clip.
			case InGameBoardingIDs.roundPizzaReadyForBakingMsg:
			case InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg:
			case InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg:
			case InGameBoardingIDs.pizzaInAdvanceDragMsg:
			case InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg:
			case InGameBoardingIDs.tomatoSaucePizzaDragMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Slab To Oven")) {
					dragAnimator.SetTrigger("SlabToOven");
				}
				break;
			case InGameBoardingIDs.pizzaInAdvanceAnotherCustomerMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Slab To Customer")) {
					dragAnimator.SetTrigger("SlabToCustomer");
				}
				break;
			case InGameBoardingIDs.pastaReadyToServeMsg:
			case InGameBoardingIDs.dropPastaHereMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Serve Pasta")) {
					dragAnimator.SetTrigger("ServePasta");
				}
				break;
			case InGameBoardingIDs.roundPizzaIsDoneBakingMsg:
			case InGameBoardingIDs.roundPizzaReadyToServeMsg:
			case InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg:
			case InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Oven To Customer")) {
					dragAnimator.SetTrigger("OvenToCustomer");
				}
				break;
			case InGameBoardingIDs.garlicBreadReadyMsg:
			case InGameBoardingIDs.dropGarlicBreadMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Garlic Bread To Customer")) {
					dragAnimator.SetTrigger("GarlicBreadToCustomer");
				}
				break;
			case InGameBoardingIDs.coffeeReadyTapAndHandOverMsg:
			case InGameBoardingIDs.dropCoffeeHereMsg:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Serve Coffee")) {
					dragAnimator.SetTrigger("ServeCoffee");
				}
				break;
			case InGameBoardingIDs.whiteSauceIsReady:
			case InGameBoardingIDs.pourWhiteSauceHere:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Pour White Sauce")) {
					dragAnimator.SetTrigger("PourWhiteSauce");
				}
				break;
			case InGameBoardingIDs.savedByFoodWarmer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo(0).IsName("Hot Plate Drag")) {
					dragAnimator.SetTrigger("HotPlateDrag");
				}
				break;
			// For the burnt-sauce steps the clip depends on which pan burned, as stored by
			// DisplayBurntSauceTutorial. The pan index is not the burner number: 0 maps to burner
			// 1, 1 to 4, 2 to 5, 3 to 8, 4 to 2, 5 to 3, 6 to 6 and 7 to 7. For example,
			// fryingPanID 2 sets "Burner5ToDustbin".
			case InGameBoardingIDs.sauceBurnedMsg:
			case InGameBoardingIDs.dropSauceInDustbinMsg:
				// A fryingPanID outside 0 to 7 matches no case, so the drag parent stays active
				// but no trigger is set.
				switch (fryingPanID) {
				case 0:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("1st Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner1ToDustbin");
					}
					break;
				case 1:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("4th Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner4ToDustbin");
					}
					break;
				case 2:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("5th Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner5ToDustbin");
					}
					break;
				case 3:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("8th Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner8ToDustbin");
					}
					break;
				case 4:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("2nd Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner2ToDustbin");
					}
					break;
				case 5:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("3rd Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner3ToDustbin");
					}
					break;
				case 6:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("6th Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner6ToDustbin");
					}
					break;
				case 7:
					if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("7th Burner To Dustbin")) {
						dragAnimator.SetTrigger ("Burner7ToDustbin");
					}
					break;
				}
				break;
			case InGameBoardingIDs.tapOnMashPotato:
			case InGameBoardingIDs.dragMashPotatoToPlate:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Release mashed potatoes")) {
					dragAnimator.SetTrigger ("MashPotatoOnPlate");
				}
				break;
			case InGameBoardingIDs.serveMashPotatoToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Serve Mashed Potato to Customer")) {
					dragAnimator.SetTrigger ("ServeMashPotatoToCustomer");
				}
				break;
			case InGameBoardingIDs.dragPorkChopOnPlate:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Pork Chop on Plate")) {
					dragAnimator.SetTrigger ("PorkChopOnPlate");
				}
				break;
			case InGameBoardingIDs.servePorkChopToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Serve Pork Chops to Customer")) {
					dragAnimator.SetTrigger ("ServePorkChopToCustomer");
				}
				break;
			case InGameBoardingIDs.tapOnRootBeer:
			case InGameBoardingIDs.rootBeerOnThePlate:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("RootBeer On Mac N Cheese Plate")) {
					dragAnimator.SetTrigger ("RootBeerOnMacNCheesePlate");
				}
				break;
			case InGameBoardingIDs.serveRootBeerToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Mac n Cheese Serve to Customer")) {
					dragAnimator.SetTrigger ("ServeMacNCheeseToCustomer");
				}
				break;
			case InGameBoardingIDs.tapOnGrilledPotatos:
			case InGameBoardingIDs.dragGrilledPotatoOnCornDogPlate:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Drag Grilled Potatoes")) {
					dragAnimator.SetTrigger ("DragGrilledPotato");
				}
				break;
			case InGameBoardingIDs.serveCornDogToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Serve Corndog to Customer")) {
					dragAnimator.SetTrigger ("ServeCornDogToCustomer");
				}
				break;
			// The level-15 waffle steps reuse the same clips as the earlier waffle steps in this
			// and the next few cases.
			case InGameBoardingIDs.DragWaffleToTable:
			case InGameBoardingIDs.DragWaffleOnTable_Level15:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragWaffleToTable")) {
					dragAnimator.SetTrigger ("DragWaffleToTable");
				}
                        break;
			case InGameBoardingIDs.DragChocolateSyrup:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragChocolateSyrup")) {
					dragAnimator.SetTrigger ("DragChocolateSyrup");
				}
                        break;
			case InGameBoardingIDs.DragBlueberrySyrup:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragBlueberrySyrup")) {
					dragAnimator.SetTrigger ("DragBlueberrySyrup");
				}
                        break;
			case InGameBoardingIDs.DragWaffleToPlate:
			case InGameBoardingIDs.DragWaffleToPlate_level15:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragWaffleToPlate")) {
					dragAnimator.SetTrigger ("DragWaffleToPlate");
				}
                        break;
			case InGameBoardingIDs.ServeWaffleToCustomer:
			case InGameBoardingIDs.ServeWaffleToCustomer_level15:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragWaffleToCustomer")) {
					dragAnimator.SetTrigger ("ServeWaffleToCustomer");
				}
                        break;
			case InGameBoardingIDs.DragStrawberySyrupOnTable_Level15:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level15-DragStrawberySyrupOnTable")) {
					dragAnimator.SetTrigger ("DragStrawberrySyrup");
				}
                        break;
			// The tap on the wafer and the drop onto the slot play one combined clip.
			case InGameBoardingIDs.TapOnCandyFlossWafer:
			case InGameBoardingIDs.DropTheWaferConeOnTheSlot:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("TapOnCandyFloss")) {
					dragAnimator.SetTrigger ("IsTapOnCandyFloss");
				}
                        break;
			case InGameBoardingIDs.PickTheSourPatch:
			case InGameBoardingIDs.DropTheSourPatchOnIceCream:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PickTheSourPatch")) {
					dragAnimator.SetTrigger ("IsPickSourPatch");
				}
                        break;
			case InGameBoardingIDs.ServeIceCreamToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragIcecreamToCustomer")) {
					dragAnimator.SetTrigger ("DragIcecreamToCustomer");
				}
                        break;
			case InGameBoardingIDs.DragWhippedcream:
			case InGameBoardingIDs.PlaceWhippedCream:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level11-DragWhippedCreamToGlass")) {
					dragAnimator.SetTrigger ("DragWhippedCream");
				}
                        break;
			case InGameBoardingIDs.DragBobaToGlass:
			case InGameBoardingIDs.WhiledragingBoba:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level11-DragBobaToGlass")) {
					dragAnimator.SetTrigger ("DragBobaToGlass");
				}
                        break;
			case InGameBoardingIDs.DragLimemtchaOnGlass:
			case InGameBoardingIDs.PlaceLimematchaOnGlass:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragLimematchaToGlass")) {
					dragAnimator.SetTrigger ("DragLimematchaToGlass");
				}
                        break;
			case InGameBoardingIDs.ServerLimeTeaToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragTeaToCustomer")) {
					dragAnimator.SetTrigger ("DragTeaToCustomer");
				}
                        break;
			case InGameBoardingIDs.DragCodToPlateAndServeItToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragCodToPlateAndServeItToCustomer")) {
					dragAnimator.SetTrigger ("DragCodToPlate");
				}
                        break;
			case InGameBoardingIDs.dragStarSteakOnPlate:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragStarSteakOnPlate")) {
					dragAnimator.SetTrigger ("DragStarSteakOnPlate");
				}
                        break;
			case InGameBoardingIDs.dragStarSteakToCustomer:
				if (!dragAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Level1-DragStarSteakToCustomer")) {
					dragAnimator.SetTrigger ("DragStarSteakToCustomer");
				}
                        break;
			// Any ID not listed above, including defaultID, hides the drag hand's parent object.
			default:
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
				break;
			}
		}
	}

	/// <summary>
	/// Chooses the character pose for currentBoardingID. Turning the Animator off and on and then
	/// calling Rebind resets it to its default state before a trigger is set, so the "already in
	/// state" checks below compare against the state just after that reset.
	/// </summary>
	private void ToggleGirlAnimation () {
		girlAnimator.enabled = false;
		girlAnimator.enabled = true;
		girlAnimator.Rebind ();
		switch (currentBoardingID) {
		// Steps where the player waits, reads information or taps a single target use the
		// fold-hands pose.
		case InGameBoardingIDs.timeToBBQ:
		case InGameBoardingIDs.porkChopCooking:
		case InGameBoardingIDs.tapOnPlate:
		case InGameBoardingIDs.dragPorkChopOnPlate:
		case InGameBoardingIDs.servePorkChopToCustomer:
		case InGameBoardingIDs.macNCheeseOvenReady:
		case InGameBoardingIDs.tapOnOven:
		case InGameBoardingIDs.waitForMacNCheeseCooking:
		case InGameBoardingIDs.canPutRootBeerOnMacNCheese:
		case InGameBoardingIDs.tapOnRootBeer:
		case InGameBoardingIDs.rootBeerOnThePlate:
		case InGameBoardingIDs.cornDogFryerAvailable:
		case InGameBoardingIDs.waitForCornDogCooking:
		case InGameBoardingIDs.WaitForCakeToBake:
		case InGameBoardingIDs.YouWillGet3QuestsEveryday:
		case InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests:
		case InGameBoardingIDs.EachQuestBarShows:
		case InGameBoardingIDs.QuestResetsAfter24hr:
		case InGameBoardingIDs.GreatWorkCompletedFirstQuest:
		case InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest:
		case InGameBoardingIDs.EachQuestBarShowsOffline:
		case InGameBoardingIDs.DropTheWaferConeOnTheSlot:
		case InGameBoardingIDs.whiteSauceIsCooking:
		case InGameBoardingIDs.tapOnSpaceStreetUnlockBtn:
		case InGameBoardingIDs.tapOnStarSteak:
		case InGameBoardingIDs.tapOnSpacePlate:
		case InGameBoardingIDs.dragStarSteakOnPlate:
		case InGameBoardingIDs.dragStarSteakToCustomer:
		case InGameBoardingIDs.levelResultExplanation:
		case InGameBoardingIDs.waitTillGarlicBreaReadyMsg:
		case InGameBoardingIDs.YouHaveUnlockedRosti:
		case InGameBoardingIDs.ItWillBeCookedInFewSeconds:
		case InGameBoardingIDs.HelloWillTeachHowToMakeBratwurst:
		case InGameBoardingIDs.ItWillTakeAMoment:
		case InGameBoardingIDs.WaitUntilItIsRoasted:
		case InGameBoardingIDs.pizzaInAdvancewaitMsg:
		case InGameBoardingIDs.sauceWillNeedSomeTimeMsg:
		case InGameBoardingIDs.customerWantsCoffeeMsg:
		case InGameBoardingIDs.buyExteriorUpgrades:
		case InGameBoardingIDs.roundPizzaIsBakingMsg:
		case InGameBoardingIDs.tomatoSaucePizzaWaitMsg:
		case InGameBoardingIDs.WaitForCakeToBakeAgain:
            if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_FoldHands")) {
                girlAnimator.SetTrigger ("IsFoldHands");
            }
            break;
		// Steps that present a result or an option use the move-both-hands gesture.
		case InGameBoardingIDs.AddSourPatch:
		case InGameBoardingIDs.collectAllCoins:
		case InGameBoardingIDs.pizzaInAdvanceReadyMsg:
		case InGameBoardingIDs.servingCheeseCakeIsOptional:
		case InGameBoardingIDs.pizzaInAdvanceBakeMsg:
			if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_MoveBothHand")) {
				girlAnimator.SetTrigger ("IsMoveBothHands");
			}
			break;
		// Mission, achievement, level-up and dish-ready steps use the celebrate pose.
		case InGameBoardingIDs.achievementTapOnMissionBtn:
		case InGameBoardingIDs.achievementClaimBtn:
		case InGameBoardingIDs.missionTapHereMsg1:
		case InGameBoardingIDs.missionTapHereMsg2:
        case InGameBoardingIDs.levelUpMsg1:
        case InGameBoardingIDs.BratwurstIsReadyToServe:
        case InGameBoardingIDs.RostiIsReadyToServe:
		case InGameBoardingIDs.levelUpMsg2:
			if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_Celebrate")) {
				girlAnimator.SetTrigger ("IsCelebrate");
			}
                break;
		// The burnt-sauce steps play the disappointed pose only once, the first time either step
		// is shown. isDisappointedAnimatedOnce is not cleared here, so later calls set no trigger
		// and leave the Animator in its rebound default state.
		case InGameBoardingIDs.sauceBurnedMsg:
		case InGameBoardingIDs.dropSauceInDustbinMsg:
			if (!isDisappointedAnimatedOnce) {
				isDisappointedAnimatedOnce = true;
				if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_Disappointed")) {
					girlAnimator.SetTrigger ("IsDisappointed");
				}
			}
			break;
		// Unlike the burnt-sauce steps, extraWhiteSauce triggers the disappointed pose every time
		// it is shown.
		case InGameBoardingIDs.extraWhiteSauce:
			if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_Disappointed")) {
				girlAnimator.SetTrigger ("IsDisappointed");
			}
			break;
		// A second group of placing and holding steps also uses fold hands, next to their drag
		// hints.
		case InGameBoardingIDs.PlaceLimematchaOnGlass:
		case InGameBoardingIDs.WhileHolding:
		case InGameBoardingIDs.WhiledragingBoba:
		case InGameBoardingIDs.PlaceWhippedCream:
		case InGameBoardingIDs.PlaceWaffleOnTable:
		case InGameBoardingIDs.PlaceWaffleToTable_Level15:
			if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_FoldHands")) {
				girlAnimator.SetTrigger ("IsFoldHands");
			}
			break;
		// Both waffle-to-plate steps use the move-both-hands gesture while the drag hint plays.
		case InGameBoardingIDs.DragWaffleToPlate_level15:
		case InGameBoardingIDs.DragWaffleToPlate:
			if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_MoveBothHand")) {
				girlAnimator.SetTrigger ("IsMoveBothHands");
			}
			break;
		// Every step not listed above, including defaultID, plays the idle pose.
		default:
			if (!girlAnimator.GetCurrentAnimatorStateInfo (0).IsName ("PizzaGirl_Idle")) {
				girlAnimator.SetTrigger ("IsIdle");
			}
			break;
		}
	}

	/// <summary>
	/// Stores which pan burned before showing the burnt-sauce step, so that ToggleDragAnimation
	/// chooses that pan's burner-to-dustbin clip for sauceBurnedMsg and dropSauceInDustbinMsg.
	/// </summary>
	public void DisplayBurntSauceTutorial (int id) {
		fryingPanID = id;
		DisplayInGameOnBoarding (InGameBoardingIDs.sauceBurnedMsg);
	}
}
