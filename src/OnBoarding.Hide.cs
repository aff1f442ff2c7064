/*
 * Closes one in-game onboarding prompt, chosen by an id: a single switch maps each id to fixed
 * slots of the inGameOnBoardingObjs array and deactivates them. Some cases also restore shared
 * state such as MenuSystem.isBackDisabled, onBoardingIsSkippable, Time.timeScale, dragAnimator's
 * parent object, currentBoardingID, onBoardingPlaying or one-way Global completion flags. Several
 * cases send an analytics event once, guarded by a Global flag that is set just before the send. A
 * few cases pass control on, to SwitchOffBoardingAndStartLevel, to DisplayInGameOnBoarding for the
 * next mission prompt, or to a level-up coroutine. Whatever the id, the method ends by clearing
 * Global.isTapped and, in the in-game state, making the pause button interactable again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class OnBoarding : MonoBehaviour {
	/// <summary>
	/// Each case addresses array slots by hard-coded index, so the inspector order of
	/// inGameOnBoardingObjs is part of the contract. The highest index used is 287, so the array
	/// needs at least 288 entries, and inserting or removing an element shifts every later prompt
	/// onto the wrong object. An id with no case does no per-case work but still gets the trailing
	/// reset. SetActive(false) on an already inactive object changes nothing, so a repeated call
	/// for one of the plain cases leaves the objects as they were.
	/// </summary>
	public void HideInGameOnBoarding(InGameBoardingIDs id) {
		switch (id) {
		case InGameBoardingIDs.cityMapScreenMovement:
			// Clearing isBackDisabled hands the back action to MenuSystem again. The city map,
			// street, cruise and level selection prompts below do the same when they close.
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [264].SetActive (false);

			break;
		case InGameBoardingIDs.tapOnSpaceStreetUnlockBtn:
			MenuSystem.isBackDisabled = false;
			// The city selection scroll view is switched back on here, so the map can be dragged
			// again once this prompt closes. This is the only case that touches screenScroll.
			CitySelectionState.instance.screenScroll.enabled = true;
			inGameOnBoardingObjs [265].SetActive (false);

			break;
		case InGameBoardingIDs.tapOnStarSteak:
			// The star steak steps each restore back navigation and hide one slot, in order from
			// 266 to 269.
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [266].SetActive (false);

			break;
		case InGameBoardingIDs.waitForStarSteakToCook:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [267].SetActive (false);

			break;
		case InGameBoardingIDs.tapOnSpacePlate:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [268].SetActive (false);

			break;
		case InGameBoardingIDs.dragStarSteakOnPlate:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [269].SetActive (false);

			break;
		case InGameBoardingIDs.dragStarSteakToCustomer:
			// This case ends a guided level run. The drag hint is toggled and its container
			// hidden, back navigation and disableTimer are cleared, and slot 270 is hidden, all
			// before SwitchOffBoardingAndStartLevel is called, so that call already sees the flags
			// reset. dragAnimator is dereferenced here without a null check, so it must be
			// assigned when this id closes.
			ToggleDragAnimation ();
			dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			MenuSystem.isBackDisabled = false;
			disableTimer = false;
			inGameOnBoardingObjs [270].SetActive (false);
			SwitchOffBoardingAndStartLevel ();

			break;
		case InGameBoardingIDs.levelResultExplanation:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [271].SetActive (false);
			// The level result prompt also hands over to SwitchOffBoardingAndStartLevel after
			// restoring back navigation. It is the second of the two ids that call it.
			SwitchOffBoardingAndStartLevel ();

			break;
		case InGameBoardingIDs.tapOnInfoButtonPartyBus:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [287].SetActive (false);
			// After slot 287 is hidden, the hand pointer is reset by passing defaultID to
			// SetHandTapPosition.
			SetHandTapPosition (InGameBoardingIDs.defaultID);

			break;
		case InGameBoardingIDs.HelloWillTeachHowToMakeBratwurst:
			// For a GameObject, transform.gameObject returns that same GameObject, so these cases
			// hide the array element itself, exactly as the plain SetActive calls elsewhere do.
			// Slots 239 to 258 follow this sequence in order.
			inGameOnBoardingObjs [239].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.WeWillNeedToPrepareSausage:
			inGameOnBoardingObjs [240].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.ItWillTakeAMoment:
			inGameOnBoardingObjs [241].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.SausageIsNowReadyTapToCook:
			inGameOnBoardingObjs [242].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.WaitUntilItIsRoasted:
			inGameOnBoardingObjs [243].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.TapHereOnPlate:
			inGameOnBoardingObjs [244].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.TapHereToTakeOnePretzelBun:
			inGameOnBoardingObjs [245].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.PlacePretzelBunHere:
			inGameOnBoardingObjs [246].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.TakeSausageFromPan:
			inGameOnBoardingObjs [247].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.PlaceSausageHere:
			inGameOnBoardingObjs [248].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.CustomerAlsoWantsKetchup:
			inGameOnBoardingObjs [249].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.PlaceKetchupHere:
			inGameOnBoardingObjs [250].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.BratwurstIsReadyToServe:
			inGameOnBoardingObjs [251].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.YouHaveUnlockedRosti:
			inGameOnBoardingObjs [252].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.TapaOnGratedPotatoToStartCooking:
			inGameOnBoardingObjs [253].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.ItWillBeCookedInFewSeconds:
			inGameOnBoardingObjs [254].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.GratedPotatoIsReadyNowWeCanPutCheese:
			inGameOnBoardingObjs [255].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.PlaceCheeseHere:
			inGameOnBoardingObjs [256].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.PlacePlateHere:
			inGameOnBoardingObjs [257].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.RostiIsReadyToServe:
			inGameOnBoardingObjs [258].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.TapOnSquareBaseCake:
			// Slots 147 to 167 follow the cake steps in order. The Again ids do not reuse the
			// earlier slots; each one has its own object.
			inGameOnBoardingObjs [147].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnButterCream:
			inGameOnBoardingObjs [148].SetActive (false);
			break;
		case InGameBoardingIDs.DragOnButterCream:
			inGameOnBoardingObjs [149].SetActive (false);
			break;
		case InGameBoardingIDs.SelectTheButterCreamCake:
			inGameOnBoardingObjs [150].SetActive (false);
			break;
		case InGameBoardingIDs.DragOnBakersOven:
			inGameOnBoardingObjs [151].SetActive (false);
			break;
		case InGameBoardingIDs.WaitForCakeToBake:
			inGameOnBoardingObjs [152].SetActive (false);
			break;
		case InGameBoardingIDs.SelectCakeFromOven:
			inGameOnBoardingObjs [153].SetActive (false);
			break;
		case InGameBoardingIDs.DragCakeToCustomer:
			inGameOnBoardingObjs [154].SetActive (false);
			break;
		case InGameBoardingIDs.TapHereToMakeWaffels:
			inGameOnBoardingObjs [155].SetActive (false);
			break;
		case InGameBoardingIDs.CanAddGlazeOnCake:
			inGameOnBoardingObjs [156].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnSquareBaseCakeAgain:
			inGameOnBoardingObjs [157].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnButterCreamAgain:
			inGameOnBoardingObjs [158].SetActive (false);
			break;
		case InGameBoardingIDs.DragOnButterCreamAgain:
			inGameOnBoardingObjs [159].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnGlaze:
			inGameOnBoardingObjs [160].SetActive (false);
			break;
		case InGameBoardingIDs.DragGlazeOnCake:
			inGameOnBoardingObjs [161].SetActive (false);
			break;
		case InGameBoardingIDs.SelectTheGlazedButterCreamCake:
			inGameOnBoardingObjs [162].SetActive (false);
			break;
		case InGameBoardingIDs.DragOnBakersOvenAgain:
			inGameOnBoardingObjs [163].SetActive (false);
			break;
		case InGameBoardingIDs.WaitForCakeToBakeAgain:
			inGameOnBoardingObjs [164].SetActive (false);
			break;
		case InGameBoardingIDs.SelectCakeFromOvenAgain:
			inGameOnBoardingObjs [165].SetActive (false);
			break;
		case InGameBoardingIDs.DragCakeToCustomerAgain:
			// The drag hint sits under dragAnimator's parent object, and hiding that parent takes
			// down the whole hint. The null check lets this id close even when no drag animator
			// has been set.
			if (dragAnimator != null) 
			{
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			}
			inGameOnBoardingObjs [166].SetActive (false);
			break;
		case InGameBoardingIDs.WeCanAddMeringue:
			// Setting Time.timeScale back to 1 restores normal game speed. If a display step had
			// lowered it, leaving this line out would keep the game slowed or frozen after the
			// prompt closes. onBoardingIsSkippable is cleared along with it.
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [167].SetActive (false);
			break;
		case InGameBoardingIDs.firstCustomerCameMsg:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [2].SetActive (false);
			// The Global flag makes this analytics event fire at most once. It is tested, then set
			// before the send, so later closes of the same prompt skip the whole block.
			if (!Global.IsFTUE008_SecondPrompt) {
				Global.IsFTUE008_SecondPrompt = true;
				// Global.isTapped still holds its value here because the reset to false happens
				// only after the switch. A true value records the transition as Manual; otherwise
				// it is recorded as Auto.
				if (Global.isTapped) {
					Global.transitionType = "Manual";
				} else {
					Global.transitionType = "Auto";
				}
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_second_prompt);
			}
			break;
		case InGameBoardingIDs.tapOnPastaMsg:
			inGameOnBoardingObjs [3].SetActive (false);
			// This uses the same once-only pattern as the previous case, keyed on IsFTUE009.
			if (!Global.IsFTUE009) {
				Global.IsFTUE009 = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_pasta_placed);
			}
			break;
		case InGameBoardingIDs.tapOnRedSauceMsg:
			inGameOnBoardingObjs [4].SetActive (false);
			if (!Global.IsFTUE010) {
				Global.IsFTUE010 = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_sauce_placed);
			}
			break;
		case InGameBoardingIDs.sauceWillNeedSomeTimeMsg:
			inGameOnBoardingObjs [5].SetActive (false);
			break;
		case InGameBoardingIDs.tapNPourRedSauceMsg:
			inGameOnBoardingObjs [6].SetActive (false);
			break;
		case InGameBoardingIDs.pourRedSauceHereMsg:
			inGameOnBoardingObjs [7].SetActive (false);
			break;
		case InGameBoardingIDs.pastaReadyToServeMsg:
			inGameOnBoardingObjs [8].SetActive (false);
			// Slot 1 has no case of its own and is hidden only here, together with slot 8.
			inGameOnBoardingObjs [1].SetActive (false);
			break;
		case InGameBoardingIDs.dropPastaHereMsg:
			inGameOnBoardingObjs [9].SetActive (false);
			break;
		case InGameBoardingIDs.firstEarningMsg:
			inGameOnBoardingObjs [10].SetActive (false);
			// Slot 0 is likewise hidden only by this case, alongside slot 10.
			inGameOnBoardingObjs [0].SetActive (false);
			break;
		case InGameBoardingIDs.customerWantsCoffeeMsg:
			inGameOnBoardingObjs [12].SetActive (false);
			break;
		case InGameBoardingIDs.coffeeReadyTapAndHandOverMsg:
			inGameOnBoardingObjs [13].SetActive (false);
			break;
		case InGameBoardingIDs.dropCoffeeHereMsg:
			if (dragAnimator != null) {
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			}
			inGameOnBoardingObjs [14].SetActive (false);
			// Slot 11 is hidden only here, after the drag hint and slot 14.
			inGameOnBoardingObjs [11].SetActive (false);
			break;
		case InGameBoardingIDs.sauceBurnedMsg:
			inGameOnBoardingObjs [16].SetActive (false);
			break;
		case InGameBoardingIDs.dropSauceInDustbinMsg:
			if (dragAnimator != null) {
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			}
			inGameOnBoardingObjs [17].SetActive (false);
			// This has the same shape as the coffee drop: the drag hint, then the case's own slot
			// 17, then slot 15, which no other case hides.
			inGameOnBoardingObjs [15].SetActive (false);
			break;
		case InGameBoardingIDs.levelUpMsg1:
			inGameOnBoardingObjs [18].SetActive (false);
			break;
		case InGameBoardingIDs.levelUpMsg2:
			// Slot 46 is the only slot checked for null before use, so this case still runs when
			// that element is missing. The flags below are set either way.
			if (inGameOnBoardingObjs [46] != null) {
				inGameOnBoardingObjs [46].SetActive (false);
			}
			// Unlike levelUpMsg1, which only hides slot 18, this second step also clears
			// onBoardingPlaying and levelUpFirstTime and sets Global.isLevelUpOnBoardingDone.
			onBoardingPlaying = false;
			levelUpFirstTime = false;
			Global.isLevelUpOnBoardingDone = true;
			break;
		case InGameBoardingIDs.makeGarlicBreadMsg:
			inGameOnBoardingObjs [20].SetActive (false);
			break;
		case InGameBoardingIDs.waitTillGarlicBreaReadyMsg:
			inGameOnBoardingObjs [21].SetActive (false);
			break;
		case InGameBoardingIDs.garlicBreadReadyMsg:
			// ToggleDragAnimation runs when the garlic bread ready prompt closes. The drop case
			// that follows then hides the drag hint's parent.
			ToggleDragAnimation ();
			inGameOnBoardingObjs [22].SetActive (false);
			break;
		case InGameBoardingIDs.dropGarlicBreadMsg:
			if (dragAnimator != null) {
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			}
			inGameOnBoardingObjs [23].SetActive (false);
			// Slot 19 is hidden only here, after the drop prompt's own slot 23.
			inGameOnBoardingObjs [19].SetActive (false);
					
			break;
		case InGameBoardingIDs.canAddCheese:
			// canAddCheese and canAddOlives both reset Time.timeScale to 1 and clear
			// onBoardingIsSkippable before hiding their slot.
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [24].SetActive (false);
			break;
		case InGameBoardingIDs.canAddOlives:
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [25].SetActive (false);
			break;
		case InGameBoardingIDs.newlemonIcedTeatoMenu:
			// The lemon tea steps use slots 27 to 30, and the last of them also hides slot 26.
			inGameOnBoardingObjs [27].SetActive (false);
			break;
		case InGameBoardingIDs.waitForLemonTeaToFill:
			inGameOnBoardingObjs [28].SetActive (false);
			break;
		case InGameBoardingIDs.lemonTeaReadyToServe:
			inGameOnBoardingObjs [29].SetActive (false);
			break;
		case InGameBoardingIDs.dropLemonTeaHere:
			inGameOnBoardingObjs [30].SetActive (false);
			// Slot 26 is hidden only here, alongside slot 30.
			inGameOnBoardingObjs [26].SetActive (false);
			break;
		case InGameBoardingIDs.onceCheeseCakeMsg:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [31].SetActive (false);
			// Slot 52 is hidden only here, together with slot 31.
			inGameOnBoardingObjs [52].SetActive (false);
			break;
		case InGameBoardingIDs.youCanServeCheeseCake:
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [32].SetActive (false);
			break;
		case InGameBoardingIDs.servingCheeseCakeIsOptional:
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [33].SetActive (false);
			break;
		case InGameBoardingIDs.youGotCheeseCakeFree:
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [34].SetActive (false);
			// Slot 31 is hidden both here and in onceCheeseCakeMsg. The second SetActive(false)
			// has no effect once the first has run, so either order of the two prompts leaves it
			// hidden.
			inGameOnBoardingObjs [31].SetActive (false);
			break;
		case InGameBoardingIDs.ranOutOfCheeseCakes:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [35].SetActive (false);
			break;
		case InGameBoardingIDs.onceBruschettaMsg:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [47].SetActive (false);
			// This follows the cheesecake pairing: slot 47 is hidden here and again in
			// youGotBruschettaFree, while slot 53 is hidden only here.
			inGameOnBoardingObjs [53].SetActive (false);
			break;
		case InGameBoardingIDs.youCanServeBruschetta:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [48].SetActive (false);
			break;
		case InGameBoardingIDs.servingBruschettaIsOptional:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [49].SetActive (false);
			break;
		case InGameBoardingIDs.youGotBruschettaFree:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [47].SetActive (false);
			inGameOnBoardingObjs [50].SetActive (false);
			break;
		case InGameBoardingIDs.ranOutOfBruschetta:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [51].SetActive (false);
			break;
		case InGameBoardingIDs.youCanServeWhiteSaucePasta:
			inGameOnBoardingObjs [69].SetActive (false);
			break;
		case InGameBoardingIDs.tapOnWhiteSauce:
			inGameOnBoardingObjs [70].SetActive (false);
			break;
		case InGameBoardingIDs.whiteSauceIsCooking:
			inGameOnBoardingObjs [71].SetActive (false);
			break;
		case InGameBoardingIDs.whiteSauceIsReady:
			inGameOnBoardingObjs [72].SetActive (false);
			break;
		case InGameBoardingIDs.pourWhiteSauceHere:
			inGameOnBoardingObjs [73].SetActive (false);
			break;
		case InGameBoardingIDs.tapOnWhiteSauceAgain:
			// tapOnWhiteSauceAgain maps to slot 78, out of sequence with its neighbours 73 and 74,
			// so slot numbers cannot be inferred from case order.
			inGameOnBoardingObjs [78].SetActive (false);
			break;
		case InGameBoardingIDs.extraWhiteSauce:
			inGameOnBoardingObjs [74].SetActive (false);
			break;
		case InGameBoardingIDs.savedByFoodWarmer:
			inGameOnBoardingObjs [75].SetActive (false);
			break;
		case InGameBoardingIDs.foodWarmerIntro:
			inGameOnBoardingObjs [76].SetActive (false);
			break;
		case InGameBoardingIDs.basilIntro:
			Time.timeScale = 1f;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [77].SetActive (false);
			break;
		//UI
		case InGameBoardingIDs.onceCheeseCakeMsgUI:
			// The UI variants repeat the cheesecake and bruschetta pattern on their own slots, 54
			// to 63. Slots 54 and 58 are each hidden by two cases; 62 and 63 are hidden only by
			// their opening case.
			inGameOnBoardingObjs [54].SetActive (false);
			inGameOnBoardingObjs [62].SetActive (false);
			break;

		case InGameBoardingIDs.youCanServeCheeseCakeUI:
			inGameOnBoardingObjs [55].SetActive (false);
			break;
		case InGameBoardingIDs.servingCheeseCakeIsOptionalUI:
			inGameOnBoardingObjs [56].SetActive (false);
			break;
		case InGameBoardingIDs.youGotCheeseCakeFreeUI:
			inGameOnBoardingObjs [57].SetActive (false);
			inGameOnBoardingObjs [54].SetActive (false);

			break;
		case InGameBoardingIDs.onceBruschettaMsgUI:
			inGameOnBoardingObjs [58].SetActive (false);
			inGameOnBoardingObjs [63].SetActive (false);
			break;
		case InGameBoardingIDs.youCanServeBruschettaUI:
			inGameOnBoardingObjs [59].SetActive (false);
			break;
		case InGameBoardingIDs.servingBruschettaIsOptionalUI:
			inGameOnBoardingObjs [60].SetActive (false);
			break;
		case InGameBoardingIDs.youGotBruschettaFreeUI:
			inGameOnBoardingObjs [58].SetActive (false);
			inGameOnBoardingObjs [61].SetActive (false);
			break;
		case InGameBoardingIDs.peachTeaUnlocked:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [36].SetActive (false);
			break;
		case InGameBoardingIDs.bruschettaUnlocked:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [37].SetActive (false);
			break;
		case InGameBoardingIDs.tapHereForUpgrade:
			inGameOnBoardingObjs [79].SetActive (false);
			break;

		case InGameBoardingIDs.withMoneyYouCanUpgrade:
			inGameOnBoardingObjs [42].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnTheUpgradeBtn:
			inGameOnBoardingObjs [44].SetActive (false);
			// When the upgrade button prompt closes, slot 41 is hidden with slot 44 and back
			// navigation is restored. The first-upgrade analytics event is sent once, under
			// IsFTUE024.
			inGameOnBoardingObjs [41].SetActive (false);
			MenuSystem.isBackDisabled = false;
			if (!Global.IsFTUE024) {
				Global.IsFTUE024 = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_first_upgrade_done);
			}
			break;

		case InGameBoardingIDs.collectAllCoins:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [45].SetActive (false);
			break;
		//---achievement
		case InGameBoardingIDs.achievementTapOnMissionBtn:
			// Invoke looks up ToggleGirlAnimation by its name string and runs it 0.2 seconds later
			// in scaled game time. Renaming that method breaks this call without a compile error,
			// and with Time.timeScale at 0 it would not fire until time resumes.
			Invoke ("ToggleGirlAnimation", 0.2f);
			inGameOnBoardingObjs [65].SetActive (false);
			if (!Global.IsFTUE019) {
				Global.IsFTUE019 = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_achievements_opened);
			}
			// Setting currentBoardingID to defaultID records that no step is active. Only the
			// achievement and mission cases reset it in this method.
			currentBoardingID = InGameBoardingIDs.defaultID;
			break;

		case InGameBoardingIDs.achievementClaimBtn:
			Invoke ("ToggleGirlAnimation", 0.2f);
			// Every achievement row's claim Button, found on the first child of claimButtonObject,
			// has its component enabled again. Each row's claimButtonObject must therefore have at
			// least one child carrying a Button. AchievementsState is fetched from
			// MenuSystem.instance each time it is used.
			for (int i = 0; i < MenuSystem.instance.GetComponent<AchievementsState> ().achievementUI.Length; i++) {
				MenuSystem.instance.GetComponent<AchievementsState> ().achievementUI [i].claimButtonObject.transform.GetChild (0).GetComponent<Button> ().enabled = true;
			}
			inGameOnBoardingObjs [64].SetActive (false);
			inGameOnBoardingObjs [66].SetActive (false);
			// Unlike the other analytics sends, this one has no guard flag, so the event goes out
			// on every call for this id.
			AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_achievement_reward_claimed);
			currentBoardingID = InGameBoardingIDs.defaultID;
			break;
		//---achievement
		//---Daily Challenge/Mission
		case InGameBoardingIDs.missionTapHereMsg1:
			// This case closes prompt 67 and immediately opens missionTapHereMsg2. isTapped is
			// cleared and onBoardingPlaying set before DisplayInGameOnBoarding runs, so the next
			// prompt starts with no tap recorded. After that call returns, the trailing code
			// clears isTapped again and may re-enable the pause button.
			Global.isTapped = false;
			inGameOnBoardingObjs [67].SetActive (false);
			onBoardingPlaying = true;
			DisplayInGameOnBoarding (InGameBoardingIDs.missionTapHereMsg2);
			break;

		case InGameBoardingIDs.missionTapHereMsg2:
			Invoke ("ToggleGirlAnimation", 0.2f);
			Global.isTapped = false;
			inGameOnBoardingObjs [68].SetActive (false);
			// The second mission prompt ends the pair: the girl animation toggle is scheduled and
			// currentBoardingID returns to defaultID.
			currentBoardingID = InGameBoardingIDs.defaultID;
			break;
			//---Daily Challenge/Mission
			//------KITCHEN EXTERIOR------
		case InGameBoardingIDs.tapHereForExteriorUpgrade:
			inGameOnBoardingObjs [80].SetActive (false);
			break;

		case InGameBoardingIDs.selectAnExteriorItem:
			inGameOnBoardingObjs [81].SetActive (false);
			break;

		case InGameBoardingIDs.purchaseExteriorItem:
			inGameOnBoardingObjs [82].SetActive (false);
			break;

		case InGameBoardingIDs.waitForExteriorItemDelivery:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [83].SetActive (false);
			break;

		case InGameBoardingIDs.instantExteriorItemDelivery:
			// The exterior upgrade sequence finishes here. Its completion flag is set, and
			// onBoardingPlaying and onBoardingIsSkippable are cleared, before any objects are
			// hidden.
			Global.isExteriorUpgradeOnBoardingDone = true;
			onBoardingPlaying = false;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [84].SetActive (false);
			// activeSelf reads each parent's own flag, so the parents of slots 84 and 80 are
			// hidden only if they are themselves switched on. If both slots share one parent, the
			// second check finds it already off.
			if (inGameOnBoardingObjs [84].transform.parent.gameObject.activeSelf) {
				inGameOnBoardingObjs [84].transform.parent.gameObject.SetActive (false);
			}
			if (inGameOnBoardingObjs [80].transform.parent.gameObject.activeSelf) {
				inGameOnBoardingObjs [80].transform.parent.gameObject.SetActive (false);
			}
			// A pending player level-up is shown by starting MainMenuState's ShowPlayerLevelUp
			// coroutine on this component, so it runs only while this OnBoarding object stays
			// active.
			if (Global.isPlayerLevelUp) {
				StartCoroutine (MainMenuState.instance.ShowPlayerLevelUp ());
			}

			break;

		case InGameBoardingIDs.statsEarningInfo:
			inGameOnBoardingObjs [86].SetActive (false);
			// The stats earning prompt sets its completion flag and, as above, hides slot 86's
			// parent only if that parent is active itself.
			Global.isStatEarningInfoOnBoardingDone = true;
			if (inGameOnBoardingObjs [86].transform.parent.gameObject.activeSelf) {
				inGameOnBoardingObjs [86].transform.parent.gameObject.SetActive (false);
			}
			break;

		case InGameBoardingIDs.buyExteriorUpgrades:
			onBoardingPlaying = false;
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [89].SetActive (false);
			break;

		//------KITCHEN EXTERIOR------

		case InGameBoardingIDs.roundPizzatapOnTheBaseMsg:
			inGameOnBoardingObjs [92].transform.gameObject.SetActive (false);
			if (!Global.IsFTUE029_L2_FTUETapOnPizzaBase_Done) {
				Global.IsFTUE029_L2_FTUETapOnPizzaBase_Done = true;
				// Besides setting the once-only flag, this case also sets element 2 of
				// Global.ftue_temp_container before the event is sent.
				Global.ftue_temp_container [2] = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_taponpizzabase_done);
			}
			break;
		
		case InGameBoardingIDs.roundPizzaAddSomeCheeseMsg:
			inGameOnBoardingObjs [93].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.roundPizzaReadyForBakingMsg:
			inGameOnBoardingObjs [94].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg:
			inGameOnBoardingObjs [95].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.roundPizzaIsBakingMsg:
			inGameOnBoardingObjs [96].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.roundPizzaIsDoneBakingMsg:
			inGameOnBoardingObjs [97].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.roundPizzaReadyToServeMsg:
			inGameOnBoardingObjs [98].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.roundPizzacollectMoneyMsg:
			inGameOnBoardingObjs [99].transform.gameObject.SetActive (false);
			// Closing the collect-money prompt also hides slots 91 and 90, which no other case
			// touches.
			inGameOnBoardingObjs [91].transform.gameObject.SetActive (false);
			inGameOnBoardingObjs [90].transform.gameObject.SetActive (false);
			break;

		case InGameBoardingIDs.chickenWingsCookingMsg:
			// Slot 100 is hidden only here, with slot 101.
			inGameOnBoardingObjs [101].transform.gameObject.SetActive (false);
			inGameOnBoardingObjs [100].transform.gameObject.SetActive (false);
			break;

		case InGameBoardingIDs.pizzaInAdvanceBakeMsg:
			inGameOnBoardingObjs [103].transform.gameObject.SetActive (false);
			// This is a once-only analytics send under IsFTUE038_L2_FTUETapOnPizzaBase2_Done, the
			// same pattern as the first pizza base prompt.
			if (!Global.IsFTUE038_L2_FTUETapOnPizzaBase2_Done) {
				Global.IsFTUE038_L2_FTUETapOnPizzaBase2_Done = true;
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_tap_on_pizzaBase2_done);
			}
			break;
		
		case InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg:
			inGameOnBoardingObjs [104].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg:
			inGameOnBoardingObjs [105].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.pizzaInAdvanceDragMsg:
			inGameOnBoardingObjs [106].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.pizzaInAdvancewaitMsg:
			inGameOnBoardingObjs [107].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.pizzaInAdvanceReadyMsg:
			inGameOnBoardingObjs [108].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg:
			// These drag cases check dragAnimator for null before hiding its parent, so they can
			// close even when dragAnimator is unset.
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [109].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.pizzaInAdvanceAnotherCustomerMsg:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [110].transform.gameObject.SetActive (false);
			// Slot 102 is hidden only here, with slot 110.
			inGameOnBoardingObjs [102].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaBaseSelectMsg:
			inGameOnBoardingObjs [112].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg:
			inGameOnBoardingObjs [113].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg:
			inGameOnBoardingObjs [114].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.putOliveOnPizza:
			inGameOnBoardingObjs [115].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg:
			inGameOnBoardingObjs [116].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaDragMsg:
			inGameOnBoardingObjs [117].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaWaitMsg:
			// tomatoSaucePizzaWaitMsg hides the drag hint, although the tomatoSaucePizzaDragMsg
			// case before it does not.
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [118].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg:
			inGameOnBoardingObjs [119].transform.gameObject.SetActive (false);
			break;
		
		case InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [120].transform.gameObject.SetActive (false);
			// isPizzaWithOliveServedToCustomer is consumed here: it is set back to false and slot
			// 111 is hidden only when it was true. Slot 111 stays up while the flag is false.
			if (PizzaKitchenManager.isPizzaWithOliveServedToCustomer) {
				PizzaKitchenManager.isPizzaWithOliveServedToCustomer = false;
				inGameOnBoardingObjs [111].transform.gameObject.SetActive (false);
			}
			break;

		case InGameBoardingIDs.takeATripOnCruiseRoyaleMsg:
			MenuSystem.isBackDisabled = false;
			// Both cruise prompts set the same Global.isCruiseRoyaleOnBoardingDone flag, so
			// closing either one marks it done.
			Global.isCruiseRoyaleOnBoardingDone = true;
			inGameOnBoardingObjs [121].SetActive (false);
			break;
		case InGameBoardingIDs.takeATripOnCruiseRoyaleMsg2:
			MenuSystem.isBackDisabled = false;
			Global.isCruiseRoyaleOnBoardingDone = true;
			inGameOnBoardingObjs [259].SetActive (false);
			break;
		case InGameBoardingIDs.LevelResultHandOnBoarding:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [260].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.LevelSelectionTapLevel1:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [261].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.LevelSelectionTapLevel1Again:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [262].transform.gameObject.SetActive (false);
			break;
		case InGameBoardingIDs.LevelSelectionTapLevel2:
			MenuSystem.isBackDisabled = false;
			inGameOnBoardingObjs [263].transform.gameObject.SetActive (false);
			break;
		//RESTAURANT SALE
		case InGameBoardingIDs.tapOnForSaleButton:
			inGameOnBoardingObjs [122].transform.gameObject.SetActive (false);
			// Closing the for-sale prompt also clears onBoardingPlaying.
			onBoardingPlaying = false;
			break;

		case InGameBoardingIDs.customerOrderMashPotato:
			// This case clears onBoardingIsSkippable, as timeToBBQ, macNCheeseOvenReady,
			// cornDogFryerAvailable and the other introducing prompts below do. The tap and drag
			// steps between them only hide their slot and, where present, the drag hint.
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [123].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnMashPotato:
			inGameOnBoardingObjs [124].SetActive (false);
			break;

		case InGameBoardingIDs.dragMashPotatoToPlate:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [125].SetActive (false);
			break;

		case InGameBoardingIDs.serveMashPotatoToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [126].SetActive (false);
			break;

		case InGameBoardingIDs.timeToBBQ:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [127].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnPorkChop:
			inGameOnBoardingObjs [128].SetActive (false);
			break;

		case InGameBoardingIDs.porkChopCooking:
			inGameOnBoardingObjs [129].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnPlate:
			inGameOnBoardingObjs [130].SetActive (false);
			break;

		case InGameBoardingIDs.dragPorkChopOnPlate:
			inGameOnBoardingObjs [131].SetActive (false);
			break;

		case InGameBoardingIDs.servePorkChopToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [132].SetActive (false);
			break;

		case InGameBoardingIDs.grilledCornIntro:
			onBoardingIsSkippable = false;
			// grilledCornIntro closes its sequence by clearing onBoardingPlaying and setting
			// Global.isGrilledCornOnBoardingDone.
			onBoardingPlaying = false;
			Global.isGrilledCornOnBoardingDone = true;
			inGameOnBoardingObjs [133].SetActive (false);
			break;

		case InGameBoardingIDs.macNCheeseOvenReady:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [134].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnOven:
			inGameOnBoardingObjs [135].SetActive (false);
			break;

		case InGameBoardingIDs.waitForMacNCheeseCooking:
			inGameOnBoardingObjs [136].SetActive (false);
			break;

		case InGameBoardingIDs.canPutRootBeerOnMacNCheese:
			inGameOnBoardingObjs [137].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnRootBeer:
			inGameOnBoardingObjs [138].SetActive (false);
			break;

		case InGameBoardingIDs.rootBeerOnThePlate:
			inGameOnBoardingObjs [139].SetActive (false);
			break;

		case InGameBoardingIDs.serveRootBeerToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [140].SetActive (false);
			break;

		case InGameBoardingIDs.cornDogFryerAvailable:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [141].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnCornDogFryer:
			inGameOnBoardingObjs [142].SetActive (false);
			break;

		case InGameBoardingIDs.waitForCornDogCooking:
			inGameOnBoardingObjs [143].SetActive (false);
			break;

		case InGameBoardingIDs.tapOnGrilledPotatos:
			inGameOnBoardingObjs [144].SetActive (false);
			break;

		case InGameBoardingIDs.dragGrilledPotatoOnCornDogPlate:
			inGameOnBoardingObjs [145].SetActive (false);
			break;

		case InGameBoardingIDs.serveCornDogToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [146].SetActive (false);
			break;

		case InGameBoardingIDs.FirstCustomerInWaffleStreet:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [168].SetActive (false);
			break;

		case InGameBoardingIDs.TapOnWaffleMaker:
			inGameOnBoardingObjs [169].SetActive (false);
			break;

		case InGameBoardingIDs.WaitForWaffleToCook:
			inGameOnBoardingObjs [170].SetActive (false);
			break;

		case InGameBoardingIDs.DragWaffleToTable:
			inGameOnBoardingObjs [171].SetActive (false);
			break;

		case InGameBoardingIDs.PlaceWaffleOnTable:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [172].SetActive (false);
			break;

		case InGameBoardingIDs.DragChocolateSyrup:
			inGameOnBoardingObjs [173].SetActive (false);
			break;

		case InGameBoardingIDs.DragChocolateSyrupOnWaffle:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [174].SetActive (false);
			break;

		case InGameBoardingIDs.WaffleIsReady:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [175].SetActive (false);
			break;

		case InGameBoardingIDs.TapOnWafflePlate:
			inGameOnBoardingObjs [176].SetActive (false);
			break;

		case InGameBoardingIDs.DragWaffleToPlate:
			inGameOnBoardingObjs [177].SetActive (false);
			break;

		case InGameBoardingIDs.PlaceWaffleOnPlate:
			inGameOnBoardingObjs [178].SetActive (false);
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			break;

		case InGameBoardingIDs.ServeWaffleToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [179].SetActive (false);
			break;

		case InGameBoardingIDs.TapOnIceCreamAgain:
			inGameOnBoardingObjs [180].SetActive (false);
			break;

		case InGameBoardingIDs.DragBlueberrySyrup:
			inGameOnBoardingObjs [181].SetActive (false);
			break;

		case InGameBoardingIDs.DragBlueberrySyrupOnTable:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [182].SetActive (false);
			break;

		case InGameBoardingIDs.DragIceCreamDishToCustomer:
			inGameOnBoardingObjs [183].SetActive (false);
			break;
		case InGameBoardingIDs.DomePlate:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [184].SetActive (false);
			break;

		case InGameBoardingIDs.TapOnIceCream_Level15:
			inGameOnBoardingObjs [185].SetActive (false);
			break;

		case InGameBoardingIDs.PrepareSomeWaffle_Level15:
			inGameOnBoardingObjs [186].SetActive (false);
			break;

		case InGameBoardingIDs.WaitWaffleForCooking_Level15:
			inGameOnBoardingObjs [187].SetActive (false);
			break;

		case InGameBoardingIDs.DragWaffleOnTable_Level15:
			inGameOnBoardingObjs [188].SetActive (false);
			break;

		case InGameBoardingIDs.PlaceWaffleToTable_Level15:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [189].SetActive (false);
			break;

		case InGameBoardingIDs.DragStrawberySyrupOnTable_Level15:
			inGameOnBoardingObjs [190].SetActive (false);
			break;

		case InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [191].SetActive (false);
			break;

		case InGameBoardingIDs.DishReady_level15:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [192].SetActive (false);
			break;

		case InGameBoardingIDs.TapOnPlateChuck_level15:
			inGameOnBoardingObjs [193].SetActive (false);
			break;

		case InGameBoardingIDs.DragWaffleToPlate_level15:
			inGameOnBoardingObjs [194].SetActive (false);
			break;

		case InGameBoardingIDs.PlaceWaffleOnPlate_level15:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [195].SetActive (false);
			break;

		case InGameBoardingIDs.ServeWaffleToCustomer_level15:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [196].SetActive (false);
			break;

		case InGameBoardingIDs.YouWillGet3QuestsEveryday:
			// The quest cases clear Global.isTapped themselves, and the reset after the switch
			// clears it again, so it is false on exit either way.
			Global.isTapped = false;
			inGameOnBoardingObjs [197].SetActive (false);

			break;
		case InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests:
			Global.isTapped = false;
			inGameOnBoardingObjs [198].SetActive (false);

			break;
		case InGameBoardingIDs.EachQuestBarShows:
			Global.isTapped = false;
			inGameOnBoardingObjs [199].SetActive (false);

			break;
		case InGameBoardingIDs.QuestResetsAfter24hr:
			Global.isTapped = false;
			inGameOnBoardingObjs [200].SetActive (false);

			break;
		case InGameBoardingIDs.EachQuestBarShowsOffline:
			Global.isTapped = false;
			// EachQuestBarShowsOffline uses slot 203, after the 201 and 202 used by the two cases
			// that follow it, so slot numbers here do not follow case order.
			inGameOnBoardingObjs [203].SetActive (false);

			break;
		case InGameBoardingIDs.GreatWorkCompletedFirstQuest:
			Global.isTapped = false;
			inGameOnBoardingObjs [201].SetActive (false);

			break;
		case InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest:
			Global.isTapped = false;
			inGameOnBoardingObjs [202].SetActive (false);
			break;
		case InGameBoardingIDs.WelcomeToTheFloatingIslands:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [204].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker:
			Global.isTapped = false;
			inGameOnBoardingObjs [205].SetActive (false);
			break;
		case InGameBoardingIDs.WaitForCandyFloss:
			Global.isTapped = false;
			inGameOnBoardingObjs [206].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnCandyFlossWafer:
			Global.isTapped = false;
			inGameOnBoardingObjs [207].SetActive (false);
			break;
		case InGameBoardingIDs.DropTheWaferConeOnTheSlot:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			Global.isTapped = false;
			inGameOnBoardingObjs [208].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnTheIceCreamMakerButtonStart:
			Global.isTapped = false;
			inGameOnBoardingObjs [209].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnTheIceCreamMakerButtonStop:
			Global.isTapped = false;
			inGameOnBoardingObjs [210].SetActive (false);
			break;
		case InGameBoardingIDs.ShowIceCreamOverflowMsg:
			Global.isTapped = false;
			inGameOnBoardingObjs [211].SetActive (false);
			break;
		case InGameBoardingIDs.ShowIceCreamMeltMsg:
			Global.isTapped = false;
			inGameOnBoardingObjs [212].SetActive (false);
			break;
		case InGameBoardingIDs.AddSourPatch:
			Global.isTapped = false;
			inGameOnBoardingObjs [213].SetActive (false);
			break;
		case InGameBoardingIDs.PickTheSourPatch:
			Global.isTapped = false;
			inGameOnBoardingObjs [214].SetActive (false);
			break;
		case InGameBoardingIDs.DropTheSourPatchOnIceCream:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			Global.isTapped = false;
			inGameOnBoardingObjs [215].SetActive (false);
			break;
		case InGameBoardingIDs.ServeIceCreamToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			// Unlike most Floating Islands steps, ServeIceCreamToCustomer does not clear isTapped
			// itself; the reset after the switch covers it.
			inGameOnBoardingObjs [216].SetActive (false);
			break;
		case InGameBoardingIDs.ShowFridgeOnboarding:
			Global.isTapped = false;
			inGameOnBoardingObjs [217].SetActive (false);
			break;
		case InGameBoardingIDs.LetsmakeBubbleTea:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [218].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnLimematcha:
			Global.isTapped = false;
			inGameOnBoardingObjs [219].SetActive (false);
			break;
		case InGameBoardingIDs.WaitForLimeJuice:
			Global.isTapped = false;
			inGameOnBoardingObjs [220].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnglass:
			Global.isTapped = false;
			inGameOnBoardingObjs [221].SetActive (false);
			break;
		case InGameBoardingIDs.DragLimemtchaOnGlass:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			Global.isTapped = false;
			inGameOnBoardingObjs [222].SetActive (false);
			break;
		case InGameBoardingIDs.PlaceLimematchaOnGlass:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [223].SetActive (false);
			break;
		case InGameBoardingIDs.CustomerWantsSomeBoba:
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [224].SetActive (false);
			break;
		case InGameBoardingIDs.TapAndHoldOnBoba:
			Global.isTapped = false;
			inGameOnBoardingObjs [225].SetActive (false);
			break;
		case InGameBoardingIDs.WhileHolding:
			Global.isTapped = false;
			inGameOnBoardingObjs [226].SetActive (false);
			break;
		case InGameBoardingIDs.DragBobaToGlass:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			Global.isTapped = false;
			inGameOnBoardingObjs [227].SetActive (false);
			break;
		case InGameBoardingIDs.WhiledragingBoba:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [228].SetActive (false);
			break;
		case InGameBoardingIDs.DragWhippedcream:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			Global.isTapped = false;
			inGameOnBoardingObjs [229].SetActive (false);
			break;
		case InGameBoardingIDs.PlaceWhippedCream:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [230].SetActive (false);
			break;

		case InGameBoardingIDs.TapOnPretzelOven:
			inGameOnBoardingObjs [232].SetActive (false);
			// startTime is rebuilt from the current time minus timeBeforeOnBoarding, both read
			// through the static instance. With Time.time at 100 and timeBeforeOnBoarding at 12,
			// startTime becomes 88, so any elapsed time computed as Time.time minus startTime
			// resumes from 12. The bubble tea completion flag and disableTimer are then updated.
			CustomerHandler.instance.startTime = Time.time - instance.timeBeforeOnBoarding;
			Global.Islevel_18_BubbleteaOnboardingDone = true;
			instance.disableTimer = false;
			break;
		case InGameBoardingIDs.ServerLimeTeaToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			inGameOnBoardingObjs [231].SetActive (false);
			break;

		case InGameBoardingIDs.FirstCustomerFishAndChips:
			// The fish and chips steps use slots 233 to 238 in order, and the final drag step also
			// hides the drag hint.
			onBoardingIsSkippable = false;
			inGameOnBoardingObjs [233].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnCod:
			Global.isTapped = false;
			inGameOnBoardingObjs [234].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnbeerBatter:
			Global.isTapped = false;
			inGameOnBoardingObjs [235].SetActive (false);
			break;
		case InGameBoardingIDs.WaitForFryCod:
			Global.isTapped = false;
			inGameOnBoardingObjs [236].SetActive (false);
			break;
		case InGameBoardingIDs.TapOnPlateFishAndChips:
			Global.isTapped = false;
			inGameOnBoardingObjs [237].SetActive (false);
			break;
		case InGameBoardingIDs.DragCodToPlateAndServeItToCustomer:
			if (dragAnimator != null)
				dragAnimator.gameObject.transform.parent.gameObject.SetActive (false);
			Global.isTapped = false;
			inGameOnBoardingObjs [238].SetActive (false);
			break;

		case InGameBoardingIDs.dailyQuestEnable:
			Global.isTapped = false;
			// The daily quest ids map to slots 272 to 286 out of order. The reward claim and grand
			// reward claim use 283 and 285, while their Open variants use 282 and 284, so check
			// the mapping before reordering.
			inGameOnBoardingObjs [272].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestScroller:
			Global.isTapped = false;
			inGameOnBoardingObjs [273].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestRewardSection:
			Global.isTapped = false;
			inGameOnBoardingObjs [274].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestGrandRewardSection:
			Global.isTapped = false;
			inGameOnBoardingObjs [275].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestTimer:
			Global.isTapped = false;
			inGameOnBoardingObjs [276].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestGoto:
			Global.isTapped = false;
			inGameOnBoardingObjs [277].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestClaimEnable:
			Global.isTapped = false;
			inGameOnBoardingObjs [278].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestClaim:
			Global.isTapped = false;
			inGameOnBoardingObjs [279].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestClaim_ins1:
			Global.isTapped = false;
			inGameOnBoardingObjs [280].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestClaim_ins2:
			Global.isTapped = false;
			inGameOnBoardingObjs [281].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestRewardClaim:
			Global.isTapped = false;
			inGameOnBoardingObjs [283].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestGrandRewardClaim:
			Global.isTapped = false;
			inGameOnBoardingObjs [285].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestRewardClaimOpen:
			Global.isTapped = false;
			inGameOnBoardingObjs [282].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestGrandRewardClaimOpen:
			Global.isTapped = false;
			inGameOnBoardingObjs [284].SetActive (false);
			break;
		case InGameBoardingIDs.dailyQuestGrandRewardInstruction:
			Global.isTapped = false;
			inGameOnBoardingObjs [286].SetActive (false);
			break;
		}
		// This runs for every id, including ids with no case, so the next prompt starts with
		// Global.isTapped false.
		Global.isTapped = false;

		// The pause button is made interactable again only in InGameState; in any other menu state
		// it is left as it is.
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
			InGameState.instance.pauseBtn.GetComponent<Button> ().interactable = true;
		}
	}
}
