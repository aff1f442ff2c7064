/*
 * Runs the slot machine screen as one state of the menu system. OnEnter hides the city map and
 * main HUD, shows the slot UI and its own HUD, picks the background sound from the converter
 * cooldown, and lifts event overlay canvases onto the "Fortune Wheel" sorting layer. OnExit puts
 * those canvases back on "CanvasLayer" and restores the city map, the main HUD and the main music.
 * Escape presses caught in Update go through OnBack, which closes the open pop-up with the highest
 * priority and otherwise changes to the city selection state.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FreePacks {
  public GameObject freePackTaskTick;
  public GameObject freePackButton;
  public GameObject rewardInfo;
  public GameObject inactiveButton;

  public Text freePackCoinRewardText;
  public Text freePackGemRewardText;
  public Text buttonText;
  public Text inactiveFreePackCoinRewardText;
  public Text inactiveFreePackGemRewardText;
}

public class SlotMachineState : MenuState {
  public GameObject cityMapScreen;  // to be deactivated

  public GameObject slotMachineManager;
  public GameObject slotMachineUI;

  // UI Stuff
  public GameObject hUD;
  public GameObject backButton;
  public CoinToGemConverter coinToGemConverter;

  // HUD
  public Image hUDPlayerXpProgressBar;
  public Image loadingImageProgressBar;

  public Text hUDPlayerXpLevel;
  public Text hUDPlayerXpCurrentProgress;
  public Text coinText;
  public Text gemText;
  public GameObject mainHUD;
  public GameObject textPopUp;

#region New Rules Changes
  public Canvas thanksGivingEventBlackBGCanvas;
  public Canvas christmasOfferEventBlackBGCanvas;
  public Canvas chineseOfferEventBlackBGCanvas;
  public int slotMachineButtonIndex;
  public GameObject menuHUDCoinOfferTag;
  public GameObject menuHUDGemOfferTag;
#endregion New Rules Changes

  public GameObject adObjects;
  public ThanksGivingEvent thanksGivingEvent;
  public FortuneWheelManager fortuneWheelManager;

  void Awake() {
    // Starting disabled keeps Update from polling Escape until OnEnter turns the component on.
    this.enabled = false;
    this.stateID = StateID.SlotMachineState;
  }

  public override void OnEnter() {
    SoundManager.instance.StopBGSound();

    if (CoinToGemConverter.IsCoolDownPeriodOn) {
      SoundManager.instance.PlayBGSound(SoundState.PARTY_BUS_SEA_AMBIENCE);
    }
    else {
      SoundManager.instance.PlayBGSound(SoundState.BG_PARTY_SOUND);
    }

    // The checks run in priority order, so the Christmas or Chinese New Year canvas is raised only
    // when the Thanksgiving and Cyber Monday conditions fail, and at most one of the two is
    // raised. The Thanksgiving canvas is raised below in every case.
    if ((thanksGivingEvent.IsTriggerConditionReachedForThanksGivingEvent() &&
         !Global.IsThanksGivingOfferCooldownPeriodOn &&
         thanksGivingEvent.IsThanksgivingPopUpAutoShownOnce())
         || thanksGivingEvent.IsTriggerConditionReachedForCyberMondayEvent()) {
    }
    else if (ChristmasOffer.instance.GetOfferDay() != -1) {
      christmasOfferEventBlackBGCanvas.sortingLayerName = "Fortune Wheel";
      christmasOfferEventBlackBGCanvas.sortingOrder = 6;
    }
    else if (ChineseNewYearEvent.instance.GetOfferDay() != -1) {
      chineseOfferEventBlackBGCanvas.sortingLayerName = "Fortune Wheel";
      chineseOfferEventBlackBGCanvas.sortingOrder = 6;
    }
    else {
    }

    cityMapScreen.SetActive(false);
    cityMapScreen.transform.parent.gameObject.SetActive(false);
    thanksGivingEventBlackBGCanvas.sortingLayerName = "Fortune Wheel";
    thanksGivingEventBlackBGCanvas.sortingOrder = 6;
    // The loading screen gets order 60 and the overlays get 6 on the same layer, so the loading
    // screen draws above them.
    thanksGivingEvent.loadingScreen.GetComponent<Canvas>().sortingLayerName =
        "Fortune Wheel";
    thanksGivingEvent.loadingScreen.GetComponent<Canvas>().sortingOrder = 60;
    AdManager.instance.CheckAdStatus(AdPlacement.Free_Spin);
    // Enabling here lets Update handle Escape while this state is active.
    this.enabled = true;
    slotMachineUI.SetActive(true);
    hUD.SetActive(true);

    // The back button is shown only after party bus onboarding; OnExit hides it under the same
    // flag.
    if (Global.IsPartyBusOnBoardingDone) {
      backButton.SetActive(true);
    }

    UpdateHUD();

    // Main HUD is different than HUD
    mainHUD.SetActive(false);

    coinToGemConverter.OnEnableCustom();
  }

  public override void OnExit() {
    // All three overlay canvases are reset to order 55 and the loading screen to 70, including any
    // canvas that OnEnter left unchanged.
    thanksGivingEventBlackBGCanvas.sortingLayerName = "CanvasLayer";
    thanksGivingEventBlackBGCanvas.sortingOrder = 55;
    thanksGivingEvent.loadingScreen.GetComponent<Canvas>().sortingLayerName =
        "CanvasLayer";
    thanksGivingEvent.loadingScreen.GetComponent<Canvas>().sortingOrder = 70;

    christmasOfferEventBlackBGCanvas.sortingLayerName = "CanvasLayer";
    christmasOfferEventBlackBGCanvas.sortingOrder = 55;

    chineseOfferEventBlackBGCanvas.sortingLayerName = "CanvasLayer";
    chineseOfferEventBlackBGCanvas.sortingOrder = 55;

    cityMapScreen.SetActive(true);
    cityMapScreen.transform.parent.gameObject.SetActive(true);
    this.enabled = false;
    slotMachineUI.SetActive(false);
    hUD.SetActive(false);

    if (Global.IsPartyBusOnBoardingDone) {
      backButton.SetActive(false);
    }

    mainHUD.SetActive(true);

    // The text pop-up is closed on leaving so it does not stay visible over the city map.
    if (textPopUp.activeSelf) {
      textPopUp.SetActive(false);
    }

    coinToGemConverter.OnExitCustom();

    // The party bus sound is stopped before the main music starts, reversing the sound chosen in
    // OnEnter.
    SoundManager.instance.StopPartyBusBG();
    SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
  }

  public void CloseErrorPopUp() {
    // Hides the converter error pop-up and sets its canvas order back to 61.
    if (coinToGemConverter.errorPopUp.activeSelf &&
        coinToGemConverter.errorPopUp != null) {
      coinToGemConverter.errorPopUp.SetActive(false);
      coinToGemConverter.errorPopUp.GetComponent<Canvas>().sortingOrder = 61;
    }
  }

  public override void OnBack() {
    // When the mini store exists, an open notification pop-up is closed first, then an open mini
    // store. Each of these uses up the back press.
    if (MiniStoreScript.instance != null) {
      if (MainMenuState.instance.notificationPopUp.activeSelf) {
        MainMenuState.instance.DisableNotificationPopUp();
        return;
      }
      else if (MiniStoreScript.instance.transform.GetChild(0).gameObject
                   .activeSelf) {
        MiniStoreScript.instance.DisableMiniStore(false);
        return;
      }
    }

    // Until party bus onboarding is done, and while onboarding plays, back presses are ignored
    // beyond the mini store cases above.
    if (Global.IsPartyBusOnBoardingDone == false) {
      return;
    }

    if (OnBoarding.instance.onBoardingPlaying) {
      return;
    }

    // Closes one pop-up per press, in the order error, text, Thanksgiving, Cyber Monday; only when
    // none is open does the state change.
    if (coinToGemConverter.errorPopUp.activeSelf) {
      CloseErrorPopUp();
    }
    else if (textPopUp.activeSelf) {
      OnCloseTextPopUp();
    }
    else if (InAppPurchaseScript.instance.thanksGivingEvent
                 .thanksGivingOfferPopUp.activeSelf) {
      InAppPurchaseScript.instance.thanksGivingEvent
          .DisableThanksGivingPopUp();
    }
    else if (InAppPurchaseScript.instance.thanksGivingEvent
                 .cyberMondayOfferPopUp.activeSelf) {
      InAppPurchaseScript.instance.thanksGivingEvent.DisableCyberMondayPopUp();
    }
    else {
      // For Dailly Quest OnBoarding pop up.
      // After PartyBusInfo OnBoarding dialog.
      if (Global.IsPartyBusInfoOnBoardingDone &&
          !Global.isDailyQuestGeneralOnBoardingDone) {
        DailyQuestUIHandler.Instance.ShowOnBoardingForDailyQuest();
      }

      SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
      Debug.Log("CitySelection State");
      MenuSystem.instance.changeState(StateID.CitySelectionState, true);
    }
  }

  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      // The converter info pop-up is handled here, ahead of OnBack's own chain.
      if (coinToGemConverter.infoPopUp.activeSelf) {
        coinToGemConverter.CloseInfoPopUp();
      }
      else {
        OnBack();
      }
    }
  }

  public void UpdateHUD() {
    // Fill ratio of XP toward the target; for example 50 XP of 200 gives 0.25. The float cast
    // keeps the division from truncating.
    float playerXPBarFilledAmount =
        PlayerExperience.PX / (float)PlayerExperience.Target;
    hUDPlayerXpProgressBar.fillAmount = playerXPBarFilledAmount;
    hUDPlayerXpLevel.text = string.Empty + PlayerExperience.PL;

    hUDPlayerXpCurrentProgress.text = PlayerExperience.PX +
                                      " / " + PlayerExperience.Target;
    // Adding to string.Empty converts the numbers to text.
    coinText.text = string.Empty + GameManager.TC;
    gemText.text = string.Empty + GameManager.TG;

    // Main HUD fields
    MainMenuState.instance.UpdateTreasury();
  }

  /// <summary>
  /// Refreshes only the coin and gem labels, unlike UpdateHUD, which also redraws XP and the main
  /// treasury.
  /// </summary>
  public void UpdateCoinsAndGemsInSlotMachineHUD() {
    coinText.text = string.Empty + GameManager.TC;
    gemText.text = string.Empty + GameManager.TG;

    if ((thanksGivingEvent
             .IsTriggerConditionReachedForThanksGivingEvent() &&
         !Global.IsThanksGivingOfferCooldownPeriodOn &&
         thanksGivingEvent
             .IsThanksgivingPopUpAutoShownOnce()) ||
        (thanksGivingEvent
             .IsTriggerConditionReachedForCyberMondayEvent())) {
    }
    else if (ChristmasOffer.instance.GetOfferDay() != -1) {
    }
    else if (ChineseNewYearEvent.instance.GetOfferDay() != -1) {
    }
  }

  public void OnClickStoreState() {
    // Does nothing while the converter is on its first run or onboarding plays.
    if (CoinToGemConverter.IsGoingFirstTime == false &&
        OnBoarding.instance.onBoardingPlaying == false) {
      if (textPopUp.activeSelf) {
        // With the text pop-up open, in-app option 0 is chosen before going to the store.
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickChooseInApp(0);
      }

      // The pitch flag is set to true before the state change, so the store sees true. The chain
      // below then leaves it true only while an event or offer is active and clears it otherwise.
      MainMenuState.instance.isNotEnoughCurrencyPitch = true;
      MenuSystem.instance.changeState(StateID.StoreMenuState, true);

      if (MainMenuState.instance.thanksGivingEvent
              .IsTriggerConditionReachedForThanksGivingEvent() ==
          true) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
      }
      else if (MainMenuState.instance.thanksGivingEvent
                   .IsTriggerConditionReachedForCyberMondayEvent() == true) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
      }
      else if (ChristmasOffer.instance.GetOfferDay() != -1) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
      }
      else if (ChineseNewYearEvent.instance.GetOfferDay() != -1) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
      }
      else {
        MainMenuState.instance.isNotEnoughCurrencyPitch = false;
      }
    }
  }

  public void OnCloseTextPopUp() {
    // Called also from Back Button
    if (textPopUp.activeSelf) {
      SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
      textPopUp.SetActive(false);

      if (MainMenuState.instance.thanksGivingEvent
              .IsTriggerConditionReachedForThanksGivingEvent() &&
          !Global.IsThanksGivingOfferCooldownPeriodOn) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        MainMenuState.instance.thanksGivingEvent
            .DisplayThanksGivingPopUp();
      }
      else if (MainMenuState.instance.thanksGivingEvent
                   .IsTriggerConditionReachedForCyberMondayEvent()) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        MainMenuState.instance.thanksGivingEvent
            .DisplayCyberMondayPopUp();
      }
      else if (ChristmasOffer.instance.GetOfferDay() != -1) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        ChristmasOffer.instance.DisplayChristmasOfferPopUp();
      }
      else if (ChineseNewYearEvent.instance.GetOfferDay() != -1) {
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        ChineseNewYearEvent.instance.DisplayChineseOfferPopUp();
      }
      else {
        // With no offer active the pitch flag is cleared.
        MainMenuState.instance.isNotEnoughCurrencyPitch = false;
      }
    }
  }
}
