using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the interface references for one exterior upgrade item, filled in through the Unity
/// inspector.
/// </summary>
[System.Serializable]
public class ExteriorUpgradeItemsUI
{
    public string name;
    /// <summary>
    /// itemSprite and itemSpriteName are parallel arrays.
    /// </summary>
    public Sprite[] itemSprite;
    public string[] itemSpriteName;
    public Image itemImage;
    public Image shadowImage;
    /// <summary>
    /// updatedShadowImage and updatedShadowImageName are parallel arrays.
    /// </summary>
    public Sprite[] updatedShadowImage;
    public string[] updatedShadowImageName;
    public UnityEngine.UI.Image timeProgressBar;
    public Text nameText;
    public Text coinForUpgrade;
    public Text goldForUpgrade;
    public Text instantInstallCost;
    public Text installTimer;
    public ParticleSystem poofEffect;
    public GameObject itemInfoButtonObj;
    public GameObject upgradeMaxedOut;
    public GameObject timerObject;
    public GameObject upgradeButtonObj;
    public GameObject instantInstallButtonObj;
    public GameObject freeTextObj;
    public GameObject[] upgradeLevelIndicator;
    public GameObject notifyIcon;

}

/// <summary>
/// Shadow images on the exterior, with the sprites to swap in after an upgrade.
/// </summary>
[System.Serializable]
public class ExteriorShadowUI
{
    public Image[] shadowImage;
    public Sprite[] updatedShadowSprite;
}

[System.Serializable]
public class ExteriorUpgradeDetails
{  
    public ExteriorUpgradeItemsUI[] exteriorUpgradeItems;
}

/// <summary>
/// Interface references for the upgrade item info popup, filled in through the Unity inspector.
/// </summary>
[System.Serializable]
public class ExteriorUpgradeItemInfo
{
    public Image[] extraCustomerBar;
    public Image[] extraWaitTimeBar;
    public Image[] extraTipTimeBar;
    public Image[] extraTipAmountBar;
    public Image itemImageInPopUp;
    public Image timeProgress;
    public Text itemName;
    public Text coinCostInPopUp;
    public Text goldCostInPopUp;
    public Text xpTextInPopUp;
    public Text instantInstallCostInPopUp;
    public Text installTimer;
    public GameObject timeBarObj;
    public GameObject upgradeButtonObj;
    public GameObject upgradeMaxedOut;
    public GameObject[] upgradeLevelIndicator;
}

/// <summary>
/// The sprites of one customer figure, whose sorting layers the kitchens switch while the customer
/// is served.
/// </summary>
[System.Serializable]
public class CustomerSpriteHandler
{
    public SpriteRenderer[] sprites;
}

/// <summary>
/// Runs one level. InGameState switches it on when the level starts (after CustomerHandler.StartLevel).
/// It counts down the level time (LevelData.levelTimer, which the booster can raise), lets customers
/// in through CustomerHandler.GetCustomerToBeCome while time is left, hands the player's taps and
/// drags to the city's kitchen manager, keeps the coin label and the HUD stars in step with the coins
/// earned (LevelData.levelTarget), and ends the level when time is up and every customer is done, or
/// earlier once every customer has left and every coin is taken. The statics hold the player's coins (TC), gems (TG) and time
/// boosters (TB), kept scrambled in PlayerPrefs like the player XP, and the numbers of the level
/// being played (LevelSelection sets them).
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager _instance;

    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Coins and gems also refresh their sealed copy (AESEncryption.SGD1/SGD2), which the next
    /// launch's AESEncryption.CheckData compares with them.
    /// </summary>
    public static int TC
    {
        get { return Global.GetSecureInt("TC", 0); }
        set
        {
            PlayerPrefs.SetInt("TC", Global.Shuffle(value));
            if (AESEncryption.instance != null)
            {
                AESEncryption.SGD1 = AESEncryption.EncryptString(value.ToString());
            }
        }
    }

    public static int TG
    {
        get { return Global.GetSecureInt("TG", 0); }
        set
        {
            PlayerPrefs.SetInt("TG", Global.Shuffle(value));
            if (AESEncryption.instance != null)
            {
                AESEncryption.SGD2 = AESEncryption.EncryptString(value.ToString());
            }
        }
    }

    public static int TB
    {
        get { return Global.GetSecureInt("TB", 0); }
        set { PlayerPrefs.SetInt("TB", Global.Shuffle(value)); }
    }

    /// <summary>
    /// Flat indices into the per-level star arrays (all cities back to back); Global holds the
    /// 1-based numbers shown to the player.
    /// </summary>
    public static int levelNumber;
    public static int challangeLevelNumber;
    public static int seasonalEventLevelNumber;

    public static int coinsCollected;

    /// <summary>
    /// A discard penalty, set by the kitchens; it is taken off coinsCollected on the next frame.
    /// </summary>
    public static int coinsLost;

    /// <summary>
    /// While false (time is up, the level is over) the kitchens take only coin taps.
    /// </summary>
    public static bool canGoInside;

    public Text coinsCollectedLabel;
    public GameObject[] goldStar;
    public CustomerSpriteHandler[] customerSpriteHandler;

    public float timeRemaining;
    /// <summary>
    /// Every customer of the level has come and left.
    /// </summary>
    public bool allCustDone;
    public bool isInterruptable;
    public bool customersWentForShowResult;
    public System.Collections.Generic.List<CustomerDetail> currentCustomerDetails;

    private float timeElapsed;
    private bool isTimeUp;
    private bool isResultShown;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Start()
    {
        timeElapsed = 0;
        timeRemaining = LevelData.levelTimer;
        canGoInside = true;
        isInterruptable = true;
        ResetCoinLabel();
    }

    void Update()
    {
        if (isResultShown)
        {
            return;
        }
        HandleInput();

        // The level clock stands still while a tutorial step holds it.
        if (!(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.disableTimer))
        {
            timeElapsed += Time.deltaTime;
        }
        timeRemaining = LevelData.levelTimer - timeElapsed;
        if (timeRemaining > 0)
        {
            isTimeUp = false;
            System.Collections.Generic.List<CustomerDetail> customers = CustomerHandler.instance.GetCustomerToBeCome();
            if (customers != null)
            {
                currentCustomerDetails = customers;
            }
        }

        if (coinsLost > 0)
        {
            coinsCollected = Mathf.Max(0, coinsCollected - coinsLost);
            coinsLost = 0;
        }
        UpdateCoinsAndStars();

        int customersLeft = CountCustomersLeft();
        allCustDone = customersLeft == CustomerHandler.instance.customerDetails.Count;
        InGameState.instance.totalCustomerRemainingLabel.text = (CustomerHandler.instance.customerDetails.Count - customersLeft).ToString();
        SetTimeLabel(timeRemaining);

        // Once every customer has left and every coin is taken there is nothing left to do; when time
        // is up the coins still on the counter are taken for the player.
        if (allCustDone && (timeRemaining <= 0 || !IsAnyCoinOnCounter()))
        {
            customersWentForShowResult = true;
            ShowResultSreen(true);
        }
        else if (timeRemaining <= 0 && !isTimeUp)
        {
            // Time is up with customers still in: only coins can be taken now. The booster popup
            // may add time (BoostUIHandler); declining it shows the result.
            isTimeUp = true;
            canGoInside = false;
            customersWentForShowResult = false;
            if (Global.isBoosterEnabledFromServer && !ServerDataHandler.OpenDemoLevel)
            {
                BoostUIHandler.instance.UpdateBoostUI();
                BoostUIHandler.instance.EnableBoostPopUp();
            }
            else
            {
                ShowResultSreen(false);
            }
        }
    }

    /// <summary>
    /// Press, hold and release of the pointer go to the kitchen of the city being played, only while
    /// the level screen is the current one.
    /// </summary>
    void HandleInput()
    {
        if (MenuSystem.instance.CurrentStateID != StateID.InGameState)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            SendInput(0);
        }
        else if (Input.GetMouseButton(0))
        {
            SendInput(1);
        }
        if (Input.GetMouseButtonUp(0))
        {
            SendInput(2);
        }
    }

    void SendInput(int phase)
    {
        switch (Global.cityID)
        {
            case 0:
                if (phase == 0) KitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) KitchenManager.instance.OnMouseDragCustom();
                else KitchenManager.instance.OnMouseUpCustom();
                break;
            case 1:
                if (phase == 0) PizzaKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) PizzaKitchenManager.instance.OnMouseDragCustom();
                else PizzaKitchenManager.instance.OnMouseUpCustom();
                break;
            case 3:
                if (phase == 0) BakeryKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) BakeryKitchenManager.instance.OnMouseDragCustom();
                else BakeryKitchenManager.instance.OnMouseUpCustom();
                break;
            case 4:
                if (phase == 0) SandwichKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) SandwichKitchenManager.instance.OnMouseDragCustom();
                else SandwichKitchenManager.instance.OnMouseUpCustom();
                break;
            case 6:
                if (phase == 0) BBQKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) BBQKitchenManager.instance.OnMouseDragCustom();
                else BBQKitchenManager.instance.OnMouseUpCustom();
                break;
            case 5:
                if (phase == 0) AsianKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) AsianKitchenManager.instance.OnMouseDragCustom();
                else AsianKitchenManager.instance.OnMouseUpCustom();
                break;
            case 7:
                if (phase == 0) BreakfastKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) BreakfastKitchenManager.instance.OnMouseDragCustom();
                else BreakfastKitchenManager.instance.OnMouseUpCustom();
                break;
            case 2:
                if (phase == 0) MaxiconKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) MaxiconKitchenManager.instance.OnMouseDragCustom();
                else MaxiconKitchenManager.instance.OnMouseUpCustom();
                break;
            case 8:
                if (phase == 0) WaffleKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) WaffleKitchenManager.instance.OnMouseDragCustom();
                else WaffleKitchenManager.instance.OnMouseUpCustom();
                break;
            case 9:
                if (phase == 0) IcecreamKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) IcecreamKitchenManager.instance.OnMouseDragCustom();
                else IcecreamKitchenManager.instance.OnMouseUpCustom();
                break;
            case 10:
                if (phase == 0) BubbleTeaKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) BubbleTeaKitchenManager.instance.OnMouseDragCustom();
                else BubbleTeaKitchenManager.instance.OnMouseUpCustom();
                break;
            case 11:
                if (phase == 0) FishAndChipsKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) FishAndChipsKitchenManager.instance.OnMouseDragCustom();
                else FishAndChipsKitchenManager.instance.OnMouseUpCustom();
                break;
            case 13:
                if (phase == 0) TapasKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) TapasKitchenManager.instance.OnMouseDragCustom();
                else TapasKitchenManager.instance.OnMouseUpCustom();
                break;
            case 14:
                if (phase == 0) SpaceStreetKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) SpaceStreetKitchenManager.instance.OnMouseDragCustom();
                else SpaceStreetKitchenManager.instance.OnMouseUpCustom();
                break;
            case 12:
                if (phase == 0) AlpineKitchenManager.instance.OnMouseDownCustom();
                else if (phase == 1) AlpineKitchenManager.instance.OnMouseDragCustom();
                else AlpineKitchenManager.instance.OnMouseUpCustom();
                break;
        }
    }

    /// <summary>
    /// A customer has left once spawned and it has turned to go (its bill on the counter, if any) or its figure is
    /// gone (served and paid, or walked out).
    /// </summary>
    int CountCustomersLeft()
    {
        int left = 0;
        foreach (CustomerDetail customer in CustomerHandler.instance.customerDetails)
        {
            if (!customer.IsSpawned)
            {
                continue;
            }
            bool inShop = false;
            foreach (Transform figure in CustomerHandler.instance.Customers)
            {
                inShop |= figure.gameObject.activeSelf && figure.GetComponent<CustomerID>().ID == customer.Id;
            }
            if (!inShop || customer.IsLeft)
            {
                left++;
            }
        }
        return left;
    }

    /// <summary>
    /// A place stays busy until the coins of its customer are taken.
    /// </summary>
    bool IsAnyCoinOnCounter()
    {
        foreach (CustomerSpawnDetail place in CustomerSpawnHandler.instance.placeDetails)
        {
            if (place.IsBusy)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A star lights for each target reached; in a challenge or seasonal level the gold ticket
    /// lights at the first target instead.
    /// </summary>
    void UpdateCoinsAndStars()
    {
        if (coinsCollectedLabel != null)
        {
            coinsCollectedLabel.text = coinsCollected.ToString();
        }
        for (int i = 0; i < goldStar.Length && i < LevelData.levelTarget.Length; i++)
        {
            bool reached = coinsCollected >= LevelData.levelTarget[i];
            if (goldStar[i].activeSelf != reached)
            {
                goldStar[i].SetActive(reached);
            }
        }
        if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID] && !CitySelectionState.isPlayButtonClicked || (SeasonalEventManager.isSeasonalEventRunning && SeasonalEventManager.IsSeasonalEventClicked == 1))
        {
            bool reached = coinsCollected >= LevelData.levelTarget[0];
            InGameState.instance.goldTicketEnable.SetActive(reached);
            InGameState.instance.goldTicketDisable.SetActive(!reached);
        }
    }

    static void SetTimeLabel(float time)
    {
        if (time < 0)
        {
            time = 0;
        }
        InGameState.instance.remainingTimeLabel.text = string.Format("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
    }

    /// <summary>
    /// Shows the level's customer count and time after CustomerHandler added the upgrade guests.
    /// </summary>
    public static void UpdateTextOnLevelLoad()
    {
        InGameState.instance.totalCustomerRemainingLabel.text = LevelData.maxCustomer.ToString();
        SetTimeLabel(LevelData.levelTimer);
    }

    /// <summary>
    /// Clears the coins of the level and the HUD stars, for a new try.
    /// </summary>
    public void ResetCoinLabel()
    {
        coinsCollected = 0;
        coinsLost = 0;
        if (coinsCollectedLabel != null)
        {
            coinsCollectedLabel.text = "0";
        }
        for (int i = 0; i < goldStar.Length; i++)
        {
            goldStar[i].SetActive(false);
        }
    }

    public bool RandomBoolean()
    {
        return Random.value >= 0.5f;
    }

    /// <summary>
    /// Ends the level: coins still on the counter of served customers are taken for the player, the
    /// stars are set, the coins earned go to the player's total, and the result screen follows,
    /// after a short pause (longer when customers were still waiting).
    /// </summary>
    public void ShowResultSreen(bool customersWent)
    {
        if (isResultShown)
        {
            return;
        }
        isResultShown = true;
        isInterruptable = false;
        canGoInside = false;
        coinsCollected += CustomerHandler.instance.CoinAmountForServedCustomerWhoDidNotPaid();
        UpdateCoinsAndStars();
        // The city's missions count the level's coins, and a level won with every customer served.
        NewMissionManager.AddMissionProgress("Coin Collector", coinsCollected, false);
        if (customersWent && !Global.isCustomerLost && coinsCollected >= LevelData.levelTarget[0])
        {
            NewMissionManager.AddMissionProgress("Happy Guests", 1, false);
        }
        StartCoroutine(ShowResult(customersWent ? 0.5f : 1.5f));
    }

    System.Collections.IEnumerator ShowResult(float delay)
    {
        yield return new WaitForSeconds(delay);
        TC += coinsCollected;
        LevelResultState result = MenuSystem.instance.GetComponent<LevelResultState>();
        result.scoreLabel.text = coinsCollected.ToString();
        result.totalBalanceLabel.text = TC.ToString();
        MainMenuState.instance.UpdateTreasury();
        SoundManager.instance.PlaySFX(SoundState.SFX_GAMEOVER);
        MenuSystem.instance.changeState(StateID.LevelResultState, false);
    }
}
