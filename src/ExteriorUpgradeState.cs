/*
 * Runs the per-city exterior upgrade menu. Each entry of
 * UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade is mirrored onto the card
 * at the same index in exteriorUpgradeDetails[0].exteriorUpgradeItems, and the player can select,
 * inspect, buy or speed up an item. OnEnter rebuilds every card, restores the last selection and,
 * in city 0 before onboarding is done, runs a scripted scroll tour; OnExit hides everything again.
 * The itemSelected index (-1 for none) ties selection, the info popup, buying and instant install
 * together, and is also passed to AdManager. Purchases spend the GameManager currency totals,
 * start the install timer in UpgradeManager, save the item and report analytics and achievements.
 */
using System;
using System.Collections;
using ArabicSupport;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MenuState that the menu system switches to with StateID.ExteriorUpgradeState. The component
/// stays disabled while the state is inactive, so Update, which handles Escape and the tutorial
/// timer mirror, only runs between OnEnter and OnExit.
/// </summary>
public class ExteriorUpgradeState : MenuState
{
	/// <summary>
	/// Backing field for instance. Awake claims it for the first component that wakes, and the
	/// getter falls back to a scene search while it is still null.
	/// </summary>
	private static ExteriorUpgradeState _instance;
    
	public GameObject exteriorUpgradeScreen;
    
	public GameObject infoPopUp;
    
	public GameObject infoContent;
    
	public GameObject exteriorUpgradePerCity;
    
	public GameObject gridPos;
    
	/// <summary>
	/// Shown by OnClickBuyItem after a failed purchase and hidden again by OnStoreClick once the
	/// store opens.
	/// </summary>
	[Tooltip("Display OK button when money not sufficient in order to go to store")]
	public GameObject storeOkButton;

	[Tooltip("Exterior Upgrade items")]
	public ExteriorUpgradeDetails[] exteriorUpgradeDetails;

	[Tooltip("Shadow for NotIce")]
	public ExteriorShadowUI exteriorShadowUI;

	[Tooltip("Exterior Tutorial Item")]
	public ExteriorUpgradeItemsUI tutorialItem;

	[Tooltip("Exterior infoItem")]
	public ExteriorUpgradeItemInfo itemInfo;

	[Tooltip("alpha value for disabled,Enabled, shadow item")]
	public float[] alphaValue;

    [Tooltip("Exterior upgrade Screen Scroll")]
	public ScrollRect screenScroll;
    
	[Tooltip("Exterior tutorial screen Tour for OnBoarding time")]
	public float tourTime;
    
	/// <summary>
	/// Target position for the XP particles that OnClickBuyItem spawns.
	/// </summary>
	public Transform xpBarPosition;

	public ParticleSystem upgradeParticleEffect;

	/// <summary>
	/// Turned off in OnEnter for the onboarding tour and turned back on when ScreenTour finishes.
	/// </summary>
	public Button nextButton;
    
	/// <summary>
	/// Set the first time OnEnter runs. The screen-shown analytics event is therefore sent once per
	/// lifetime of this component, not on every visit.
	/// </summary>
	private bool isExteriorScreenShownFired;
   
	/// <summary>
	/// Index of the selected card, or -1 for none. It keeps its value through OnExit, so OnEnter
	/// can reselect the same card when the player comes back.
	/// </summary>
	private int itemSelected = -1;
   
	/// <summary>
	/// Last index passed to UpdateExteriorItem. SetShadowForExterior reads its upgrade data from
	/// this index while it switches on itemSelected.
	/// </summary>
	private int currentIndex;
    
	/// <summary>
	/// Per-card names for analytics, rebuilt on every OnEnter with duplicates numbered so that each
	/// entry is distinct.
	/// </summary>
	public string[] itemNameForAnalytics;
    
	/// <summary>
	/// Returns the cached component and searches the scene when no component has registered yet. If
	/// none exists, the result stays null and the search repeats on the next read.
	/// </summary>
	public static ExteriorUpgradeState instance
	{
		get
		{
			if (_instance == null)
				
				_instance = FindObjectOfType<ExteriorUpgradeState>();
			
			return _instance;
		}
	}

    /// <summary>
    ///  Sets up the instance and the state id, and counts the owned speakers.
    /// </summary>
    private void Awake()
    {
        // Keeps the first component as the instance; a later one leaves the field unchanged.
        if (_instance == null)
        {
            _instance = this;
        }

        // Starts disabled so that Update does nothing until OnEnter turns the state on.
        enabled = false;
        
        stateID = StateID.ExteriorUpgradeState;

        // The speaker count is computed here once, before any menu is shown. Purchases made later
        // on this screen do not recount it.
        CheckForSpeakersUnlocked();
    }
    
    /// <summary>
    /// when Enter the exterior upgrade screen 
    /// </summary>
    public override void OnEnter()
    {
        SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
        // Stops the platform activity indicator in case the state that led here started one.
        Handheld.StopActivityIndicator();

        Global.LatestPlayedCityID = Global.cityID;

        // Enabling the component lets Update start handling Escape and the tutorial timer mirror.
        enabled = true;
        
        exteriorUpgradeScreen.transform.parent.gameObject.SetActive(true);
        exteriorUpgradeScreen.SetActive(true);
        exteriorUpgradePerCity.SetActive(true);

        // Resets every card to its unselected look before any data is written, so nothing stays
        // highlighted from an earlier visit or another city.
        DeselectAllItems();

        // City-specific sprites are swapped in first, so the card refreshes below pick up the new
        // itemSprite entries.
        AssignSprites();
        
        CustSupport.SavePlayerLostData();

        // Writes names, level indicators, sprites, costs and timer states into every card from the
        // current city's data.
        SetExteriorItemUpgradeValues();

        // if player has back to ui and then come back set the selected item
        if (itemSelected != -1)
        {
            // OnClickItemSelect returns early during a pending level-up or onboarding. In those
            // cases the kept selection is not redrawn here.
            OnClickItemSelect(itemSelected);
        }
        
        
        //Analytics
        if (backID == StateID.CitySelectionState)
        {
            // backID is the state that opened this one. Only the city selection path sets
            // nextAction and sends the location stat event.
            Global.invokedFromState = "CitySelectionScreen";
            Global.nextAction = "GoToExteriorUpgrades";
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.location_stat_screen_shown);
        }
        else if (backID == StateID.LevelSelectionState)
        {
            Global.invokedFromState = "LevelSelectionScreen";
        }
        else if (backID == StateID.UpgradeMenuState)
        {
            Global.invokedFromState = "KitchenUpgradeScreen";
        }
		else if (backID == StateID.CitySelectionState)
        {
            Global.invokedFromState = "LocationStatScreen";
        }

        if (!isExteriorScreenShownFired)
        {
            // The flag is set before sending, so the event goes out once even if OnEnter runs
            // again.
            isExteriorScreenShownFired = true;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.exterior_upgrade_screen_shown);
        }
        
        //On boarding
        if (Global.isExteriorUpgradeOnBoardingDone == false)
        {
            // The scripted tutorial only runs in city 0. In other cities, nothing happens here
            // while onboarding is still unfinished.
            if (Global.cityID == 0)
            {
                // Scrolling, back navigation and the next button are locked so the player can only
                // follow the tutorial; ScreenTour unlocks all three at its end.
                screenScroll.enabled = false;

                if (OnBoarding.instance.onBoardingPlaying == false)
                {
                    OnBoarding.instance.onBoardingPlaying = true;
                }

                // Shows the buy prompt after one second. ScreenTour waits until that onboarding is
                // no longer playing before it slides the grid.
                StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.buyExteriorUpgrades, 1.0f));
                MenuSystem.isBackDisabled = true;
                nextButton.enabled = false;

                StartCoroutine(ScreenTour());
            }
        }
        else
        {
            if (Global.cityID == 0)
            {
                // Puts the grid back at x = 0, undoing the offset the tour leaves behind, since
                // the tour ends at x = -165.2.
                gridPos.transform.localPosition = new Vector3(0, gridPos.transform.localPosition.y, gridPos.transform.localPosition.z);
            }

            // if player level up then display it
            if (Global.isPlayerLevelUp == true && OnBoarding.instance.onBoardingPlaying == false)
            {
                // Level-up display is held back while onboarding plays, so it cannot cover a
                // tutorial step.
                StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
            }
        }
       
        // Refreshes every card again through the city-parameter variant, using the card count of
        // detail 0 as the bound.
        int length = exteriorUpgradeDetails[0].exteriorUpgradeItems.Length;

        for (int i = 0; i < length; i++)
        {
            UpdateExteriorItemForAllCities(Global.cityID, i);
        }
        // For Analytics
        bool isSameItem = false;
        // Analytics names are taken from the card names, which the refreshes above have just set
        // to the upgrade names.
        itemNameForAnalytics = new string[exteriorUpgradeDetails[0].exteriorUpgradeItems.Length];
        

        for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
        {
            itemNameForAnalytics[i] = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].name;
        }
        // Numbers repeated names in place. For example, ["bench", "lamp", "bench", "bench"]
        // becomes ["bench1", "lamp", "bench2", "bench3"]: the first pass renames the later copies
        // and then gives the first one suffix 1.
        for (int i = 0; i < itemNameForAnalytics.Length; i++)
        {
            isSameItem = false;
            int count = 1;
            for (int j = i + 1; j < itemNameForAnalytics.Length; j++)
            {
                if (itemNameForAnalytics[i].Equals(itemNameForAnalytics[j]))
                {
                    count++;
                    // count starts at 1 for the name at i, so later copies are numbered from 2
                    // upward in order.
                    itemNameForAnalytics[j] = itemNameForAnalytics[j] + "" + count;
                    isSameItem = true;
                }
            }

            if (isSameItem == true)
            {
                // A name gets suffix 1 only when a later duplicate was found; names that are
                // already unique stay as they are.
                itemNameForAnalytics[i] = itemNameForAnalytics[i] + "1";
            }
        }
    }
    
    /// <summary>
    /// when Exit the Exterior upgrade screen 
    /// </summary>
    public override void OnExit()
    {
        // Disabling the component stops Update, so Escape no longer reaches OnBack while another
        // state is active.
        enabled = false;
        exteriorUpgradeScreen.transform.parent.gameObject.SetActive(false);
        exteriorUpgradeScreen.SetActive(false);
        exteriorUpgradePerCity.SetActive(false);
        // Hides the purchase particle so it does not carry over to the next screen.
        upgradeParticleEffect.gameObject.SetActive(false);

		// The timer particle belongs to AdManager and may be unassigned, hence the null check.
		if (AdManager.instance.timerParticleForExterior != null)
		{AdManager.instance.timerParticleForExterior.SetActive(false);}
    }

    /// <summary>
    /// when back button pressed go to the level selection state
    /// </summary>
    public override void OnBack()
    {
        // During onboarding, Back only counts as a tap for the current onboarding step and does
        // nothing else.
        if (OnBoarding.instance.onBoardingPlaying == true)
        {
            Global.isTapped = true;
            return;
        }
        
        // Set while the city 0 tour is locked; ScreenTour clears it at the end.
        if (MenuSystem.isBackDisabled == true)
        {
            return;
        }

	// Popups close one per press, topmost first. A notification above the mini store closes before
	// the mini store itself, and each closes and returns.
	if(MiniStoreScript.instance != null)
	{
		if(MainMenuState.instance.notificationPopUp.activeSelf == true)
		{
			MainMenuState.instance.DisableNotificationPopUp();
			return;
		}

		// The mini store counts as open when its first child is active.
		if(MiniStoreScript.instance.transform.GetChild(0).gameObject.activeSelf == true)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
			MiniStoreScript.instance.DisableMiniStore(false);
			return;
		}
	}
	
	// The next-ad popup closes alone on this press; every link in the chain is null-checked first.
	if (AdManager.instance != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup.activeSelf == true)
	{
		AdManager.instance.DisableCapTVAdPopup();
		return;
	}
	
    // The offer popup may sit under a notification. The notification closes first, and the offer
    // closes on the next press.
    if (ChineseNewYearEvent.instance.chineseOfferPopUp.activeSelf == true)
    {
		if(MainMenuState.instance.notificationPopUp.activeSelf == true)
		{
			MainMenuState.instance.DisableNotificationPopUp();
			return;
		}
		ChineseNewYearEvent.instance.DisableChineseOfferPopUp(false);
		return;
    }
	
	
	// A pending or visible level-up screen is dismissed before any other popup is considered.
	if ((Global.isPlayerLevelUp && OnBoarding.instance.onBoardingPlaying == false) || (MainMenuState.instance.playerLevelUpScreen.activeSelf ||
	    MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf))
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		MenuSystem.instance.GetComponent<MainMenuState>().DisableLevelUpScreen();
	}
	else if (MainMenuState.instance.notificationPopUp.activeSelf)
	{
		MainMenuState.instance.DisableNotificationPopUp();
	}
	else if (MainMenuState.instance.textPopUp.activeSelf)
	{
		MainMenuState.instance.DisableTextPopUp();
	}
	else if (infoPopUp.activeSelf)
	{
		// Goes through the same handler as the close button, including its level-up guard and
		// particle stop.
		OnClickItemInfoClose();
	}
	else if (InAppPurchaseScript.instance.thanksGivingEvent.thanksGivingOfferPopUp.activeSelf)
	{
		InAppPurchaseScript.instance.thanksGivingEvent.DisableThanksGivingPopUp();
	}
	else if (InAppPurchaseScript.instance.thanksGivingEvent.cyberMondayOfferPopUp.activeSelf)
	{
		InAppPurchaseScript.instance.thanksGivingEvent.DisableCyberMondayPopUp();
	}
	else
	{
		// With nothing else open, the selection is cleared first. If any card still shows its info
		// button, the press only deselects; a press with no card showing one leaves the screen.
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		itemSelected = -1;
		
		for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
		{
			if (exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemInfoButtonObj.activeSelf)
			{
				DeselectAllItems();
				return;
			}
		}

		// Same transition to level selection as OnClickNextButton.
		MenuSystem.instance.changeState(StateID.LevelSelectionState, false);
	}
    }

    /// <summary>
    /// Used to call OnBack function when back Key pressed
    /// </summary>
    private void Update()
    {
        // On Android the hardware back button is reported as Escape, so both paths run OnBack.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }

        // Item 0 is the tutorial item. While its install runs during either delivery onboarding
        // step, its card's fill and timer text are copied every frame onto tutorialItem, so both
        // show the same countdown.
        if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[0].isUpgradeStarted == true)
        {
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.waitForExteriorItemDelivery ||
                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.instantExteriorItemDelivery)
            {
                if (OnBoarding.instance.onBoardingPlaying == true)
                {
                    tutorialItem.timeProgressBar.fillAmount =
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[0].timeProgressBar.fillAmount;
                    tutorialItem.installTimer.text =
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[0].installTimer.text;
                }
            }
        }
    }
    
    /// <summary>
    /// Used to set scroll In exterior screen after some time when OnBoarding in the exterior upgrades screen
    /// </summary>
    /// <returns></returns>
    private IEnumerator ScreenTour()
    {
        //wait until On boarding is completed
        yield return new WaitUntil(() => OnBoarding.instance.onBoardingPlaying == false);

        //Turn off on exterior items button until tour completed
        for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
        {
            // Tapping an item during the tour is blocked by disabling the Button on each card
            // image.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.GetComponent<Button>().enabled = false;
        }

        // Back stays locked during the slide. The grid then moves to x = -400 and back to -165.2,
        // each move lasting half of tourTime with snapping on, and each wait matches its tween so
        // the moves do not overlap.
        MenuSystem.isBackDisabled = true;
        
        //Screen Tour
        gridPos.transform.DOLocalMoveX(-400, tourTime / 2, true);

        yield return new WaitForSeconds(tourTime / 2);

        // The second half of the tour leaves the grid resting at x = -165.2.
        gridPos.transform.DOLocalMoveX(-165.2f, tourTime / 2, true);

        yield return new WaitForSeconds(tourTime / 2);

        //Turn on exterior items button after tour completed
        for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
        {
            // Unlocks everything that the tour and OnEnter locked: item buttons, scrolling, back
            // and the next button.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.GetComponent<Button>().enabled = true;
        }

        screenScroll.enabled = true;

        MenuSystem.isBackDisabled = false;

        nextButton.enabled = true;
        // Item 0's affordability icon is hidden, and the next onboarding step asks the player to
        // pick an item.
        exteriorUpgradeDetails[0].exteriorUpgradeItems[0].notifyIcon.SetActive(false);

        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.selectAnExteriorItem);
    }

    /// <summary>
    /// when item selected in ui from onboarding tutorial screen set tutorial icon and set the values
    /// in ui accordingly
    /// </summary>
    public void SetAndShowTutorialItem()
    {
        // The tutorial always uses item 0 of the current city and makes it the selection, so the
        // buy and install handlers act on it.
        InteriorUpgrade interiorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[0];

        itemSelected = 0;

        tutorialItem.name = interiorUpgrade.name;

        // ArabicFixer.Fix reshapes the localized Arabic name for display. A left-aligned label is
        // flipped to right alignment; other alignments stay as they are.
        if (Global.oldLanguageSelected == "Arabic")
        {
            tutorialItem.nameText.text = ArabicFixer.Fix(Localization.Get(interiorUpgrade.name), false, false);

            if (tutorialItem.nameText.alignment == TextAnchor.MiddleLeft)
            {
                tutorialItem.nameText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            tutorialItem.nameText.text = Localization.Get(interiorUpgrade.name);
        }

        // Before purchase, the card shows the costs at index 1. This matches what OnClickBuyItem
        // charges when the item is at level 0.
        if (interiorUpgrade.isUpgradeStarted == false)
        {
            Vector2 tempCoinPos;
            Vector2 tempGoldPos;

            // set coin cost in upgrade button
            if (interiorUpgrade.upgradeCostCoins[1] != 0)
            {
                tutorialItem.coinForUpgrade.gameObject.SetActive(true);
                tutorialItem.coinForUpgrade.text = interiorUpgrade.upgradeCostCoins[1].ToString();
                tutorialItem.freeTextObj.SetActive(false);
                tempGoldPos = new Vector2(42.0f, 0.0f);
            }
            else
            {
                tutorialItem.coinForUpgrade.gameObject.SetActive(false);
                tempGoldPos = new Vector2(-17.0f, 0.0f);
            }

            // set gold cost in upgrade button
            if (interiorUpgrade.upgradeCostGolds[1] != 0)
            {
                tutorialItem.goldForUpgrade.gameObject.SetActive(true);
                tutorialItem.goldForUpgrade.text = interiorUpgrade.upgradeCostGolds[1].ToString();
                tutorialItem.freeTextObj.SetActive(false);
                tempCoinPos = new Vector2(-12.7f, 0.0f);
            }
            else
            {
                tutorialItem.goldForUpgrade.gameObject.SetActive(false);
                tempCoinPos = new Vector2(-17.0f, 0.0f);
            }
            
            // When both costs are zero only the free label shows, overriding the visibility set by
            // the two checks above.
            if (interiorUpgrade.upgradeCostCoins[1] == 0 && interiorUpgrade.upgradeCostGolds[1] == 0)
            {
                tutorialItem.freeTextObj.SetActive(true);
                tutorialItem.coinForUpgrade.gameObject.SetActive(false);
                tutorialItem.goldForUpgrade.gameObject.SetActive(false);
            }

            tutorialItem.coinForUpgrade.transform.localPosition = tempCoinPos;
            tutorialItem.goldForUpgrade.transform.localPosition = tempGoldPos;

            // The buy button replaces the timer and instant-install button while the item is
            // unpaid.
            tutorialItem.upgradeButtonObj.SetActive(true);
            tutorialItem.timerObject.SetActive(false);
            tutorialItem.instantInstallButtonObj.SetActive(false);

            // Ad speed-up buttons are hidden while the item has not been bought.
            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
            }

            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
            }

            // Moves onboarding from the pick-an-item step to the purchase step.
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.selectAnExteriorItem);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.purchaseExteriorItem);
        }
        else
        {
            // Once the tutorial item is paid for, the delivery step starts. The exterior
            // onboarding also counts as done, so later OnEnter calls skip the tour.
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.waitForExteriorItemDelivery);

            //set the boolean true when exterior on boarding is done
            Global.isExteriorUpgradeOnBoardingDone = true;

            tutorialItem.upgradeButtonObj.SetActive(false);
            tutorialItem.timerObject.SetActive(true);
            // Instant install shows the gem price at index 1, matching OnClickInstantInstall for
            // an item at level 0.
            tutorialItem.instantInstallCost.text = interiorUpgrade.speedUpCostGems[1].ToString();
            tutorialItem.instantInstallButtonObj.SetActive(true);

            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
            }

            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
            }

            // Tells AdManager which card the speed-up ad is for before availability is checked
            // again.
            AdManager.itemSelectedForExterior = 0;
            AdManager.instance.CheckAdStatus(AdPlacement.Exterior_Upgrade_Speedup);
        }
    }
    
    /// <summary>
    /// Used to set exterior item values
    /// </summary>
    private void SetExteriorItemUpgradeValues()
    {
        // Each call also updates currentIndex, so after the loop it holds the last card index.
        for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
        {
            UpdateExteriorItem(i);
        }
    }
    
    /// <summary>
    /// when new item purchased in the ui set the values in the ui
    /// </summary>
    /// <param name="i">i is the index of the item</param>
    public void UpdateExteriorItem(int i)
    {
        // currentIndex must be set before SetShadowForExterior runs, because that method reads its
        // upgrade data from it.
        currentIndex = i;
        InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i];

        int itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;
        
        // The card GameObject is renamed to the upgrade name, which OnEnter then copies into
        // itemNameForAnalytics.
        exteriorUpgradeDetails[0].exteriorUpgradeItems[i].name = exteriorUpgrade.name;

        // Only cities 6 and 7 have shadow handling, and the call runs once per refreshed card.
        if (Global.cityID == 6 || Global.cityID == 7)
            SetShadowForExterior();
        // set the texts
        if (Global.oldLanguageSelected == "Arabic")
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.text = ArabicFixer.Fix(Localization.Get(exteriorUpgrade.name), false, false);

            if (exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.alignment == TextAnchor.MiddleLeft)
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.text = Localization.Get(exteriorUpgrade.name);
        }

        // Turns on one indicator per earned level, so upgradeLevelIndicator needs at least
        // upgradeLevel entries. Indicators are only switched on here, never off.
        for (int j = 0; j < itemCurrentUpgradeLevel; j++)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].upgradeLevelIndicator[j].SetActive(true);
        }

        // An item with any level gets full opacity. A level 0 item keeps the alpha that
        // DeselectAllItems or ToggleHighlightItem set.
        if (itemCurrentUpgradeLevel > 0)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        // set sprite and upgrade cost values
        if (itemCurrentUpgradeLevel < exteriorUpgrade.maxUpgradeLevel)
        {
            // Below max, the sprite is the current level's and the costs are the next level's. At
            // level 1 of 3, for example, the card shows itemSprite[1] and the costs at index 2. At
            // max it shows itemSprite[max] and leaves the cost texts untouched, so itemSprite
            // needs max + 1 entries.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSprite[itemCurrentUpgradeLevel];
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].coinForUpgrade.text = exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1].ToString();
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].goldForUpgrade.text = exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1].ToString();
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].instantInstallCost.text = exteriorUpgrade.speedUpCostGems[itemCurrentUpgradeLevel + 1].ToString();
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSprite[exteriorUpgrade.maxUpgradeLevel];
        }

        // item before upgrade, during upgrade
        if (exteriorUpgrade.isUpgradeStarted)
        {
            // While installing, the timer replaces the buy button. The instant-install button is
            // not switched on here; only ShowSelectedItem does that for the selected card.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].upgradeButtonObj.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].timerObject.SetActive(true);
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].timerObject.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].instantInstallButtonObj.SetActive(false);
        }

        // Ad speed-up buttons are hidden on every refresh; ShowSelectedItem asks AdManager again
        // when needed.
        if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
        {
            AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
        }
        
        if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
        {
            AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
        }

        // disable on boarding click input in install button in exterior item
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID ==
            InGameBoardingIDs.instantExteriorItemDelivery)
        {
            // Refreshing any card while onboarding is on the instant delivery step hides that step
            // and marks onboarding as no longer playing.
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.instantExteriorItemDelivery);
            OnBoarding.instance.onBoardingPlaying = false;
        }
    }

    /// <summary>
    /// Adjusts shadow artwork in cities 6 and 7. The switch is on itemSelected, while level and id
    /// come from the card at currentIndex, so during a refresh loop every card's data is tested
    /// against the one selected index.
    /// </summary>
    public void SetShadowForExterior()
    {
        InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[currentIndex];
        
        if (Global.cityID == 6)
        {
            switch (itemSelected)
            {
                // Cases 0, 1, 2, 3, 8 and 12 fade in the selected card's own shadow: alphaValue[1]
                // at level 1 and 0.6 at levels 2 or 3. Cases 0, 7, 9 and 13 do the same but skip
                // data whose id is one of the other three of 0, 7, 9 and 13.
                case 0:
                    if (exteriorUpgrade.id != 13 && exteriorUpgrade.id != 9 && exteriorUpgrade.id != 7)
                    {
                        if (exteriorUpgrade.upgradeLevel == 1)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                        }
                        else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                        }
                    }
                    break;
                case 1:
                    if (exteriorUpgrade.upgradeLevel == 1)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f,
                            1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f,
                            1.0f, 0.6f);
                    }
                    break;
                case 2:
                    if (exteriorUpgrade.upgradeLevel == 1)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f,
                            1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f,
                            1.0f, 0.6f);
                    }
                    break;
                case 3:
                    if (exteriorUpgrade.upgradeLevel == 1)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f,
                            1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f,
                            1.0f, 0.6f);
                    }
                    break;
                case 4:
                    // Cases 4, 5, 6, 10 and 11 change a shared shadow in exteriorShadowUI instead,
                    // in slots 0, 1, 2, 3 and 4 in that order, with the sprite chosen by level.
                    if (exteriorUpgrade.upgradeLevel == 2)
                    {
                        exteriorShadowUI.shadowImage[0].sprite = exteriorShadowUI.updatedShadowSprite[0];
                        exteriorShadowUI.shadowImage[0].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    break;
                case 5:
                    // Level 2 uses updatedShadowSprite[0] and level 3 uses updatedShadowSprite[1].
                    if (exteriorUpgrade.upgradeLevel == 2)
                    {
                        exteriorShadowUI.shadowImage[1].sprite = exteriorShadowUI.updatedShadowSprite[0];
                        exteriorShadowUI.shadowImage[1].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorShadowUI.shadowImage[1].sprite = exteriorShadowUI.updatedShadowSprite[1];
                        exteriorShadowUI.shadowImage[1].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    break;
                case 6:
                    if (exteriorUpgrade.upgradeLevel == 2)
                    {
                        exteriorShadowUI.shadowImage[2].sprite = exteriorShadowUI.updatedShadowSprite[0];
                        exteriorShadowUI.shadowImage[2].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    break;
                case 7:
                    // Skips data whose id is 13, 9 or 0, the other three ids of this group.
                    if (exteriorUpgrade.id != 13 && exteriorUpgrade.id != 9 && exteriorUpgrade.id != 0)
                    {
                        if (exteriorUpgrade.upgradeLevel == 1)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                        }
                        else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                        }
                    }
                    break;
                case 8:
                    if (exteriorUpgrade.upgradeLevel == 1)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    }
                    break;
                case 9:
                    if (exteriorUpgrade.id != 13 && exteriorUpgrade.id != 0 && exteriorUpgrade.id != 7)
                    {
                        if (exteriorUpgrade.upgradeLevel == 1)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                        }
                        else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                        }
                    }
                    break;
                case 10:
                    // Levels 1 and 2 share updatedShadowSprite[2]; level 3 uses
                    // updatedShadowSprite[3].
                    if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 1)
                    {
                        exteriorShadowUI.shadowImage[3].sprite = exteriorShadowUI.updatedShadowSprite[2];
                        exteriorShadowUI.shadowImage[3].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorShadowUI.shadowImage[3].sprite = exteriorShadowUI.updatedShadowSprite[3];
                        exteriorShadowUI.shadowImage[3].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    break;
                case 11:
                    // Only level 2 changes slot 4, to updatedShadowSprite[4].
                    if (exteriorUpgrade.upgradeLevel == 2)
                    {
                        exteriorShadowUI.shadowImage[4].sprite = exteriorShadowUI.updatedShadowSprite[4];
                        exteriorShadowUI.shadowImage[4].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    break;
                case 12:
                    if (exteriorUpgrade.upgradeLevel == 1)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    }
                    break;
                case 13:
                    if (exteriorUpgrade.id != 0 && exteriorUpgrade.id != 9 && exteriorUpgrade.id != 7)
                    {
                        if (exteriorUpgrade.upgradeLevel == 1)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                        }
                        else if (exteriorUpgrade.upgradeLevel == 2 || exteriorUpgrade.upgradeLevel == 3)
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                        }
                    }
                    break;
                // Index 14 and any index not listed, including -1, leave every shadow unchanged in
                // city 6.
                case 14:
                    break;
            }
        }
        else if (Global.cityID == 7)
        {
            switch (itemSelected)
            {
                // With nothing selected, item 9's shadow sprite is set from item 9's own level,
                // whatever currentIndex is. For example, level 2 picks updatedShadowImage[2], so
                // that array needs an entry for each level from 0 to max.
                case -1:
                    InteriorUpgrade ex = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[9];
                    exteriorUpgradeDetails[0].exteriorUpgradeItems[9].shadowImage.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[9].updatedShadowImage[ex.upgradeLevel];
                    break;
                case 9:
                    // When item 9 is selected, only the refresh of the card whose data has id 9
                    // updates its shadow sprite and sets its alpha to alphaValue[1]. The level
                    // test passes for any non-negative level.
                    if (exteriorUpgrade.id == 9 && exteriorUpgrade.upgradeLevel > -1)
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].updatedShadowImage[exteriorUpgrade.upgradeLevel];
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].shadowImage.color = new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
                    }
                    break;
            }
        }
    }
    
    /// <summary>
    /// when item clicked select it
    /// </summary>
    /// <param name="itemIndex">index of the items</param>
    public void OnClickItemSelect(int itemIndex)
    {
        // Selection is refused while a level-up is pending, with the disabled tap sound, and
        // silently while onboarding plays.
        if (Global.isPlayerLevelUp == true)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        if (OnBoarding.instance.onBoardingPlaying == true)
        {
            return;
        }

        // itemSelected is set first; DeselectAllItems does not read it, and ShowSelectedItem then
        // draws the card at that index.
        itemSelected = itemIndex;
        DeselectAllItems();
        ShowSelectedItem();
    }
    
    /// <summary>
    /// when item clicked show the button below the selected item
    /// </summary>
    public void ShowSelectedItem()
    {
        // Nothing to draw when no card is selected.
        if (itemSelected == -1) return;

        // AdManager learns which card a speed-up ad would apply to.
        AdManager.itemSelectedForExterior = itemSelected;

        if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
        {
            AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
        }
        
        if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
        {
            AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
        }

        // item selected
        InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected];
        int itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;

        // item selected
        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].nameText.gameObject.SetActive(true);
        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].notifyIcon.SetActive(false);
        
        // Level 0 items are highlighted by raising their alpha; bought items already show at full
        // alpha.
        if (itemCurrentUpgradeLevel < 1)
        {
            ToggleHighlightItem(itemSelected, true);
        }

        Vector2 infoButtonPos = new Vector2(0.0f, 0.0f);

        if (itemCurrentUpgradeLevel < exteriorUpgrade.maxUpgradeLevel)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].upgradeMaxedOut.SetActive(false);

            // Cost labels are laid out from the next level's prices. With both nonzero, coin goes
            // to x = -12.7 and gold to x = 42. A coin-only cost puts coin at x = 17, a gold-only
            // cost puts gold at x = 17, and with both zero both are hidden and the free label
            // shows.
            Vector2 tempCoinPos;
            Vector2 tempGoldPos;

            // set coin cost in upgrade button
            if (exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1] != 0)
            {
                // Only visibility and position are set here; the cost texts come from
                // UpdateExteriorItem.
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].freeTextObj.gameObject.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].coinForUpgrade.gameObject.SetActive(true);
                tempGoldPos = new Vector2(42.0f, 0.0f);
            }
            else
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].coinForUpgrade.gameObject.SetActive(false);
                tempGoldPos = new Vector2(17.0f, 0.0f);
            }
            
            // set gold cost in upgrade button
            if (exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1] != 0)
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].freeTextObj.gameObject.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].goldForUpgrade.gameObject.SetActive(true);
                tempCoinPos = new Vector2(-12.7f, 0.0f);
            }
            else
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].goldForUpgrade.gameObject.SetActive(false);
                tempCoinPos = new Vector2(17.0f, 0.0f);
            }

            if (exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1] == 0 && exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1] == 0)
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].coinForUpgrade.gameObject.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].goldForUpgrade.gameObject.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].freeTextObj.gameObject.SetActive(true);
            }

            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].coinForUpgrade.transform.localPosition = tempCoinPos;
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].goldForUpgrade.transform.localPosition = tempGoldPos;

            // An installing item shows its timer and instant-install button, and AdManager
            // re-checks the speed-up ad for itemSelectedForExterior.
            if (exteriorUpgrade.isUpgradeStarted)
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].upgradeButtonObj.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].timerObject.SetActive(true);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].instantInstallButtonObj.SetActive(true);

                AdManager.instance.CheckAdStatus(AdPlacement.Exterior_Upgrade_Speedup);
            }
            else
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].upgradeButtonObj.SetActive(true);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].timerObject.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].instantInstallButtonObj.SetActive(false);

                if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
                {
                    AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
                }
                
                if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
                {
                    AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
                }
            }

            // City 9 places the info button at x = 70.1 instead of 88.7; a maxed item centres it
            // at x = 0, always at y = -27.
            if (Global.cityID == 9)
            {
                infoButtonPos = new Vector2(70.1f, -27f);
            }
            else
            {
                infoButtonPos = new Vector2(88.7f, -27f);
            }
            
        }
        else
        {
            // A maxed item shows only the maxed marker; buy, timer, install and ad buttons are all
            // hidden.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].upgradeMaxedOut.SetActive(true);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].upgradeButtonObj.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].timerObject.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].instantInstallButtonObj.SetActive(false);

            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
            }
            
            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
            }

            infoButtonPos = new Vector2(0.0f, -27f);
        }

        // The info button is shown only on the selected card, which OnBack uses to tell whether
        // anything is selected.
        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].itemInfoButtonObj.SetActive(true);
        exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].itemInfoButtonObj.transform.localPosition = infoButtonPos;
    }
    
    /// <summary>
    /// when click on background (not interactive or buttons) to deselet the item
    /// </summary>
    public void DeselectAllItems()
    {
        // Loops over every card. Level 0 cards are dimmed through ToggleHighlightItem, which in
        // city 6 also restores the shared shadows.
        for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
        {
            if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeLevel < 1)
            {
                ToggleHighlightItem(i, false);
            }
            else
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].notifyIcon.SetActive(false);
            }

            // set name, upgrade costs, install cost, timer off
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.gameObject.SetActive(false);
            // Hiding the info button on every card is what lets OnBack leave the screen on its
            // next press.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemInfoButtonObj.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].upgradeMaxedOut.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].upgradeButtonObj.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].instantInstallButtonObj.SetActive(false);
            
            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
            }
            
            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
            }

            // Level and max are read again for the notify rule below.
            int itemCurrentUpgradeLevel =
                UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeLevel;
            int itemMaxUpgradeLevel =
                UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].maxUpgradeLevel;

            // Installing items never show the notify icon.
            if (UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].isUpgradeStarted)
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].notifyIcon.SetActive(false);
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].timerObject.SetActive(true);
            }
            else
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].timerObject.SetActive(false);

                // For idle items below max, the notify icon shows whether GameManager.TC and
                // GameManager.TG both cover the next level. For example, TC 500 and TG 3 against
                // costs 400 and 5 leave it off. Maxed items with a level keep the icon off from
                // the earlier branch.
                if (itemCurrentUpgradeLevel < itemMaxUpgradeLevel)
                {
                    if (GameManager.TC >= UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeCostCoins[itemCurrentUpgradeLevel + 1] && 
                        GameManager.TG >= UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeCostGolds[itemCurrentUpgradeLevel + 1])
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[i].notifyIcon.SetActive(true);
                    }
                    else
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[i].notifyIcon.SetActive(false);
                    }
                }
            }

            // Any deselect also closes the info popup and clears its level indicators.
            if (infoPopUp.activeSelf == true)
            {
                infoPopUp.SetActive(false);
            }

            // set upgrade level indicator off
            for (int j = 0; j < itemInfo.upgradeLevelIndicator.Length; j++)
            {
                itemInfo.upgradeLevelIndicator[j].SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Used to toggle the Highlight Of selected Item
    /// </summary>
    /// <param name="itemIndex">index</param>
    /// <param name="isHighlight">To check it is highlight or not</param>
    private void ToggleHighlightItem(int itemIndex, bool isHighlight)
    {
        // Highlighting sets the image alpha to alphaValue[1], and unhighlighting sets it to
        // alphaValue[0]. In city 6 the shared shadow tied to the item's upgrade id moves the other
        // way: alphaValue[0] while highlighted and alphaValue[2] otherwise.
        if (isHighlight)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemIndex].itemImage.color =
                new Color(1.0f, 1.0f, 1.0f, alphaValue[1]);
            
            if (Global.cityID == 6)
            {
                InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemIndex];
                // Ids 6, 4, 5, 10 and 11 own shadow slots 2, 0, 1, 3 and 4; other ids have no
                // shared shadow.
                if (exteriorUpgrade.id == 6)
                {
                    exteriorShadowUI.shadowImage[2].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[0]);
                }
                else if (exteriorUpgrade.id == 4)
                {
                    exteriorShadowUI.shadowImage[0].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[0]);
                }
                else if (exteriorUpgrade.id == 5)
                {
                    exteriorShadowUI.shadowImage[1].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[0]);
                }
                else if (exteriorUpgrade.id == 10)
                {
                    exteriorShadowUI.shadowImage[3].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[0]);
                }
                else if (exteriorUpgrade.id == 11)
                {
                    exteriorShadowUI.shadowImage[4].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[0]);
                }
            }
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemIndex].itemImage.color =
                new Color(1.0f, 1.0f, 1.0f, alphaValue[0]);

            if (Global.cityID == 6)
            {
                InteriorUpgrade exteriorUpgrade =  UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemIndex];
            
                if (exteriorUpgrade.id == 6)
                {
                    exteriorShadowUI.shadowImage[2].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[2]);
                }
                else if (exteriorUpgrade.id == 4)
                {
                    exteriorShadowUI.shadowImage[0].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[2]);
                }
                else if (exteriorUpgrade.id == 5)
                {
                    exteriorShadowUI.shadowImage[1].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[2]);
                }
                else if (exteriorUpgrade.id == 10)
                {
                    exteriorShadowUI.shadowImage[3].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[2]);
                }
                else if (exteriorUpgrade.id == 11)
                {
                    exteriorShadowUI.shadowImage[4].color = new Color(1.0f, 1.0f, 1.0f, alphaValue[2]);
                }
            }
           
        }
    }

    /// <summary>
    /// fill the timer in info popup when the popup is opened
    /// </summary>
    public void UpdateInfoPopUpTimerBar()
    {
        // Copies the selected card's running progress into the popup. The -1 check comes first, so
        // no selection never indexes the data. Idle items leave the popup bar untouched.
        if (itemSelected != -1 && UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].isUpgradeStarted)
        {
            itemInfo.timeProgress.fillAmount = exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].timeProgressBar.fillAmount;
            itemInfo.installTimer.text = exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].installTimer.text;
        }
    }
    
    /// <summary>
    /// when info button clicked open the item info popup
    /// </summary>
    public void OnClickInfoButton()
    {
        // Opening the popup is refused during a pending level-up and silently during onboarding.
        if (Global.isPlayerLevelUp == true)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        if (OnBoarding.instance.onBoardingPlaying == true)
        {
            return;
        }

        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

        // The popup is activated before the tween, so its content scales up from zero over 0.25
        // seconds with a spring ease. UpdateItemInfo then fills it.
        infoPopUp.SetActive(true);
        iTween.ScaleFrom(infoContent, iTween.Hash("scale", Vector3.zero, "time", 0.25, "easeType", "spring"));
        UpdateItemInfo();
    }

    /// <summary>
    /// update item values in popup
    /// </summary>
    public void UpdateItemInfo()
    {
        // The popup cannot describe anything without a selection.
        if (itemSelected == -1) return;

        // Runs before the bar fills below read UpgradeManager's progress fields for the selected
        // index.
        UpgradeManager.CalculateNextUpgradeValue(itemSelected);

        InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected];
        int itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;
        
        if (Global.oldLanguageSelected == "Arabic")
        {
            itemInfo.itemName.text = ArabicFixer.Fix(Localization.Get(exteriorUpgrade.name), false, false);

            if (itemInfo.itemName.alignment == TextAnchor.MiddleLeft)
            {
                itemInfo.itemName.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            itemInfo.itemName.text = Localization.Get(exteriorUpgrade.name);
        }
        // set progress bar value
        itemInfo.extraCustomerBar[0].fillAmount = UpgradeManager.currentExtraCustomerProgress;
        itemInfo.extraWaitTimeBar[0].fillAmount = UpgradeManager.currentWaitTimeProgress;
        itemInfo.extraTipAmountBar[0].fillAmount = UpgradeManager.currentTipAmountProgress;
        itemInfo.extraTipTimeBar[0].fillAmount = UpgradeManager.currentTipTimeProgress;

        // Below max, the popup previews the next level. Sprite, XP reward and prices all use index
        // level + 1, so at level 0 it shows itemSprite[1] and xpRewarded[1].
        if (itemCurrentUpgradeLevel < exteriorUpgrade.maxUpgradeLevel)
        {
            // set item infoPopUp
            itemInfo.itemImageInPopUp.sprite =
                exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].itemSprite[itemCurrentUpgradeLevel + 1];
            itemInfo.upgradeMaxedOut.SetActive(false);

            // While installing, the popup shows the speed-up gem price and a time bar instead of
            // the buy button.
            if (exteriorUpgrade.isUpgradeStarted)
            {
                itemInfo.instantInstallCostInPopUp.text =
                    exteriorUpgrade.speedUpCostGems[itemCurrentUpgradeLevel + 1].ToString();
                itemInfo.upgradeButtonObj.SetActive(false);
                itemInfo.timeBarObj.SetActive(true);
            }
            else
            {
                itemInfo.upgradeButtonObj.SetActive(true);
                itemInfo.timeBarObj.SetActive(false);
            }

            itemInfo.xpTextInPopUp.text = exteriorUpgrade.xpRewarded[itemCurrentUpgradeLevel + 1].ToString();

            // With both costs nonzero, the coin label goes to x = -14 and the gold label to x =
            // 48.7. A coin-only cost puts coin at x = 20, a gold-only cost puts gold at x = 20,
            // and with both zero neither label shows.
            Vector2 tempGoldPos;
            Vector2 tempCoinPos;

            // set coin cost in upgrade button
            if (exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1] != 0)
            {
                itemInfo.coinCostInPopUp.text = exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1].ToString();
                itemInfo.coinCostInPopUp.gameObject.SetActive(true);
                tempCoinPos = new Vector2(48.7f, 0.0f);
            }
            else
            {
                itemInfo.coinCostInPopUp.gameObject.SetActive(false);
                tempCoinPos = new Vector2(20.0f, 0.0f);
            }
            
            // set gold cost in upgrade button
            if (exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1] != 0)
            {
                itemInfo.goldCostInPopUp.text = exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1].ToString();
                itemInfo.goldCostInPopUp.gameObject.SetActive(true);
                tempGoldPos = new Vector2(-14.0f, 0.0f);
            }
            else
            {
                itemInfo.goldCostInPopUp.gameObject.SetActive(false);
                tempGoldPos = new Vector2(20.0f, 0.0f);
            }
            
            itemInfo.coinCostInPopUp.transform.localPosition = tempGoldPos;
            itemInfo.goldCostInPopUp.transform.localPosition = tempCoinPos;
            if (exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1] == 0)
            {
                itemInfo.goldCostInPopUp.gameObject.SetActive(false);
            }
            else
            {
                itemInfo.goldCostInPopUp.gameObject.SetActive(true);
            }

            int i;
            // Both bars of each pair are reactivated, because the maxed branch hides bar 1 of
            // each.
            for (i = 0; i < 2; i++)
            {
                if (itemInfo.extraCustomerBar[i].gameObject.activeSelf == false)
                {
                    itemInfo.extraCustomerBar[i].gameObject.SetActive(true);
                }

                if (itemInfo.extraWaitTimeBar[i].gameObject.activeSelf == false)
                {
                    itemInfo.extraWaitTimeBar[i].gameObject.SetActive(true);
                }

                if (itemInfo.extraTipAmountBar[i].gameObject.activeSelf == false)
                {
                    itemInfo.extraTipAmountBar[i].gameObject.SetActive(true);
                }

                if (itemInfo.extraTipTimeBar[i].gameObject.activeSelf == false)
                {
                    itemInfo.extraTipTimeBar[i].gameObject.SetActive(true);
                }
            }

            itemInfo.extraCustomerBar[1].fillAmount = UpgradeManager.nextExtraCustomerProgress;
            itemInfo.extraWaitTimeBar[1].fillAmount = UpgradeManager.nextWaitTimeProgress;
            itemInfo.extraTipAmountBar[1].fillAmount = UpgradeManager.nextTipAmountProgress;
            itemInfo.extraTipTimeBar[1].fillAmount = UpgradeManager.nextTipTimeProgress;
        }
        else
        {
            // set item infoPopUp
            itemInfo.itemImageInPopUp.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].itemSprite[exteriorUpgrade.maxUpgradeLevel];
            // At max, only the current bars stay, and the XP text shows the reward at the current
            // level instead of the next.
            itemInfo.upgradeMaxedOut.SetActive(true);
            // upgrade buttons off
            itemInfo.upgradeButtonObj.SetActive(false);
            itemInfo.timeBarObj.SetActive(false);
            itemInfo.xpTextInPopUp.text = exteriorUpgrade.xpRewarded[itemCurrentUpgradeLevel].ToString();
            itemInfo.extraCustomerBar[1].gameObject.SetActive(false);
            itemInfo.extraWaitTimeBar[1].gameObject.SetActive(false);
            itemInfo.extraTipAmountBar[1].gameObject.SetActive(false);
            itemInfo.extraTipTimeBar[1].gameObject.SetActive(false);
        }

        // Indicator j is on when j is below the level; for example, level 2 lights indicators 0
        // and 1 and turns off the rest.
        for (int j = 0; j < itemInfo.upgradeLevelIndicator.Length; j++)
        {
            if (j < itemCurrentUpgradeLevel)
            {
                itemInfo.upgradeLevelIndicator[j].SetActive(true);
            }
            else
            {
                itemInfo.upgradeLevelIndicator[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// when item info button closed
    /// </summary>
    public void OnClickItemInfoClose()
    {
        // Closing is refused during a pending level-up, with the disabled tap sound.
        if (Global.isPlayerLevelUp == true)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        // Stops and hides the purchase particle together with the popup.
        upgradeParticleEffect.gameObject.SetActive(false);
        upgradeParticleEffect.Stop();
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        infoPopUp.SetActive(false);
    }

    /// <summary>
    /// when user press upgrade button to buy an item
    /// </summary>
    public void OnClickBuyItem()
    {
        // A buy tap with no selection only plays the disabled sound.
        if (itemSelected == -1)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }
        // Buying works outside onboarding and during the purchase step only; at any other
        // onboarding step the tap does nothing.
        if ((OnBoarding.instance.currentBoardingID == InGameBoardingIDs.purchaseExteriorItem && OnBoarding.instance.onBoardingPlaying) || (OnBoarding.instance.onBoardingPlaying == false))
        {
            InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected];
            int itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;
            // Prices are read at index level + 1, so an item at level 0 charges
            // upgradeCostCoins[1] and upgradeCostGolds[1].
            int coinCost = exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1];
            int goldCost = exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1];

            // Coins are checked first, so when both currencies fall short the coin message and
            // store tab 0 are used.
            if (GameManager.TC < coinCost)
            {
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughCoins"), true);

                // The OK button and storeID are what OnStoreClick later uses to open the right
                // store tab.
                storeOkButton.SetActive(true);
                CitySelectionState.instance.storeID = 0;
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                
                //Analytics
                Global.upgradeName = exteriorUpgrade.name;
                // The failed-attempt analytics event records the item and its current level.
                Global.itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;
                Global.nextAction = "UpgradeAttemptedFailed_NoFunds";
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.exterior_upgrade_item_selected);
                return;
            }
            else if (GameManager.TG < goldCost)
            {
                // Gold shortage uses the gems message and store tab 1.
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true);

                storeOkButton.SetActive(true);
                CitySelectionState.instance.storeID = 1;
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
				
     		        //Analytics
				Global.upgradeName = exteriorUpgrade.name;
				Global.itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;
				Global.nextAction = "UpgradeAttemptedFailed_NoFunds";
                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.exterior_upgrade_item_selected);
                return;
            }

            // Both currencies are deducted and added to the lifetime spend totals before the
            // achievement checks run.
            GameManager.TC -= coinCost;
            GameManager.TG -= goldCost;
            Global.totalGemsSpent += goldCost;
			Global.totalCoinsSpent += coinCost;
            
            // With less money left, every card's notify icon is recomputed with the same rule as
            // DeselectAllItems. Maxed cards are skipped, and installing cards are not excluded
            // here.
            for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
            {
                int UpgradeLevel = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeLevel;
                int MaxUpgradeLevel = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].maxUpgradeLevel;
                if(UpgradeLevel < MaxUpgradeLevel)
                {
                    if (GameManager.TC >= UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeCostCoins[UpgradeLevel + 1] && 
                        GameManager.TG >= UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i].upgradeCostGolds[UpgradeLevel + 1])
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[i].notifyIcon.SetActive(true);
                    }
                    else
                    {
                        exteriorUpgradeDetails[0].exteriorUpgradeItems[i].notifyIcon.SetActive(false);
                    }
                }
            }

            // Spend and full-upgrade achievements are checked in both achievement systems after
            // the currencies change.
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.FullyUpgradeFiveFoodTrucks);
			CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend20Gems);
			CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend50Gems);
			CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend10000CoinsOnUpgrades); 
			CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spent50000CoinsOnUpgrades);
			GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend50Gems);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend10000CoinsOnUpgrades);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend25000CoinsOnUpgrades);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spent50000CoinsOnUpgrades);
			CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.Spend2000diamonds); 
			GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Spend2000diamonds);
			GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.FullyUpgradeFiveFoodTrucks);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.fullyUpgradeSevenFoodTrucks);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.fullyUpgradeThreeFoodTrucks);

            // XP particles start from the button that was pressed: the popup's when the popup is
            // open, otherwise the card's.
            if (infoPopUp.activeSelf)
            {
                GenerateCollectableCoins.instance.GenerateXP(10, itemInfo.upgradeButtonObj.transform.position, xpBarPosition.position);
            }
            else
            {
                GenerateCollectableCoins.instance.GenerateXP(10, exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].upgradeButtonObj.transform.position, xpBarPosition.position);
            }
            
            // update the currency
            MainMenuState.instance.UpdateTreasury();

            // update player experience
            PlayerExperience.PX += exteriorUpgrade.xpRewarded[itemCurrentUpgradeLevel + 1];
            // Recalculates player experience after PX has grown by xpRewarded[level + 1], the
            // reward of the level being bought.
            PlayerExperience.CalculatePlayerExperience();
            SoundManager.instance.PlaySFX(SoundState.SFX_EU_PUR_SUC);

            // The level is not raised here. The item only enters the installing state, and its
            // start time is stored with DateTime.Now.ToString(), which gives local time in the
            // current culture's format.
            exteriorUpgrade.isUpgradeStarted = true;
            exteriorUpgrade.startDate = DateTime.Now.ToString();

            // The item is saved with its new state before the install timer starts.
            UpgradeManager.SaveSingleObject(Global.cityID, itemSelected);

            // Both progress bars restart from empty for the new install.
            exteriorUpgradeDetails[0].exteriorUpgradeItems[itemSelected].timeProgressBar.fillAmount = 0.0f;
            itemInfo.timeProgress.fillAmount = 0.0f;

            // start wait for install timer
            UpgradeManager.instance.StartTimer(Global.cityID, itemSelected);

            // Redraws the card in its installing look.
            UpdateExteriorItem(itemSelected);
			
			// During onboarding the tutorial card moves to the delivery step. Otherwise the real
			// card and the popup are redrawn, and a pending level-up is shown.
			if (OnBoarding.instance.onBoardingPlaying)
			{
				SetAndShowTutorialItem();
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.purchaseExteriorItem);
			}
			else
			{
				ShowSelectedItem();
				UpdateItemInfo();
				// if player level up then display it
				if (Global.isPlayerLevelUp == true && OnBoarding.instance.onBoardingPlaying == false)
				{
					StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
				}
			}

            //Analytics
            switch (Global.cityID)
            {
                // The analytics name is Loc, then cityID + 1, the numbered card name and the level
                // being bought. For example, city 2, name bench1 at level 0 gives
                // Loc3_bench1_Lev1. City IDs above 23 leave Global.upgradeName as it was.
                case 0:
                    Global.upgradeName = "Loc1_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 1:
                    Global.upgradeName = "Loc2_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 2:
                    Global.upgradeName = "Loc3_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 3:
                    Global.upgradeName = "Loc4_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 4:
                    Global.upgradeName = "Loc5_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 5:
                    Global.upgradeName = "Loc6_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 6:
                    Global.upgradeName = "Loc7_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 7:
                    Global.upgradeName = "Loc8_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 8:
                    Global.upgradeName = "Loc9_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 9:
                    Global.upgradeName = "Loc10_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 10:
                    Global.upgradeName = "Loc11_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 11:
                    Global.upgradeName = "Loc12_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                case 12:
                    Global.upgradeName = "Loc13_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 13:
                    Global.upgradeName = "Loc14_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 14:
                    Global.upgradeName = "Loc15_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 15:
                    Global.upgradeName = "Loc16_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 16:
                    Global.upgradeName = "Loc17_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 17:
                    Global.upgradeName = "Loc18_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 18:
                    Global.upgradeName = "Loc19_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 19:
                    Global.upgradeName = "Loc20_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 20:
                    Global.upgradeName = "Loc21_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 21:
                    Global.upgradeName = "Loc22_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 22:
                    Global.upgradeName = "Loc23_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
                 case 23:
                    Global.upgradeName = "Loc24_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         (exteriorUpgrade.upgradeLevel + 1);
                    break;
            }

            Debug.Log("Upgrade Name =" + Global.upgradeName + "\t eu.upgradeLevel:\t" + exteriorUpgrade.upgradeLevel);
            // The currency sink is reported with both costs as text and as numbers, followed by
            // the successful purchase event.
            Global.sinkType = "External Upgrade";
            Global.gcSunk = coinCost.ToString();
            Global.pcSunk = goldCost.ToString();
            Global.gcSunkDouble = coinCost;
            Global.pcSunkDouble = goldCost;
            Global.itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
            Global.nextAction = "UpgradePerformedSuccessfully";
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.exterior_upgrade_item_selected);
            
            
            
            // City 1 item 9 at level 2 or more reports a 4000-coin purchase for Mission9. Cities
            // 3, 4 and 5 re-check missions, and other cities report nothing.
            if (Global.cityID == 1)
            {
                if (itemSelected == 9)
                {
                    if (exteriorUpgrade.upgradeLevel >= 2)
                    {
                        Global.upgradeCostForMission = 4000;
                        NewMissionManager.CheckMissionForPurchaseUpgradeWortthAtleat4000CoinsPizza(Mission.Mission9);
                    }
                }
            }
            else if (Global.cityID == 3)
            {
                MissionSystemManager.instance.CheckMissions();
            }
            else if (Global.cityID == 4)
            {
                MissionSystemManager.instance.CheckMissions();
            }
			else if (Global.cityID == 5)
            {
                MissionSystemManager.instance.CheckMissions();
            }
        }
    }

    /// <summary>
    /// when instant item button is clicked to instant install the item
    /// </summary>
    public void OnClickInstantInstall()
    {
        // An install tap with no selection only plays the disabled sound.
        if (itemSelected == -1)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        // Allowed outside onboarding or during either delivery step.
        if (OnBoarding.instance.onBoardingPlaying == false || (OnBoarding.instance.onBoardingPlaying == true &&
                                                               (OnBoarding.instance.currentBoardingID ==
                                                                InGameBoardingIDs.instantExteriorItemDelivery ||
                                                                OnBoarding.instance.currentBoardingID ==
                                                                InGameBoardingIDs.waitForExteriorItemDelivery)))
        {
            // On the wait step, the tap only advances onboarding and spends nothing.
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.waitForExteriorItemDelivery)
            {
                MainMenuState.instance.OnTapOnBoarding();
                return;
            }

            // On the instant step, the tutorial ends here and the card is redrawn before paying.
            if (OnBoarding.instance.onBoardingPlaying == true)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.instantExteriorItemDelivery);
                OnBoarding.instance.onBoardingPlaying = false;
                ShowSelectedItem();
            }

            // Gem price for the level being installed; for example, level 0 reads
            // speedUpCostGems[1].
            int goldCost = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].speedUpCostGems[UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel + 1];

            // A shortage shows the gems message and sets store tab 1, but leaves storeOkButton as
            // it is.
            if (GameManager.TG < goldCost)
            {
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true);
                CitySelectionState.instance.storeID = 1;
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                return;
            }

            // Gems are deducted before UpgradeDone is called with the city and index, and the card
            // is redrawn after it.
            GameManager.TG -= goldCost;
            Global.totalGemsSpent += goldCost;

            CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend20Gems);
            CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend50Gems);
            
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend50Gems);
            
            CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.Spend2000diamonds);
            GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Spend2000diamonds);

            // update the currency
            MainMenuState.instance.UpdateTreasury();
            UpgradeManager.instance.UpgradeDone(Global.cityID, itemSelected);
            ShowSelectedItem();

            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

            //Analytics
            Global.sinkType = "Speed Up for External Upgrade";
            // gcSunk is empty and gcSunkDouble is 0, because no coins are spent on a speed-up.
            Global.gcSunk = string.Empty;
            Global.pcSunk = goldCost.ToString();
            Global.pcSunkDouble = goldCost;
            Global.gcSunkDouble = 0d;

            switch (Global.cityID)
            {
                // Same naming as in OnClickBuyItem, except the level is read from the data after
                // UpgradeDone, without adding 1.
                case 0:
                    Global.upgradeName = "Loc1_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 1:
                    Global.upgradeName = "Loc2_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 2:
                    Global.upgradeName = "Loc3_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 3:
                    Global.upgradeName = "Loc4_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 4:
                    Global.upgradeName = "Loc5_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 5:
                    Global.upgradeName = "Loc6_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 6:
                    Global.upgradeName = "Loc7_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 7:
                    Global.upgradeName = "Loc8_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 8:
                    Global.upgradeName = "Loc9_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 9:
                    Global.upgradeName = "Loc10_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 10:
                    Global.upgradeName = "Loc11_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 11:
                    Global.upgradeName = "Loc12_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 12:
                    Global.upgradeName = "Loc13_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 13:
                    Global.upgradeName = "Loc14_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 14:
                    Global.upgradeName = "Loc15_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 15:
                    Global.upgradeName = "Loc16_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 16:
                    Global.upgradeName = "Loc17_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 17:
                    Global.upgradeName = "Loc18_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 18:
                    Global.upgradeName = "Loc19_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 19:
                    Global.upgradeName = "Loc20_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 20:
                    Global.upgradeName = "Loc21_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 21:
                    Global.upgradeName = "Loc22_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 22:
                    Global.upgradeName = "Loc23_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
                case 23:
                    Global.upgradeName = "Loc24_" + itemNameForAnalytics[itemSelected] + "_Lev" +
                                         UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
                    break;
            }

            // The level is read after UpgradeDone, so the event records the level as it stands
            // once the install is finished.
            Global.itemCurrentUpgradeLevel = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[itemSelected].upgradeLevel;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
        }
    }
    
    /// <summary>
    /// to enter into store
    /// </summary>
    public void OnStoreClick()
    {
        // The store cannot be opened during a pending level-up.
        if (Global.isPlayerLevelUp == true)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        // Opens the store, marks the visit as a not-enough-currency pitch, and picks the tab
        // stored by the failed purchase: 0 after missing coins, 1 after missing gems.
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickStoreState();
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickChooseInApp(CitySelectionState.instance.storeID);
        storeOkButton.SetActive(false);
    }
    
    /// <summary>
    /// when next button in the ui is clicked
    /// </summary>
    public void OnClickNextButton()
    {
        // The next button is ignored during onboarding and refused during a pending level-up.
        if (OnBoarding.instance.onBoardingPlaying == true)
        {
            return;
        }

        if (Global.isPlayerLevelUp == true)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        // Closes leftover popups and clears their texts so the next screen does not inherit them.
        if (MainMenuState.instance.notificationPopUp.activeInHierarchy)
        {
            MainMenuState.instance.notificationPopUp.SetActive(false);
            MainMenuState.instance.notificationText.text = string.Empty;
            MainMenuState.instance.notificationTitleText.text = string.Empty;
        }
        if (MainMenuState.instance.textPopUp.activeInHierarchy)
        {
            MainMenuState.instance.textPopUp.SetActive(false);
            MainMenuState.instance.popupText.text = string.Empty;
        }

        // The selection is dropped so the next visit starts with no card chosen.
        itemSelected = -1;
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        MenuSystem.instance.changeState(StateID.LevelSelectionState, false);
    }

    /// <summary>
    /// when click on background (not interactive or buttons) to deselet the item
    /// </summary>
    public void OnClickBackground()
    {
        // Deselecting also closes the info popup.
        DeselectAllItems();
        itemSelected = -1;
    }
    
    // to update the exterior item in different city
    public void UpdateExteriorItemForAllCities(int cityID, int i)
    {
        // Same card refresh as UpdateExteriorItem, but for any cityID and written into the same
        // cards. It does not touch currentIndex or the shadow logic, and it hides the ad buttons
        // only for idle items.
        InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[cityID].interiorUpgrade[i];
        int itemCurrentUpgradeLevel = exteriorUpgrade.upgradeLevel;

        exteriorUpgradeDetails[0].exteriorUpgradeItems[i].name = exteriorUpgrade.name;

        // set the texts
        if (Global.oldLanguageSelected == "Arabic")
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.text = ArabicFixer.Fix(Localization.Get(exteriorUpgrade.name), false, false);

            if (exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.alignment == TextAnchor.MiddleLeft)
            {
                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].nameText.text = Localization.Get(exteriorUpgrade.name);
        }

        for (int j = 0; j < itemCurrentUpgradeLevel; j++)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].upgradeLevelIndicator[j].SetActive(true);
        }

        if (itemCurrentUpgradeLevel > 0)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        // set sprite and upgrade cost values
        if (itemCurrentUpgradeLevel < exteriorUpgrade.maxUpgradeLevel)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSprite[itemCurrentUpgradeLevel];
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].coinForUpgrade.text = exteriorUpgrade.upgradeCostCoins[itemCurrentUpgradeLevel + 1].ToString();
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].goldForUpgrade.text = exteriorUpgrade.upgradeCostGolds[itemCurrentUpgradeLevel + 1].ToString();
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].instantInstallCost.text = exteriorUpgrade.speedUpCostGems[itemCurrentUpgradeLevel + 1].ToString();
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemImage.sprite = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSprite[exteriorUpgrade.maxUpgradeLevel];
        }

        // item before upgrade, during upgrade
        if (exteriorUpgrade.isUpgradeStarted)
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].upgradeButtonObj.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].timerObject.SetActive(true);
        }
        else
        {
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].timerObject.SetActive(false);
            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].instantInstallButtonObj.SetActive(false);

            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adDisabledButtonForExterior.SetActive(false);
            }
            
            if (AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior != null)
            {
                AdManager.instance.exteriorUpgradeSpeedupObjects.adEnabledButtonForExterior.SetActive(false);
            }
        }

        // disable on boarding click input in install button in exterior item
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID ==
            InGameBoardingIDs.instantExteriorItemDelivery)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.instantExteriorItemDelivery);
            OnBoarding.instance.onBoardingPlaying = false;
        }
    }
    
    /// <summary>
    /// Used to Check for speekers i.e if more than one speeker is purchased from CP FT and PS Donate item will be unlocked.
    /// </summary>
    public void CheckForSpeakersUnlocked()
    {
        // The count is rebuilt from zero on every call.
        Global.totalNooFSpeakersOwned = 0;
        
        // Scans cities 0 to totalCitiesImplemented inclusive, capped at 24. For example,
        // totalCitiesImplemented = 2 visits cities 0, 1 and 2.
        for (int i = 0; i < 24; i++)
        {
            if (i > Global.totalCitiesImplemented)
                break;
            for (int j = 0; j < UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade.Length; j++)
            {
                InteriorUpgrade exteriorUpgrade = UpgradeManager.exteriorUpgradePerCity[i].interiorUpgrade[j];
                // Matches the three upgrade names exactly; each bought item with one of these
                // names counts once, whatever its level.
                if (exteriorUpgrade.name.Equals("speakers") || exteriorUpgrade.name.Equals("beatBox") || exteriorUpgrade.name.Equals("boomBox"))
                {
                    if (exteriorUpgrade.upgradeLevel > 0)
                    {
                        Global.totalNooFSpeakersOwned++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces card sprites with city-specific ones from Game.spriteDict before the cards are
    /// drawn.
    /// </summary>
    private void AssignSprites()
    {
        // Only cities 2 to 5 and 7 to 14 swap sprites; cities 0, 1, 6 and any above 14 keep the
        // sprites assigned in the scene.
        if(Global.cityID == 2 || Global.cityID == 3 || Global.cityID == 4 || Global.cityID == 5 ||
           Global.cityID == 7 || Global.cityID == 8 || Global.cityID == 9 || Global.cityID == 10 || Global.cityID == 11 ||
           Global.cityID == 12 || Global.cityID == 13 || Global.cityID == 14)
        {
            // An empty dictionary for the city skips the whole swap, including the
            // Game.ChangeSprite call.
            if (Game.spriteDict[Global.cityID].Count > 0)
            {
                Game.instance.changeSprite = true;
                // Game.ChangeSprite for the city runs as a coroutine owned by this component.
                StartCoroutine(Game.instance.ChangeSprite(Global.cityID));

                for (int i = 0; i < exteriorUpgradeDetails[0].exteriorUpgradeItems.Length; i++)
                {
                    for (int j = 0; j < exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSpriteName.Length; j++)
                    {
                        // A sprite slot is replaced only when the dictionary has its name; missing
                        // names keep the current sprite. itemSpriteName and itemSprite therefore
                        // run parallel by index.
                        string spriteName = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSpriteName[j];
                        if (Game.spriteDict[Global.cityID].ContainsKey(spriteName))
                        {
                            exteriorUpgradeDetails[0].exteriorUpgradeItems[i].itemSprite[j] =
                                Game.spriteDict[Global.cityID][spriteName];
                        }
                    }

                    // City 7 also swaps the per-level shadow sprites that SetShadowForExterior
                    // uses for item 9.
                    if (Global.cityID == 7)
                    {
                        for (int j = 0; j < exteriorUpgradeDetails[0].exteriorUpgradeItems[i].updatedShadowImageName.Length; j++)
                        {
                            string spriteName = exteriorUpgradeDetails[0].exteriorUpgradeItems[i].updatedShadowImageName[j];
                            if (Game.spriteDict[Global.cityID].ContainsKey(spriteName))
                            {
                                exteriorUpgradeDetails[0].exteriorUpgradeItems[i].updatedShadowImage[j] =
                                    Game.spriteDict[Global.cityID][spriteName];
                            }
                        }
                    }
                }
            }
        }
    }
}
