/*
 * Handles one press in the pizza kitchen. It casts a ray from the main camera through the pointer
 * and acts on the collider it hits, choosing the action mostly by the hit object's name. Pressing
 * a gold coin pays out that table and frees its place, and pressing a pizza base puts it on the
 * first free plate. Pressing a topping, the main beverage, an appetizer or the special item spawns
 * a copy into selectedObject, and pressing a customer matches the held item against them. Most
 * branches are gated by the current onboarding step and move the tutorial on when taken, and the
 * end of the method sets shared press state for later steps.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class PizzaKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Entry point for a press, called by code outside this file. It reads and writes fields shared
    /// with the rest of the partial class (selectedObject, itemSelected, isItemSelected,
    /// canMatchWithCustomers, matched, scaleX, scaleY, doScale, wrongDelivery, destinationPos), so
    /// what a later press or drag does depends on what this call leaves behind.
    /// </summary>
    public void OnMouseDownCustom()
    {
        // Cleared before the result-screen check, so shouldPlaySFX is false after every press,
        // including presses that are then ignored.
        shouldPlaySFX = false;

        // While the result screen is shown, the press is dropped before the ray is cast and before
        // the clean-up at the end of the method runs.
        if (resultScreen.activeSelf)
            return;

        isObjScaled = false;
        // Global.isTapped is raised on every press that gets past the result screen, whether or
        // not the ray hits anything.
        Global.isTapped = true;
        GameObject coffeeObj = null;
        GameObject appetizerObj = null;
        GameObject ingredientObj = null;

        // Physics.Raycast only finds 3D colliders, so a kitchen object must carry a 3D collider to
        // respond. If nothing is hit, the whole hit block is skipped and only the closing steps
        // run.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // The refill flag is only set here and the press keeps going, so the refill button's
            // collider also runs through the checks below.
            if (hit.collider.gameObject.name.Equals("TruffleRefillButton"))
            {
                isRefillButtonPressed = true;
            }
            // A hit on the background overlay swallows the press entirely, which also skips the
            // closing steps such as DisablePlateParticle.
            if (hit.collider.gameObject.name.Equals("BG Overlay"))
            {
                return;
            }

            // While GameManager.canGoInside is false, a gold coin is the only object that can be
            // pressed; any other hit leaves the method here.
            if (!GameManager.canGoInside && !hit.collider.gameObject.name.Equals("Coin_Gold"))
            {
                return;
            }

            // The pick-and-place logic below only runs when nothing is being held yet, so a press
            // that starts while a copy is held skips to the closing steps.
            if (selectedObject == null)
            {
                if (hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    // Outside onboarding a coin can always be taken. During onboarding it can only
                    // be taken on the collect-money step, so a tutorial player cannot grab tips
                    // out of order.
                    if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzacollectMoneyMsg))
                    {
                        if (Global.IsFTUECustomer01TipPickupEventRegistered == false)
                        {
                            Global.IsFTUECustomer01TipPickupEventRegistered = true;
                        }

                        // The coin's parent is the table place it belongs to. The loop below finds
                        // that place in CustomerSpawnHandler.placeDetails by comparing Transform
                        // references.
                        Transform place = hit.collider.gameObject.transform.parent;
                        GameObject coinObj = hit.collider.gameObject;
                        CoinValue coin = coinObj.GetComponent<CoinValue>();
                        // Set before the coins are spawned so GenerateCollectableCoins treats this
                        // burst as an in-game one rather than a HUD one.
                        GenerateCollectableCoins.instance.isMenuHUD = false;

                        // The parent name picks the burst. Each of the four table names C1 to C4
                        // spawns 10 visual coins flying from the pressed coin to
                        // targetPosForCollectable, and any other parent name spawns none. This
                        // burst is separate from the coin.amount actually credited below.
                        switch (coinObj.transform.parent.transform.name)
                        {
                            case "C1":
                                GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                                break;

                            case "C2":
                                GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                                break;

                            case "C3":
                                GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                                break;

                            case "C4":
                                GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                                break;

                            default:
                                break;

                        }

                        // The pickup sound plays as soon as the coin is pressed, even if no place
                        // in placeDetails matches.
                        SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

                        // Scans the place list for the coin's table. Only the first match is paid
                        // out because of the break at the end, so the reward is never credited
                        // twice for one press.
                        for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
                        {
                            if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == place)
                            {
                                // The money and XP come from the coin component itself. For
                                // example, a coin holding amount 25 and XP 3 adds 25 to
                                // coinsCollected and 3 to both PX and totalXPEarned before the
                                // level is recalculated.
                                GameManager.coinsCollected += coin.amount;
                                PlayerExperience.PX += coin.XP;
                                Global.totalXPEarned += coin.XP;
                                PlayerExperience.CalculatePlayerExperience();

                                // Frees the table for the next customer.
                                CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                                CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = place;
                                // This must run before CustomerID is set to -1 below, because it
                                // uses the place's CustomerID to index customerDetails. Swapping
                                // the two steps would index the list with -1.
                                CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;

                                // Zeroes the coin and detaches it from its place before hiding it,
                                // so the pooled coin object holds no stale value if it is shown
                                // again for another table.
                                coin.amount = 0;
                                coin.placeID = -1;
                                coinObj.SetActive(false);

                                // The coin's first child is hidden together with the coin, so its
                                // visual does not stay on screen once the coin is gone.
                                if (coinObj.transform.GetChild(0).gameObject.activeSelf)
                                    coinObj.transform.GetChild(0).gameObject.SetActive(false);

                                CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;

                                // In the first-pizza tutorial, collecting the tip closes the
                                // collect-money message and moves on to the chicken-wings cooking
                                // step. The analytics event is sent only once, guarded by its
                                // Global flag.
                                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzacollectMoneyMsg);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.chickenWingsCookingMsg);

                                    if (!Global.IsFTUE036_L2_FTUECollectTip_Done)
                                    {
                                        Global.IsFTUE036_L2_FTUECollectTip_Done = true;
                                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_collect_tip_done);
                                    }
                                }

                                break;

                            }
                        }
                    }
                }

                // Only InputType.SelectAndPut has a case, so with any other input type the press
                // does nothing beyond the coin handling above.
                switch (inputType)
                {
                    case InputType.SelectAndPut:
                        {
                            // Any object whose name contains "Plate" is treated as a plate on the
                            // slab. The onboarding steps listed below are the only tutorial steps
                            // that allow a plate to be pressed.
                            if (hit.collider.gameObject.name.Contains("Plate"))
                            {
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaReadyForBakingMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceAnotherCustomerMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject != null && !selectedObject.name.Contains("Item"))
                                    {
                                        PutSelectedToTarget(hit.collider.transform);
                                    }
                                    else
                                    {
                                        // A plate counts as holding something when its first
                                        // child's ProductManager has a sprite name or a productID
                                        // other than -1. Pressing an empty plate does nothing.
                                        if (!string.IsNullOrEmpty(hit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName) ||
                                            hit.collider.transform.GetChild(0).GetComponent<ProductManager>().productID != -1)
                                        {
                                            // The plate's own sprite is hidden only when the
                                            // product child has a sprite, and then the product is
                                            // handed to SelectItemFromSlab.
                                            if (hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                                            {
                                                hit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                            }

                                            SelectItemFromSlab(hit.collider.transform.GetChild(0));
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("Ingredient_PizzaBaseRound_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel)))
                            {
                                // Matches the round base only at its current upgrade level for the
                                // city, because the object name carries that level. At level 2 the
                                // expected name is "Ingredient_PizzaBaseRound_2". It is allowed
                                // outside onboarding and on the three tutorial steps listed.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaBaseSelectMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzatapOnTheBaseMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceBakeMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
                                    // The number of usable plates comes from the first appliance's
                                    // capacity at its upgrade level. For example, capacity {2, 3,
                                    // 4} at level 1 gives 3, so only slab[0] to slab[2] are
                                    // checked.
                                    int maxSlabToInstantiate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];

                                    for (int i = 0; i < maxSlabToInstantiate; i++)
                                    {
                                        if (slab[i].gameObject.activeSelf)
                                        {
                                            Transform plate = slab[i].transform;

                                            bool isEmpty = plate.GetComponent<PlateDetails>().isEmpty;
                                            bool isUnlocked = plate.GetComponent<PlateDetails>().isUnlocked;

                                            // The first plate that is active, empty and unlocked
                                            // takes the base, and the break stops the search after
                                            // one plate. If every plate is busy or locked, the
                                            // press has no effect and no sound plays.
                                            if (isEmpty && isUnlocked)
                                            {
                                                // Marks the plate as taken before filling it, so a
                                                // following press looks for a different plate.
                                                plate.GetComponent<PlateDetails>().isEmpty = false;
                                                plate.GetChild(0).gameObject.SetActive(true);

                                                // The tapped ingredient's IngredientDetails.ID tells
                                                // the plate's ProductManager which pizza base to
                                                // build.
                                                plate.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForPizza(hit.collider.transform.GetComponent<IngredientDetails>().ID);

                                                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);

                                                // The round-base press moves the tutorial on: in the
                                                // first-pizza tutorial it opens the cheese step (and
                                                // unlocks cheese through Global.pizzaUnlockCheese),
                                                // or the advance-pizza cheese step. In the olive
                                                // tutorial it opens the tomato-sauce pizza cheese
                                                // step.
                                                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
                                                {
                                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzatapOnTheBaseMsg)
                                                    {
                                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzatapOnTheBaseMsg);
                                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaAddSomeCheeseMsg);
                                                        Global.pizzaUnlockCheese = true;
                                                    }
                                                    else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceBakeMsg)
                                                    {
                                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceBakeMsg);
                                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg);
                                                    }
                                                }

                                                else if (OnBoarding.instance.onBoardingPlaying &&
                                                        OnBoarding.instance.pizzaBakeWithOliveTutorial &&
                                                        OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaBaseSelectMsg)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaBaseSelectMsg);
                                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg);

                                                    // The analytics event for this tutorial step is sent
                                                    // only once, guarded by its Global flag.
                                                    if (!Global.IsFTUE049_L2_FTUETapOnPizzaBase3_Done)
                                                    {
                                                        Global.IsFTUE049_L2_FTUETapOnPizzaBase3_Done = true;

                                                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_tap_on_pizzaBase3_done);
                                                    }
                                                }

                                                break;
                                            }
                                        }
                                    }

                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("Ingredient_PizzaBaseSqaure_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel)))
                            {
                                // The square base follows the same plate search as the round base.
                                // During onboarding it is allowed only on the tapOnPastaMsg step,
                                // and placing it moves no tutorial step on.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnPastaMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
                                    int maxSlabToInstantiate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];

                                    for (int i = 0; i < maxSlabToInstantiate; i++)
                                    {
                                        if (slab[i].gameObject.activeSelf)
                                        {
                                            Transform plate = slab[i].transform;

                                            bool isEmpty = plate.GetComponent<PlateDetails>().isEmpty;
                                            bool isUnlocked = plate.GetComponent<PlateDetails>().isUnlocked;

                                            if (isEmpty && isUnlocked)
                                            {
                                                plate.GetComponent<PlateDetails>().isEmpty = false;
                                                plate.GetChild(0).gameObject.SetActive(true);

                                                plate.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForPizza(hit.collider.transform.GetComponent<IngredientDetails>().ID);

                                                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("Ingredient_PizzaBaseTriangle_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel)))
                            {
                                // The triangle base uses the same rules as the square base, with
                                // its own ingredient upgrade slot (index 2).
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnPastaMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
                                    int maxSlabToInstantiate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];

                                    for (int i = 0; i < maxSlabToInstantiate; i++)
                                    {
                                        if (slab[i].gameObject.activeSelf)
                                        {
                                            Transform plate = slab[i].transform;

                                            bool isEmpty = plate.GetComponent<PlateDetails>().isEmpty;
                                            bool isUnlocked = plate.GetComponent<PlateDetails>().isUnlocked;

                                            if (isEmpty && isUnlocked)
                                            {
                                                plate.GetComponent<PlateDetails>().isEmpty = false;
                                                plate.GetChild(0).gameObject.SetActive(true);

                                                plate.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForPizza(hit.collider.transform.GetComponent<IngredientDetails>().ID);

                                                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);

                                                break;
                                            }
                                        }
                                    }

                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("PizzaCheese_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel)))
                            {
                                // Cheese can be picked outside onboarding, or during onboarding on
                                // one of the three add-cheese steps listed.
                                if (!OnBoarding.instance.onBoardingPlaying ||
                                    (OnBoarding.instance.onBoardingPlaying && (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaAddSomeCheeseMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg)))
                                {

                                    if (selectedObject == null)
                                    {
                                        // Remembers where the press started. The z value
                                        // scaleOffset is the distance from the camera used when
                                        // this screen point is turned into a world point, and
                                        // moved is reset so the drag starts fresh.
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // Spawns the cheese prefab matching the city's cheese
                                        // upgrade level, at the prefab's own position. It becomes
                                        // the held selectedObject.
                                        selectedObject = Instantiate(pizzaCheese[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel],
                                            pizzaCheese[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].transform.position, Quaternion.identity);
                                        // The spawned copy's starting scale is saved so it can be
                                        // restored when the copy is later put back or destroyed,
                                        // as the customer branch does.
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;

                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);

                                        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
                                        {
                                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaAddSomeCheeseMsg)
                                            {
                                                // These flags record which cheese tutorial step the
                                                // pickup happened in, for code that runs when the
                                                // cheese is dropped.
                                                isCheeseOnboarding1 = true;
                                            }
                                            else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg)
                                            {
                                                isCheeseOnboarding2 = true;
                                            }
                                        }

                                        else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial)
                                        {
                                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg)
                                            {
                                                isCheeseOnboarding3 = true;
                                            }
                                            else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg)
                                            {
                                                // In the olive tutorial, picking cheese while the
                                                // tomato-sauce step is showing hides that message.
                                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("Olive_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel)))
                            {
                                // Olives can be picked outside onboarding or on the tomato-sauce
                                // step of the tutorial.
                                if (!OnBoarding.instance.onBoardingPlaying ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        selectedObject = Instantiate(pizzaOlive[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel],
                                            pizzaOlive[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;

                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);

                                        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial)
                                        {
                                            // In the olive tutorial, picking the olive swaps the
                                            // tomato-sauce message for the put-olive message.
                                            // previousBoardingID is set first so the tutorial
                                            // knows which step it came from.
                                            isOliveOnboarding = true;
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg);
                                            OnBoarding.instance.previousBoardingID = InGameBoardingIDs.putOliveOnPizza;
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.putOliveOnPizza);
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("Pepperoni_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel)))
                            {
                                // Pepperoni is only pickable outside onboarding and gives no
                                // tutorial feedback.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        selectedObject = Instantiate(pizzaPepperoni[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel],
                                            pizzaPepperoni[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;

                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals(("Jalapeno_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel)))
                            {
                                // Jalapeno follows the same rule as pepperoni, using ingredient
                                // upgrade slot 6.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        selectedObject = Instantiate(pizzaJalapeno[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel],
                                            pizzaJalapeno[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;

                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("DustBin"))
                            {
                                // Pressing the dust bin is handed over entirely to HandleDustBin.
                                HandleDustBin();
                            }
                            else if (hit.collider.gameObject.name.Equals("Main Beverage"))
                            {
                                // The beverage can be picked outside onboarding or on the
                                // coffee-ready step.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.coffeeReadyTapAndHandOverMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        Transform box = hit.collider.transform;
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // Instantiate appends "(Clone)" to the copy's name, so the
                                        // name is reset to "Main Beverage". The sprite switch at
                                        // the end of the method and the Contains("Item") checks
                                        // rely on that name.
                                        selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        selectedObject.name = "Main Beverage";
                                        // Moves the copy to the press point, using scaleOffset as
                                        // the depth so the copy sits under the finger.
                                        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                        isItemSelected = true;
                                        // The original is remembered in itemSelected and its
                                        // sprite hidden, so the beverage looks lifted off the
                                        // counter. If delivery fails the sprite is shown again.
                                        itemSelected = box.gameObject;
                                        itemSelected.transform.position = box.position;
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                        if (box.transform.parent != null)
                                        {
                                            // The parent's third child (index 2) and any child
                                            // named "Shadow" are hidden while the beverage is
                                            // held.
                                            box.transform.parent.GetChild(2).gameObject.SetActive(false);

                                            if (box.transform.parent.Find("Shadow") != null)
                                            {
                                                box.transform.parent.Find("Shadow").gameObject.SetActive(false);
                                            }
                                        }
                                        isItemSelected = true;
                                        // Lets the next press on a customer run CheckProduct
                                        // against this beverage.
                                        canMatchWithCustomers = true;

                                        // In the coffee tutorial, picking up the coffee swaps the
                                        // ready message for the drop-here message.
                                        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                                        }

                                        SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Appetizer") && !hit.collider.gameObject.name.Contains("Raw"))
                            {
                                // Cooked appetizers (names with "Appetizer" but not "Raw") can be
                                // picked outside onboarding or on the garlic-bread-ready step.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.garlicBreadReadyMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        Transform box = hit.collider.transform;
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                        // The copy is scaled to 0.8 before scaleX and scaleY are
                                        // saved, so a later restore brings it back to 0.8 rather
                                        // than to the original's scale.
                                        selectedObject.transform.localScale = new Vector3(.8f, .8f, selectedObject.transform.localScale.z);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        selectedObject.name = "Appetizer";
                                        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                        isItemSelected = true;
                                        itemSelected = box.gameObject;
                                        itemSelected.transform.position = box.position;
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                        // The original's parent sprite, its container, is hidden
                                        // along with the appetizer itself.
                                        itemSelected.transform.parent.transform.GetComponent<SpriteRenderer>().enabled = false;
                                        isItemSelected = true;
                                        canMatchWithCustomers = true;

                                        SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);

                                        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.garlicBreadReadyMsg);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropGarlicBreadMsg);
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Customer"))
                            {
                                // Pressing a customer does something only when an item is being
                                // held. Otherwise the press is ignored.
                                if (isItemSelected)
                                {
                                    Transform box = hit.collider.transform;

                                    // CheckProduct compares the customer with the held original,
                                    // and it runs only once per pickup because
                                    // canMatchWithCustomers is cleared right after.
                                    if (canMatchWithCustomers)
                                    {
                                        CheckProduct(box, itemSelected.transform);
                                    }

                                    canMatchWithCustomers = false;

                                    // When the match fails, the original item is shown again and
                                    // the held copy is restored to its saved scale and destroyed.
                                    // This returns the station to its state before the pickup.
                                    if (!matched)
                                    {
                                        if (isItemSelected)
                                        {
                                            itemSelected.SetActive(true);
                                            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                            itemSelected = null;
                                        }
                                        isItemSelected = false;

                                        if (selectedObject != null)
                                        {
                                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                            Destroy(selectedObject);
                                            scaleX = 0f;
                                            scaleY = 0f;
                                            // doScale is raised after the copy is destroyed so
                                            // later code knows a scale step is due.
                                            doScale = true;
                                            selectedObject = null;
                                        }
                                    }

                                    // matched is reset so the next customer press starts from a
                                    // failed state.
                                    matched = false;
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Appetizer_Raw"))
                            {
                                // Pressing the raw appetizer starts the fryer. It is allowed
                                // outside onboarding or on the chicken-wings cooking step, and in
                                // the first-pizza tutorial it moves on to the advance-bake step.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.chickenWingsCookingMsg ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    PotatoWedgesManager.instance.StartNow();

                                    SoundManager.instance.PlaySFX(SoundState.SFX_FRYER_ON);

                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.chickenWingsCookingMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceBakeMsg);

                                        // The analytics event for this step is sent only once,
                                        // guarded by its Global flag.
                                        if (!Global.IsFTUE037_L2_FTUEStartMakingChickenWings_Done)
                                        {
                                            Global.IsFTUE037_L2_FTUEStartMakingChickenWings_Done = true;
                                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_start_making_chicken_wings_done);
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("SpecialItem2"))
                            {
                                // The special item can be picked only outside onboarding and only
                                // while Global.ChocolateTruffleCount is not zero.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        if (Global.ChocolateTruffleCount != 0)
                                        {
                                            // The piece taken depends on how many remain. With 6
                                            // children and a count of 4, index is 2. With a count
                                            // of 8, the result of -2 is raised to 0.
                                            int index = hit.collider.transform.parent.childCount - Global.ChocolateTruffleCount;

                                            if (index < 0)
                                            {
                                                index = 0;
                                            }
                                            Transform box = hit.collider.transform.parent.GetChild(index);
                                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                            moved = false;
                                            selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                            scaleX = selectedObject.transform.localScale.x;
                                            scaleY = selectedObject.transform.localScale.y;
                                            selectedObject.name = "SpecialItem2";
                                            // The original piece is passed to SpecialItem2 so it
                                            // knows which piece left the tray.
                                            SpecialItem2.instance.selectedPeace = box;
                                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                            SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
                                            // The copy is set to scale 1 after the original scale
                                            // was saved, so a later restore uses the original's
                                            // scale and not 1.
                                            selectedObject.transform.localScale = new Vector3(1f, 1f, selectedObject.transform.localScale.z);
                                            isItemSelected = true;
                                            itemSelected = box.gameObject;
                                            itemSelected.transform.position = box.position;
                                            itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                            // The shadow at the same index as the piece is hidden
                                            // while the piece is held.
                                            SpecialItem2.instance.shadowObj[index].gameObject.SetActive(false);
                                            isItemSelected = true;
                                            canMatchWithCustomers = true;
                                        }
                                    }
                                }
                            }

                            else if (hit.collider.gameObject.name.Contains("Item"))
                            {
                                // Any other object whose name contains "Item" is passed to
                                // SelectItemFromOven.
                                SelectItemFromOven(hit.collider.transform);
                            }
                            else if (selectedObject != null)
                            {
                                if (!selectedObject.name.Contains("Item"))
                                {
                                    if (isItemSelected)
                                    {
                                        isItemSelected = false;
                                        canMatchWithCustomers = false;
                                        itemSelected.SetActive(true);
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                        itemSelected = null;
                                    }

                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0f;
                                    scaleY = 0f;
                                    doScale = true;
                                    selectedObject = null;

                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropPastaHereMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
                                    }

                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
                                    }

                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropLemonTeaHere);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.lemonTeaReadyToServe);
                                    }

                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropGarlicBreadMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.garlicBreadReadyMsg);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        if (selectedObject != null)
        {
            // A held copy named "Main Beverage" or "SpecialItem2" gets its delivery sprite, chosen
            // by the city's product upgrade level (slot 0 for the beverage, slot 2 for the special
            // item). Other held copies keep their sprite.
            switch (selectedObject.name)
            {
                case "Main Beverage":
                    {
                        selectedObject.GetComponent<SpriteRenderer>().sprite = coffeeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                        break;
                    }
                case "SpecialItem2":
                    {
                        selectedObject.GetComponent<SpriteRenderer>().sprite = cheeseCakeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                        break;
                    }
            }

            // Sorting order 10 draws the held copy above the kitchen sprites.
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
        }

        if (ingredientObj != null && wrongDelivery)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
        }

        if (coffeeObj != null && wrongDelivery)
        {
            switch (coffeeObj.GetComponent<ProductDetails>().ID)
            {
                case 7:
                case 11:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;

                case 4:
                    SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                    break;

                default:
                    break;
            }
        }

        if (appetizerObj != null && wrongDelivery)
        {
            switch (appetizerObj.GetComponent<IngredientDetails>().ID)
            {
                case 1:
                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK_PAN);
                    break;
                case 2:
                case 3:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
            }
        }

        // wrongDelivery is set back to true at the end of every press that reaches this point,
        // whatever it was before.
        wrongDelivery = true;

        // The held copy's current position is stored as destinationPos for the code that moves it
        // after this press.
        if (selectedObject != null)
        {
            destinationPos = selectedObject.transform.position;
        }

        // Runs after every press that was not stopped by one of the early returns above.
        DisablePlateParticle();
    }
}
