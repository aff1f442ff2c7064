/*
 * Drives the kitchen upgrade menu for the current city (Global.cityID). Awake caches the two grid
 * positions and may deduct one coin cost. OnEnter branches on the state it came from. Returning
 * from the store only reselects the stored category; every other origin records where the player
 * came from, runs that city's auto-cooker check, hides the timer and gem cost of an auto-cooker
 * already bought, swaps in city sprites and selects category 0. After that, CheckLockedItems picks
 * the city's availability routine, and either the challenge or the normal level-selection panel is
 * shown.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public partial class UpgradeMenuState : MenuState
{
	/// <summary>
	/// Each refilledOnce flag is a persisted bool in PlayerPrefsX whose key is the property name,
	/// defaulting to false when the key was never written. Renaming a key makes saved values
	/// unreachable.
	/// </summary>
	public static bool refilledOnceSI1
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceSI1", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceSI1", value);
		}
	}

	public static bool refilledOnceSI2
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceSI2", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceSI2", value);
		}
	}

	public static bool refilledOnceChocolateTruffle
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceChocolateTruffle", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceChocolateTruffle", value);
		}
	}

	public static bool refilledOnceChurros
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceChurros", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceChurros", value);
		}
	}

	public static bool refilledOnceCookies
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceCookies", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceCookies", value);
		}
	}

	public static bool refilledOnceAsianPudding
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceAsianPudding", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceAsianPudding", value);
		}
	}

	public static bool refilledOnceDonuts
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceDonuts", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceDonuts", value);
		}
	}

	public static bool refilledOnceBBQ_KeyLime
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceBBQ_KeyLime", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceBBQ_KeyLime", value);
		}
	}

	public static bool refilledOnceDanishPastry
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceDanishPastry", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceDanishPastry", value);
		}
	}

	public static bool refilledOnceCupcake
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceCupcake", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceCupcake", value);
		}
	}

	public static bool refilledOnceCakePop
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceCakePop", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceCakePop", value);
		}
	}

	public static bool refilledOnceFortuneCookies
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceFortuneCookies", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceFortuneCookies", value);
		}
	}

	/// <summary>
	/// Stored under the key "cherryBakewellTarts", which has no "refilledOnce" prefix; any code
	/// reading this flag must use that exact key.
	/// </summary>
	public static bool cherryBakewellTarts
	{
		get
		{
			return PlayerPrefsX.GetBool("cherryBakewellTarts", false);
		}
		set
		{
			PlayerPrefsX.SetBool("cherryBakewellTarts", value);
		}
	}

	public static bool refilledOnceBlackForestCake
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceBlackForestCake", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceBlackForestCake", value);
		}
	}

	public static bool refilledOnceTresLechesCake
	{
		get
		{
			return PlayerPrefsX.GetBool("refilledOnceTresLechesCake", false);
		}
		set
		{
			PlayerPrefsX.SetBool("refilledOnceTresLechesCake", value);
		}
	}

	public GameObject NormalLevelselection;

	public GameObject ChallengeLevelSelection;

	public GameObject upgradeScreen;

	public Transform xpHUDTargetPos;

	public RectTransform appliancesGrid;

	public RectTransform ingredientsGrid;

	/// <summary>
	/// Local positions the two grids had when Awake ran, before anything in this state moves them.
	/// </summary>
	private Vector3 appliancesGridPos;

	private Vector3 ingredientsGridPos;

	public GameObject levelSelection;

	public GameObject storeOkButton;

	public GameObject challangeLevelSelection;

	public UiButtonsUpgradeMenu upgradeCategory;

	public UiButtonsUpgradeMenu enableButtons;

	public UiButtonsUpgradeMenu disableButtons;

	public AvailabilityIndicators availabilityIndicators;

	public UpgradeDetailsForKitchen tutorialForUpgrade;

	public KitchenUpgradeDetails[] kitchenUpgradeDetails;

	public IngredientUpgradeDetails[] ingredientUpgradeDetails;

	public ProductUpgradeDetails[] productUpgradeDetails;

	private static int availableIngredients;

	/// <summary>
	/// Static, so it outlives this component; OnEnter reads it on return from the store to reopen
	/// the category that was showing.
	/// </summary>
	private static int categoryID;

	private bool isUpgradeProductOrIngredient;

	private bool isUpgradeAppliance;

	private LevelSelection levelSelectionScript;

	public GameObject autoCookerPanel;

	public GameObject autoCookerUnlockButton;

	public GameObject autoCookerToggleButton;

	public GameObject autoCookerOnButton;

	public GameObject autoCookerOffButton;

	public GameObject redSaucePanPanel;

	public GameObject whiteSaucePanPanel;

	public GameObject autoCookerUnlockInfoPopup;

	public Text autoCookerTimerLable;

	public Text autoCookerUnlockInfoPopupTimerLable;

	public Transform autoCookerXPObj;

	public Transform autoCookerUnlockInfoPopupXPObj;

	public GameObject timerObject;

	public GameObject timerObjectUnlockInfoPopup;

	public GameObject autoCookerGemCost;

	public GameObject pastaAutoCookerNotifyIcon;

	public GameObject texMexAutoCookerNotifyIcon;

	public GameObject asianAutoCookerNotifyIcon;

	public GameObject bbqAutoOvenNotifyIcon;

	public GameObject breakFastAutoCookerNotifyIcon;

	public GameObject iceCreamtAutoCookerNotifyIcon;

	public GameObject autoCookerNotifyIcon;

	public GameObject spaceStreetAutoCookerNotifyIcon;

    /// <summary>
    /// Cleared on every OnEnter, so the close sound can play once per visit to the screen.
    /// </summary>
    private bool isOnceAutocookerCloseSoundPlayed;

	public AutoCookerTexMex autoCookerTexMex;

	public AutoCookerAsianCafe autoCookerAsian;

	public AutoOvenBBQ autoOvenBBQ;

	public AutoCookerBreakFast autoCookerBreakFast;

	public AutoCookerIceCream autoCookerIceCream;

	public AutoCookerBubbleTea autoCookerBubbleTea;

	public AutoCookerAlpine autoCookerAlpine;

	public AutoCookerTapas autoCookerTapas;

	public AutoCookerSpaceStreet autoCookerSpaceStreet;

	/// <summary>
	/// AssignSprites reads autoCookerSpriteName from each entry and writes the matching sprite into
	/// autoCookerUI_Image.
	/// </summary>
	public AutoCookerForAssetBundle[] autoCookerUI;

	private bool isToggleClicked;

	public Text upgradeStateChallangerTimer;

	public DateTime startDateAutoCookerAvailableForPasta;

	public DateTime startDateAutoCookerAvailableForTexMex;

	public DateTime startDateAutoCookerAvailableForAsian;

	public DateTime startDateAutoOvenAvailableForBBQ;

	public DateTime startDateAutoCookerAvailableForBreakFast;

	public DateTime startDateAutoCookerAvailableForIceCream;

	public DateTime startDateAutoCookerAvailableForBubbleTea;

	public DateTime startDateAutoCookerAvailableForAlpine;

	public DateTime startDateAutoCookerAvailableForTapas;

	public DateTime startDateAutoCookerAvailableForSpaceStreet;

	private DateTime endDate;

	private DateTime endDateTexMex;

	private DateTime endDateAsian;

	private DateTime endDateBBQ;

	private DateTime endDateBreakFast;

	private DateTime endDateIceCream;

	private DateTime endDateBubbleTea;

	private DateTime endDateAlpine;

	private DateTime endDateTapas;

	private DateTime endDateSpaceStreet;

	private void Awake()
	{
		// The component stays disabled until OnEnter turns it on, so Unity calls no per-frame
		// methods on it while the menu is elsewhere.
		base.enabled = false;
		stateID = StateID.UpgradeMenuState;
		appliancesGridPos = appliancesGrid.localPosition;
		ingredientsGridPos = ingredientsGrid.localPosition;
		// If city 0's appliance 2 has a level above zero and the coins cover its first cost, that
		// cost is taken from the coins. Example: level 1, cost 50, TC 120 leaves TC at 70; with TC
		// 40 the check fails and nothing is taken.
		if (UpgradeManager.applianceUpgradePerCity[0].applianceUpgrade[2].upgradeLevel > 0 && GameManager.TC >= UpgradeManager.applianceUpgradePerCity[0].applianceUpgrade[2].upgradeCostCoins[0])
		{
			GameManager.TC -= UpgradeManager.applianceUpgradePerCity[0].applianceUpgrade[2].upgradeCostCoins[0];
		}
		levelSelectionScript = MenuSystem.instance.GetComponent<LevelSelection>();
	}

	public override void OnEnter()
	{
        // Reset per entry; see the field.
        isOnceAutocookerCloseSoundPlayed = false;

		Handheld.StopActivityIndicator();
		base.enabled = true;
		SetSequence();
		CustSupport.SavePlayerLostData();
		Global.LatestPlayedCityID = Global.cityID;
		// Coming back from the store skips the auto-cooker checks, the sprite swap and the scroll
		// reset, and only restores the category stored in categoryID.
		if (backID == StateID.StoreMenuState)
		{
			Global.invokedFromState = "StoreScreen";
			SelectCategory(categoryID);
		}
		else
		{
			if (backID == StateID.LevelSelectionState)
			{
				Global.invokedFromState = "LevelSelectionScreen";
			}
			else if (backID == StateID.ExteriorUpgradeState)
			{
				Global.invokedFromState = "ExteriorUpgradeScreen";
			}
			else if (backID == StateID.CitySelectionState)
			{
				Global.invokedFromState = "LocationStatScreen";
				// Only this origin also sets nextAction.
				Global.nextAction = "GoToKitchenUpgrades";
				AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.location_stat_screen_shown);
				// The stat screen and its parent are both deactivated so the location stats don't
				// stay over the upgrade screen.
				if (CitySelectionState.instance.stats.statScreen.activeSelf)
				{
					CitySelectionState.instance.stats.statScreen.transform.parent.gameObject.SetActive(false);
					CitySelectionState.instance.stats.statScreen.SetActive(false);
				}
			}
			// Only cities 0, 2, 5, 6, 7, 9, 10, 12, 13 and 14 have an auto-cooker or auto-oven
			// check; the other IDs skip all of them.
			if (Global.cityID == 0)
			{
				CheckForAutoCookerUnlocked();
			}
			if (Global.cityID == 2)
			{
				CheckForAutoCookerUnlockedTexMex();
			}
			if (Global.cityID == 5)
			{
				CheckForAutoCookerUnlockedAsian();
			}
			if (Global.cityID == 6)
			{
				CheckForAutoOvenUnlockedBBQ();
			}
			if (Global.cityID == 7)
			{
				CheckForAutoCookerUnlockedBreakFast();
			}
			if (Global.cityID == 9)
			{
				CheckForAutoCookerUnlockedIceCream();
			}
			if (Global.cityID == 10)
			{
				CheckForAutoCookerUnlockedBubbleTea();
			}
			if (Global.cityID == 12)
			{
				CheckForAutoCookerUnlockedAlpine();
			}
			if (Global.cityID == 13)
			{
				CheckForAutoCookerUnlockedTapas();
			}
			if (Global.cityID == 14)
			{
				CheckForAutoCookerUnlockedSpaceStreet();
			}
			// Once a city's auto-cooker is bought, its countdown timer and gem cost are hidden.
			// Each block pairs one city ID with that city's purchase flag and UI component.
			if ((Global.cityID == 0) && (Global.isAutoCookerPurchased))
			{
				timerObject.SetActive(false);
				autoCookerGemCost.SetActive(false);
			}
			if ((Global.cityID == 2) && (Global.isAutoCookerPurchasedForMaxicon))
			{
				autoCookerTexMex.timerObjectTexMex.SetActive(false);
				autoCookerTexMex.autoCookerGemCostTexMex.SetActive(false);
			}
			if ((Global.cityID == 5) && (Global.isAutoCookerPurchasedForAsian))
			{
				autoCookerAsian.timerObjectAsian.SetActive(false);
				autoCookerAsian.autoCookerGemCostAsian.SetActive(false);
			}
			if ((Global.cityID == 6) && (Global.isAutoOvenPurchasedForBBQ))
			{
				autoOvenBBQ.timerObjectBBQ.SetActive(false);
				autoOvenBBQ.autoOvenGemCostBBQ.SetActive(false);
			}
			if ((Global.cityID == 7) && (Global.isAutoCookerPurchasedForBreakFast))
			{
				autoCookerBreakFast.timerObjectBreakFast.SetActive(false);
				autoCookerBreakFast.autoCookerGemCostBreakFast.SetActive(false);
			}
			if ((Global.cityID == 9) && (Global.isAutoCookerPurchasedForIceCream))
			{
				autoCookerIceCream.timerObjectIceCream.SetActive(false);
				autoCookerIceCream.autoCookerGemCostIceCream.SetActive(false);
			}
			if ((Global.cityID == 10) && (Global.isAutoCookerPurchasedForBubbleTea))
			{
				autoCookerBubbleTea.timerObjectBubbleTea.SetActive(false);
				autoCookerBubbleTea.autoCookerGemCostBubbleTea.SetActive(false);
			}
			if ((Global.cityID == 12) && (Global.isAutoCookerPurchasedForAlpine))
			{
				autoCookerAlpine.timerObjectAlpine.SetActive(false);
				autoCookerAlpine.autoCookerGemCostAlpine.SetActive(false);
			}
			if ((Global.cityID == 13) && (Global.isAutoCookerPurchasedForTapas))
			{
				autoCookerTapas.timerObjectTapas.SetActive(false);
				autoCookerTapas.autoCookerGemCostTapas.SetActive(false);
			}
			if ((Global.cityID == 14) && (Global.isAutoCookerPurchasedForSpaceStreet))
			{
				autoCookerSpaceStreet.timerObjectSpaceStreet.SetActive(false);
				autoCookerSpaceStreet.autoCookerGemCostSpaceStreet.SetActive(false);
			}
			// Sprites are replaced in the detail arrays before ResetScrollArea and
			// SelectCategory(0) run.
			AssignSprites();
			ResetScrollArea();
			SelectCategory(0);
		}
		// The parent is activated along with the screen, because in Unity an active child stays
		// invisible under an inactive parent.
		upgradeScreen.transform.parent.gameObject.SetActive(true);
		upgradeScreen.SetActive(true);
		// Availability for the current city is set before UpdateUpgradeItems is called.
		CheckLockedItems();
		UpdateUpgradeItems();
		// The challenge panel is shown when this city's challenge is both enabled and unlocked and
		// Play was not pressed, or when a seasonal event is running and its clicked flag equals 1.
		// Example: challenge enabled and unlocked with Play pressed, and no seasonal event, shows
		// normal level selection.
		if ((Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked) || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
		{
			challangeLevelSelection.transform.parent.gameObject.SetActive(true);
			challangeLevelSelection.SetActive(true);
		}
		else
		{
			levelSelection.transform.parent.gameObject.SetActive(true);
			levelSelection.SetActive(true);
		}
		InvokeOnBoarding();
		SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
		// Challenge timers are reloaded before the loop reads Global.challangeTimer.
		Global.LoadChallangeTimer();
		for (int i = 0; i < Global.isChallangeUnlocked.Length; i++)
		{
			// Needs an unlocked challenge, a non-empty stored timer string, and CitySelectionState
			// reporting that no timer has started.
			if (Global.isChallangeUnlocked[i] && (!CitySelectionState.instance.isChallangedtimerstarted && !string.IsNullOrEmpty(Global.challangeTimer[i])))
			{
				CitySelectionState.instance.isChallangedtimerRunning = true;
				StartCoroutine(CitySelectionState.instance.StartChallangeTimer(Global.cityID));
			}
		}
		// Both references are optional and null-checked. Pressing Play hides the separate normal
		// panel; otherwise the challenge panel is hidden.
		if (NormalLevelselection != null && CitySelectionState.isPlayButtonClicked)
		{
			NormalLevelselection.transform.parent.gameObject.SetActive(false);
			NormalLevelselection.SetActive(false);
		}
		if (ChallengeLevelSelection != null && !CitySelectionState.isPlayButtonClicked)
		{
			ChallengeLevelSelection.transform.parent.gameObject.SetActive(false);
			ChallengeLevelSelection.SetActive(false);
		}
	}

	private void AssignSprites()
	{
		// Cities 0, 1 and 6, and every ID above 14, keep their inspector-assigned sprites; only
		// 2–5 and 7–14 take sprites from the dictionary.
		if (Global.cityID != 2 && Global.cityID!=3 && Global.cityID!=4 && Global.cityID != 5 && Global.cityID!=7 && Global.cityID!=8 && Global.cityID != 9 && Global.cityID != 10 && Global.cityID != 11 && Global.cityID != 12 && Global.cityID != 13 && Global.cityID != 14)
		{
			return;
		}
        // If the city's sprite dictionary is empty, nothing is swapped, including the auto-cooker
        // images below.
        if (Game.spriteDict[Global.cityID].Count <= 0)
        {
            return;
		}

		// Only element 0 of each details array is updated. For every name, the sprite at the same
		// index is replaced only when the dictionary has that key; a missing key keeps the sprite
		// already there. itemSprite must be at least as long as itemSpriteName.
		for (int i = 0; i < ingredientUpgradeDetails[0].upgradeDetailsForIngredients.Length; i++)
		{
			for (int j = 0; j < ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemSpriteName.Length; j++)
			{
				string key = ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemSpriteName[j];
				if (Game.spriteDict[Global.cityID].ContainsKey(key))
				{
					ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemSprite[j] = Game.spriteDict[Global.cityID][key];
				}
			}
		}
		for (int k = 0; k < productUpgradeDetails[0].upgradeDetailsForProduct.Length; k++)
		{
			for (int l = 0; l < productUpgradeDetails[0].upgradeDetailsForProduct[k].itemSpriteName.Length; l++)
			{
				string key2 = productUpgradeDetails[0].upgradeDetailsForProduct[k].itemSpriteName[l];
				if (Game.spriteDict[Global.cityID].ContainsKey(key2))
				{
					productUpgradeDetails[0].upgradeDetailsForProduct[k].itemSprite[l] = Game.spriteDict[Global.cityID][key2];
				}
			}
		}
		for (int m = 0; m < kitchenUpgradeDetails[0].upgradeDetailsForKitchen.Length; m++)
		{
			for (int n = 0; n < kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].itemSpriteName.Length; n++)
			{
				string key3 = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].itemSpriteName[n];
				if (Game.spriteDict[Global.cityID].ContainsKey(key3))
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].itemSprite[n] = Game.spriteDict[Global.cityID][key3];
				}
			}
		}
		// A narrower set than the first check, leaving out cities 3, 4, 8 and 11. This lookup has
		// no ContainsKey guard, so every autoCookerSpriteName must be a key in the city's
		// dictionary.
		if (Global.cityID == 5 || Global.cityID == 2 || Global.cityID == 7 || Global.cityID == 9 || Global.cityID == 10 || Global.cityID == 12 || Global.cityID == 13 || Global.cityID == 14)
		{
			for (int i5 = 0; i5 < autoCookerUI.Length; i5++)
			{
				string key4 = autoCookerUI[i5].autoCookerSpriteName;
				autoCookerUI[i5].autoCookerUI_Image.sprite = Game.spriteDict[Global.cityID][key4];
			}
		}
	}

	private void OnEnable()
	{
	}
	
	public void InvokeOnBoarding()
	{
        // Onboarding runs only in city 0. The "tap here for upgrade" hint is hidden there on every
        // entry.
        if (Global.cityID == 0)
        {
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapHereForUpgrade);
			// Until upgrade onboarding is done, the next tutorial step is scheduled one second
			// out, onBoardingPlaying is set, and the tutorial card is filled right away, so the
			// card is ready before the delayed step appears.
			if (!Global.isUpgradeScreenOnBoardingDone)
			{
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.tapOnTheUpgradeBtn, 1f));
				OnBoarding.instance.onBoardingPlaying = true;
				FillTutorialUpgradeDetails();
			}
		}
	}

	private void FillTutorialUpgradeDetails()
	{
		// The tutorial always shows appliance 2 of the current city. It uses level index 1 for
		// costs and XP, sprite index 1, and description and info index 0.
		ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
		tutorialForUpgrade.itemImage.sprite = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[2].itemSprite[1];
		tutorialForUpgrade.itemDescriptionText.text = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[2].itemDescription[0];
		tutorialForUpgrade.itemInfoText.text = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[2].itemInfoString[0];
		Vector2 anchoredPosition2D;
		Vector2 anchoredPosition2D2;
		// Each cost badge's x position depends on whether the other badge is shown. Example: coins
		// 100 and gold 5 put the coin badge at x −27.3 and the gold badge at x 43.2, side by side.
		// With gold 0, the gold badge is hidden and the coin badge sits at x 0, centred.
		if (applianceUpgrade.upgradeCostCoins[1] != 0)
		{
			tutorialForUpgrade.coinForUpgrade.text = applianceUpgrade.upgradeCostCoins[1].ToString();
			tutorialForUpgrade.coinForUpgrade.transform.parent.gameObject.SetActive(true);
			anchoredPosition2D2 = new Vector2(43.2f, -90f);
		}
		else
		{
			tutorialForUpgrade.coinForUpgrade.transform.parent.gameObject.SetActive(false);
			anchoredPosition2D2 = new Vector2(0f, -90f);
		}
		if (applianceUpgrade.upgradeCostGolds[1] != 0)
		{
			tutorialForUpgrade.goldForUpgrade.text = applianceUpgrade.upgradeCostGolds[1].ToString();
			tutorialForUpgrade.goldForUpgrade.transform.parent.gameObject.SetActive(true);
			anchoredPosition2D = new Vector2(-27.3f, -90f);
		}
		else
		{
            tutorialForUpgrade.goldForUpgrade.transform.parent.gameObject.SetActive(false);
            anchoredPosition2D = new Vector2(0f, -90f);
		}
		// The crossed assignment is deliberate in effect: anchoredPosition2D comes from the gold
		// test and positions the coin badge, and anchoredPosition2D2 does the reverse.
		tutorialForUpgrade.coinForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = anchoredPosition2D;
		tutorialForUpgrade.goldForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = anchoredPosition2D2;
		// The affordability visuals are updated only while the info panel is active.
		if(tutorialForUpgrade.itemInfo.activeSelf)
		{
			// Both currencies must cover the cost. Example: costs 100 coins and 0 gold with TC 150
			// shows the indicator, the second-to-last child of itemInfo, the animation and the
			// highlight; TC 90 hides them.
			if (applianceUpgrade.upgradeCostCoins[1] <= GameManager.TC && applianceUpgrade.upgradeCostGolds[1] <= GameManager.TG)
			{
				if (!availabilityIndicators.indicators[0].activeSelf)
				{
					availabilityIndicators.indicators[0].SetActive(true);
				}
				tutorialForUpgrade.itemInfo.transform.GetChild(tutorialForUpgrade.itemInfo.transform.childCount - 2).gameObject.SetActive(true);
				if (tutorialForUpgrade.itemAnimator != null)
				{
					tutorialForUpgrade.itemAnimator.enabled = true;
				}
				tutorialForUpgrade.highLight.SetActive(true);
			}
			else
			{
				tutorialForUpgrade.itemInfo.transform.GetChild(tutorialForUpgrade.itemInfo.transform.childCount - 2).gameObject.SetActive(false);
				if (tutorialForUpgrade.itemAnimator != null)
				{
					// Rebind returns the animator to its default pose before it is disabled, so
					// the item doesn't freeze mid-animation.
					tutorialForUpgrade.itemAnimator.Rebind();
					tutorialForUpgrade.itemAnimator.enabled = false;
				}
				tutorialForUpgrade.highLight.SetActive(false);
			}
		}
		// An empty description hides its whole container instead of showing a blank box.
		if (tutorialForUpgrade.itemDescriptionText.text == string.Empty)
		{
			tutorialForUpgrade.itemDescriptionText.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			tutorialForUpgrade.itemDescriptionText.transform.parent.gameObject.SetActive(true);
		}
		tutorialForUpgrade.xpText.text = "+" + applianceUpgrade.xpRewarded[1];
	}

	public void CheckLockedItems()
	{
		// Each city ID from 0 to 14 has its own availability routine. IDs 15–23 and any other
		// value change nothing, so availability keeps whatever values were last set.
		switch (Global.cityID)
		{
		case 0:
			CheckLockedItemsForPastaStreet();
			break;
		case 1:
			CheckLockedItemsForPizzaStreet();
			break;
		case 2:
			CheckLockedItemsForMexiconStreet();
			break;
		case 3:
			CheckLockedItemsForBakersStreet();
			break;
		case 4:
			CheckLockedItemsForSandwichStreet();
			break;
		case 5:
			CheckLockedItemsForAsianCafe();
			break;
		case 6:
			CheckLockedItemsForBBQStreet();
			break;
		case 7:
			CheckLockedItemsForBreakFast();
			break;
		case 8:
			CheckLockedItemsForWaffleStreet();
			break;
		case 9:
			CheckLockedItemsForIceCream();
			break;
		case 10:
			CheckLockedItemsForBubbleTea();
			break;
		case 11:
			CheckLockedItemsForFishAndChipsStreet();
			break;
		case 12:
			CheckLockedItemsForAlpine();
			break;
		case 13:
			CheckLockedItemsForTapas();
			break;
		case 14:
			CheckLockedItemsForSpaceStreet();
			break;
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		case 20:
			break;
		case 21:
			break;
		case 22:
			break;
		case 23:
			break;
		}
	}

	private void CheckLockedItemsForPastaStreet()
	{
		// In pasta street, appliances 0–2, ingredients 0–1 and product 0 are always available;
		// everything else depends on an unlock flag.
		SetKitchenApplianceAvailabilty(0, true);
		SetKitchenApplianceAvailabilty(1, true);
		SetKitchenApplianceAvailabilty(2, true);
		SetIngredientsAvailabilty(1, true);
		SetIngredientsAvailabilty(0, true);
		SetProductAvailabilty(0, true);
		// The integer flags count as unlocked for any nonzero value. The white sauce flag gates
		// appliances 4 and 5 and ingredients 4 and 5 together.
		if (Global.WhiteSaucePastaUnlocked == 0)
		{
			SetKitchenApplianceAvailabilty(4, false);
			SetKitchenApplianceAvailabilty(5, false);
			SetIngredientsAvailabilty(4, false);
			SetIngredientsAvailabilty(5, false);
		}
		else
		{
			SetKitchenApplianceAvailabilty(4, true);
			SetKitchenApplianceAvailabilty(5, true);
			SetIngredientsAvailabilty(4, true);
			SetIngredientsAvailabilty(5, true);
		}
		if (Global.isFoodWarmerUnlocked)
		{
			SetKitchenApplianceAvailabilty(6, true);
		}
		else
		{
			SetKitchenApplianceAvailabilty(6, false);
		}
		if (Global.Ingredient2Unlocked == 0)
		{
			SetIngredientsAvailabilty(2, false);
		}
		else
		{
			SetIngredientsAvailabilty(2, true);
		}
		if (Global.Ingredient3Unlocked == 0)
		{
			SetIngredientsAvailabilty(3, false);
		}
		else
		{
			SetIngredientsAvailabilty(3, true);
		}
		if (Global.isBasilUnlocked)
		{
			SetIngredientsAvailabilty(6, true);
		}
		else
		{
			SetIngredientsAvailabilty(6, false);
		}
		// One appetizer flag unlocks both product 1 and appliance 3.
		if (Global.isAppetizerUnlocked)
		{
			SetProductAvailabilty(1, true);
			SetKitchenApplianceAvailabilty(3, true);
		}
		else
		{
			SetProductAvailabilty(1, false);
			SetKitchenApplianceAvailabilty(3, false);
		}
		// Product 5 depends on IsSpecialItem_2_Unlocked. Products 2–4 are never set here.
		if (Global.IsSpecialItem_2_Unlocked != 0)
		{
			SetProductAvailabilty(5, true);
		}
		else
		{
			SetProductAvailabilty(5, false);
		}
	}

	private void CheckLockedItemsForPizzaStreet()
	{
		// In pizza street, appliances 0–3, ingredients 0 and 3, and products 0 and 1 are always
		// available. Each remaining ingredient has its own flag, tested against zero.
		SetKitchenApplianceAvailabilty(0, true);
		SetKitchenApplianceAvailabilty(1, true);
		SetKitchenApplianceAvailabilty(2, true);
		SetKitchenApplianceAvailabilty(3, true);
		SetIngredientsAvailabilty(0, true);
		SetIngredientsAvailabilty(3, true);
		SetProductAvailabilty(0, true);
		SetProductAvailabilty(1, true);
		if (Global.PizzaBaseSquareUnlocked != 0)
		{
			SetIngredientsAvailabilty(1, true);
		}
		else
		{
			SetIngredientsAvailabilty(1, false);
		}
		if (Global.PizzaBaseTriangleUnlocked != 0)
		{
			SetIngredientsAvailabilty(2, true);
		}
		else
		{
			SetIngredientsAvailabilty(2, false);
		}
		if (Global.PizzaOliveUnlocked != 0)
		{
			SetIngredientsAvailabilty(4, true);
		}
		else
		{
			SetIngredientsAvailabilty(4, false);
		}
		if (Global.PizzaPepperoniUnlocked != 0)
		{
			SetIngredientsAvailabilty(5, true);
		}
		else
		{
			SetIngredientsAvailabilty(5, false);
		}
		if (Global.PizzaJalapenoUnlocked != 0)
		{
			SetIngredientsAvailabilty(6, true);
		}
		else
		{
			SetIngredientsAvailabilty(6, false);
		}
		// Sets products 0 and 1 a second time to the same values, which leaves the result
		// unchanged.
		SetProductAvailabilty(0, true);
		SetProductAvailabilty(1, true);
		// Only the chocolate truffle flag gates a product in this city.
		if (Global.ChocolateTruffleUnlocked != 0)
		{
			SetProductAvailabilty(2, true);
		}
		else
		{
			SetProductAvailabilty(2, false);
		}
	}

	private void CheckLockedItemsForMexiconStreet()
	{
		// These unconditional calls run first, and the flag checks below overwrite several of
		// them, because the last call for an index wins. Ingredients 0, 3 and 4, appliances 0–4
		// and product 0 stay available no matter what.
		SetKitchenApplianceAvailabilty(3, true);
		SetKitchenApplianceAvailabilty(0, true);
		SetKitchenApplianceAvailabilty(1, true);
		SetKitchenApplianceAvailabilty(2, true);
		SetKitchenApplianceAvailabilty(4, true);
		SetIngredientsAvailabilty(0, true);
		SetIngredientsAvailabilty(4, true);
		SetIngredientsAvailabilty(3, true);
		SetProductAvailabilty(0, true);
		SetIngredientsAvailabilty(1, true);
		SetKitchenApplianceAvailabilty(5, true);
		SetProductAvailabilty(1, true);
		SetKitchenApplianceAvailabilty(7, true);
		SetProductAvailabilty(2, true);
		SetIngredientsAvailabilty(2, true);
		SetKitchenApplianceAvailabilty(6, true);
		SetProductAvailabilty(2, true);
		// Example: with ChimichangaUnlocked at 0, ingredient 2 and appliance 6 end up unavailable,
		// even though they were set available above.
		if (Global.ChickenSteakUnlocked != 0)
		{
			SetIngredientsAvailabilty(1, true);
			SetKitchenApplianceAvailabilty(5, true);
		}
		else
		{
			SetIngredientsAvailabilty(1, false);
			SetKitchenApplianceAvailabilty(5, false);
		}
		if (Global.ChimichangaUnlocked != 0)
		{
			SetIngredientsAvailabilty(2, true);
			SetKitchenApplianceAvailabilty(6, true);
		}
		else
		{
			SetIngredientsAvailabilty(2, false);
			SetKitchenApplianceAvailabilty(6, false);
		}
		// Ingredient 5 is only ever set here, so the rice flag alone decides it.
		if (Global.RiceUnlocked != 0)
		{
			SetIngredientsAvailabilty(5, true);
		}
		else
		{
			SetIngredientsAvailabilty(5, false);
		}
		// The corn flag gates both product 1 and appliance 7.
		if (Global.CornUnlocked != 0)
		{
			SetProductAvailabilty(1, true);
			SetKitchenApplianceAvailabilty(7, true);
		}
		else
		{
			SetProductAvailabilty(1, false);
			SetKitchenApplianceAvailabilty(7, false);
		}
		// The churros flag has the final say on product 2, which was set available twice above.
		if (Global.ChurrosUnlocked != 0)
		{
			SetProductAvailabilty(2, true);
		}
		else
		{
			SetProductAvailabilty(2, false);
		}
	}
}
