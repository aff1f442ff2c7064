/*
 * Handles one press in the kitchen scene. It returns early while the result screen is shown, moves
 * the onboarding hourglass to the press point, then casts a ray from the main camera and acts on
 * the name of the first collider hit. Names are compared with strings built from the city's
 * current ingredient and appliance upgrade levels, so one press can start a sauce in a free pan,
 * fill a free plate, collect a customer's coin, pick up an item or put one back. A picked-up item
 * is kept in shared fields: selectedObject follows the pointer, itemSelected is the hidden source,
 * and isItemSelected, canMatchWithCustomers, scaleX, scaleY and itemPos record the rest. Most
 * branches are gated by the current OnBoarding step and move the tutorial on by hiding one message
 * and showing the next. Afterwards the carried object gets its delivery sprite and sorting order,
 * wrongDelivery goes back to true and destinationPos is recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class KitchenManager : MonoBehaviour
{

	/// <summary>
	/// Runs once per press. The early returns for the result screen, the overlay and the
	/// canGoInside gate exit the whole method, so they also skip the sprite, sorting, wrongDelivery
	/// and particle steps at the end.
	/// </summary>
	public void OnMouseDownCustom()
    {
        // While the result screen is active, every kitchen press is ignored. Global.isTapped and
        // wrongDelivery are left as they were.
        if(resultScreen.activeSelf)
        {
            return;
        }
        // The hourglass is moved only during onboarding and only while it is hidden. It goes 0.8
        // world units above the press point, with z forced to 0. Input.mousePosition has z 0, so
        // the conversion uses zero depth from the camera.
        if(!OnBoarding.instance.hourGlassObject.activeSelf && OnBoarding.instance.onBoardingPlaying)
        {
            Vector3 pos = Vector3.zero;
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            OnBoarding.instance.hourGlassObject.transform.position = new Vector3(pos.x, pos.y + 0.8f, 0);
        }
        // Set on every press that gets past the result-screen check, even when the ray then hits
        // nothing.
        Global.isTapped = true;


        GameObject lastSelectableObj = null;
        GameObject lastClickedIngredient = null;
        GameObject lastClickedItem = null;

        RaycastHit hit;
		// Physics.Raycast only sees 3D colliders and returns the closest hit, so an object that
		// covers another wins the press.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(ray, out hit))
		{
            // This flag is raised before the overlay and canGoInside checks. A press on the refill
            // button sets it even if the press is then rejected below.
            if (hit.collider.gameObject.name.Equals("CheeseCakeRefillButton"))
            {
                isRefillButtonPressed = true;
            }

            // A hit on the overlay ends the whole method here. Nothing behind it is reached, and
            // the end-of-method steps are skipped too.
            if (hit.collider.gameObject.name.Equals("BG Overlay"))
            {
                return;
            }

            // While canGoInside is false, gold coins are the only thing that can be pressed. Any
            // other hit returns at once.
            if(!GameManager.canGoInside)
            {
                if(!hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    return;
                }
            }

            // Sauce starts, coin pickups and the whole input switch below sit inside this check.
            // When something is already carried, the press skips all of them and goes straight to
            // the end-of-method steps.
            if (selectedObject == null)
			{
                // The raw red sauce name ends in ingredient 1's upgrade level. At level 2 only an
                // object named exactly "Ingredient1_Raw2" matches.
                if (hit.collider.gameObject.name.Equals("Ingredient1_Raw" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel)) //red Sauce
                {
                    // Outside onboarding the sauce can always be started. During onboarding it can
                    // only be started while the current step is tapOnRedSauceMsg.
                    if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnRedSauceMsg || !OnBoarding.instance.onBoardingPlaying)
                    {
                        // Appliance 1's capacity at its current level sets how many pans are
                        // scanned. For example, capacity {2,3,4} at level 1 scans pans 0, 1 and 2.
                        ApplianceUpgrade app = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];

                        int appCapacity = app.capacity[app.upgradeLevel];
                        // Cleared before the scan, so it is false for this press even if no pan
                        // turns out to be free. It is set back to true near the end of the method.
                        wrongDelivery = false;
                        // The first pan in index order that is active, empty and unlocked takes
                        // the sauce, and break limits each press to one pan. If no pan qualifies,
                        // the press changes nothing else.
                        for (int i = 0; i < appCapacity; i++)
                        {
                            if (fryingPan[i].gameObject.activeSelf)
                            {
                                FryingPanDetails fryingPanDetails = fryingPan[i].GetComponent<FryingPanDetails>();
                                if (fryingPanDetails.IsEmpty && fryingPanDetails.IsUnlocked)
                                {
                                    // IsEmpty is cleared first so a later press skips this pan.
                                    // The component is then enabled before startNow is called on
                                    // it.
                                    fryingPanDetails.IsEmpty = false;
                                    fryingPanDetails.enabled = true;
                                    fryingPanDetails.startNow();
                                    fryingPan[i].GetChild(0).gameObject.SetActive(true);

                                    IngredientUpgrade ing = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];

                                    // The pan's child is renamed to the ingredient level plus
                                    // "Cooking". At level 0 it becomes "Ingredient1_Raw0Cooking",
                                    // which differs from the raw source name and from the
                                    // "Ingredient1_Cooked" names matched below.
                                    fryingPan[i].GetChild(0).gameObject.name = "Ingredient1_Raw" + ing.upgradeLevel + "Cooking";
                                    // The pan sprite is picked by the appliance level and the
                                    // sauce sprite by the ingredient level. Sorting orders 4 and 5
                                    // draw the sauce above the pan.
                                    fryingPan[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = redSaucePan[app.upgradeLevel];
                                    fryingPan[i].GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 4;
                                    fryingPan[i].GetChild(0).Find("RedSauce").gameObject.SetActive(true);
                                    fryingPan[i].GetChild(0).Find("RedSauce").GetComponent<SpriteRenderer>().sprite = redSauceRaw[ing.upgradeLevel];
                                    fryingPan[i].GetChild(0).Find("RedSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;

                                    // During onboarding the tutorial only moves on once
                                    // orderedPastaFirstTime is set.
                                    if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnRedSauceMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.sauceWillNeedSomeTimeMsg);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name.Equals("Ingredient5_Raw" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel)) //white Sauce
                {
                    // Two onboarding steps allow this press, the first white sauce step and the
                    // repeat one. Outside onboarding it is always allowed.
                    if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnWhiteSauce || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnWhiteSauceAgain || !OnBoarding.instance.onBoardingPlaying)
                    {
                        // The capacity comes from appliance 5 at its own upgrade level, which is
                        // separate from the red sauce pans' appliance.
                        ApplianceUpgrade app = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];

                        int appCapacity = app.capacity[app.upgradeLevel];

                        // As in the red sauce branch, this is cleared for the press whether or not
                        // a pan is found.
                        wrongDelivery = false;
                        // White sauce uses the same fryingPan array but starts at index 4. With
                        // capacity 6, only pans 4 and 5 are tried. With capacity 4 or less, the
                        // loop does not run and nothing starts.
                        for (int i = 4; i < appCapacity; i++)
                        {
                            if (fryingPan[i].gameObject.activeSelf)
                            {
                                FryingPanDetails fryingPanDetails = fryingPan[i].GetComponent<FryingPanDetails>();
                                if (fryingPanDetails.IsEmpty && fryingPanDetails.IsUnlocked)
                                {
                                    fryingPanDetails.IsEmpty = false;
                                    fryingPanDetails.enabled = true;
                                    fryingPanDetails.startNow();
                                    fryingPan[i].GetChild(0).gameObject.SetActive(true);

                                    IngredientUpgrade ing = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5];

                                    // Unlike red sauce, this name has "_0" before "Cooking". At
                                    // level 1 the child becomes "Ingredient5_Raw1_0Cooking".
                                    fryingPan[i].GetChild(0).gameObject.name = "Ingredient5_Raw" + ing.upgradeLevel + "_0Cooking";
                                    fryingPan[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = whiteSaucePan[app.upgradeLevel];
                                    fryingPan[i].GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 4;
                                    fryingPan[i].GetChild(0).Find("WhiteSauce").gameObject.SetActive(true);
                                    // The sauce sprite is picked by ingredient 5's level and the
                                    // pan sprite by appliance 5's level. The sauce child is drawn
                                    // one sorting order above the pan.
                                    fryingPan[i].GetChild(0).Find("WhiteSauce").GetComponent<SpriteRenderer>().sprite = whiteSauceRaw[ing.upgradeLevel];
                                    fryingPan[i].GetChild(0).Find("WhiteSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;

                                    // The step that allowed the press decides the next message:
                                    // the first white sauce step leads to whiteSauceIsCooking, the
                                    // repeat step leads to extraWhiteSauce.
                                    if(OnBoarding.instance.onBoardingPlaying)
                                    {
                                        if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnWhiteSauce)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnWhiteSauce);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.whiteSauceIsCooking);
                                        }
                                        else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnWhiteSauceAgain)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnWhiteSauceAgain);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.extraWhiteSauce);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    // Coins can be taken at any time outside onboarding. During onboarding they
                    // can only be taken while the first-earning message is current.
                    if(!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.firstEarningMsg))
                    {
                        // The analytics event is sent only once, because the global flag is set
                        // before the event is sent.
                        if(!Global.IsFTUECustomer01TipPickupEventRegistered)
                        {
                            Global.IsFTUECustomer01TipPickupEventRegistered = true;
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_tip_picked_up);
                        }
                        // The coin's parent is the place transform that the loop below looks up in
                        // placeDetails.
                        Transform parent = hit.collider.gameObject.transform.parent;

                        GameObject coinObject = hit.collider.gameObject;

                        CoinValue coinValue = coinObject.GetComponent<CoinValue>();

                        // Cleared before coins are spawned, so the flying coins below are produced
                        // with isMenuHUD false.
                        GenerateCollectableCoins.instance.isMenuHUD = false;

                        // Each of the four parent names spawns 10 flying coins, from the coin to
                        // targetPosForCollectable, with the same arguments. Any other parent name
                        // spawns none, but the coin can still be credited below.
                        if (coinObject.transform.parent.transform.name.Equals("C1"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }
                        else if (coinObject.transform.parent.transform.name.Equals("C2"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }
                        else if (coinObject.transform.parent.transform.name.Equals("C3"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }
                        else if (coinObject.transform.parent.transform.name.Equals("C4"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }

                        // The pickup sound plays before the place lookup, so it plays even if no
                        // place matches.
                        SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

                        // The coin is credited only to the place whose PlaceTransform is the
                        // coin's parent. If no place matches, the coin stays active and nothing is
                        // added.
                        for(int j = 0; j < CustomerSpawnHandler.instance.placeDetails.Count; j++)
                        {
                            if(CustomerSpawnHandler.instance.placeDetails[j].PlaceTransform == parent)
                            {
                                // Money is always added. XP is added and recalculated only outside
                                // the demo level, and CalculatePlayerExperience runs after PX has
                                // grown.
                                GameManager.coinsCollected += coinValue.amount;

                                if (!ServerDataHandler.OpenDemoLevel)
                                {
                                    PlayerExperience.PX += coinValue.XP;
                                    Global.totalXPEarned += coinValue.XP;
                                    PlayerExperience.CalculatePlayerExperience();
                                }

                                // The place is freed. PlaceTransform is written back with the same
                                // parent it already matched.
                                CustomerSpawnHandler.instance.placeDetails[j].IsBusy = false;
                                CustomerSpawnHandler.instance.placeDetails[j].PlaceTransform = parent;
                                // The customer is read through CustomerID before that ID is set to
                                // -1 a few lines below. Swapping the order would index the
                                // customer list with -1.
                                CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[j].CustomerID].IsCoinCollected = true;
                                // The coin's amount and placeID are reset before the object is
                                // deactivated.
                                coinValue.amount = 0;
                                coinValue.placeID = -1;
                                coinObject.SetActive(false);

                                // The coin's first child is hidden as well if it was showing.
                                if(coinObject.transform.GetChild(0).gameObject.activeSelf)
                                {
                                    coinObject.transform.GetChild(0).gameObject.SetActive(false);
                                }

                                CustomerSpawnHandler.instance.placeDetails[j].CustomerID = -1;

                                // During onboarding, collecting the first coin hides the earning
                                // message, re-enables the timer, asks for the second customer and
                                // turns on the dustbin collider.
                                if (OnBoarding.instance.onBoardingPlaying)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.firstEarningMsg);
                                    OnBoarding.instance.disableTimer = false;
                                    OnBoarding.instance.spawnSecondCustomerForOnBoarding = true;
                                    dustbin.GetComponent<BoxCollider>().enabled = true;
                                    // startTime is moved back by timeBeforeOnBoarding plus 2
                                    // seconds. With Time.time 30 and timeBeforeOnBoarding 5,
                                    // startTime becomes 23.
                                    CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
                                }
                                break;
                            }
                        }
                    }

                    // This check sits outside the onboarding gate above, so in the demo level any
                    // coin press runs it. If every customer is done, it shows the result-hand
                    // message and sets onBoardingPlaying to true.
                    if(ServerDataHandler.OpenDemoLevel)
                    {
                        if(GameManager.instance.allCustDone)
                        {
                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.LevelResultHandOnBoarding);
                            OnBoarding.instance.onBoardingPlaying = true;
                        }
                    }

                }


                // Control reaches this switch with the same hit after the sauce and coin checks
                // above. Only SelectAndPut does anything.
                switch (inputType)
                {
                    case InputType.SelectAndPut:
                        {
                            // Matches any collider whose name contains "Plate". During onboarding
                            // it is only allowed at the pasta-ready-to-serve step.
                            if (hit.collider.gameObject.name.Contains("Plate"))
                            {
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pastaReadyToServeMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject != null && !selectedObject.name.Contains("Item"))
                                    {
                                        // putting item in plate; selected from ingredint
                                        PutSelectedToTarget(hit.collider.transform);
                                    }
                                    else if (!string.IsNullOrEmpty(hit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName) || hit.collider.transform.GetChild(0).GetComponent<ProductManager>().productID != -1)
                                    {
                                        // This branch is taken when the plate's ProductManager has
                                        // a sprite name or a product ID other than -1. If the
                                        // child has a sprite, the plate's own renderer is hidden
                                        // before the child is picked up by SelectItemFromSlab.
                                        if (hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                                            hit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                        SelectItemFromSlab(hit.collider.transform.GetChild(0));
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient0_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel))
                            {
                                // During onboarding the pasta can only be placed at the
                                // tapOnPastaMsg step.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnPastaMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    ApplianceUpgrade app = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];

                                    // Appliance 0's capacity bounds the slab scan, which starts at
                                    // slab 0.
                                    int appCapacity = app.capacity[app.upgradeLevel];

                                    for (int i = 0; i < appCapacity; i++)
                                    {
                                        if (slab[i].gameObject.activeSelf)
                                        {
                                            Transform Tslab = slab[i].transform;
                                            bool isEmpty = Tslab.GetComponent<PlateDetails>().isEmpty;
                                            bool isUnlocked = Tslab.GetComponent<PlateDetails>().isUnlocked;
                                            // Only the first active, empty, unlocked slab is
                                            // filled. isEmpty is cleared before SetPlateItems
                                            // receives the pressed ingredient's ID, and break
                                            // stops further slabs being filled.
                                            if (isEmpty && isUnlocked)
                                            {
                                                Tslab.GetComponent<PlateDetails>().isEmpty = false;
                                                Tslab.GetChild(0).GetComponent<ProductManager>().SetPlateItems(hit.collider.transform.GetComponent<IngredientDetails>().ID);
                                                if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnPastaMsg);
                                                    // The next message is shown by a coroutine with a 1
                                                    // second delay instead of at once.
                                                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.tapOnRedSauceMsg, 1f));
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient4_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel))
                            {
                                // During onboarding the white pasta can only be placed at the
                                // youCanServeWhiteSaucePasta step.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.youCanServeWhiteSaucePasta || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    ApplianceUpgrade app = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];

                                    int appCapacity = app.capacity[app.upgradeLevel];

                                    // White pasta slabs start at index 3 and run up to appliance
                                    // 4's capacity. With capacity 3 or less, no slab is tried.
                                    for (int i = 3; i < appCapacity; i++)
                                    {
                                        if (slab[i].gameObject.activeSelf)
                                        {
                                            Transform Tslab = slab[i].transform;
                                            bool isEmpty = Tslab.GetComponent<PlateDetails>().isEmpty;
                                            bool isUnlocked = Tslab.GetComponent<PlateDetails>().isUnlocked;
                                            if (isEmpty && isUnlocked)
                                            {
                                                Tslab.GetComponent<PlateDetails>().isEmpty = false;
                                                Tslab.GetChild(0).GetComponent<ProductManager>().SetPlateItems(hit.collider.transform.GetComponent<IngredientDetails>().ID);
                                                if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.youCanServeWhiteSaucePasta)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.youCanServeWhiteSaucePasta);
                                                    // The tutorial moves from serving white pasta to
                                                    // pressing the white sauce.
                                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnWhiteSauce);
                                                }
                                                break;
                                            }
                                        }
                                    }

                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel)) // red sauce Cooked
                            {
                                // Picks up the cooked red sauce itself, not a copy. During
                                // onboarding this is only allowed at the tap-and-pour step.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapNPourRedSauceMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        // scaleOffset is used as the z value, so
                                        // ScreenToWorldPoint places the object that far in front
                                        // of the camera under the pointer. moved is cleared for
                                        // this new press.
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        // itemPos keeps the sauce's original place, and scaleX and
                                        // scaleY keep its scale, before the object is moved under
                                        // the pointer.
                                        itemPos = hit.collider.transform.position;
                                        selectedObject = hit.collider.gameObject;
                                        scaleX = hit.collider.transform.localScale.x;
                                        scaleY = hit.collider.transform.localScale.y;
                                        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                        if (selectedObject.transform.parent != null)
                                        {
                                            // This reads hit.collider's parent, which here is the
                                            // same as selectedObject's parent. A pan parent is
                                            // flagged with isIngredientInHand. A parent whose name
                                            // contains "Storage" has its second child hidden
                                            // instead.
                                            if (hit.collider.transform.parent.GetComponent<FryingPanDetails>())
                                            {
                                                hit.collider.transform.parent.GetComponent<FryingPanDetails>().isIngredientInHand = true;
                                            }
                                            else if (selectedObject.transform.parent.name.Contains("Storage"))
                                            {
                                                selectedObject.transform.parent.GetChild(1).gameObject.SetActive(false);
                                            }
                                        }
                                        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapNPourRedSauceMsg);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pourRedSauceHereMsg);
                                        }
                                        // The pan pick-up sound plays whether or not onboarding
                                        // moved on.
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK_PAN);

                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))  // withe Sauce Cooked
                            {
                                // The cooked white sauce name carries two levels, ingredient 5 and
                                // then appliance 5, so levels 2 and 1 give
                                // "Ingredient5_Cooked2_1". Two onboarding steps allow this
                                // pick-up.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.whiteSauceIsReady || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.savedByFoodWarmer || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                      
                                        // Like the red sauce, the real sauce object is carried,
                                        // with its original position and scale saved first.
                                        itemPos = hit.collider.transform.position;
                                        selectedObject = hit.collider.gameObject;
                                        scaleX = hit.collider.transform.localScale.x;
                                        scaleY = hit.collider.transform.localScale.y;
                                        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                        if (selectedObject.transform.parent != null)
                                        {
                                            if (hit.collider.transform.parent.GetComponent<FryingPanDetails>())
                                            {
                                                hit.collider.transform.parent.GetComponent<FryingPanDetails>().isIngredientInHand = true;
                                            }
                                            else if (selectedObject.transform.parent.name.Contains("Storage"))
                                            {
                                                selectedObject.transform.parent.GetChild(1).gameObject.SetActive(false);
                                            }
                                        }
                                        if(OnBoarding.instance.onBoardingPlaying)
                                        {
                                            // The part-1 flag picks the message pair: the first
                                            // pick-up leads to "pour here", and later pick-ups
                                            // during onboarding lead to the food-warmer intro.
                                            if(!isWhiteSauceOnBoardingPart1Done)
                                            {
                                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.whiteSauceIsReady);
                                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pourWhiteSauceHere);
                                            }
                                            else 
                                            {
                                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.savedByFoodWarmer);
                                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.foodWarmerIntro);
                                            }
                                        }

                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK_PAN);

                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient2_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel)) // svitz cheese
                            {
                                // verify if selectedObject is null
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    // Cheese is never taken from the scene. A new copy of the
                                    // prefab for ingredient 2's level is made at the prefab's own
                                    // position, and no itemPos is saved.
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        // The copy keeps Unity's "(Clone)" name suffix, so the
                                        // name-based sprite switch at the end does not change it.
                                        selectedObject = Instantiate(sandwichCheese[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel], sandwichCheese[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient3_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel)) // lettuce 
                            {
                                // verify if selectedObject is null
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    // The lettuce works like the cheese, using the sandwichLettuce
                                    // prefab for ingredient 3's level, and only outside
                                    // onboarding.
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        selectedObject = Instantiate(sandwichLettuce[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel], sandwichLettuce[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient6_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel)) // basil
                            {
                                // verify if selectedObject is null
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    // The basil works the same way, using the whitePastaBasil
                                    // prefab for ingredient 6's level.
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        selectedObject = Instantiate(whitePastaBasil[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel], whitePastaBasil[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
                            {
                                // Burnt red sauce is matched with Contains rather than Equals, so
                                // any name starting with the burnt prefix and the level also
                                // matches. The real object is carried, and the pan is flagged.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.sauceBurnedMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);


                                        // Here selectedObject is not moved to the pointer, so it
                                        // stays where it was until moved elsewhere.
                                        selectedObject = hit.collider.gameObject;
                                        scaleX = hit.collider.transform.localScale.x;
                                        scaleY = hit.collider.transform.localScale.y;

                                        itemPos = hit.collider.transform.position;
                                        if (hit.collider.transform.parent.GetComponent<FryingPanDetails>())
                                        {
                                            hit.collider.transform.parent.GetComponent<FryingPanDetails>().isIngredientInHand = true;
                                        }

                                        // The dustbin hint is shown only when burnedPastaFirstTime
                                        // is set during onboarding.
                                        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
                                        }

                                    }
                                }

                            }
                            else if (hit.collider.gameObject.name.Contains("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
                            {
                                // Burnt white sauce uses the same onboarding step as burnt red
                                // sauce, and its name carries both the ingredient level and the
                                // appliance level.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.sauceBurnedMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);


                                        selectedObject = hit.collider.gameObject;
                                        scaleX = hit.collider.transform.localScale.x;
                                        scaleY = hit.collider.transform.localScale.y;

                                        itemPos = hit.collider.transform.position;
                                        if (hit.collider.transform.parent.GetComponent<FryingPanDetails>())
                                        {
                                            hit.collider.transform.parent.GetComponent<FryingPanDetails>().isIngredientInHand = true;
                                        }

                                        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
                                        }
                                    }
                                }

                            }
                            else if (hit.collider.gameObject.name.Contains("DustBin"))
                            {
                                // Pressing the bin is handled entirely by HandleDustBin.
                                HandleDustBin();
                            }
                            else if (hit.collider.gameObject.name.Equals("Main Beverage")) // coffee 
                            {
                                // During onboarding coffee can only be picked up at the
                                // coffee-ready step.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.coffeeReadyTapAndHandOverMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        Transform Thit = hit.collider.transform;
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        // A copy is carried and renamed back to "Main Beverage"
                                        // because Instantiate adds "(Clone)". The name has to be
                                        // exact for the delivery-sprite switch at the end to match
                                        // it.
                                        selectedObject = Instantiate(Thit.gameObject, Thit.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        selectedObject.name = "Main Beverage";
                                        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);

                                        // The source stays at its place with its renderer off and
                                        // is remembered as itemSelected. It is shown again if the
                                        // drink is put down or not matched.
                                        isItemSelected = true;
                                        itemSelected = Thit.gameObject;
                                        itemSelected.transform.position = Thit.position;
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                        if (Thit.transform.parent != null)
                                        {
                                            // When the source has a parent, the parent's third
                                            // child is hidden while the coffee is carried.
                                            Thit.transform.parent.GetChild(2).gameObject.SetActive(false);
                                        }
                                        isItemSelected = true;
                                        // This allows one CheckProduct attempt when a customer is
                                        // pressed while the item is carried.
                                        canMatchWithCustomers = true;
                                        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                                        }

                                        SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_SELECT);

                                    }
                                }

                            }
                            else if (hit.collider.gameObject.name.Equals("Side Beverage1")) // side beverage lemon
                            {
                                if (selectedObject == null)
                                {
                                    // The IcedTea component sits on the beverage's grandparent. An
                                    // idle dispenser 0 starts filling on press. A busy dispenser
                                    // that has finished filling gives a drink. While it is still
                                    // filling, the press does nothing.
                                    IcedTea icedTea = hit.collider.transform.parent.parent.GetComponent<IcedTea>();

                                    if (!icedTea.icedTeaDispencer[0].isBusy)
                                    {
                                        // During onboarding the dispenser can only be started at
                                        // the new-lemon-tea step.
                                        if(!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.newlemonIcedTeatoMenu)
                                        {
                                            icedTea.StartNow(0);
                                            // The wait message is shown only while
                                            // Global.isLemonTeaOnBoardingDone is false.
                                            if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime && !Global.isLemonTeaOnBoardingDone)
                                            {
                                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.newlemonIcedTeatoMenu);
                                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.waitForLemonTeaToFill);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!icedTea.isFilling[0])
                                        {
                                            // During onboarding a filled lemon tea can only be
                                            // taken at the ready-to-serve step.
                                            if(!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.lemonTeaReadyToServe)
                                            {
                                                Transform Thit = hit.collider.transform;
                                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                                moved = false;

                                                // As with coffee, a renamed copy is carried while
                                                // the source's renderer is turned off.
                                                selectedObject = Instantiate(Thit.gameObject, Thit.position, Quaternion.identity);
                                                scaleX = selectedObject.transform.localScale.x;
                                                scaleY = selectedObject.transform.localScale.y;
                                                selectedObject.name = "Side Beverage1";
                                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);

                                                isItemSelected = true;
                                                itemSelected = Thit.gameObject;
                                                itemSelected.transform.position = Thit.position;
                                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                                isItemSelected = true;
                                                canMatchWithCustomers = true;
                                                SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
                                                if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.lemonTeaReadyToServe);
                                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropLemonTeaHere);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            else if (hit.collider.gameObject.name.Equals("Side Beverage2")) // second side beverage
                            {
                                // The second side beverage uses dispenser 1 and works only outside
                                // onboarding. Its start/fill/pick-up rules match those for lemon
                                // tea.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        IcedTea icedTea = hit.collider.transform.parent.parent.GetComponent<IcedTea>();

                                        if (!icedTea.icedTeaDispencer[1].isBusy)
                                        {
                                            icedTea.StartNow(1);
                                        }
                                        else
                                        {
                                            if (!icedTea.isFilling[1])
                                            {
                                                Transform Thit = hit.collider.transform;
                                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                                moved = false;

                                                // The copy is renamed to "Side Beverage2". No
                                                // delivery sprite is set for this name at the end,
                                                // so the copy keeps the source's sprite.
                                                selectedObject = Instantiate(Thit.gameObject, Thit.position, Quaternion.identity);
                                                scaleX = selectedObject.transform.localScale.x;
                                                scaleY = selectedObject.transform.localScale.y;
                                                selectedObject.name = "Side Beverage2";
                                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);

                                                isItemSelected = true;
                                                itemSelected = Thit.gameObject;
                                                itemSelected.transform.position = Thit.position;
                                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                                isItemSelected = true;
                                                canMatchWithCustomers = true;
                                                SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Appetizer") && 
                                                                  !hit.collider.gameObject.name.Contains("Raw")) // apetizer
                            {

                                // Matches any appetizer name without "Raw", which are the cooked
                                // ones. During onboarding it is only allowed at the
                                // garlic-bread-ready step.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.garlicBreadReadyMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    if (selectedObject == null)
                                    {
                                        Transform Thit = hit.collider.transform;
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        selectedObject = Instantiate(Thit.gameObject, Thit.position, Quaternion.identity);
                                        // The copy is scaled to 0.8 before scaleX and scaleY are
                                        // saved, so a later restore brings it back to 0.8 and not
                                        // to the source's scale.
                                        selectedObject.transform.localScale = new Vector3(0.8f, 0.8f, selectedObject.transform.localScale.z);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        selectedObject.name = "Appetizer";
                                        selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);

                                        isItemSelected = true;
                                        itemSelected = Thit.gameObject;
                                        itemSelected.transform.position = Thit.position;
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                        // The source's parent renderer is hidden too. That is why
                                        // objects named "Item" have their parent re-enabled when a
                                        // pick-up is undone.
                                        itemSelected.transform.parent.transform.GetComponent<SpriteRenderer>().enabled = false;

                                        isItemSelected = true;
                                        canMatchWithCustomers = true;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK3);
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
                                // A customer press does something only while an item is carried.
                                // CheckProduct runs at most once per pick-up, because
                                // canMatchWithCustomers is cleared right after it.
                                if (isItemSelected)
                                {
                                    Transform Thit = hit.collider.transform;
                                    if (canMatchWithCustomers)
                                    {
                                        CheckProduct(Thit, itemSelected.transform);
                                    }

                                    canMatchWithCustomers = false;

                                    // matched is read after CheckProduct. If the product did not
                                    // match, the source is shown again, the carried copy is
                                    // destroyed and the state is cleared.
                                    if (!matched)
                                    {
                                        if (isItemSelected)
                                        {
                                            itemSelected.SetActive(true);
                                            // A source named exactly "Item" has its parent's
                                            // renderer turned back on, because that was the
                                            // renderer hidden when it was picked up.
                                            if (itemSelected.transform.name.Equals("Item"))
                                            {
                                                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                            }
                                            else
                                            {
                                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                            }

                                            itemSelected = null;
                                        }
                                        isItemSelected = false;

                                        if (selectedObject != null)
                                        {
                                            // The scale is restored to the saved values before
                                            // Destroy. scaleX and scaleY are then zeroed, and
                                            // doScale is set so the scale can be handled again.
                                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                            Destroy(selectedObject);
                                            scaleX = 0;
                                            scaleY = 0;
                                            doScale = true;
                                            selectedObject = null;
                                        }
                                    }
                                    // Reset after every customer press with an item, so a match is
                                    // not carried into the next press.
                                    matched = false;
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Appetizer_Raw"))
                            {
                                // Pressing the raw appetizer starts PotatoWedgesManager. During
                                // onboarding this is only allowed at the make-garlic-bread step.
                                if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.makeGarlicBreadMsg || !OnBoarding.instance.onBoardingPlaying)
                                {
                                    PotatoWedgesManager.instance.StartNow();
                                    if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.makeGarlicBreadMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.waitTillGarlicBreaReadyMsg);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("SpecialItem2"))
                            {
                                // Works only outside onboarding, with nothing carried, and while
                                // Global.SI_2_Count is not zero.
                                if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null && Global.SI_2_Count != 0)
                                {
                                    // The piece to take is counted from the end of the parent's
                                    // children. With 6 children and 4 pieces left, d is 2. When
                                    // the count is larger than the number of children, d is held
                                    // at 0.
                                    int d = hit.collider.transform.parent.childCount - Global.SI_2_Count;

                                    if (d < 0)
                                        d = 0;

                                    Transform Thit = hit.collider.transform.parent.GetChild(d);

                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(Thit.gameObject, Thit.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.name = "SpecialItem2";
                                    // The real piece is given to SpecialItem2, and the carried
                                    // copy is a clone of it.
                                    SpecialItem2.instance.selectedPeace = Thit;
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);

                                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);

                                    // The scale is forced to 1 after scaleX and scaleY were saved
                                    // from the clone, so a restore uses the piece's own scale and
                                    // not 1.
                                    selectedObject.transform.localScale = new Vector3(1, 1, selectedObject.transform.localScale.z);

                                    isItemSelected = true;
                                    itemSelected = Thit.gameObject;
                                    itemSelected.transform.position = Thit.position;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                    // The shadow at d is hidden and the next one is shown if it
                                    // exists. With 5 shadows and d 4, no next shadow is shown.
                                    SpecialItem2.instance.shadowObj[d].gameObject.SetActive(false);

                                    if (d < SpecialItem2.instance.shadowObj.Length - 1)
                                    {
                                        SpecialItem2.instance.shadowObj[d + 1].gameObject.SetActive(true);
                                    }
                                    isItemSelected = true;
                                    canMatchWithCustomers = true;
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("SpecialItem1"))
                            {
                                // A bruschetta, taken from its tray as a cheesecake piece is (the
                                // bin and the serve give it back to the tray's SpecialItem1).
                                if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                                {
                                    // Unlike SpecialItem2, there is no count check and no child
                                    // index: the pressed object itself is copied and hidden.
                                    Transform Thit = hit.collider.transform;
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(Thit.gameObject, Thit.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.name = "SpecialItem1";
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);

                                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);

                                    isItemSelected = true;
                                    itemSelected = Thit.gameObject;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                    canMatchWithCustomers = true;
                                }
                            }
                            else
                            {
                                // Pressing anything else while something is carried: cooked or
                                // burnt red sauce stays in hand, because the first block is empty.
                                // Any other carried object is dropped by showing its source again
                                // and destroying the copy.
                                if (selectedObject != null)
                                {
                                    if (selectedObject.name.Equals("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
                                    {



                                    }
                                    else
                                    {
                                        // Only items that hid a source have one to show again.
                                        // Objects made from prefabs, such as cheese, lettuce and
                                        // basil, are simply destroyed.
                                        if (isItemSelected)
                                        {
                                            isItemSelected = false;
                                            canMatchWithCustomers = false;
                                            itemSelected.SetActive(true);
                                            if (itemSelected.transform.name.Equals("Item"))
                                            {
                                                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                            }
                                            else
                                            {
                                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                            }

                                            itemSelected = null;
                                        }
                                        // The scale is restored before Destroy, matching the
                                        // customer-mismatch path, and doScale is set.
                                        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                        Destroy(selectedObject);
                                        scaleX = 0;
                                        scaleY = 0;
                                        doScale = true;
                                        selectedObject = null;
                                        // Each first-time flag moves its "drop here" step back to
                                        // the matching "ready" step. The flags are checked
                                        // separately, so more than one pair can be moved back on
                                        // the same press.
                                        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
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
                    // Drag-and-drop input does nothing here. Only SelectAndPut presses are
                    // handled.
                    case InputType.DragAndDrop:
                        {

                            break;
                        }
                }


            }
        }

		// Runs for any carried object, both one picked up this press and one already carried
		// before it.
		if (selectedObject != null)
		{
			// Objects with a ProductManager keep their sprite.
			if (selectedObject.GetComponent<ProductManager>())
			{
				// nothign to do upon putting in plate or frying slab 
			}
			else
			{
                // The exact names set after Instantiate make these cases match. Coffee gets
                // product 0's delivery sprite for its level, SpecialItem2 gets product 5's
                // cheesecake delivery sprite, and any other name keeps its sprite.
                switch (selectedObject.name)
                {
                    case "Main Beverage":
                        selectedObject.GetComponent<SpriteRenderer>().sprite = coffeeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                        break;
                    case "SpecialItem2":
                        selectedObject.GetComponent<SpriteRenderer>().sprite = cheeseCakeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel]; 
                        break;
                }

			}


            // ChangeSortingOrder is called after the sprite swap whenever something is carried.
            ChangeSortingOrder();


        }


		// Each of these sound blocks needs its local to be non-null and wrongDelivery to be true.
		// A sauce start earlier in this press set wrongDelivery to false.
		if (lastSelectableObj != null && wrongDelivery)
        {
			SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
        }

		if (lastClickedItem != null && wrongDelivery)
        {
            // Picks a sound by product ID. Garlic bread and fries share the appetizer sound. Any
            // other ID plays nothing.
            switch (lastClickedItem.GetComponent<ProductDetails>().ID)
            {
                case ((int)ProductID.Item_APP_GARLIC_BREAD):
				case ((int)ProductID.Item_APP_FRENCH_FRIES):
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
                case ((int)ProductID.Item_MB_CAPPUCCINO):
					SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                    break;
            }
        }

		if (lastClickedIngredient != null && wrongDelivery)
        {
            // Picks a sound by ingredient ID. Ingredients 2 and 3 share the appetizer sound. Any
            // other ID plays nothing.
            switch (lastClickedIngredient.GetComponent<IngredientDetails>().ID)
            {
                case ((int)IngredientID.Ingredient_1):
					SoundManager.instance.PlaySFX(SoundState.SFX_PICK_PAN);
                    break;
                case ((int)IngredientID.Ingredient_2):
                case ((int)IngredientID.Ingredient_3):
					SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
            }
        }

        // Set back to true on every press that gets this far. A false value set by a sauce start
        // lasts only for the checks above.
        wrongDelivery = true;

		if (selectedObject != null) 
		{
			// Cast to Vector2, so z becomes 0 in destinationPos.
			destinationPos = (Vector2)selectedObject.transform.position;
		}

		// DisablePlateParticle runs at the end of every press that did not return early.
		DisablePlateParticle ();
	}

}
