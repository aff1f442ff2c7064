/*
 * Turns one tutorial step id into on-screen guidance by switching on the id and activating fixed
 * entries of the inGameOnBoardingObjs array. Along the way it changes shared state read elsewhere:
 * MenuSystem.isBackDisabled, Global.isTapped, onBoardingIsSkippable, startTimer, disableTimer,
 * onBoardingPlaying and sometimes Time.timeScale. Some steps also call ToggleDragAnimation or
 * schedule ToggleGirlAnimation. A few send analytics events, and one changes push-topic
 * subscriptions. After the switch, every call positions the guide and hand for the id, sets a tap
 * position only during gameplay, and disables the pause button while the menu system is in the
 * in-game state.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class OnBoarding : MonoBehaviour
{
	//Function to start in game onBoarding based on sate id
	public void DisplayInGameOnBoarding(InGameBoardingIDs id)
	{
        // The id is stored before the switch runs. The switch has no default branch, so an id
        // without a case only updates this field and then runs the positioning and pause-button
        // calls after the switch.
        currentBoardingID = id;
		// Each case addresses inGameOnBoardingObjs by a fixed index. The largest index used is 287
		// (tapOnInfoButtonPartyBus), so the array must hold at least 288 entries, or that step
		// throws IndexOutOfRangeException. An empty slot at any index used here throws as soon as
		// SetActive is called on it. Indices are not in step order: the core space and bratwurst
		// steps use 239 to 271, while cake uses 147 to 167.
		switch (id)
		{
            //Core OnBoarding
			case InGameBoardingIDs.cityMapScreenMovement:
				// Blocks back navigation for this step. No case in this method ever sets the flag
				// back to false, so it stays true after this call returns.
				MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[264].SetActive(true);
				break;
			case InGameBoardingIDs.tapOnSpaceStreetUnlockBtn:
				MenuSystem.isBackDisabled = true;
				// Turns off the city selection screenScroll component as well as the back button.
				// Nothing in this method turns it on again, so the map stays unscrollable after
				// this step unless something else re-enables it.
				CitySelectionState.instance.screenScroll.enabled = false;
                inGameOnBoardingObjs[265].SetActive(true);
				break;
            case InGameBoardingIDs.tapOnStarSteak:
                MenuSystem.isBackDisabled = true;
				// startTimer is taken from Time.unscaledTime, which keeps advancing even when
				// Time.timeScale is 0. Steps that use Time.time instead record a clock that stands
				// still while the game is paused.
				startTimer = Time.unscaledTime;
                inGameOnBoardingObjs[266].SetActive(true);
                break;
            case InGameBoardingIDs.waitForStarSteakToCook:
                MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[267].SetActive(true);
                break;
            case InGameBoardingIDs.tapOnSpacePlate:
                MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[268].SetActive(true);
                break;
            case InGameBoardingIDs.dragStarSteakOnPlate:
                // The drag steps call ToggleDragAnimation before showing their prompt. This step
                // and dragStarSteakToCustomer each call it once, so two consecutive drag steps
                // toggle it twice.
                ToggleDragAnimation();
                MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[269].SetActive(true);
                break;
            case InGameBoardingIDs.dragStarSteakToCustomer:
                ToggleDragAnimation();
                MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[270].SetActive(true);
                break;
            case InGameBoardingIDs.levelResultExplanation:
                MenuSystem.isBackDisabled = true;
                // Makes the step skippable, clears Global.isTapped and restarts startTimer on the
                // unscaled clock, so a tap made earlier does not count for this message.
                onBoardingIsSkippable = true;
                Global.isTapped = false;
                onBoardingIsSkippable = true;
                startTimer = Time.unscaledTime;
                inGameOnBoardingObjs[271].SetActive(true);
                break;
            case InGameBoardingIDs.tapOnInfoButtonPartyBus:
                MenuSystem.isBackDisabled = true;
                Global.isTapped = false;
                // This is the highest index in the switch (287), and it sets the minimum length of
                // the array.
                inGameOnBoardingObjs[287].SetActive(true);
                break;
            case InGameBoardingIDs.HelloWillTeachHowToMakeBratwurst:
                // Sets disableTimer through the static instance rather than through this object,
                // unlike makeGarlicBreadMsg and DomePlate, which set the field directly.
                instance.disableTimer = true;
                Global.isTapped = false;
                onBoardingIsSkippable = true;
                startTimer = Time.unscaledTime;
                // Invoke delays ToggleGirlAnimation by 0.2 seconds of scaled time. If
                // Time.timeScale is 0, the call does not fire until time resumes. The mission and
                // daily-quest cases check for that and call it directly instead.
                Invoke("ToggleGirlAnimation", 0.2f);
                // transform.gameObject resolves to the same GameObject held in the array, so this
                // is equivalent to calling SetActive on the element directly.
                inGameOnBoardingObjs[239].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.WeWillNeedToPrepareSausage:
                // Clears the skippable flag that the previous step
                // (HelloWillTeachHowToMakeBratwurst) set to true. From here the bratwurst steps
                // are not skippable until BratwurstIsReadyToServe sets the flag again.
                onBoardingIsSkippable = false;
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[240].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.ItWillTakeAMoment:
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[241].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.SausageIsNowReadyTapToCook:
                // This step both toggles the drag animation and schedules the girl animation.
                // Later steps in the sequence, such as TapHereOnPlate, call neither.
                ToggleDragAnimation();
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[242].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.WaitUntilItIsRoasted:
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[243].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.TapHereOnPlate:
                // TapHereOnPlate changes no flags and calls neither toggle. It only shows its
                // prompt.
                inGameOnBoardingObjs[244].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.TapHereToTakeOnePretzelBun:
                ToggleDragAnimation();
                inGameOnBoardingObjs[245].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.PlacePretzelBunHere:
                ToggleDragAnimation();
                inGameOnBoardingObjs[246].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.TakeSausageFromPan:
                ToggleDragAnimation();
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[247].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.PlaceSausageHere:
                ToggleDragAnimation();
                inGameOnBoardingObjs[248].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.CustomerAlsoWantsKetchup:
                ToggleDragAnimation();
                inGameOnBoardingObjs[249].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.PlaceKetchupHere:
                ToggleDragAnimation();
                inGameOnBoardingObjs[250].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.BratwurstIsReadyToServe:
                ToggleDragAnimation();
                // The last bratwurst step resets the tap flag, becomes skippable and restarts the
                // unscaled timer, like the opening step of this sequence.
                Global.isTapped = false;
                onBoardingIsSkippable = true;
                startTimer = Time.unscaledTime;
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[251].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.YouHaveUnlockedRosti:
                // YouHaveUnlockedRosti opens a new sequence the same way the bratwurst intro does:
                // it sets disableTimer on the instance, clears the tap flag, makes the step
                // skippable and starts an unscaled timer.
                instance.disableTimer = true;
                Global.isTapped = false;
                onBoardingIsSkippable = true;
                startTimer = Time.unscaledTime;
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[252].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.TapaOnGratedPotatoToStartCooking:
                // Ends skippability at the first rosti action step, mirroring
                // WeWillNeedToPrepareSausage.
                onBoardingIsSkippable = false;
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[253].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.ItWillBeCookedInFewSeconds:
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[254].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.GratedPotatoIsReadyNowWeCanPutCheese:
                ToggleDragAnimation();
                inGameOnBoardingObjs[255].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.PlaceCheeseHere:
                ToggleDragAnimation();
                inGameOnBoardingObjs[256].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.PlacePlateHere:
                ToggleDragAnimation();
                inGameOnBoardingObjs[257].transform.gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.RostiIsReadyToServe:
                // RostiIsReadyToServe does not call ToggleDragAnimation, although the three steps
                // before it each toggle it once.
                Global.isTapped = false;
                onBoardingIsSkippable = true;
                startTimer = Time.unscaledTime;
                Invoke("ToggleGirlAnimation", 0.2f);
                inGameOnBoardingObjs[258].transform.gameObject.SetActive(true);
                break;

            //Cake OnBoarding
			case InGameBoardingIDs.TapOnSquareBaseCake:
				// The cake tutorial uses indices 147 to 167 and mostly only toggles the drag
				// animation. CanAddGlazeOnCake and WeCanAddMeringue are the only cake steps that
				// touch the tap flag or the timer.
				inGameOnBoardingObjs[147].transform.gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnButterCream:
				ToggleDragAnimation();
				inGameOnBoardingObjs[148].transform.gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DragOnButterCream:	
				ToggleDragAnimation();
				inGameOnBoardingObjs[149].transform.gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.SelectTheButterCreamCake:
				ToggleDragAnimation();
				inGameOnBoardingObjs[150].transform.gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DragOnBakersOven:
				ToggleDragAnimation();
				// From DragOnBakersOven onward the cake cases call SetActive on the element
				// directly instead of going through transform.gameObject. The effect is the same.
				inGameOnBoardingObjs[151].SetActive(true);
				break;
			case InGameBoardingIDs.WaitForCakeToBake:
				ToggleDragAnimation();
				// The bake-wait step toggles the drag animation and also schedules the girl
				// animation. The same pair is used for WaitForCakeToBakeAgain.
				Invoke("ToggleGirlAnimation", 0.2f);
				inGameOnBoardingObjs[152].SetActive(true);
				break;
			case InGameBoardingIDs.SelectCakeFromOven:
				ToggleDragAnimation();
				inGameOnBoardingObjs[153].SetActive(true);
				break;
			case InGameBoardingIDs.DragCakeToCustomer:
				ToggleDragAnimation();
				inGameOnBoardingObjs[154].SetActive(true);
				break;
			case InGameBoardingIDs.TapHereToMakeWaffels:
				ToggleDragAnimation();
				inGameOnBoardingObjs[155].SetActive(true);
				break;
			case InGameBoardingIDs.CanAddGlazeOnCake:
				// Clears the tap flag and starts an unscaled timer but leaves
				// onBoardingIsSkippable untouched. The step therefore keeps whatever skippable
				// value the previous step left.
				Global.isTapped = false;
				startTimer = Time.unscaledTime;
				inGameOnBoardingObjs[156].SetActive(true);
				break;
			case InGameBoardingIDs.TapOnSquareBaseCakeAgain:
				// The "Again" cases repeat the first cake pass with their own objects (157 to
				// 166), so the two passes can be shown independently.
				inGameOnBoardingObjs[157].SetActive(true);
				break;
			case InGameBoardingIDs.TapOnButterCreamAgain:
				ToggleDragAnimation();
				inGameOnBoardingObjs[158].SetActive(true);
				break;
			case InGameBoardingIDs.DragOnButterCreamAgain:	
				ToggleDragAnimation();
				inGameOnBoardingObjs[159].SetActive(true);
				break;
			case InGameBoardingIDs.TapOnGlaze:
				ToggleDragAnimation();
				inGameOnBoardingObjs[160].SetActive(true);
				break;
			case InGameBoardingIDs.DragGlazeOnCake:	
				ToggleDragAnimation();
				inGameOnBoardingObjs[161].SetActive(true);
				break;
			case InGameBoardingIDs.SelectTheGlazedButterCreamCake:
				ToggleDragAnimation();
				inGameOnBoardingObjs[162].SetActive(true);
				break;
			case InGameBoardingIDs.DragOnBakersOvenAgain:	
				ToggleDragAnimation();
				inGameOnBoardingObjs[163].SetActive(true);
				break;
			case InGameBoardingIDs.WaitForCakeToBakeAgain:	
				ToggleDragAnimation();
				Invoke("ToggleGirlAnimation", 0.2f);
				inGameOnBoardingObjs[164].SetActive(true);
				break;
			case InGameBoardingIDs.SelectCakeFromOvenAgain:	
				ToggleDragAnimation();
				inGameOnBoardingObjs[165].SetActive(true);
				break;
			case InGameBoardingIDs.DragCakeToCustomerAgain:	
				ToggleDragAnimation();
				inGameOnBoardingObjs[166].SetActive(true);
				break;
			case InGameBoardingIDs.WeCanAddMeringue:
				// Setting Time.timeScale to 0 freezes scaled time. Time.time stops, Invoke calls
				// stop firing and scaled animations stop. That is why this step records startTimer
				// on the unscaled clock. This method never restores timeScale.
				Time.timeScale = 0.0f;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer =  Time.unscaledTime;
				inGameOnBoardingObjs[167].SetActive(true);
				break;

            //Common OnBoardings
			case InGameBoardingIDs.firstCustomerCameMsg:
				// The first prompt records startTimer with Time.time and shows three objects at
				// once. Indices 1 and 2 appear together with 0 here. The analytics event has no
				// guard flag, so it is sent again each time this step is displayed.
				startTimer =  Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[0].SetActive(true);
				// Later steps, such as pastaReadyToServeMsg, check this object and re-activate it
				// if it has been turned off, so it acts as a shared part of the pasta prompts.
				inGameOnBoardingObjs[1].SetActive(true);
				inGameOnBoardingObjs[2].SetActive(true);
				AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_first_prompt);
				break;
			case InGameBoardingIDs.tapOnPastaMsg:
				// The next three pasta steps only activate their own prompt object. They change no
				// flags and toggle no animation.
				inGameOnBoardingObjs[3].SetActive(true);
				break;
			case InGameBoardingIDs.tapOnRedSauceMsg:
				inGameOnBoardingObjs[4].SetActive(true);
				break;
			case InGameBoardingIDs.sauceWillNeedSomeTimeMsg:
				inGameOnBoardingObjs[5].SetActive(true);
				break;
			case InGameBoardingIDs.tapNPourRedSauceMsg:
				// Both pour steps toggle the drag animation. Across tapNPourRedSauceMsg and
				// pourRedSauceHereMsg it is toggled twice in a row.
				ToggleDragAnimation();
				inGameOnBoardingObjs[6].SetActive(true);
				break;
			case InGameBoardingIDs.pourRedSauceHereMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[7].SetActive(true);
				break;
			case InGameBoardingIDs.pastaReadyToServeMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[8].SetActive(true);
				// Re-shows entry 1 only if it is currently inactive, so the pasta serving prompt
				// always appears together with it. The activeSelf check avoids a redundant
				// SetActive call.
				if (!inGameOnBoardingObjs[1].activeSelf){
					inGameOnBoardingObjs[1].SetActive(true);
				}
				break;
			case InGameBoardingIDs.dropPastaHereMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[9].SetActive(true);
				break;
			case InGameBoardingIDs.firstEarningMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[10].SetActive(true);
				break;
			case InGameBoardingIDs.customerWantsCoffeeMsg:
				// Entry 11 is shown together with 12 here. coffeeReadyTapAndHandOverMsg
				// re-activates 11 if it has since been hidden, the same pattern used for entry 1
				// in the pasta steps.
				inGameOnBoardingObjs[11].SetActive(true);
				inGameOnBoardingObjs[12].SetActive(true);
				// The IsFTUE015 flag is set before the event is sent. The coffee analytics event
				// therefore goes out only once while that flag stays true, even if this step is
				// displayed again.
				if (!Global.IsFTUE015){
					Global.IsFTUE015 = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_coffee_prompt_shown);
				}
				break;
			case InGameBoardingIDs.coffeeReadyTapAndHandOverMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[13].SetActive(true);
				if (!inGameOnBoardingObjs[11].activeSelf){
					inGameOnBoardingObjs[11].SetActive(true);
				}
				break;
			case InGameBoardingIDs.dropCoffeeHereMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[14].SetActive(true);
				break;
			case InGameBoardingIDs.sauceBurnedMsg:
				ToggleDragAnimation();
				// sauceBurnedMsg shows 15 and 16 together. dropSauceInDustbinMsg relies on 15
				// staying visible and turns it back on if it is not.
				inGameOnBoardingObjs[15].SetActive(true);
				inGameOnBoardingObjs[16].SetActive(true);
				break;
			case InGameBoardingIDs.dropSauceInDustbinMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[17].SetActive(true);
				if (!inGameOnBoardingObjs[15].activeSelf){
					inGameOnBoardingObjs[15].SetActive(true);
				}
				break;
			case InGameBoardingIDs.levelUpMsg1:
				// Each level-up message clears Global.isTapped and restarts an unscaled timer, so
				// only a tap made after the message appears counts. Only the first one also sets
				// onBoardingPlaying.
				Global.isTapped = false;
				startTimer = Time.unscaledTime;
				onBoardingPlaying = true;
				inGameOnBoardingObjs[18].SetActive(true);
				break;
			case InGameBoardingIDs.levelUpMsg2:
				Global.isTapped = false;
				startTimer = Time.unscaledTime;
				// levelUpMsg2 uses entry 46, which lies outside the 18 to 30 range of the
				// surrounding messages.
				inGameOnBoardingObjs[46].SetActive(true);
				break;
			case InGameBoardingIDs.makeGarlicBreadMsg:
				// Sets disableTimer directly and opens the garlic bread sequence with two objects.
				// Entry 19 is the one garlicBreadReadyMsg re-shows if it has been hidden.
				disableTimer = true;
				inGameOnBoardingObjs[19].SetActive(true);
				inGameOnBoardingObjs[20].SetActive(true);
				break;
			case InGameBoardingIDs.waitTillGarlicBreaReadyMsg:
				inGameOnBoardingObjs[21].SetActive(true);
				break;
			case InGameBoardingIDs.garlicBreadReadyMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[22].SetActive(true);
				if (!inGameOnBoardingObjs[19].activeSelf){
					inGameOnBoardingObjs[19].SetActive(true);
				}
				break;
			case InGameBoardingIDs.dropGarlicBreadMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[23].SetActive(true);
				break;
			case InGameBoardingIDs.canAddCheese:
				// canAddCheese pauses the game by setting timeScale to 0 before showing its
				// prompt. It uses the same skippable, unscaled-timer setup as WeCanAddMeringue.
				Time.timeScale = 0.0f;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer =  Time.unscaledTime;
				inGameOnBoardingObjs[24].SetActive(true);
				break;
			case InGameBoardingIDs.canAddOlives:
				// canAddOlives does not touch Time.timeScale, unlike canAddCheese. Scaled time
				// keeps running while this prompt is shown.
				Global.isTapped = false;
				startTimer = Time.unscaledTime;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[25].SetActive(true);
				break;
			case InGameBoardingIDs.newlemonIcedTeatoMenu:
				// The lemon tea intro shows 26 and 27. lemonTeaReadyToServe restores 26 if it has
				// been deactivated in the meantime.
				inGameOnBoardingObjs[26].SetActive(true);
				inGameOnBoardingObjs[27].SetActive(true);
				break;
			case InGameBoardingIDs.waitForLemonTeaToFill:
				inGameOnBoardingObjs[28].SetActive(true);
				break;
			case InGameBoardingIDs.lemonTeaReadyToServe:
				inGameOnBoardingObjs[29].SetActive(true);
				if (!inGameOnBoardingObjs[26].activeSelf){
					inGameOnBoardingObjs[26].SetActive(true);
				}
				break;
			case InGameBoardingIDs.dropLemonTeaHere:
				inGameOnBoardingObjs[30].SetActive(true);
				break;
			// onceCheeseCakeMsg and youCanServeCheeseCake both show entry 31, paired with 52 and
			// 32 respectively. These two steps share 31 while each adds its own object.
			case InGameBoardingIDs.onceCheeseCakeMsg:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				// This cheesecake step records startTimer in scaled Time.time, while the three
				// cheesecake steps that follow pause the game and use Time.unscaledTime.
				startTimer = Time.time;
				inGameOnBoardingObjs[31].SetActive(true);
				inGameOnBoardingObjs[52].SetActive(true);
				break;
			case InGameBoardingIDs.youCanServeCheeseCake:
				// This step and the next two freeze scaled time and restart the unscaled timer, so
				// their startTimer advances while the game is paused.
				Time.timeScale = 0.0f;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer =  Time.unscaledTime;
				inGameOnBoardingObjs[31].SetActive(true);
				inGameOnBoardingObjs[32].SetActive(true);
				break;
			case InGameBoardingIDs.servingCheeseCakeIsOptional:
				Time.timeScale = 0.0f;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer =  Time.unscaledTime;
				inGameOnBoardingObjs[33].SetActive(true);
				break;
			case InGameBoardingIDs.youGotCheeseCakeFree:
				Time.timeScale = 0.0f;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer =  Time.unscaledTime;
				inGameOnBoardingObjs[34].SetActive(true);
				break;
			case InGameBoardingIDs.ranOutOfCheeseCakes:
				// ranOutOfCheeseCakes resets the tap flag but not startTimer, so the timer still
				// holds the value from an earlier step.
				onBoardingIsSkippable = true;
				Global.isTapped = false;
				inGameOnBoardingObjs[35].SetActive(true);
				// ComputeSize runs after entry 35 is activated, so it is called with that object
				// already active. The print that follows writes "A" followed by the object name to
				// the log.
				InGameState.instance.ComputeSize();
				print("A" + inGameOnBoardingObjs[35].gameObject.name);
				break;
			case InGameBoardingIDs.onceBruschettaMsg:
				// The bruschetta steps mirror the cheesecake steps (47 to 53), but they never
				// change timeScale and always record startTimer in scaled Time.time.
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[47].SetActive(true);
				inGameOnBoardingObjs[53].SetActive(true);
				break;
			case InGameBoardingIDs.youCanServeBruschetta:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[47].SetActive(true);
				inGameOnBoardingObjs[48].SetActive(true);
				break;
			case InGameBoardingIDs.servingBruschettaIsOptional:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[49].SetActive(true);
				break;
			case InGameBoardingIDs.youGotBruschettaFree:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[50].SetActive(true);
				break;
			case InGameBoardingIDs.ranOutOfBruschetta:
				onBoardingIsSkippable = true;
				Global.isTapped = false;
				inGameOnBoardingObjs[51].SetActive(true);
				break;
			case InGameBoardingIDs.youCanServeWhiteSaucePasta:
				// A child set active stays hidden while its parent is inactive. This check turns
				// the parent on first, so entry 69 actually appears. The same parent-first pattern
				// repeats for 70 to 73, 78 and 80 to 89.
				if(!inGameOnBoardingObjs[69].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[69].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[69].SetActive(true);
				// The IsFTUE027 flag is set before sending, so this white sauce pasta event is
				// sent at most once while the flag holds.
				if (!Global.IsFTUE027_WhiteSaucePastaFTUEPrompt){
					Global.IsFTUE027_WhiteSaucePastaFTUEPrompt = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_white_sauce_pasta_prompt);
				}
				break;
			case InGameBoardingIDs.tapOnWhiteSauce:
				if(!inGameOnBoardingObjs[70].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[70].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[70].SetActive(true);
				break;
			case InGameBoardingIDs.whiteSauceIsCooking:
				if(!inGameOnBoardingObjs[71].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[71].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[71].SetActive(true);
				break;
			case InGameBoardingIDs.whiteSauceIsReady:
				if(!inGameOnBoardingObjs[72].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[72].transform.parent.gameObject.SetActive(true);
				}
				// whiteSauceIsReady activates the parent before toggling the drag animation.
				// pourWhiteSauceHere toggles first and then activates the parent. Both orders end
				// with the prompt and its parent active.
				ToggleDragAnimation();
				inGameOnBoardingObjs[72].SetActive(true);
				break;
			case InGameBoardingIDs.pourWhiteSauceHere:
				ToggleDragAnimation();
				if(!inGameOnBoardingObjs[73].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[73].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[73].SetActive(true);
				break;
			case InGameBoardingIDs.tapOnWhiteSauceAgain:
				// Before the second white sauce tap, the drag animator's parent object is switched
				// off rather than toggled. The null check lets this step run even when no drag
				// animator is assigned.
				if(dragAnimator != null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				if(!inGameOnBoardingObjs[78].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[78].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[78].SetActive(true);
				break;
			case InGameBoardingIDs.extraWhiteSauce:
				// The food warmer and extra sauce steps show their objects without parent checks.
				// Their parents must already be active for them to appear.
				inGameOnBoardingObjs[74].SetActive(true);
				break;
			case InGameBoardingIDs.savedByFoodWarmer:
				ToggleDragAnimation();
				inGameOnBoardingObjs[75].SetActive(true);
				break;
			case InGameBoardingIDs.foodWarmerIntro:
				inGameOnBoardingObjs[76].SetActive(true);
				break;
			case InGameBoardingIDs.basilIntro:
				Time.timeScale = 0.0f;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer =  Time.unscaledTime;
				inGameOnBoardingObjs[77].SetActive(true);
				break;
			case InGameBoardingIDs.onceCheeseCakeMsgUI:
				// The UI variants of the cheesecake and bruschetta messages (indices 54 to 63)
				// clear the tap flag and start a scaled timer but never set onBoardingIsSkippable.
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[54].SetActive(true);
				inGameOnBoardingObjs[62].SetActive(true);
				break;
			case InGameBoardingIDs.youCanServeCheeseCakeUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[54].SetActive(true);
				inGameOnBoardingObjs[55].SetActive(true);
				break;
			case InGameBoardingIDs.servingCheeseCakeIsOptionalUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[56].SetActive(true);
				break;
			case InGameBoardingIDs.youGotCheeseCakeFreeUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[57].SetActive(true);
				break;
			case InGameBoardingIDs.onceBruschettaMsgUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[58].SetActive(true);
				inGameOnBoardingObjs[63].SetActive(true);
				break;
			case InGameBoardingIDs.youCanServeBruschettaUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[58].SetActive(true);
				inGameOnBoardingObjs[59].SetActive(true);
				break;
			case InGameBoardingIDs.servingBruschettaIsOptionalUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[60].SetActive(true);
				break;
			case InGameBoardingIDs.youGotBruschettaFreeUI:
				Global.isTapped = false;
				startTimer = Time.time;
				inGameOnBoardingObjs[61].SetActive(true);
				break;
			// The unlock notices use the skippable, scaled-timer setup of the other message steps,
			// each with a single object.
			case InGameBoardingIDs.peachTeaUnlocked:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[36].SetActive(true);
				break;
			case InGameBoardingIDs.bruschettaUnlocked:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[37].SetActive(true);
				break;
			case InGameBoardingIDs.tapHereForUpgrade:
				Global.isTapped = false;
				// Entry 41 is shared by both upgrade steps. It is paired with 79 here and with 44
				// in tapOnTheUpgradeBtn.
				inGameOnBoardingObjs[41].SetActive(true);
				inGameOnBoardingObjs[79].SetActive(true);
				break;
			case InGameBoardingIDs.tapOnTheUpgradeBtn:
				Global.isTapped = false;
				// IsFTUE022 is set before the event is sent, so the upgrade prompt event is sent
				// only once while that flag is true.
				if (!Global.IsFTUE022){
					Global.IsFTUE022 = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l1_first_upgrade_prompt1);
				}
				inGameOnBoardingObjs[41].SetActive(true);
				inGameOnBoardingObjs[44].SetActive(true);
				break;
			case InGameBoardingIDs.collectAllCoins:
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[45].SetActive(true);
				break;
			case InGameBoardingIDs.achievementTapOnMissionBtn:
				// When the game is paused, a delayed Invoke would not fire until time resumes. The
				// girl animation is therefore toggled immediately, and otherwise delayed by 0.2
				// seconds.
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
				Global.isTapped = false;
				inGameOnBoardingObjs[64].SetActive(true);
				inGameOnBoardingObjs[65].SetActive(true);
				break;
			case InGameBoardingIDs.achievementClaimBtn:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
				Global.isTapped = false;
				// The Arabic layout is chosen by an exact, case-sensitive match on
				// Global.oldLanguageSelected. A null value there throws before either branch runs.
				if (Global.oldLanguageSelected.Equals("Arabic")){
					// Each claim button is looked up by child name and null-checked, so entry 66
					// may lack either button. The Arabic branch turns the Arabic button on and the
					// default one off.
					if(inGameOnBoardingObjs[66].transform.Find("Claim_Button_Arabic")!=null){
						inGameOnBoardingObjs[66].transform.Find("Claim_Button_Arabic").gameObject.SetActive(true);
					}
					if(inGameOnBoardingObjs[66].transform.Find("Claim_Button")!=null){
						inGameOnBoardingObjs[66].transform.Find("Claim_Button").gameObject.SetActive(false);
					}
					// Unlike the claim buttons, these lookups are not null-checked. When Arabic is
					// selected, entry 66 must have children named exactly Girl Object_Left, Girl
					// Object_Left_Arabic, PopupBg, Tapping_Hand_Right and
					// Tapping_Hand_Right_Arabic, or this case throws.
					Transform girl2OnBoard = inGameOnBoardingObjs[66].transform.Find("Girl Object_Left").gameObject.transform;
                    Transform girlOnBoard = inGameOnBoardingObjs[66].transform.Find("Girl Object_Left_Arabic").gameObject.transform;

                    // Copies position, scale and rotation from the Arabic reference object onto
                    // the visible girl object, so the visible object takes on the Arabic pose.
                    girl2OnBoard.localPosition = girlOnBoard.localPosition;
                    girl2OnBoard.localScale = girlOnBoard.localScale;
                    girl2OnBoard.localRotation = girlOnBoard.localRotation;

					Transform popGround = inGameOnBoardingObjs[66].transform.Find("PopupBg").gameObject.transform;
					// Sets PopupBg's local scale to half in x and y, keeping z at 1, for the
					// Arabic layout.
					popGround.localScale = new Vector3(0.5f,0.5f,1f);

					Transform right_handBoard = inGameOnBoardingObjs[66].transform.Find("Tapping_Hand_Right").gameObject.transform;
                    Transform right_handOnBoard = inGameOnBoardingObjs[66].transform.Find("Tapping_Hand_Right_Arabic").gameObject.transform;

                    // The hand copies only position and scale from its Arabic reference. Rotation
                    // is left unchanged, unlike the girl object.
                    right_handBoard.localPosition = right_handOnBoard.localPosition;
                    right_handBoard.localScale = right_handOnBoard.localScale;
				}else{
					// The non-Arabic branch only swaps the claim buttons back. The transforms and
					// the popup scale changed by an earlier Arabic call keep those values.
					if(inGameOnBoardingObjs[66].transform.Find("Claim_Button_Arabic")!=null){
						inGameOnBoardingObjs[66].transform.Find("Claim_Button_Arabic").gameObject.SetActive(false);
					}
					if(inGameOnBoardingObjs[66].transform.Find("Claim_Button")!=null){
						inGameOnBoardingObjs[66].transform.Find("Claim_Button").gameObject.SetActive(true);
					}
				}
				// Entry 66 is activated only after its children are configured, so it first
				// appears with the layout already chosen for the language.
				inGameOnBoardingObjs[66].SetActive(true);
				break;
			case InGameBoardingIDs.missionTapHereMsg1:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
				Global.isTapped = false;
				inGameOnBoardingObjs[67].SetActive(true);
				break;
			case InGameBoardingIDs.missionTapHereMsg2:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
				Global.isTapped = false;
				inGameOnBoardingObjs[68].SetActive(true);
				break;
			case InGameBoardingIDs.tapHereForExteriorUpgrade:
				Global.isTapped = false;
				// The exterior upgrade steps activate the parent of their own entry before the
				// entry itself. The two delivery steps additionally force the parent of 80 on.
				if(!inGameOnBoardingObjs[80].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[80].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[80].SetActive(true);
				break;
			case InGameBoardingIDs.selectAnExteriorItem:
				// selectAnExteriorItem and the steps after it set onBoardingPlaying true.
				// tapHereForExteriorUpgrade does not.
				onBoardingPlaying = true;
				Global.isTapped = false;
				if(!inGameOnBoardingObjs[81].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[81].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[81].SetActive(true);
				break;
			case InGameBoardingIDs.purchaseExteriorItem:
				onBoardingPlaying = true;
				Global.isTapped = false;
				if(!inGameOnBoardingObjs[82].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[82].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[82].SetActive(true);
				break;
			case InGameBoardingIDs.waitForExteriorItemDelivery:
				onBoardingPlaying = true;
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				// Both delivery steps ensure the parent of entry 80 is active as well as their own
				// parent. This works whether or not the two entries share that parent.
				if(!inGameOnBoardingObjs[80].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[80].transform.parent.gameObject.SetActive(true);
				}
				if(!inGameOnBoardingObjs[83].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[83].transform.parent.gameObject.SetActive(true);
				}
                inGameOnBoardingObjs[83].SetActive(true);
				break;
			case InGameBoardingIDs.instantExteriorItemDelivery:
				onBoardingPlaying = true;
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				if(!inGameOnBoardingObjs[80].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[80].transform.parent.gameObject.SetActive(true);
				}
				if(!inGameOnBoardingObjs[84].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[84].transform.parent.gameObject.SetActive(true);
				}
                inGameOnBoardingObjs[84].SetActive(true);
				break;
			case InGameBoardingIDs.statsEarningInfo:
					// statsEarningInfo clears the tap flag but does not make the step skippable or
					// start a timer.
					Global.isTapped = false;
				if(!inGameOnBoardingObjs[86].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[86].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[86].SetActive(true);
				break;
			case InGameBoardingIDs.buyExteriorUpgrades:
				// buyExteriorUpgrades is the only step in this group without onBoardingPlaying
				// that is still skippable with a scaled timer.
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				if(!inGameOnBoardingObjs[89].transform.parent.gameObject.activeSelf){
					inGameOnBoardingObjs[89].transform.parent.gameObject.SetActive(true);
				}
				inGameOnBoardingObjs[89].SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzatapOnTheBaseMsg:
				// The round pizza intro shows three objects at once (90 to 92). Calling
				// .gameObject on a GameObject returns the object itself.
				inGameOnBoardingObjs[90].gameObject.SetActive(true);
				inGameOnBoardingObjs[91].gameObject.SetActive(true);
				inGameOnBoardingObjs[92].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzaAddSomeCheeseMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[93].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzaReadyForBakingMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[94].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[95].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzaIsBakingMsg:
				// While the pizza bakes, the drag animator's parent is switched off instead of
				// toggling the animation. The next step, roundPizzaIsDoneBakingMsg, calls
				// ToggleDragAnimation again.
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				inGameOnBoardingObjs[96].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzaIsDoneBakingMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[97].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzaReadyToServeMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[98].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.roundPizzacollectMoneyMsg:
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				inGameOnBoardingObjs[99].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.chickenWingsCookingMsg:
				// chickenWingsCookingMsg and pizzaInAdvanceBakeMsg each show a pair of consecutive
				// objects and change no flags.
				inGameOnBoardingObjs[100].gameObject.SetActive(true);
				inGameOnBoardingObjs[101].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvanceBakeMsg:
				inGameOnBoardingObjs[102].gameObject.SetActive(true);
				inGameOnBoardingObjs[103].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[104].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[105].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvanceDragMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[106].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvancewaitMsg:
				// The advance-bake wait step hides the drag animator's parent the same way the
				// baking step does, guarded against a missing animator.
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				inGameOnBoardingObjs[107].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvanceReadyMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[108].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[109].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.pizzaInAdvanceAnotherCustomerMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[110].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaBaseSelectMsg:
				inGameOnBoardingObjs[111].gameObject.SetActive(true);
				inGameOnBoardingObjs[112].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[113].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[114].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.putOliveOnPizza:
				// putOliveOnPizza shows its prompt without toggling the drag animation, between
				// two steps that do toggle it.
				inGameOnBoardingObjs[115].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[116].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaDragMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[117].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaWaitMsg:
				// The tomato sauce pizza wait step also hides the drag animator's parent before
				// the ready and serve steps toggle it again.
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				inGameOnBoardingObjs[118].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[119].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg:
				ToggleDragAnimation();
				inGameOnBoardingObjs[120].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.takeATripOnCruiseRoyaleMsg:
				// Both cruise trip messages block back navigation. The second one uses entry 259,
				// far from the first at 121.
				MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[121].gameObject.SetActive(true);
				break;
            case InGameBoardingIDs.takeATripOnCruiseRoyaleMsg2:
                MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[259].gameObject.SetActive(true);
                break;
            
            //Cruise OnBoarding
            case InGameBoardingIDs.LevelResultHandOnBoarding:
			// The level result and level selection steps block back navigation again. They are
			// part of the cruise flow and use indices 260 to 263.
			MenuSystem.isBackDisabled = true;
                inGameOnBoardingObjs[260].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.LevelSelectionTapLevel1:
			{
					// Braces around this case body only scope its statements. The break inside
					// them still ends the switch case.
					MenuSystem.isBackDisabled = true;
					Global.isTapped = false;
					startTimer = Time.time;
					onBoardingIsSkippable = true;
                inGameOnBoardingObjs[261].gameObject.SetActive(true);
				// Subscribes to the first location topic and unsubscribes from the other fourteen,
				// in a fixed order, each time this step is displayed. Repeated calls therefore
				// resend the same subscription requests.
				TopicsAndProperties.TopicsManager.GetInstance ().SubscribeToTopic("location_unlocked_1_pasta");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_2_pizza");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_3_texmex");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_4_baker");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_5_sandwich");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_6_oriental");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_7_bbq");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_8_breakfast");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_9_waffle");
				TopicsAndProperties.TopicsManager.GetInstance().UnsubscribeToTopic ("location_unlocked_10_icecream");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_11_bubbletea");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_12_fishnchips");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_13_bratwurst");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_14_tapas");
				TopicsAndProperties.TopicsManager.GetInstance ().UnsubscribeToTopic ("location_unlocked_15_space");
				break;
			}
			case InGameBoardingIDs.LevelSelectionTapLevel1Again:
                // The repeat tap on level 1 does not set isBackDisabled or touch any flags. It
                // only shows entry 262.
                inGameOnBoardingObjs[262].gameObject.SetActive(true);
                break;
			case InGameBoardingIDs.LevelSelectionTapLevel2:
				{
					MenuSystem.isBackDisabled = true;
                // Level 2 selection blocks back navigation again and shows entry 263.
                inGameOnBoardingObjs[263].gameObject.SetActive(true);
				break;
            }

            #region CookingGame Tutorial

            case InGameBoardingIDs.tapOnForSaleButton:
                // The cooking game tutorial uses indices 122 to 146. Most action steps clear
                // Global.isTapped so that only a fresh tap is counted.
                inGameOnBoardingObjs[122].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.customerOrderMashPotato:
				Global.isTapped = false;
				// Message steps such as customerOrderMashPotato add skippability and a scaled
				// startTimer. Action steps such as tapOnMashPotato only reset the tap flag.
				onBoardingIsSkippable = true;
				startTimer = Time.time;
				inGameOnBoardingObjs[123].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnMashPotato:
				ToggleDragAnimation();
				Global.isTapped = false;
				inGameOnBoardingObjs[124].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.dragMashPotatoToPlate:
				Global.isTapped = false;
				inGameOnBoardingObjs[125].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.serveMashPotatoToCustomer:
                    // The serve steps first switch off the drag animator's parent and then call
                    // ToggleDragAnimation. The hide happens before the toggle, and it is skipped
                    // when no animator is assigned.
                    if (dragAnimator != null)
                    {
                        dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
                    }
                    ToggleDragAnimation();
				Global.isTapped = false;
				inGameOnBoardingObjs[126].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.timeToBBQ:
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[127].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnPorkChop:
				Global.isTapped = false;
				inGameOnBoardingObjs[128].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.porkChopCooking:
				Global.isTapped = false;
				inGameOnBoardingObjs[129].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnPlate:
				Global.isTapped = false;
				inGameOnBoardingObjs[130].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.dragPorkChopOnPlate:
				Global.isTapped = false;
				// dragPorkChopOnPlate toggles the drag animation after clearing the tap flag.
				// servePorkChopToCustomer hides the animator parent and toggles again.
				ToggleDragAnimation();
				inGameOnBoardingObjs[131].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.servePorkChopToCustomer:
				Global.isTapped = false;
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				ToggleDragAnimation();
				inGameOnBoardingObjs[132].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.grilledCornIntro:
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[133].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.macNCheeseOvenReady:
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[134].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnOven:
				Global.isTapped = false;
				inGameOnBoardingObjs[135].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.waitForMacNCheeseCooking:
				Global.isTapped = false;
				inGameOnBoardingObjs[136].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.canPutRootBeerOnMacNCheese:
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[137].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnRootBeer:
				Global.isTapped = false;
				// tapOnRootBeer starts a new drag by hiding the animator's parent and then
				// toggling. serveRootBeerToCustomer and tapOnGrilledPotatos repeat the same
				// pattern.
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				ToggleDragAnimation();
				inGameOnBoardingObjs[138].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.rootBeerOnThePlate:
				Global.isTapped = false;
				inGameOnBoardingObjs[139].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.serveRootBeerToCustomer:
				Global.isTapped = false;
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				ToggleDragAnimation();
				inGameOnBoardingObjs[140].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.cornDogFryerAvailable:
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[141].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnCornDogFryer:
				Global.isTapped = false;
				inGameOnBoardingObjs[142].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.waitForCornDogCooking:
				Global.isTapped = false;
				inGameOnBoardingObjs[143].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.tapOnGrilledPotatos:
				Global.isTapped = false;
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				ToggleDragAnimation();
				inGameOnBoardingObjs[144].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.dragGrilledPotatoOnCornDogPlate:
				Global.isTapped = false;
				inGameOnBoardingObjs[145].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.serveCornDogToCustomer:
				Global.isTapped = false;
				if(dragAnimator!=null){
					dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
				}
				ToggleDragAnimation();
				inGameOnBoardingObjs[146].gameObject.SetActive(true);
				break;
            #endregion

            #region Waffle Tutorial
            case InGameBoardingIDs.FirstCustomerInWaffleStreet:
                // The waffle tutorial (indices 168 to 183) opens with a skippable message and a
                // scaled timer. The action steps after it only clear the tap flag.
                Global.isTapped = false;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                inGameOnBoardingObjs[168].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.TapOnWaffleMaker:
                Global.isTapped = false;
                inGameOnBoardingObjs[169].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.WaitForWaffleToCook:
                Global.isTapped = false;
                inGameOnBoardingObjs[170].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragWaffleToTable:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[171].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.PlaceWaffleOnTable:
                Global.isTapped = false;
                inGameOnBoardingObjs[172].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragChocolateSyrup:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[173].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragChocolateSyrupOnWaffle:
                Global.isTapped = false;
                inGameOnBoardingObjs[174].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.WaffleIsReady:
                Global.isTapped = false;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                // WaffleIsReady is a skippable message that also hides the drag animator's parent,
                // so the drag started in the syrup steps is not shown while this message is up.
                if (dragAnimator != null)
                {
                    dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
                }
                inGameOnBoardingObjs[175].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.TapOnWafflePlate:
                Global.isTapped = false;
                inGameOnBoardingObjs[176].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragWaffleToPlate:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[177].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.PlaceWaffleOnPlate:
                Global.isTapped = false;
                inGameOnBoardingObjs[178].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.ServeWaffleToCustomer:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[179].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.TapOnIceCreamAgain:
                Global.isTapped = false;
                inGameOnBoardingObjs[180].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragBlueberrySyrup:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[181].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragBlueberrySyrupOnTable:
                Global.isTapped = false;
                inGameOnBoardingObjs[182].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragIceCreamDishToCustomer:
                Global.isTapped = false;
                inGameOnBoardingObjs[183].gameObject.SetActive(true);
                break;
            #endregion

            #region WaffleLevel15

            case InGameBoardingIDs.DomePlate:
                // The level 15 waffle sequence (184 to 196) starts by setting disableTimer
                // directly, alongside the usual skippable message setup.
                disableTimer = true;
                Global.isTapped = false;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                inGameOnBoardingObjs[184].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.TapOnIceCream_Level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[185].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.PrepareSomeWaffle_Level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[186].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.WaitWaffleForCooking_Level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[187].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragWaffleOnTable_Level15:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[188].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.PlaceWaffleToTable_Level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[189].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragStrawberySyrupOnTable_Level15:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[190].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[191].gameObject.SetActive(true);
                break;

            // DishReady_level15 mirrors WaffleIsReady: it is skippable, restarts the scaled timer
            // and hides the drag animator's parent.
            case InGameBoardingIDs.DishReady_level15:
                Global.isTapped = false;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                if (dragAnimator != null)
                {
                    dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
                }
                inGameOnBoardingObjs[192].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.TapOnPlateChuck_level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[193].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.DragWaffleToPlate_level15:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[194].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.PlaceWaffleOnPlate_level15:
                Global.isTapped = false;
                inGameOnBoardingObjs[195].gameObject.SetActive(true);
                break;

            case InGameBoardingIDs.ServeWaffleToCustomer_level15:
                Global.isTapped = false;
                ToggleDragAnimation();
                inGameOnBoardingObjs[196].gameObject.SetActive(true);
                break;
#endregion

       #region Quest Onboarding
            case InGameBoardingIDs.YouWillGet3QuestsEveryday:
				// The quest messages use Time.unscaledTime, so their timers advance even if the
				// game is paused when they show.
				startTimer = Time.unscaledTime;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[197].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests:
                inGameOnBoardingObjs[198].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.EachQuestBarShows:	
				startTimer = Time.unscaledTime;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
                inGameOnBoardingObjs[199].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.QuestResetsAfter24hr:
				startTimer = Time.unscaledTime;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
                inGameOnBoardingObjs[200].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.EachQuestBarShowsOffline:
				startTimer = Time.unscaledTime;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
				// The offline quest message uses entry 203, which sits after the 201 and 202
				// entries used by the two cases below it.
				inGameOnBoardingObjs[203].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.GreatWorkCompletedFirstQuest:
				startTimer = Time.unscaledTime;
				Global.isTapped = false;
				onBoardingIsSkippable = true;
                inGameOnBoardingObjs[201].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest:			
                // The trophy tap steps only show their prompt. They leave the tap flag and timer
                // as the previous quest message set them.
                inGameOnBoardingObjs[202].gameObject.SetActive(true);
				break;
			
		#endregion
			#region Fish&Ships
			case InGameBoardingIDs.WelcomeToTheFloatingIslands:	
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[204].gameObject.SetActive(true);
				// In this sequence disableTimer is set after the prompt is activated. Its intro
				// steps (WelcomeToTheFloatingIslands, LetsmakeBubbleTea, CustomerWantsSomeBoba,
				// FirstCustomerFishAndChips) all do the same.
				disableTimer = true;
				break;
			case InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker:	
				Global.isTapped = false;
				inGameOnBoardingObjs[205].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.WaitForCandyFloss:		
				Global.isTapped = false;
				inGameOnBoardingObjs[206].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnCandyFlossWafer:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[207].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DropTheWaferConeOnTheSlot:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[208].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnTheIceCreamMakerButtonStart:	
				Global.isTapped = false;
				inGameOnBoardingObjs[209].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnTheIceCreamMakerButtonStop:	
				Global.isTapped = false;
				inGameOnBoardingObjs[210].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.ShowIceCreamOverflowMsg:	
				Global.isTapped = false;
				// The overflow and melt messages start a scaled timer but do not set
				// onBoardingIsSkippable, so they keep the previous step's value.
				startTimer = Time.time;
				inGameOnBoardingObjs[211].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.ShowIceCreamMeltMsg:	
				startTimer = Time.time;
				Global.isTapped = false;
				inGameOnBoardingObjs[212].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.AddSourPatch:	
				Global.isTapped = false;
				inGameOnBoardingObjs[213].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.PickTheSourPatch:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[214].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DropTheSourPatchOnIceCream:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[215].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.ServeIceCreamToCustomer:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[216].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.ShowFridgeOnboarding:	
				// ShowFridgeOnboarding also records startTimer without changing skippability.
				startTimer = Time.time;
				Global.isTapped = false;
				inGameOnBoardingObjs[217].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.LetsmakeBubbleTea:	
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[218].gameObject.SetActive(true);
				disableTimer = true;
				break;
			case InGameBoardingIDs.TapOnLimematcha:	
				Global.isTapped = false;
				inGameOnBoardingObjs[219].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.WaitForLimeJuice:	
				Global.isTapped = false;
				inGameOnBoardingObjs[220].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnglass:	
				Global.isTapped = false;
				inGameOnBoardingObjs[221].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DragLimemtchaOnGlass:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[222].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.PlaceLimematchaOnGlass:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[223].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.CustomerWantsSomeBoba:	
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[224].gameObject.SetActive(true);
				disableTimer = true;
				break;
			case InGameBoardingIDs.TapAndHoldOnBoba:	
				Global.isTapped = false;
				inGameOnBoardingObjs[225].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.WhileHolding:	
				Global.isTapped = false;
				inGameOnBoardingObjs[226].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DragBobaToGlass:	
				// The boba drag steps toggle the drag animation on each step: DragBobaToGlass,
				// WhiledragingBoba, DragWhippedcream, PlaceWhippedCream and
				// ServerLimeTeaToCustomer.
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[227].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.WhiledragingBoba:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[228].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DragWhippedcream:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[229].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.PlaceWhippedCream:	
				ToggleDragAnimation();
				Global.isTapped = false;
				inGameOnBoardingObjs[230].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.ServerLimeTeaToCustomer:	
				Global.isTapped = false;
				ToggleDragAnimation();
				inGameOnBoardingObjs[231].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnPretzelOven:	
				Global.isTapped = false;
				inGameOnBoardingObjs[232].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.FirstCustomerFishAndChips:	
				Global.isTapped = false;
				startTimer = Time.time;
				onBoardingIsSkippable = true;
				inGameOnBoardingObjs[233].gameObject.SetActive(true);
				disableTimer = true;
				break;
			case InGameBoardingIDs.TapOnCod:	
				Global.isTapped = false;
				inGameOnBoardingObjs[234].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnbeerBatter:	
				Global.isTapped = false;
				inGameOnBoardingObjs[235].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.WaitForFryCod:	
				Global.isTapped = false;
				inGameOnBoardingObjs[236].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.TapOnPlateFishAndChips:	
				Global.isTapped = false;
				inGameOnBoardingObjs[237].gameObject.SetActive(true);
				break;
			case InGameBoardingIDs.DragCodToPlateAndServeItToCustomer:	
				Global.isTapped = false;
				// The final fish and chips step toggles the drag animation once, while the cod is
				// dragged to the plate and served.
				ToggleDragAnimation();
				inGameOnBoardingObjs[238].gameObject.SetActive(true);
				break;
			#endregion

			#region DAILY QUEST ONBOARDING
            case InGameBoardingIDs.dailyQuestEnable:
				// The daily quest steps toggle the girl animation immediately when the game is
				// paused, because a scaled-time Invoke would not fire while timeScale is 0.
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[272].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestScroller:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
				// The four informational daily quest steps set Global.isTapped to true, not false,
				// and are skippable with a scaled timer. Each one hides the step before it through
				// HideInGameOnBoarding.
				Global.isTapped = true;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                // Steps are chained: scroller hides enable, reward section hides scroller, grand
                // reward hides reward section, timer hides grand reward, and goto hides timer.
                // Each must follow its predecessor for that hide to remove a visible prompt.
                HideInGameOnBoarding(InGameBoardingIDs.dailyQuestEnable);
                inGameOnBoardingObjs[273].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestRewardSection:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = true;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                HideInGameOnBoarding(InGameBoardingIDs.dailyQuestScroller);
                inGameOnBoardingObjs[274].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestGrandRewardSection:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = true;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                HideInGameOnBoarding(InGameBoardingIDs.dailyQuestRewardSection);
                inGameOnBoardingObjs[275].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestTimer:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = true;
                startTimer = Time.time;
                onBoardingIsSkippable = true;
                HideInGameOnBoarding(InGameBoardingIDs.dailyQuestGrandRewardSection);
                inGameOnBoardingObjs[276].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestGoto:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                // dailyQuestGoto resets the tap flag to false and ends the chain by hiding the
                // timer step.
                HideInGameOnBoarding(InGameBoardingIDs.dailyQuestTimer);
                inGameOnBoardingObjs[277].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestClaimEnable:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                // The claim steps use 278 and 279, then 282 to 286. Indices 280 and 281 are not
                // used by any case here.
                inGameOnBoardingObjs[278].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestClaim:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[279].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestRewardClaimOpen:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[282].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestRewardClaim:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[283].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestGrandRewardClaimOpen:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[284].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestGrandRewardClaim:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[285].gameObject.SetActive(true);
                break;
            case InGameBoardingIDs.dailyQuestGrandRewardInstruction:
				if(Time.timeScale==0f){
					ToggleGirlAnimation();
				}else{
					Invoke("ToggleGirlAnimation",0.2f);
				}
                Global.isTapped = false;
                inGameOnBoardingObjs[286].gameObject.SetActive(true);
                break;
            #endregion
		}
        
		//Set onBoarding GirlPosition for current state
		SetOnboadingGirlAndHandPosition(id);

        // The tap position is set only while Global.isGamePlayState is true. In menus only the
        // girl and hand position call above applies.
        if (Global.isGamePlayState)
        {
            SetHandTapPosition(id);
        }

        //Disable pause button while in game state
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState){
			// Looks up the Button on the pause button each time and makes it non-interactive. This
			// method never re-enables it.
			InGameState.instance.pauseBtn.GetComponent<Button>().interactable=false;
		}
	}

}
