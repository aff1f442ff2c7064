/*
 * Runs the onboarding (tutorial) step logic once per frame. Update reads currentBoardingID and,
 * for most steps, waits for one of two things: a tap after a minimum display time
 * (onBoardingWaitTime), or a timeout (maxWaitTime), both measured from startTimer. When a step is
 * passed, it hides the current message and then does one of three things: shows the next message
 * in a chain, records a completion flag on Global and ends the sequence through
 * SwitchOffBoardingAndStartLevel, or clears onBoardingPlaying and currentBoardingID directly. The
 * other shared state is Global.isTapped, disableTimer and CustomerHandler.instance.startTime. Some
 * steps advance only while MenuSystem is in a given state.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class OnBoarding : MonoBehaviour {

    /// <summary>
    /// Polls the active step every frame instead of reacting to events. Each case re-checks its
    /// condition until it passes, so a step that is waiting on a menu state or a tap simply stays
    /// current. Any ID without a case here, such as defaultID after a sequence ends, makes the
    /// switch do nothing.
    /// </summary>
    void Update () {

        switch (currentBoardingID) {

            case InGameBoardingIDs.firstCustomerCameMsg:
                // This is the usual advance rule: elapsed > onBoardingWaitTime with a tap, or
                // elapsed > maxWaitTime without one. Both comparisons are strict. For example,
                // with onBoardingWaitTime 1 and maxWaitTime 5, a tap at 0.5 s is ignored, a tap at
                // 1.2 s advances, and with no tap the step advances on the first frame after 5 s.
                // This case uses Time.time, which is scaled, so while Time.timeScale is 0 the
                // elapsed time stops growing.
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    // Even after the timing test passes, the step moves on only in the in-game
                    // state. Outside it, the test passes again on each later frame, and the
                    // hand-off happens on the first frame back in InGameState.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.firstCustomerCameMsg);
                        DisplayInGameOnBoarding(InGameBoardingIDs.tapOnPastaMsg);
                    }
                }
                break;

            // The cases down to WaitForCakeToBake share one body. They do not advance the step;
            // they only reveal the hourglass object once the player taps during these wait
            // messages.
            case InGameBoardingIDs.WaitForCandyFloss:
            case InGameBoardingIDs.WaitForLimeJuice:
            case InGameBoardingIDs.waitForMacNCheeseCooking:
            case InGameBoardingIDs.waitForCornDogCooking:
            case InGameBoardingIDs.WaitForCakeToBakeAgain:
            case InGameBoardingIDs.WaitForWaffleToCook:
            case InGameBoardingIDs.ItWillBeCookedInFewSeconds:
            case InGameBoardingIDs.ItWillTakeAMoment:
            case InGameBoardingIDs.WaitUntilItIsRoasted:
            case InGameBoardingIDs.waitTillGarlicBreaReadyMsg:
            case InGameBoardingIDs.porkChopCooking:
            case InGameBoardingIDs.WaitWaffleForCooking_Level15:
            case InGameBoardingIDs.WaitForFryCod:
            case InGameBoardingIDs.customerWantsCoffeeMsg:
            case InGameBoardingIDs.WaitForCakeToBake:
                // The activeSelf check means SetActive is called only once, not every frame while
                // the tap flag stays set. Nothing in this method hides the hourglass again.
                if (Global.isTapped && MenuSystem.instance.CurrentStateID == StateID.InGameState && !hourGlassObject.activeSelf) {
                    hourGlassObject.SetActive(true);
                }
                break;

            case InGameBoardingIDs.levelResultExplanation:
                // This step, and the others that use Time.unscaledTime, keep counting toward
                // maxWaitTime even when Time.timeScale is 0. They can therefore time out while the
                // game is paused.
                if (((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.levelResultExplanation);
                    // The step is marked done and onBoardingPlaying is cleared here, but
                    // currentBoardingID is not changed and SwitchOffBoardingAndStartLevel is not
                    // called.
                    Global.IsSpaceStreetLevelResultBoardingDone = true;
                    onBoardingPlaying = false;
                }
                break;
            
            case InGameBoardingIDs.basilIntro:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.basilIntro);
                    Global.isBasilUnlockedOnBoardingDone = true;
                    // The completion flag is set before SwitchOffBoardingAndStartLevel, so the
                    // flag is already true when that call runs.
                    SwitchOffBoardingAndStartLevel();
                }
                break;
            
            case InGameBoardingIDs.CanAddGlazeOnCake:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.CanAddGlazeOnCake);
                    DisplayInGameOnBoarding(InGameBoardingIDs.TapOnSquareBaseCakeAgain);
                    // Unlike the other intro steps, this one sets its completion flag while still
                    // handing off to a follow-up step (TapOnSquareBaseCakeAgain) instead of ending
                    // the sequence.
                    Global.IsGlazeUnlockingOnBoardingDone = true;
                }
                break;
            
            case InGameBoardingIDs.WeCanAddMeringue:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.WeCanAddMeringue);
                    Global.IsMeringueForGarnishingOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.LevelSelectionTapLevel1:
                // This uses scaled Time.time and has no menu-state check, so it advances from
                // whatever screen is showing once the timing test passes.
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.LevelSelectionTapLevel1);
                    DisplayInGameOnBoarding(InGameBoardingIDs.LevelSelectionTapLevel1Again);
                }
                break;

            case InGameBoardingIDs.HelloWillTeachHowToMakeBratwurst:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.HelloWillTeachHowToMakeBratwurst);
                    DisplayInGameOnBoarding(InGameBoardingIDs.WeWillNeedToPrepareSausage);
                }
                break;

            // This is the last step of the bratwurst tutorial. It records completion, restores the
            // level timer and customer clock, re-enables the Alpine dustbin collider, and then
            // ends onboarding.
            case InGameBoardingIDs.BratwurstIsReadyToServe:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.BratwurstIsReadyToServe);
                    Global.TeachBratwurstDone = true;
                    // CustomerHandler.instance.startTime is overwritten, not offset, with
                    // Time.time minus timeBeforeOnBoarding minus 2 seconds. For example, with
                    // Time.time 100 and timeBeforeOnBoarding 30, startTime becomes 68. The ran-out
                    // cases further down add to startTime instead of replacing it.
                    CustomerHandler.instance.startTime = Time.time - instance.timeBeforeOnBoarding - 2.0f;
                    instance.disableTimer = false;
                    instance.onBoardingPlaying = false;
                    // The dustbin's BoxCollider is turned back on here, at the end of the
                    // tutorial, together with disableTimer being cleared.
                    AlpineKitchenManager.instance.dustbin.GetComponent<BoxCollider>().enabled = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.YouHaveUnlockedRosti:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.YouHaveUnlockedRosti);
                    DisplayInGameOnBoarding(InGameBoardingIDs.TapaOnGratedPotatoToStartCooking);
                }
                break;

            // This mirrors the bratwurst ending step exactly, with TeachRostiDone set instead. The
            // startTime example above applies here too.
            case InGameBoardingIDs.RostiIsReadyToServe:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.RostiIsReadyToServe);
                    Global.TeachRostiDone = true;
                    CustomerHandler.instance.startTime = Time.time - instance.timeBeforeOnBoarding - 2.0f;
                    instance.disableTimer = false;
                    instance.onBoardingPlaying = false;
                    AlpineKitchenManager.instance.dustbin.GetComponent<BoxCollider>().enabled = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.YouWillGet3QuestsEveryday:
                // This is the start of the daily-quest introduction chain. It hands off to the
                // trophy prompt, and the chain closes at QuestResetsAfter24hr.
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.YouWillGet3QuestsEveryday);
                    DisplayInGameOnBoarding(InGameBoardingIDs.TapOnTheTrohpyToSeeYourQuests);
                }
                break;

            case InGameBoardingIDs.EachQuestBarShows:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.EachQuestBarShows);
                    DisplayInGameOnBoarding(InGameBoardingIDs.QuestResetsAfter24hr);
                }
                break;

            // This final quest step sets two separate Global flags,
            // IsQuestActivatedOnBoardingDone1 and IsQuestActivatedOnBoardingDone, before ending
            // onboarding.
            case InGameBoardingIDs.QuestResetsAfter24hr:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.QuestResetsAfter24hr);
                    Global.IsQuestActivatedOnBoardingDone1 = true;
                    Global.IsQuestActivatedOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.EachQuestBarShowsOffline:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    // The offline variant only hides its message. It sets no flag, shows no
                    // follow-up, and leaves currentBoardingID and onBoardingPlaying as they are.
                    HideInGameOnBoarding(InGameBoardingIDs.EachQuestBarShowsOffline);
                }
                break;

            case InGameBoardingIDs.GreatWorkCompletedFirstQuest:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.GreatWorkCompletedFirstQuest);
                    DisplayInGameOnBoarding(InGameBoardingIDs.TapOnTheTrophyToClaimYour1stQuest);
                }
                break;

            case InGameBoardingIDs.canAddCheese:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.canAddCheese);
                    Global.isCheeseUnlockedOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.canAddOlives:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.canAddOlives);
                    Global.isOlivesUnlockedOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.onceCheeseCakeMsg:
                // This is a one-message cheesecake path using scaled time. It sets the same
                // isCheeseCakeOnBoardingDone flag as the end of the three-step cheesecake chain
                // below.
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.onceCheeseCakeMsg);
                    Global.isCheeseCakeOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;
                
            // This is the three-step cheesecake chain: youCanServeCheeseCake, then
            // servingCheeseCakeIsOptional, then youGotCheeseCakeFree. It uses unscaled time, and
            // the first two steps are gated on InGameState.
            case InGameBoardingIDs.youCanServeCheeseCake:
                if (((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.youCanServeCheeseCake);
                        DisplayInGameOnBoarding(InGameBoardingIDs.servingCheeseCakeIsOptional);
                    }
                }
                break;

            case InGameBoardingIDs.servingCheeseCakeIsOptional:
                if (((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.servingCheeseCakeIsOptional);
                        DisplayInGameOnBoarding(InGameBoardingIDs.youGotCheeseCakeFree);
                    }
                }
                break;

            case InGameBoardingIDs.youGotCheeseCakeFree:
                if (((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.youGotCheeseCakeFree);
                    Global.isCheeseCakeOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.onceBruschettaMsg:
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.onceBruschettaMsg);
                    Global.isBruschettaOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;
                
            case InGameBoardingIDs.youCanServeBruschetta:
                // The bruschetta chain has the same structure as the cheesecake chain above, but
                // it uses scaled Time.time. Its steps therefore cannot time out while
                // Time.timeScale is 0.
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.youCanServeBruschetta);
                        DisplayInGameOnBoarding(InGameBoardingIDs.servingBruschettaIsOptional);
                    }
                }
                break;
                
            case InGameBoardingIDs.servingBruschettaIsOptional:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if(MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.servingBruschettaIsOptional);
                        DisplayInGameOnBoarding(InGameBoardingIDs.youGotBruschettaFree);
                    }
                }
                break;
                
            case InGameBoardingIDs.youGotBruschettaFree:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.youGotBruschettaFree);
                    Global.isBruschettaOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            // The UI variants end without SwitchOffBoardingAndStartLevel. They clear the tap flag,
            // onBoardingPlaying and currentBoardingID themselves.
            case InGameBoardingIDs.onceCheeseCakeMsgUI:
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.onceCheeseCakeMsgUI);
                    Global.isCheeseCakeOnBoardingDone = true;
                    // Clearing isTapped means the next check on a later frame cannot be satisfied
                    // by this same tap, unless the flag is set again.
                    Global.isTapped = false;
                    onBoardingPlaying = false;
                    // Resetting to defaultID stops all further handling, because defaultID has no
                    // case in this switch.
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;
                
            case InGameBoardingIDs.youCanServeCheeseCakeUI:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    // The tap is cleared before hiding and showing, so the follow-up UI message
                    // waits for a fresh tap, or for its own timeout.
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.youCanServeCheeseCakeUI);
                    DisplayInGameOnBoarding(InGameBoardingIDs.servingCheeseCakeIsOptionalUI);
                }
                break;

            case InGameBoardingIDs.servingCheeseCakeIsOptionalUI:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.servingCheeseCakeIsOptionalUI);
                    DisplayInGameOnBoarding(InGameBoardingIDs.youGotCheeseCakeFreeUI);
                }
                break;

            case InGameBoardingIDs.youGotCheeseCakeFreeUI:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    // This ends the UI cheesecake chain. The completion flag and the reset of
                    // onBoardingPlaying and currentBoardingID match onceCheeseCakeMsgUI.
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.youGotCheeseCakeFreeUI);
                    Global.isCheeseCakeOnBoardingDone = true;
                    onBoardingPlaying = false;
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;
                
            case InGameBoardingIDs.onceBruschettaMsgUI:
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.onceBruschettaMsgUI);
                    Global.isBruschettaOnBoardingDone = true;
                    onBoardingPlaying = false;
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;
                
            // This is the UI bruschetta chain: youCanServeBruschettaUI, then
            // servingBruschettaIsOptionalUI, then youGotBruschettaFreeUI. Each step clears the tap
            // flag before moving on.
            case InGameBoardingIDs.youCanServeBruschettaUI:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.youCanServeBruschettaUI);
                    DisplayInGameOnBoarding(InGameBoardingIDs.servingBruschettaIsOptionalUI);
                }
                break;
                
            case InGameBoardingIDs.servingBruschettaIsOptionalUI:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.servingBruschettaIsOptionalUI);
                    DisplayInGameOnBoarding(InGameBoardingIDs.youGotBruschettaFreeUI);
                }
                break;
                
            case InGameBoardingIDs.youGotBruschettaFreeUI:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.youGotBruschettaFreeUI);
                    Global.isBruschettaOnBoardingDone = true;
                    onBoardingPlaying = false;
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;

            // These unlock notices follow the simple pattern: pass the timing test, hide the
            // message, set the feature flag, and end onboarding.
            case InGameBoardingIDs.peachTeaUnlocked:
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.peachTeaUnlocked);
                    Global.isPeachTeaOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            case InGameBoardingIDs.bruschettaUnlocked:
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.bruschettaUnlocked);
                    Global.isBruschettaOnBoardingDone = true;
                    SwitchOffBoardingAndStartLevel();
                }
                break;

            // The level-up messages use unscaled time and clear the tap, so they can advance while
            // Time.timeScale is 0.
            case InGameBoardingIDs.levelUpMsg1:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.levelUpMsg1);
                    DisplayInGameOnBoarding(InGameBoardingIDs.levelUpMsg2);
                }
                break;

            case InGameBoardingIDs.levelUpMsg2:
                if(((Time.unscaledTime - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.unscaledTime - startTimer > maxWaitTime)) {
                    Global.isTapped = false;
                    HideInGameOnBoarding(InGameBoardingIDs.levelUpMsg2);
                    // The second level-up message returns to defaultID but leaves
                    // onBoardingPlaying unchanged, unlike the other steps that reset the ID.
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;

            case InGameBoardingIDs.withMoneyYouCanUpgrade:
                if(((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    HideInGameOnBoarding(InGameBoardingIDs.withMoneyYouCanUpgrade);
                    DisplayInGameOnBoarding(InGameBoardingIDs.tapOnTheUpgradeBtn);
                    // Here the tap is cleared after DisplayInGameOnBoarding rather than before. It
                    // is still cleared before the next frame's check of the upgrade-button step.
                    Global.isTapped = false;
                }
                break;

            case InGameBoardingIDs.collectAllCoins:
    			// There is no timing gate here. Every frame that Global.isTapped is true calls
    			// CollectAllCoins, and this case does not clear the flag.
    			if (Global.isTapped) {
    				CollectAllCoins();
    			}
    			break;

            // The ran-out notices advance on any tap, with no minimum time or timeout. They
            // restore normal time scale and the customer clock together.
            case InGameBoardingIDs.ranOutOfBruschetta:
                if(Global.isTapped) {
                    // Time.timeScale is set back to 1 first. Because this step does not depend on
                    // Time.time advancing, it can still be dismissed when the scale was 0.
                    Time.timeScale = 1;
                    HideInGameOnBoarding(InGameBoardingIDs.ranOutOfBruschetta);
                    // This pushes the customer start time later by the time that has passed since
                    // timeBeforeOnBoarding. For example, with timeBeforeOnBoarding 40 and
                    // Time.time 52, startTime grows by 12.
                    CustomerHandler.instance.startTime += Time.time - timeBeforeOnBoarding;
                    onBoardingPlaying = false;
                    disableTimer = false;
                    Global.isRanOutOfBruschettaOnBoardingDone = true;
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;

            // This is the same dismissal as ranOutOfBruschetta, but with
            // isRanOutOfCheeseOnBoardingDone recorded instead.
            case InGameBoardingIDs.ranOutOfCheeseCakes:
                if(Global.isTapped) {
                    Time.timeScale = 1;
                    HideInGameOnBoarding(InGameBoardingIDs.ranOutOfCheeseCakes);
                    CustomerHandler.instance.startTime += Time.time - timeBeforeOnBoarding;
                    onBoardingPlaying = false;
                    disableTimer = false;
                    Global.isRanOutOfCheeseOnBoardingDone = true;
                    currentBoardingID = InGameBoardingIDs.defaultID;
                }
                break;

            case InGameBoardingIDs.missionTapHereMsg1:
            case InGameBoardingIDs.missionTapHereMsg2:
                // While either mission prompt is current, onBoardingPlaying is forced back to true
                // every frame. Any other code that clears it is overridden on the next Update
                // until the step changes.
                onBoardingPlaying = true;
                break;

            case InGameBoardingIDs.waitForExteriorItemDelivery:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    // The exterior-upgrade steps are gated on ExteriorUpgradeState rather than
                    // InGameState, so their timing test passes again on each frame until that
                    // screen is active.
                    if(MenuSystem.instance.CurrentStateID == StateID.ExteriorUpgradeState) {
                        HideInGameOnBoarding(InGameBoardingIDs.waitForExteriorItemDelivery);
                        DisplayInGameOnBoarding(InGameBoardingIDs.instantExteriorItemDelivery);
                    }
                }
                break;

            case InGameBoardingIDs.instantExteriorItemDelivery:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if(MenuSystem.instance.CurrentStateID == StateID.ExteriorUpgradeState) {
                        // The completion flag and onBoardingPlaying are set before the message is
                        // hidden. currentBoardingID is left unchanged.
                        Global.isExteriorUpgradeOnBoardingDone = true;
                        onBoardingPlaying = false;
                        HideInGameOnBoarding(InGameBoardingIDs.instantExteriorItemDelivery);
                    }
                }
                break;

            case InGameBoardingIDs.buyExteriorUpgrades:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if(MenuSystem.instance.CurrentStateID == StateID.ExteriorUpgradeState) {
                        // This step only hides its message. It sets no flag and does not start
                        // another step.
                        HideInGameOnBoarding(InGameBoardingIDs.buyExteriorUpgrades);
                    }
                }
                break;

            case InGameBoardingIDs.customerOrderMashPotato:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.customerOrderMashPotato);
                        DisplayInGameOnBoarding(InGameBoardingIDs.tapOnMashPotato);
                    }
                }
                break;

            case InGameBoardingIDs.timeToBBQ:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.timeToBBQ);
                        DisplayInGameOnBoarding(InGameBoardingIDs.tapOnPorkChop);
                    }
                }
                break;

            case InGameBoardingIDs.grilledCornIntro:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        // Grilled corn's intro only hides its message, with no follow-up step or
                        // completion flag set here.
                        HideInGameOnBoarding(InGameBoardingIDs.grilledCornIntro);
                    }
                }
                break;

            case InGameBoardingIDs.macNCheeseOvenReady:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.macNCheeseOvenReady);
                        DisplayInGameOnBoarding(InGameBoardingIDs.tapOnOven);
                    }
                }
                break;
            
            case InGameBoardingIDs.canPutRootBeerOnMacNCheese:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.canPutRootBeerOnMacNCheese);
                        DisplayInGameOnBoarding(InGameBoardingIDs.tapOnRootBeer);
                    }
                }
                break;

            case InGameBoardingIDs.cornDogFryerAvailable:
                if(((Time.time-startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time-startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.cornDogFryerAvailable);
                        DisplayInGameOnBoarding(InGameBoardingIDs.tapOnCornDogFryer);
                    }
                }
                break;

            case InGameBoardingIDs.FirstCustomerInWaffleStreet:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.FirstCustomerInWaffleStreet);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapOnWaffleMaker);
                    }
                }
                break;

            case InGameBoardingIDs.WaffleIsReady:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if(MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.WaffleIsReady);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapOnWafflePlate);
                    }
                }
                break;

            case InGameBoardingIDs.DomePlate:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.DomePlate);
                        // The last Waffle Street level-5 step releases the timer, clears
                        // onBoardingPlaying, records the flag, and re-enables the Waffle dustbin
                        // collider. It does not call SwitchOffBoardingAndStartLevel.
                        disableTimer = false;
                        instance.onBoardingPlaying = false;
                        Global.isLevel_5_OnboardingInWaffleStreetDone = true;
                        WaffleKitchenManager.instance.dustbin.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                break;

                // This is a two-message hand-off for level 15: the dish-ready notice leads to the
                // plate tap prompt.
                case InGameBoardingIDs.DishReady_level15:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.DishReady_level15);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapOnPlateChuck_level15);
                    }
                }
                break;

                case InGameBoardingIDs.WelcomeToTheFloatingIslands:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.WelcomeToTheFloatingIslands);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker);
                    }
                }
                break;

            case InGameBoardingIDs.ShowIceCreamOverflowMsg:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.ShowIceCreamOverflowMsg);
                        // The melt message is shown after a 0.5 s delay through a coroutine
                        // instead of immediately. Update keeps running in the meantime.
                        StartCoroutine(DisplayOnBoardingAfterDelay(InGameBoardingIDs.ShowIceCreamMeltMsg, 0.5f));
                    }
                }
                break;

            // This chain continues from the melt message to AddSourPatch, and then to
            // PickTheSourPatch, each gated on InGameState.
            case InGameBoardingIDs.ShowIceCreamMeltMsg:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.ShowIceCreamMeltMsg);
                        DisplayInGameOnBoarding(InGameBoardingIDs.AddSourPatch);
                    }
                }
                break;

            case InGameBoardingIDs.AddSourPatch:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.AddSourPatch);
                        DisplayInGameOnBoarding(InGameBoardingIDs.PickTheSourPatch);
                    }
                }
                break;

            // This case is listed but empty, so nothing is polled for this step in Update.
            case InGameBoardingIDs.ServeIceCreamToCustomer:
                break;

            case InGameBoardingIDs.ShowFridgeOnboarding:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.ShowFridgeOnboarding);
                        // The fridge step records its flag, but leaves onBoardingPlaying and
                        // currentBoardingID unchanged.
                        Global.IsIceCreamStreetFridgeOnboardingDone = true;
                    }
                }
                break;

            // The bubble tea and boba intros each hand off to a tap prompt using the shared
            // timing-and-state test.
            case InGameBoardingIDs.LetsmakeBubbleTea:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.LetsmakeBubbleTea);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapOnLimematcha);
                    }
                }
                break;

            case InGameBoardingIDs.CustomerWantsSomeBoba:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.CustomerWantsSomeBoba);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapAndHoldOnBoba);
                    }
                }
                break;

            case InGameBoardingIDs.FirstCustomerFishAndChips:
                if (((Time.time - startTimer > onBoardingWaitTime) && Global.isTapped) || (Time.time - startTimer > maxWaitTime)) {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                        HideInGameOnBoarding(InGameBoardingIDs.FirstCustomerFishAndChips);
                        DisplayInGameOnBoarding(InGameBoardingIDs.TapOnCod);
                    }
                }
                break;

            #region Daily Quest OnBoarding Codes

            // The daily-quest panel steps ignore taps here and use only the timeout. Once
            // Time.time - startTimer passes maxWaitTime, they call OnBoardingClick, the same as a
            // click, and the four cases share this body.
            case InGameBoardingIDs.dailyQuestScroller:
                // Scaled Time.time is used, so while Time.timeScale is 0 this timeout does not
                // advance.
                if (Time.time - startTimer > maxWaitTime) {
                    DailyQuestUIHandler.Instance.OnBoardingClick();
                }
                break;

            case InGameBoardingIDs.dailyQuestRewardSection:
                if (Time.time - startTimer > maxWaitTime) {
                    DailyQuestUIHandler.Instance.OnBoardingClick();
                }
                break;

            case InGameBoardingIDs.dailyQuestGrandRewardSection:
                if (Time.time - startTimer > maxWaitTime) {
                    DailyQuestUIHandler.Instance.OnBoardingClick();
                }
                break;

            case InGameBoardingIDs.dailyQuestTimer:
                if (Time.time - startTimer > maxWaitTime) {
                    DailyQuestUIHandler.Instance.OnBoardingClick();
                }
                break;

            #endregion
        }
    }
}
