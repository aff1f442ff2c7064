/*
 * Builds each level's customer roster from LevelData and releases those customers into the scene
 * as time passes. StartLevel runs LoadLevel, which does several things in order: it parses the
 * level rows into two parallel CustomerDetail lists, marks a random share of customers as wanting
 * the current city's special item, and applies interior-upgrade bonuses. It then appends extra
 * upgrade customers and writes the level's target values back into LevelData. GetCustomerToBeCome
 * then compares each customer's SpawnTime with the elapsed time measured from Start. It gives each
 * due customer a free spawn place and an inactive figure from Customers, sets up its MoveCustomer,
 * and returns the growing list of spawned customers. The class is reached through a static
 * singleton and reads and resets many static Global counters.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CustomerHandler : MonoBehaviour

{
    /// <summary>
    /// Backing field for instance. The first CustomerHandler to run Awake claims it, and the getter
    /// fills it by a scene search if it is still null.
    /// </summary>
    private static CustomerHandler _instance;

    /// <summary>
    /// Customers that have already been given a figure and a place. GetCustomerToBeCome checks
    /// membership here so that each customer is spawned at most once, and it returns this list to
    /// its caller. GetCustomerToBeCome only ever adds to it.
    /// </summary>
    private List<CustomerDetail> cDetails = new List<CustomerDetail>();
    /// <summary>
    /// Working roster rebuilt by LoadLevel: one entry per level row followed by any upgrade
    /// customers, in row order. Special-item marks, spawn flags and order checks all act on these
    /// entries.
    /// </summary>
    public List<CustomerDetail> customerDetails;
    /// <summary>
    /// Parallel roster built from the same values as customerDetails, but as separate
    /// CustomerDetail objects. Upgrade time bonuses are applied to both lists, while LoadLevel puts
    /// special-item marks only on customerDetails.
    /// </summary>
    public List<CustomerDetail> customerDetailsForTotal;
    /// <summary>
    /// Pool of customer figures, where an inactive figure is free to use. GetCustomerToBeCome
    /// activates one figure per spawned customer, and during onboarding it uses the figure whose
    /// index matches the customer's roster index.
    /// </summary>
    public Transform[] Customers;
    public List<SpecialItemDetail> customerOrderedSpecialItem = new List<SpecialItemDetail>();
    /// <summary>
    /// Static snapshot of each customer's NumberOfItemOrdered, taken by StartLevel after LoadLevel,
    /// so its length also counts upgrade customers.
    /// </summary>
    private static int[] customerItemOrderNumber;
    /// <summary>
    /// Scratch list of roster indexes already picked for a special item during one LoadLevel switch
    /// case. Each case clears it at the end, so every load starts with it empty.
    /// </summary>
    private List<int> customerDemandingSpecialItem = new List<int>();

    /// <summary>
    /// Inside LoadLevel, the local arrays named item hide this field.
    /// </summary>
    public GameObject[] item;
    float[] offsetY = { 0.764f, -0.025f, -0.775f }, offsetY_Bakery = { 0.81f, -0.01f, -0.83f },
        offsetY_Sandwich = { 0.764f, -0.05f, -0.9f },
        offsetY_Breakfast = { 1.500f, 0.74f, -0.0349999f },
        offsetX_Breakfast = { -1.657501f, -1.605001f, -1.65f };

    float[] offsetYWaffle = { 0.82f, -0.025f, -0.82f },
        offsetYIcecream = { 0.69f, -0.2f, -0.103f },
        offsetYBubbleTea = { 0.69f, -0.2f, -0.103f },
        offsetX_SpaceStreet = { -1.618f, -1.605001f, -1.65f },
        offsetY_SpaceStreet = { 1.344f, 0.58f, -0.1949999f };

    float[] offsetX_TexMex = { -1.657501f, -1.605001f, -1.65f },
        offsetY_TexMex = { 1.344f, 0.58f, -0.1949999f };

    /// <summary>
    /// Value of Time.time when Start ran; elapsed level time is measured from this point.
    /// </summary>
    public float startTime;
    /// <summary>
    /// Seconds since startTime, refreshed by GetCustomerToBeCome and compared against each
    /// customer's SpawnTime. During onboarding with the timer disabled it stops advancing, which
    /// holds back spawns.
    /// </summary>
    public float time;

    /// <summary>
    /// Singleton accessor. When nothing is stored yet it searches the loaded scene with
    /// FindObjectOfType and caches the result, which stays null if no CustomerHandler exists in the
    /// scene.
    /// </summary>
    public static CustomerHandler instance

    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CustomerHandler>();
            }

            return _instance;
        }
    }

    void Awake()

    {
        // The first instance wins: a later CustomerHandler running Awake leaves the stored
        // instance unchanged.
        if (_instance == null)
        {
            _instance = this;
        }

        // customerDefaultChildCount is 8 for city IDs 3, 4, 6, 9, 10 and 11, and 7 for any other
        // city. It is set from the city active when Awake runs.
        if (Global.cityID == 6 || Global.cityID == 4 || Global.cityID == 3 || Global.cityID == 9 || Global.cityID == 10 ||
            Global.cityID == 11)

        {
            customerDefaultChildCount = 8;
        }
        else
        {
            customerDefaultChildCount = 7;
        }
    }

    /// <summary>
    /// Entry point for a level. LoadLevel must finish first, because the snapshot below is sized
    /// from customerDetails.Count after the upgrade customers have been appended.
    /// </summary>
    public void StartLevel()

    {
        LoadLevel();
        // Index i of the snapshot matches roster index i in customerDetails.
        customerItemOrderNumber = new int[customerDetails.Count];
        for (int i = 0; i < customerItemOrderNumber.Length; i++)

        {
            customerItemOrderNumber[i] = customerDetails[i].NumberOfItemOrdered;
        }
    }


    void Start()
    {
        // Start runs once before the first frame, so elapsed time in GetCustomerToBeCome counts
        // from that moment, not from StartLevel.
        startTime = Time.time;
    }

    /// <summary>
    /// Rebuilds the level in order: reset per-level Global counters, parse LevelData rows, assign
    /// special items for Global.cityID, add interior-upgrade bonuses and extra customers, then
    /// compute targets. Besides the two rosters, it changes LevelData.maxCustomer, levelTimer and
    /// levelTarget in place.
    /// </summary>
    private void LoadLevel()
    {
        int newTargetScore = 0;
        // Per-level counters in Global are zeroed so that values from an earlier level do not
        // carry over. The special-item step below increments the cheesecake and truffle ordered
        // counts.
        Global.noOfGarlicBreadOrderedInALevel = 0;
        Global.noOfPastaOrderedInALevel = 0;
        Global.noOfCheeseCakeOrderedInALevel = 0;
        Global.noOfCheeseCakeServedInALevel = 0;
        Global.noOfChocolateTruffleOrderedInALevel = 0;
        Global.noOfChocolateTruffleServedInALevel = 0;

        Global.noOfCustomersGaveTipInALevel = 0;
        Global.isCustomerWentSad = false;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevel = false;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInCity4 = false;
        Global.isDontLeaveAnyDishOrIngredienBehindAtEndOfLevelInSpaceStreet = false;
        Global.noOfKidServedInALevel = 0;
        Global.noOfKidServedInSandwichStreetALevel = 0;
        Global.customersComingOrederInAsianStreat = 0;
        Global.noOfWomenServedInALevelBreakFast = 0;
        Global.totalTipPayableInALevel = 0;
        Global.NoOfCustomersServedIn7SecondsAlpine = 0;

        // The upgrade tip bonus starts at zero here and is summed again by the upgrade loop
        // further down.
        UpgradeManager.extraTipAmount = 0;
        // New list instances are created on every load, so earlier entries are no longer part of
        // the roster. The Clear calls that follow act on lists that are already empty.
        customerDetails = new List<CustomerDetail>();
        customerDetailsForTotal = new List<CustomerDetail>();
        Global.totalNoOfCustomers = 0;
        customerDetails.Clear();
        customerDetailsForTotal.Clear();
        // Set to 1 until the pizza first-order onboarding is done, and 0 after it. It is used only
        // as the lowest index city 1 may pick for a special item, so customer 0 gets none during
        // that onboarding.
        int TessaractTimerInseconds = 0;
        if (Global.isPizzaFirstOrderOnBoardingDone)
            TessaractTimerInseconds = 0;
        else
            TessaractTimerInseconds = 1;
        // Each row of LevelData.level is read as: column 0 id, column 1 item count, column 2 wait
        // time, column 3 spawn time, and column 4 item IDs separated by '|'. int.Parse throws
        // FormatException on any non-numeric cell, which stops the load.
        for (int i = 0; i < LevelData.maxCustomer; i++)
        {
            int id = int.Parse(LevelData.level[i, 0]);
            int ni = int.Parse(LevelData.level[i, 1]);
            int wt = int.Parse(LevelData.level[i, 2]);
            int st = int.Parse(LevelData.level[i, 3]);

            // The item array is sized from column 1 and filled in order from column 4. Example: ni
            // = 2 and "3| 7" split into "3" and " 7", which are trimmed and parsed to {3, 7}.
            int[] item = new int[ni];
            string items = LevelData.level[i, 4];
            string[] itemNos = items.Split('|');
            for (int j = 0; j < itemNos.Length; j++)
            {
                string item1 = itemNos[j].Trim();
                item[j] = int.Parse(item1);
            }

            // Both lists get a new CustomerDetail with identical starting values, all flags false
            // and all counters zero.
            customerDetails.Add(new CustomerDetail(id, ni, wt, st, item, false, false, false, false, 0, 0, false, 0, 0,
                false, false, 0, false));
            customerDetailsForTotal.Add(new CustomerDetail(id, ni, wt, st, item, false, false, false, false, 0, 0, false,
                0, 0, false, false, 0, false));
        }


        // Only the case for the current city runs. Each case checks that city's unlock flag, then
        // marks 25 or 35 percent of the roster, rounded down, as special-item customers with that
        // city's item ID. A city ID outside 0 to 14 gets no special items.
        switch (Global.cityID)
        {
            case 0:
                // Runs when at least one of the two items is unlocked.
                if (Global.IsSpecialItem_1_Unlocked != 0 || Global.IsSpecialItem_2_Unlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    // Integer Range excludes its upper bound, so this gives 0 or 1 with equal
                    // odds, and the share is 25 or 35 percent.
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;
                    // Integer division rounds down. For example, 10 customers at 35 percent gives
                    // 350 / 100 = 3, and at 25 percent gives 2. With 3 customers at 25 percent the
                    // result is 0, and the loop below does not run.
                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);

                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        // Draws a roster index in [0, count). A repeated draw is rejected and the
                        // iteration repeated by the i-- below, so the loop ends with exactly that
                        // many distinct customers marked.
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        // When the list is empty the first draw is always new, so this branch and
                        // the else branch mark a customer in the same way.
                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                                // With both items unlocked, a coin flip picks the ID. Otherwise
                                // only one of the two checks below can be true, so exactly one ID
                                // is set.
                                if (Global.IsSpecialItem_1_Unlocked != 0 && Global.IsSpecialItem_2_Unlocked != 0)
                                {
                                    int random = UnityEngine.Random.Range(0, 2); // 0-garlic, 1- cheesecake

                                    if (random == 0)
                                    {
                                        newTargetScore += 10;
                                        customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 10;
                                    }
                                    else
                                    {
                                        // Only this choice raises
                                        // Global.noOfCheeseCakeOrderedInALevel, so that counter
                                        // ends equal to the number of customers given ID 11.
                                        Global.noOfCheeseCakeOrderedInALevel++;
                                        newTargetScore += 10;
                                        customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 11;
                                    }
                                }
                                else
                                {
                                    if (Global.IsSpecialItem_1_Unlocked != 0)
                                    {
                                        newTargetScore += 10;
                                        customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 10;
                                    }
                                    if (Global.IsSpecialItem_2_Unlocked != 0)
                                    {
                                        Global.noOfCheeseCakeOrderedInALevel++;
                                        newTargetScore += 10;
                                        customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 11;
                                    }
                                }
                            }
                            else
                            {
                                // Cancels this iteration's count so that a fresh index is drawn;
                                // the loop ends only after enough distinct customers have been
                                // picked.
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            // Same selection as the branch above, taken for the very first pick
                            // while the scratch list is still empty.
                            if (Global.IsSpecialItem_1_Unlocked != 0 && Global.IsSpecialItem_2_Unlocked != 0)
                            {
                                int random = UnityEngine.Random.Range(0, 2); // 0-garlic, 1- cheesecake

                                if (random == 0)
                                {
                                    newTargetScore += 10;
                                    customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 10;
                                }
                                else
                                {
                                    Global.noOfCheeseCakeOrderedInALevel++;
                                    newTargetScore += 10;
                                    customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 11;
                                }
                            }
                            else
                            {
                                if (Global.IsSpecialItem_1_Unlocked != 0)
                                {
                                    newTargetScore += 10;
                                    customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 10;
                                }
                                if (Global.IsSpecialItem_2_Unlocked != 0)
                                {
                                    Global.noOfCheeseCakeOrderedInALevel++;
                                    newTargetScore += 10;
                                    customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 11;
                                }
                            }
                        }
                    }

                    // Emptying the scratch list keeps this load's picks out of the next LoadLevel.
                    customerDemandingSpecialItem.Clear();
                }

                break;

            case 1:
                // Cities 1 to 14 follow the same pattern as city 0 but with a single item ID each;
                // they differ only in their unlock flag, lowest pickable index and whether
                // newTargetScore is raised.
                if (Global.ChocolateTruffleUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        // The lower bound is TessaractTimerInseconds, which is 1 until the pizza
                        // onboarding is done, so customer 0 cannot be chosen then.
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(TessaractTimerInseconds, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                                // Each truffle customer raises noOfChocolateTruffleOrderedInALevel
                                // by one, so the counter ends equal to the number of customers
                                // marked.
                                Global.noOfChocolateTruffleOrderedInALevel++;
                                newTargetScore += Products.ChocolateTruffleBasePrice;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 25;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            Global.noOfChocolateTruffleOrderedInALevel++;

                            newTargetScore += Products.ChocolateTruffleBasePrice;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 25;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 2:
                if (Global.ChurrosUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                // Each churros customer adds churrosBasePrice to newTargetScore.
                                newTargetScore += Products.churrosBasePrice;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 65;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            newTargetScore += Products.churrosBasePrice;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 65;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 3:
                if (Global.DonutUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0) { percentageShouldBeTaken = 25; }
                    else
                    { percentageShouldBeTaken = 35; }
                    // On level 4, before the glaze onboarding is done, index 0 is left out of the
                    // draw.
                    int firstCustomer = 0;
                    if (!Global.IsGlazeUnlockingOnBoardingDone && Global.levelNumber == 4) { firstCustomer = 1; }
                    int numberOfCustomersGivenTip = (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip = UnityEngine.Random.Range(firstCustomer, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                                newTargetScore += Products.donutBasePrice;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 132;
                            }
                            else
                            { i--; }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            newTargetScore += Products.donutBasePrice;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 132;
                        }
                    }
                    customerDemandingSpecialItem.Clear();
                }
                break;
            case 4:
                if (Global.CookiesUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                // Each marked customer adds sandwichCookiesBasePrice to
                                // newTargetScore.
                                newTargetScore += Products.sandwichCookiesBasePrice;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 188;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            newTargetScore += Products.sandwichCookiesBasePrice;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 188;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 5:
                if (Global.AsianPuddingUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                // Each marked customer adds asianPuddingBasePrice to
                                // newTargetScore.
                                newTargetScore += Products.asianPuddingBasePrice;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 215;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            newTargetScore += Products.asianPuddingBasePrice;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 215;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 6:
                if (Global.BBQKeyLimePieUnlock != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);

                    // Lowest pickable index. The checks run in order and the last one that matches
                    // wins. Level 1 without the mash-potato onboarding sets 2. An unfinished
                    // mac-and-cheese or corn-dog onboarding whose unlock level, taken from this
                    // city's ingredient upgrades 6 and 9, has been reached sets 1.
                    int temp = 0;

                    if (!Global.isMashPotatoOnBoardingDone && Global.levelNumber == 1)
                    { temp = 2; }

                    if (!Global.isMacNCheeseOnBoardingDone && Global.levelNumber >=
                        UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel)
                    { temp = 1; }

                    if (!Global.isCornDogOnBoardingDone && Global.levelNumber >=
                        UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[9].unlockLevel)
                    { temp = 1; }

                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip = UnityEngine.Random.Range(temp, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                // This case adds the fixed value 240 to newTargetScore, the same
                                // number it uses as the item ID.
                                newTargetScore += 240;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 240;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            newTargetScore += 240;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 240;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 7:
                if (Global.BreakfastDanishPastryUnlock != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                // Cases 7 to 13 set the flag and item ID but add nothing to
                                // newTargetScore.
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 271;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 271;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 8:
                if (Global.CupCakeUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;
                    // On level 1, before the ice-cream street onboarding is done, indexes 0 and 1
                    // are left out, so the draw starts at 2.
                    int firstUserInTutorial = 0;
                    if (!Global.IsLevel1_IceCreamStreetOnboardinDone && Global.levelNumber == 1)
                    { firstUserInTutorial = 2; }
                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(firstUserInTutorial, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 371;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 371;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 9:
                if (Global.CakePopUnlock != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 475;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 475;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 10:
                if (Global.BubbleTeaFortuneCookiesUnlock != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 530;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;


                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 530;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
            case 11:
                if (Global.FishAndChipsCherryTratUnlock != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0)
                        percentageShouldBeTaken = 25;
                    else
                        percentageShouldBeTaken = 35;

                    int numberOfCustomersGivenTip =
                        (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip =
                            UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 549;
                            }
                            else
                            {
                                i--;
                            }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;


                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 549;
                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;

            case 12:
                if (Global.AlpineBlackForestCakeUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0) { percentageShouldBeTaken = 25; }
                    else { percentageShouldBeTaken = 35; }

                    int numberOfCustomersGivenTip = (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip = UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 592;
                            }
                            else { i--; }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;


                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 592;
                        }
                    }
                    customerDemandingSpecialItem.Clear();
                }
                break;
            case 13:
                if (Global.IsTapasTresLechesCakeUnlock != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0) { percentageShouldBeTaken = 25; }
                    else { percentageShouldBeTaken = 35; }

                    int numberOfCustomersGivenTip = (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip = UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 647;
                            }
                            else
                            { i--; }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 647;
                        }
                    }
                    customerDemandingSpecialItem.Clear();
                }
                break;
            case 14:
                if (Global.TessaractChurrosUnlocked != 0)
                {
                    int totalNumberOfCustomer = customerDetails.Count;
                    int random35Or25Percent = UnityEngine.Random.Range(0, 2);
                    int percentageShouldBeTaken = 0;
                    if (random35Or25Percent == 0) { percentageShouldBeTaken = 25; }
                    else { percentageShouldBeTaken = 35; }

                    int numberOfCustomersGivenTip = (totalNumberOfCustomer * percentageShouldBeTaken) / (100);
                    for (int i = 0; i < numberOfCustomersGivenTip; i++)
                    {
                        int GetCustomerWhoWillGiveTip = UnityEngine.Random.Range(0, totalNumberOfCustomer);

                        if (customerDemandingSpecialItem.Count > 0)
                        {
                            if (!customerDemandingSpecialItem.Contains(GetCustomerWhoWillGiveTip))
                            {
                                customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                                customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;

                                // Each marked customer adds Space_tessaractChurrosBasePrice to
                                // newTargetScore.
                                newTargetScore += Products.Space_tessaractChurrosBasePrice;
                                customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 674;
                            }
                            else { i--; }
                        }
                        else
                        {
                            customerDemandingSpecialItem.Add(GetCustomerWhoWillGiveTip);
                            customerDetails[GetCustomerWhoWillGiveTip].IsOrderedSpecialItem = true;
                            newTargetScore += Products.Space_tessaractChurrosBasePrice;
                            customerDetails[GetCustomerWhoWillGiveTip].SpecialItemID = 674;


                        }
                    }

                    customerDemandingSpecialItem.Clear();
                }

                break;
        }

        // Upgrade bonuses are summed across every interior upgrade of the current city, and each
        // upgrade's arrays are read at its own upgradeLevel.
        float waitTime = 0;
        float extraTipTime = 0;
        int noOfPersonAdd = 0;
        UpgradeManager.extraTipAmount = 0;

        for (int i = 0; i < UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade.Length; i++)
        {
            InteriorUpgrade IU = UpgradeManager.exteriorUpgradePerCity[Global.cityID].interiorUpgrade[i];
            // Example: two upgrades with wait times 3 and 2, tip times 1 and 0, and extra
            // customers 1 and 1 give waitTime 5, extraTipTime 1 and noOfPersonAdd 2.
            waitTime = waitTime + IU.customerWaitTime[IU.upgradeLevel];
            UpgradeManager.extraTipAmount = UpgradeManager.extraTipAmount + IU.tipValue[IU.upgradeLevel];
            extraTipTime = extraTipTime + IU.tipTime[IU.upgradeLevel];
            noOfPersonAdd = noOfPersonAdd + IU.extraCustomer[IU.upgradeLevel];
        }

        // LevelData is changed in place. With 2 extra customers, maxCustomer rises by 2 and
        // levelTimer by 7 * 2 = 14.
        LevelData.maxCustomer += noOfPersonAdd;
        LevelData.levelTimer += 7 * noOfPersonAdd;
        // Runs after maxCustomer and levelTimer are raised, so anything it reads from them sees
        // the new values.
        GameManager.UpdateTextOnLevelLoad();
        // Tip time is counted in WaitingTime as well as in TipTimeIncreased. Example: with the
        // sums above, WaitingTime 20 becomes 26 and TipTimeIncreased rises by 1. Only customers
        // already in the list are boosted here; the extra customers are appended afterwards.
        for (int i = 0; i < customerDetails.Count; i++)
        {
            customerDetails[i].WaitingTime += waitTime + extraTipTime;
            customerDetails[i].TipTimeIncreased += extraTipTime;
            customerDetailsForTotal[i].WaitingTime += waitTime + extraTipTime;
            customerDetailsForTotal[i].TipTimeIncreased += extraTipTime;
        }

        // Each extra customer copies the item list of a random existing customer, which may be an
        // extra added earlier in this loop. It takes customer 0's already boosted WaitingTime, cut
        // to an int, and has no special item.
        for (int i = 0; i < noOfPersonAdd; i++)
        {
            // The current count becomes the new Id. The spawn time is 5 past the last entry's, so
            // extras follow one another: a last SpawnTime of 60 gives 65, then 70.
            int cd = customerDetails.Count;
            int index = Random.Range(0, customerDetails.Count);
            int noi = customerDetails[index].NumberOfItemOrdered;
            int wt = (int)customerDetails[0].WaitingTime;
            int st = (int)(customerDetails[cd - 1].SpawnTime + 5);

            int[] item = new int[noi];
            for (int j = 0; j < noi; j++)
            {
                item[j] = customerDetails[index].ItemID[j];
            }

            customerDetails.Add(new CustomerDetail(cd, noi, wt, st, item, false, false, false, false, 0, 0, false, 0, 0,
                false, false, 0, false));
            customerDetailsForTotal.Add(new CustomerDetail(cd, noi, wt, st, item, false, false, false, false, 0, 0, false,
                0, 0, false, false, 0, false));
        }

        // This total includes the upgrade customers.
        Global.totalNoOfCustomers = customerDetails.Count;

        int totalTipPayable = 0;
        int newTarget = 0;
        // Every customer adds a fixed maximum tip of 4, so 12 customers give totalTipPayable 48.
        for (int i = 0; i < customerDetails.Count; i++)
        {
            int maxTip = 4;
            totalTipPayable = totalTipPayable + maxTip;
        }

        // The demo level uses the fixed values 52 and 28 instead of deriving them.
        if (ServerDataHandler.OpenDemoLevel)
        {
            newTarget = 52;
            newTargetScore = 28;
        }
        else
        {
            // Example with integer division: levelTarget[0] = 100 gives newTarget = 10000 / 65 =
            // 153 and newTargetScore = 153 * 80 / 100 = 122.
            newTarget = LevelData.levelTarget[0] * 100 / 65;
            newTargetScore = (newTarget * 80) / 100;
        }

        // City 0 rounds newTarget down to a multiple of 10, so 153 becomes 150; newTargetScore has
        // already been taken from the unrounded value.
        if (Global.cityID == 0)
            newTarget -= newTarget % 10;
        // Index 0 is only read here, while indexes 1 and 2 are overwritten on every load.
        LevelData.levelTarget[1] = newTargetScore;
        LevelData.levelTarget[2] = newTarget;
        Global.totalTipPayableInALevel = totalTipPayable;
        // Tips received start from zero on each load, and the payable total holds the maximum
        // computed above.
        Global.totalTipRecievedInALevel = 0;
    }

    /// <summary>
    /// Spawns due customers and returns every customer spawned so far, or null when a due customer
    /// finds no free place. A customer is due when its SpawnTime is strictly less than the elapsed
    /// time and IsOrdered is false. During onboarding only one fixed customer index is considered.
    /// </summary>
    public List<CustomerDetail> GetCustomerToBeCome()

    {
        // Outside onboarding the elapsed time always advances. Inside onboarding it advances only
        // while the timer is not disabled.
        if (!OnBoarding.instance.onBoardingPlaying)
            time = Time.time - startTime;
        if (OnBoarding.instance.onBoardingPlaying)
        {
            if (!OnBoarding.instance.disableTimer)
                time = Time.time - startTime;
            // Onboarding spawns customer 0, or customer 1 once spawnSecondCustomerForOnBoarding is
            // set, and always uses the figure at that same index.
            int b = 0;
            if (OnBoarding.instance.spawnSecondCustomerForOnBoarding)
            { b = 1; }
            if (customerDetails.Count > 0 && customerDetails[b].SpawnTime < time && !customerDetails[b].IsOrdered)
            {
                // A result of -1 means no place is free, and the caller then gets null instead of
                // the list.
                int checkPos = CustomerSpawnHandler.instance.GetEmptySpawnPlace();
                if (checkPos == -1)
                { return null; }

                // The figure at that index must also be inactive; if it is still active, the
                // customer is left for a later call. The checkPos != -1 test already holds because
                // of the return above.
                if (!cDetails.Contains(customerDetails[b]) && checkPos != -1 && !Customers[b].gameObject.activeSelf)
                {
                    // The place is marked busy and tagged with the customer Id, and the customer
                    // is recorded in cDetails before its figure is set up.
                    CustomerSpawnHandler.instance.placeDetails[checkPos].IsBusy = true;
                    cDetails.Add(customerDetails[b]);
                    Customers[b].gameObject.SetActive(true);
                    Customers[b].GetComponent<CustomerID>().ID = customerDetails[b].Id;
                    CustomerSpawnHandler.instance.placeDetails[checkPos].CustomerID = customerDetails[b].Id;
                    customerDetails[b].IsSpawned = true;
                    // Here the roster index and figure index are the same; the regular path below
                    // can pass different ones.
                    GetOrder(b, b, checkPos);
                    // The figure's MoveCustomer gets a new one-entry list holding this customer,
                    // along with its Id, place, figure index and target transform, and it starts
                    // in the coming state.
                    MoveCustomer mc = Customers[b].GetComponent<MoveCustomer>();
                    mc.enabled = true;
                    mc.customerDetail = new List<CustomerDetail>();
                    mc.customerDetail.Add(customerDetails[b]);
                    mc.customerID = customerDetails[b].Id;
                    mc.placeID = checkPos;
                    mc.customerNumber = b;
                    mc.target = CustomerSpawnHandler.instance.placeDetails[checkPos].PlaceTransform;
                    mc.isComing = true;
                    mc.isGoing = false;
                }
            }
        }
        else
        {
            // Customers are checked in roster order. The first due customer that finds no free
            // place ends the call with null, so later due customers wait for the next call.
            for (int i = 0; i < customerDetails.Count; i++)
            {
                if (customerDetails[i].SpawnTime < time && !customerDetails[i].IsOrdered)
                {
                    int checkPos = CustomerSpawnHandler.instance.GetEmptySpawnPlace();
                    if (checkPos == -1)
                    {
                        return null;
                    }

                    // While spawnSecondCustomerForOnBoarding is set, place 0 is used no matter
                    // which place was found above.
                    if (OnBoarding.instance.spawnSecondCustomerForOnBoarding)
                    {
                        checkPos = 0;
                    }

                    // If every random draw below lands on an active figure, the customer stays out
                    // of cDetails and is tried again on a later call.
                    if (!cDetails.Contains(customerDetails[i]) && checkPos != -1)
                    {
                        // The loop makes at most one pass per figure. Each pass draws a new random
                        // figure and stops at the first inactive one it finds.
                        for (int j = 0; j < Customers.Length; j++)
                        {
                            // The demo level limits the draw to figures 0 to 2; otherwise any
                            // figure in Customers may be drawn.
                            int selected = 0;
                            if (ServerDataHandler.OpenDemoLevel)
                            {
                                selected = Random.Range(0, 3);
                            }
                            else
                            {
                                selected = Random.Range(0, Customers.Length);
                            }

                            if (!Customers[selected].gameObject.activeSelf)
                            {
                                CustomerSpawnHandler.instance.placeDetails[checkPos].IsBusy = true;
                                cDetails.Add(customerDetails[i]);
                                Customers[selected].gameObject.SetActive(true);
                                Customers[selected].GetComponent<CustomerID>().ID = customerDetails[i].Id;

                                CustomerSpawnHandler.instance.placeDetails[checkPos].CustomerID = customerDetails[i].Id;
                                customerDetails[i].IsSpawned = true;
                                // GetOrder receives the roster index, the chosen figure index and
                                // the place index, in that order.
                                GetOrder(i, selected, checkPos);

                                MoveCustomer mc = Customers[selected].GetComponent<MoveCustomer>();
                                mc.enabled = true;
                                mc.customerDetail = new List<CustomerDetail>();
                                mc.customerDetail.Add(customerDetails[i]);
                                mc.customerID = customerDetails[i].Id;
                                mc.placeID = checkPos;
                                // customerNumber holds the figure index, not the roster index.
                                mc.customerNumber = selected;
                                mc.target = CustomerSpawnHandler.instance.placeDetails[checkPos].PlaceTransform;

                                mc.isComing = true;
                                mc.isGoing = false;
                                // One figure per customer, so the draw loop ends once this
                                // customer is placed.
                                break;
                            }
                        }
                    }
                }
            }
        }

        // The list is returned even when nothing new spawned in this call; it only grows here.
        return cDetails;
    }
}
