/*
 * Turns one pointer press into kitchen actions. A ray cast finds the front-most 3D collider, and
 * that object's name picks the branch; the name often has the current city's upgrade level
 * appended. Pickup branches clone a prefab or the tapped object into selectedObject and save its
 * scale in scaleX and scaleY. Servable pickups also set itemSelected, isItemSelected and
 * canMatchWithCustomers, so a later tap on a customer can run CheckProduct, and drop paths restore
 * the saved scale and destroy the clone. OnBoarding state gates most branches, and each tutorial
 * step is advanced by hiding it and displaying the next. After the branch, the carried item's
 * sorting orders are set, destinationPos is recorded and DisablePlateParticle runs; fields such as
 * selectedObject, moved, doScale and mousePositionPressed keep their values between taps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public partial class WaffleKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Handles one tap in the kitchen. It casts a ray from the pointer and matches the hit collider
    /// by name. It then picks up, places, serves or collects, drives the tutorial steps and sets
    /// the carried item's draw order.
    /// </summary>
    public void OnMouseDownCustom()
    {
        // These flags are cleared on every tap, including taps that return early below.
        playPlatePutDownSound = false;
        shouldPlaySFX = false;
        // No tap handling while the result screen is up. This return also leaves Global.isTapped
        // untouched.
        if (resultScreen.activeSelf)
        {
            // Because this return comes first, the hourglass is not moved, no ray is cast and
            // DisablePlateParticle does not run while the result screen is active.
            return;
        }

        // Keeps the tutorial hourglass 0.8 world units above the tap while it is hidden, with z
        // forced to 0.
        if (!OnBoarding.instance.hourGlassObject.activeSelf && OnBoarding.instance.onBoardingPlaying)
        {
            Vector3 screenMousePos = Vector3.zero;
            // Input.mousePosition always has a z of 0, so the conversion uses zero depth from the
            // camera. Only x and y are kept, and the 0.8 added to y sets the hourglass above the
            // tap point rather than on it.
            screenMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            OnBoarding.instance.hourGlassObject.transform.position = new Vector3(screenMousePos.x, screenMousePos.y + 0.8f, 0);
        }
        // Set even when the ray hits nothing.
        Global.isTapped = true;
        // These three locals start null and are read only by the wrong-delivery sound checks near
        // the end of the method.
        GameObject platePart = null;
        GameObject productPart = null;
        GameObject ingredientPart = null;
        // The ray starts at the main camera and passes through the pointer's screen position, so
        // when colliders overlap, the one nearest the camera along that ray is hit.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Physics.Raycast only sees 3D colliders and returns the nearest hit. Every tappable
        // sprite needs such a collider, and the front-most one wins.
        if (Physics.Raycast(ray, out hit))
        {
            // The refill flag is set without ending the tap; the hit is still matched against the
            // names below.
            if (hit.collider.gameObject.name.Equals("CupCakeRefillButton"))
            {
                // This method never clears isRefillButtonPressed. The button's name matches none
                // of the branches below, so this tap only raises the flag and then runs the
                // closing steps after the switch.
                isRefillButtonPressed = true;
            }
            // Taps on the background overlay are swallowed so nothing beneath it reacts.
            if (hit.collider.gameObject.name.Equals("BG Overlay"))
            {
                // This return also skips the sorting-order updates, the wrongDelivery reset,
                // destinationPos and DisablePlateParticle at the end.
                return;
            }
            // While canGoInside is false, only gold coins react. Every other tap ends here,
            // skipping the draw-order step and DisablePlateParticle.
            if (!GameManager.canGoInside && (!hit.collider.gameObject.name.Equals("Coin_Gold")))
            {
                return;
            }
            if (hit.collider.gameObject.name.Equals("Waffle"))
            {
                // An object named exactly Waffle matches none of the name tests below, because
                // they look for Waffle_ or other names, so this sound is its only reaction to the
                // tap.
                SoundManager.instance.PlaySFX(SoundState.SFX_ASIAN_PLATE_PICK);
            }
            // The waffle maker, coin and selection branches below run only when nothing was
            // carried as the tap began.
            if (selectedObject == null)
            {
                // WaffleMaker is matched by exact name. The tap still continues into the switch
                // afterwards, but that name matches no test there either.
                if (hit.collider.gameObject.name.Equals("WaffleMaker"))
                {
                    // Outside the tutorial the waffle maker always starts; during it, only the two
                    // steps that ask for it allow a start.
                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnWaffleMaker || 
                        OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PrepareSomeWaffle_Level15 ||
                        !OnBoarding.instance.onBoardingPlaying)
                    {
                        // The flag is raised on every allowed tap, and nothing in this method
                        // clears it. StartNow is called right after it with no arguments.
                        startWafflemaker = true;

                        WaffleMaker.instance.StartNow();
                    }
                }
                else if (hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    // && binds tighter than ||, so this reads as "not in the tutorial, or in it on
                    // the firstEarningMsg step".
                    if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.firstEarningMsg)
                    {
                        // The coin's parent is the place transform compared with placeDetails
                        // below.
                        Transform result = hit.collider.gameObject.transform.parent;
                        // coin and hit.collider.gameObject are the same object. The coin must
                        // carry a CoinValue component, because its amount, XP and placeID are read
                        // below without a null check.
                        GameObject coin = hit.collider.gameObject;
                        CoinValue coinValue = coin.GetComponent<CoinValue>();

                        // isMenuHUD is cleared on every coin tap that passes the tutorial check,
                        // before any flying coins are generated, whether or not the coin sits
                        // under C1 to C4.
                        GenerateCollectableCoins.instance.isMenuHUD = false;
                        // The four places C1 to C4 each fly 10 coins from the tapped coin to the
                        // HUD target. A coin under any other parent gets no flying coins but is
                        // still looked up for payment below.
                        if (coin.transform.parent.transform.name.Equals("C1"))
                        {
                            // Each call passes the tapped coin's world position as the start and
                            // targetPosForCollectable's world position as the end, with the same
                            // count of 10 for all four places.
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }
                        else if (coin.transform.parent.transform.name.Equals("C2"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);

                        }
                        else if (coin.transform.parent.transform.name.Equals("C3"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);

                        }
                        else if (coin.transform.parent.transform.name.Equals("C4"))
                        {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }
                        SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

                        // A run expires 5 seconds after its first pick. coinPickStartTime is
                        // refreshed only when coinIndex is exactly 0, so after a -1 the old start
                        // time keeps counting.
                        if (Time.time - coinPickStartTime > 5)
                        {
                            // Example: a run that started at Time.time 10 and a pick at 15.5 gives
                            // a difference of 5.5, which is above 5, so the run restarts at 0. A
                            // pick at exactly 15 gives 5, which is not above 5, so the run goes
                            // on.
                            coinIndex = 0;
                        }
                        // The start time is taken at the first pick of a run.
                        if (coinIndex == 0)
                        {
                            // Time.time follows the game's time scale, so time passed at a time
                            // scale of 0 does not count toward the 5 second window.
                            coinPickStartTime = Time.time;
                        }
                        // coinIndex is incremented before the place lookup, so it advances even
                        // when the coin's place is not found.
                        coinIndex++;
                        // The loop compares transforms by reference. A coin counts for a place
                        // only if its direct parent is the very object stored as that place's
                        // PlaceTransform.
                        for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
                        {
                            if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == result)
                            {
                                // Money and XP are paid only when the coin's parent is one of the
                                // places in placeDetails. Otherwise the sound and flying coins
                                // still play, but the coin stays active with its amount intact.
                                GameManager.coinsCollected += coinValue.amount;
                                // coinsCollected grows by the coin's amount, and PX and
                                // totalXPEarned both grow by its XP. For example, a coin with
                                // amount 20 and XP 5 adds 20 to coinsCollected and 5 to each XP
                                // total.
                                PlayerExperience.PX += coinValue.XP;

                                Global.totalXPEarned += coinValue.XP;

                                // A run of picks continues only while each coin's placeID equals
                                // the incremented coinIndex plus one. From a fresh run, coinIndex
                                // goes from 0 to 1, and a coin with placeID 2 then sets it to 2.
                                // The next pick makes it 3 and needs placeID 4. Any other placeID
                                // sets it to -1; the next pick then increments it to 0 and matches
                                // only placeID 1.
                                if (coinValue.placeID == coinIndex + 1)
                                {
                                    coinIndex = coinValue.placeID;
                                }
                                else
                                {
                                    coinIndex = -1;
                                }
                                // Must follow the PX update so the recalculation sees the new
                                // experience.
                                PlayerExperience.CalculatePlayerExperience();
                                // Setting IsBusy to false marks the matched place as no longer
                                // occupied.
                                CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                                CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = result;
                                // CustomerID is read here before the line further down clears it
                                // to -1. Swapping the two would index customerDetails with -1.
                                CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;
                                // Zeroing the amount and placeID keeps a reused coin from paying
                                // twice or matching a stale run value.
                                coinValue.amount = 0;
                                coinValue.placeID = -1;
                                // The coin is deactivated rather than destroyed. The child test
                                // just below needs the coin to have at least one child, because
                                // GetChild(0) is called without a count check.
                                coin.SetActive(false);
                                // The coin's first child is hidden along with it.
                                if (coin.transform.GetChild(0).gameObject.activeSelf)
                                    coin.transform.GetChild(0).gameObject.SetActive(false);
                                // Setting CustomerID to -1 unlinks the place from the customer
                                // whose IsCoinCollected flag was set a few lines earlier.
                                CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;

                                // Collecting the first coin during the tutorial ends onboarding.
                                // The message is hidden, the timer is allowed to run, a second
                                // customer is requested and the dustbin collider is enabled.
                                if (OnBoarding.instance.onBoardingPlaying)
                                {
                                    // HideInGameOnBoarding is always given firstEarningMsg here,
                                    // whatever step is current, because this block checks only
                                    // onBoardingPlaying and not currentBoardingID.
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.firstEarningMsg);
                                    OnBoarding.instance.onBoardingPlaying = false;
                                    OnBoarding.instance.disableTimer = false;

                                    OnBoarding.instance.spawnSecondCustomerForOnBoarding = true;
                                    // The dustbin object needs a BoxCollider for this line to run,
                                    // since the component is used straight from GetComponent.
                                    dustbin.GetComponent<BoxCollider>().enabled = true;
                                    // Right after this line, Time.time - startTime equals
                                    // timeBeforeOnBoarding + 2 seconds; with a value of 3 that is
                                    // 5 seconds.
                                    CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
                                }

                                // Only the first place whose transform matches is paid, once per
                                // tap.
                                break;
                            }
                        }
                    }
                }
                // Only SelectAndPut is handled. Any other input type ignores the hit after the
                // coin and waffle maker checks.
                switch (inputType)
                {
                    // SelectAndPut routes the tap by the hit object's name through an else-if
                    // chain. The first matching test wins, so moving a test changes which branch
                    // an overlapping name reaches.
                    case InputType.SelectAndPut:
                        // PlateChunk names also contain "Plate", so they are excluded here to
                        // reach their own branch below.
                        if (hit.collider.gameObject.name.Contains("Plate")&&!hit.collider.gameObject.name.Contains("PlateChunk"))
                        {
                            // The plate branch opens on five tutorial steps: two for dragging an
                            // ice-cream dish or serving a waffle, the level 15 serving step, and
                            // the two place-on-plate steps. It also opens whenever onboarding is
                            // not playing.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragIceCreamDishToCustomer ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServeWaffleToCustomer ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServeWaffleToCustomer_level15 ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate_level15 ||
                                !OnBoarding.instance.onBoardingPlaying)
                            {
#region New Interactions  1.1
                                // Any carried object whose name lacks Item is handed to
                                // PutSelectedToTarget, which receives the plate's own transform
                                // rather than its child.
                                if (selectedObject != null && !selectedObject.name.Contains("Item"))
                                {
                                    PutSelectedToTarget(hit.collider.transform);
                                }
                                else if (!string.IsNullOrEmpty(hit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName)||(hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite!=null))
                                {
                                    // The test above reads the plate's first child for both a
                                    // ProductManager and a SpriteRenderer, so every plate collider
                                    // needs such a child. The child qualifies if it has a
                                    // non-empty spriteName or any sprite set. When it does, the
                                    // plate's own sprite is hidden here.
                                    hit.collider.transform.GetComponent<SpriteRenderer>().enabled=false;
                                    // SelectItemFromSlab is passed the plate's first child, not
                                    // the plate, so that child becomes the object handed on for
                                    // pickup.
                                    SelectItemFromSlab(hit.collider.transform.GetChild(0));
                                }
#endregion
                            }
                        }
                        else if (hit.collider.gameObject.name.Contains("Slab"))
                        {
                            // Slab taps are allowed on the two waffle-dragging steps, normal and
                            // level 15, on DragIceCreamDishToCustomer, and whenever onboarding is
                            // not playing.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragIceCreamDishToCustomer ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToPlate ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToPlate_level15 ||
                                !OnBoarding.instance.onBoardingPlaying)
                            {
#region Old Interactiopn Code 1.1
                                // A carried object whose name contains Slab is not put onto the
                                // tapped slab. Any other carried object is given to
                                // PutSelectedToTarget with the slab's transform.
                                if (selectedObject != null && !selectedObject.name.Contains("Slab"))
                                {
                                    PutSelectedToTarget(hit.collider.transform);
                                }
                                else if (hit.collider.gameObject.GetComponent<ProductManager>().ingredientIDs.Count > 0 &&
                                    selectedObject == null)
                                {
                                    // A slab is picked up only when its ProductManager lists at
                                    // least one ingredient ID and nothing is carried. A tap on an
                                    // empty slab does nothing here.
                                    SelectItemFromWaffleSlab(hit.collider.transform);
                                    // Picking up the waffle moves both tutorial tracks, the normal
                                    // one and the level 15 one, to their place-on-plate step.
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToPlate &&
                                        OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate);
                                    }
                                    // This is a separate if, not an else, so it reads
                                    // currentBoardingID again after the first block has run.
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToPlate_level15 &&
                                        OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate_level15);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate_level15);
                                    }
                                }
#endregion
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("PlateChunk_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel))
                        {
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragIceCreamDishToCustomer ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnWafflePlate ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPlateChuck_level15 ||
                                !OnBoarding.instance.onBoardingPlaying)
                            {
#region New Interactions  1.1
                                // The number of slabs scanned is the capacity of
                                // applianceUpgrade[3] at its current level. The slab array must
                                // hold at least that many entries.
                                int slabCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel];
                                // Example: if applianceUpgrade[3] is at level 1 and its
                                // capacity[1] is 3, slabs 0, 1 and 2 are checked in that order,
                                // and the first free one receives the plate.
                                for (int i = 0; i < slabCount; i++)
                                {
                                    // Inactive slabs are skipped but still count toward slabCount.
                                    // A hidden slab inside that range therefore lowers the number
                                    // of slabs that can receive a plate.
                                    if (slab[i].gameObject.activeSelf)
                                    {
                                        Transform plate = slab[i].transform;
                                        // Every active slab in range needs a PlateDetails
                                        // component, which this block looks up three times.
                                        bool isEmpty = plate.GetComponent<PlateDetails>().isEmpty;
                                        bool isUnlocked = plate.GetComponent<PlateDetails>().isUnlocked;
                                        // The first active, unlocked, empty slab gets the plate
                                        // and the loop stops, so one tap places one plate. With no
                                        // free slab, nothing is placed.
                                        if (isEmpty && isUnlocked)
                                        {
                                            // isEmpty is set to false before the Item is filled,
                                            // so the slab is marked occupied as soon as it is
                                            // chosen.
                                            plate.GetComponent<PlateDetails>().isEmpty = false;
                                            // Each slab needs a direct child named Item with a
                                            // SpriteRenderer and a ProductManager, since
                                            // Transform.Find with a plain name searches only
                                            // direct children.
                                            plate.Find("Item").GetComponent<SpriteRenderer>().enabled = true;
                                            // The Item takes the sprite of the tapped chunk, so
                                            // the chunk at the current level decides how the
                                            // placed plate looks.
                                            plate.Find("Item").GetComponent<SpriteRenderer>().sprite = hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite;
                                            plate.Find("Item").GetComponent<ProductManager>().canPutIngredients = true;
                                            // Setting localPosition to zero puts the Item at the
                                            // slab's own origin, whatever offset it had before.
                                            plate.Find("Item").transform.localPosition = Vector3.zero;

                                            int applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel;

                                            // The plate's price is the capacity entry of
                                            // applianceUpgrade[2] at its level; at level 1 that is
                                            // capacity[1].
                                            plate.Find("Item").GetComponent<ProductManager>().productPrice = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].capacity[applianceUpgrade];
                                            // The put-down sound plays only when a free slab was
                                            // found, because it sits inside the match block before
                                            // the break.
                                            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                                            break;
                                        }
                                    }
                                }
#endregion
                                // These tutorial steps advance after the loop, whether or not a
                                // slab was free.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnWafflePlate &&
                                       OnBoarding.instance.onBoardingPlaying)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnWafflePlate);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate);
                                }
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPlateChuck_level15 &&
                                      OnBoarding.instance.onBoardingPlaying)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnPlateChuck_level15);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate_level15);
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("ChocolateSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel) ||
                            hit.collider.gameObject.name.Equals("StrawberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel) ||
                            hit.collider.gameObject.name.Equals("MapleSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel) ||
                            hit.collider.gameObject.name.Equals("BlueberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel))
                        {
                            // The outer test has already matched one of the four syrup names. This
                            // chain decides which one, building each name again from the same
                            // ingredient upgrade level.
                            if (hit.collider.gameObject.name.Equals("ChocolateSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel))
                            {
                                // Chocolate syrup can be picked during DragChocolateSyrup or
                                // DragChocolateSyrupOnWaffle, or at any time outside the tutorial.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrup ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrupOnWaffle ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    if (selectedObject == null)
                                    {
                                        // Pickup pattern shared by the branches below. Record the
                                        // press position with scaleOffset as depth, clear moved,
                                        // and clone the level's prefab at its own position so the
                                        // source stays in place. Then hide its picker and remember
                                        // the clone's scale for restoring on drop.
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // The clone is made from the chocolate syrup prefab for
                                        // the current level, at that prefab's world position and
                                        // with no rotation. The chocolateSyrup array therefore
                                        // needs an entry for every level the upgrade can reach.
                                        selectedObject = Instantiate(chocolateSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel], chocolateSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                        // The clone's SpriteRenderer is switched on, so it shows
                                        // even when the prefab's renderer is off.
                                        selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                        // chocolateSyrupPickerOn_Syrup is indexed by the same
                                        // level, so it must be at least as long as chocolateSyrup
                                        // is for the levels in use.
                                        chocolateSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel].SetActive(false);
                                        // scaleX and scaleY hold the clone's scale at pickup. The
                                        // drop paths in this method write them back before
                                        // destroying the clone and then set them to 0.
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);

                                        // The tutorial step advances here only when a clone was
                                        // made, because this check sits inside the selectedObject
                                        // test.
                                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrup &&
                                            OnBoarding.instance.onBoardingPlaying)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrup);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrupOnWaffle);
                                        }
                                    }
#endregion
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("StrawberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel))
                            {
                                // Both strawberry syrup steps of the level 15 track allow this
                                // pickup, as does any time outside the tutorial.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragStrawberySyrupOnTable_Level15 ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15 ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // This is the same pickup as for chocolate syrup, using
                                        // the strawberry syrup prefab and picker arrays indexed by
                                        // the strawberry syrup bottle level.
                                        selectedObject = Instantiate(strawberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel], strawberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                        selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                        strawberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].SetActive(false);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);
                                        // Only the first of the two steps advances here. A tap
                                        // during PlaceStrawberySyrupOnTable_Level15 picks a clone
                                        // without changing the step.
                                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragStrawberySyrupOnTable_Level15 &&
                                            OnBoarding.instance.onBoardingPlaying)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragStrawberySyrupOnTable_Level15);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15);
                                        }
                                    }
#endregion
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("MapleSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel))
                            {
                                // Maple syrup has no tutorial step, so it can only be picked
                                // outside onboarding.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // Maple syrup uses the mappleSyrup prefab array and the
                                        // mappleSyrupPickerOn_Syrup array, both indexed by the
                                        // maple syrup bottle level.
                                        selectedObject = Instantiate(mappleSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel], mappleSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        mappleSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].SetActive(false);
                                        selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);
                                    }
#endregion
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("BlueberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel))
                            {
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrup ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrupOnTable ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // Blueberry syrup follows the same pickup, with the
                                        // blueberry syrup bottle level indexing both the prefab
                                        // and picker arrays.
                                        selectedObject = Instantiate(blueberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel], blueberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                        blueberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].SetActive(false);
                                        SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);

                                    }
#endregion

                                    // Unlike the other syrups, this step change sits outside the
                                    // selectedObject test. During DragBlueberrySyrup it runs on
                                    // every allowed tap of the bottle, even when nothing new was
                                    // picked up.
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrup &&
                                            OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrup);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrupOnTable);
                                    }
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("StrawBerry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel) ||
                                 hit.collider.gameObject.name.Equals("Banana_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel) ||
                                 hit.collider.gameObject.name.Equals("Blackberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel))
                        {
                                // The three toppings are matched by name with their own ingredient
                                // levels, and each can be picked only outside the tutorial.
                                if (hit.collider.gameObject.name.Equals("StrawBerry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    // The topping pickups neither enable the clone's renderer nor
                                    // hide a picker. The clone keeps the prefab's renderer state,
                                    // and the topping pick sound is played.
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // For example, with the strawberry ice cream at level 2,
                                        // the tapped object must be named StrawBerry_2 and
                                        // strawberry[2] is cloned.
                                        selectedObject = Instantiate(strawberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel], strawberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                    }
#endregion
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Banana_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // Banana pickups clone banana at the Banana_Icecream
                                        // level.
                                        selectedObject = Instantiate(banana[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel], banana[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                    }
#endregion
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Blackberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
#region New Interactions  1.1
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                        moved = false;
                                        // Blackberry pickups clone blackberry at the
                                        // BlackBerry_IceCream level.
                                        selectedObject = Instantiate(blackberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel], blackberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel].transform.position, Quaternion.identity);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                    }
#endregion
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("VanilaMilkShake_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel))
                        {
                            // Milkshakes have no tutorial step, so they can be picked only outside
                            // onboarding and only when nothing is carried.
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                // Vanilla milkshake uses the level of productUpgrade[1] for both
                                // the name test and the prefab index.
                                selectedObject = Instantiate(vanilaMilkShake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel], vanilaMilkShake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].transform.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                // These two flags make the clone servable, so the next tap on a
                                // customer runs CheckProduct once for this pickup.
                                canMatchWithCustomers = true;
                                isItemSelected = true;
                                // itemSelected is the prefab array entry, not the tapped collider.
                                // A drop therefore calls SetActive(true) on that array object and
                                // enables its SpriteRenderer.
                                itemSelected = vanilaMilkShake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel];
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("ChocolateMilkShake_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel))
                        {
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                // Chocolate milkshake uses the level of productUpgrade[2] in the
                                // same way.
                                selectedObject = Instantiate(chocolateMilkShake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel], chocolateMilkShake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].transform.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                canMatchWithCustomers = true;
                                isItemSelected = true;
                                itemSelected = chocolateMilkShake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("StrawBerry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel))
                        {
                            // This strawberry pickup plays no sound and sets no serving flags; it
                            // only records the press position, clears moved, makes the clone and
                            // saves its scale.
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate(strawberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel], strawberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel].transform.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("Banana_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel))
                        {
                            // This banana pickup likewise makes a clone without a sound or serving
                            // flags.
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate(banana[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel], banana[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel].transform.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("Blackberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel))
                        {
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate(blackberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel], blackberry[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel].transform.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("ChocolateSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel))
                        {
                            // This chocolate syrup pickup makes the clone visible but leaves the
                            // picker shown and plays no sound. Its step change sits outside the
                            // selectedObject test.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrup ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrupOnWaffle ||
                                    !OnBoarding.instance.onBoardingPlaying)
                            {
                                if (selectedObject == null)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    selectedObject = Instantiate(chocolateSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel], chocolateSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                }
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrup &&
                                    OnBoarding.instance.onBoardingPlaying)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrup);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrupOnWaffle);
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("StrawberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel))
                        {
                            // This strawberry syrup pickup hides the picker and shows the clone
                            // but plays no sound. Its step change runs even when nothing new was
                            // picked up.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragStrawberySyrupOnTable_Level15 ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15 ||
                                    !OnBoarding.instance.onBoardingPlaying)
                            {
                                if (selectedObject == null)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    selectedObject = Instantiate(strawberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel], strawberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    strawberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].SetActive(false);
                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                }
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragStrawberySyrupOnTable_Level15 &&
                                    OnBoarding.instance.onBoardingPlaying)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragStrawberySyrupOnTable_Level15);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15);
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("MapleSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel))
                        {
                            // This maple syrup pickup needs empty hands and no tutorial, and it
                            // hides the maple picker for the current level.
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate(mappleSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel], mappleSyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                mappleSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].SetActive(false);
                                selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("BlueberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel))
                        {
                            // This blueberry syrup pickup changes no tutorial step, even during
                            // DragBlueberrySyrup.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrup ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrupOnTable ||
                                    !OnBoarding.instance.onBoardingPlaying)
                            {
                                if (selectedObject == null)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    selectedObject = Instantiate(blueberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel], blueberrySyrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].transform.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    blueberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].SetActive(false);
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("IceCream_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Icecream].upgradeLevel))
                        {
                            // Ice cream is matched by the Icecream ingredient level and is not
                            // carried. Each allowed tap adds the ingredient straight to
                            // WaffleSlab.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnIceCream_Level15 ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnIceCreamAgain ||
                                    !OnBoarding.instance.onBoardingPlaying)
                            {
                                Transform result = hit.collider.gameObject.transform;

                                SoundManager.instance.PlaySFX(SoundState.SFX_PICK_WAFFLE_ICECREAM);
                                // The tapped object's IngredientDetails ID is passed with 1 to
                                // SetPlateItemsForWaffle on WaffleSlab's ProductManager, so both
                                // components must be present.
                                WaffleSlab.GetComponent<ProductManager>().SetPlateItemsForWaffle(hit.collider.gameObject.GetComponent<IngredientDetails>().ID, 1);
                                // ReorderSyrypOnStack is called with WaffleSlab's transform after
                                // every addition, including repeated taps on the ice cream.
                                ReorderSyrypOnStack(WaffleSlab.transform);
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnIceCream_Level15 &&
                                        OnBoarding.instance.onBoardingPlaying)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnIceCream_Level15);
                                    // In the level 15 track, the next step appears after a 0.7
                                    // second delay rather than at once.
                                    StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.PrepareSomeWaffle_Level15,0.7f));
                                }
                                else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnIceCreamAgain &&
                                        OnBoarding.instance.onBoardingPlaying)
                                {
                                    // The TapOnIceCreamAgain step leads straight to
                                    // DragBlueberrySyrup, with no delay.
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnIceCreamAgain);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrup);
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Contains("Storage"))
                        {
                            // StorageDetails is read before the tutorial check, so every Storage
                            // collider needs one even during onboarding.
                            int storageID = hit.collider.gameObject.GetComponent<StorageDetails>().ID;
                            // Storage accepts drops and pickups only outside the tutorial. During
                            // onboarding the tap reads the StorageDetails ID and does nothing
                            // more.
                            if (!OnBoarding.instance.onBoardingPlaying)
                            {
                                Transform result = hit.collider.transform;
                                // When something is carried, only a slab can go into storage. Any
                                // other carried object sets shouldMove and stays in selectedObject
                                // for the rest of this tap.
                                if (selectedObject != null)
                                {
                                    if (selectedObject.name.Contains("Slab"))
                                    {
                                        List<int> ingredientIDs = selectedObject.GetComponent<ProductManager>().ingredientIDs;

                                        // Only a slab holding one of these ingredient IDs goes
                                        // into storage; anything else is flagged with shouldMove
                                        // instead.
                                        if (ingredientIDs.Contains(62) || ingredientIDs.Contains(63) || ingredientIDs.Contains(65) || ingredientIDs.Contains(58))
                                        {
                                            // The storage's first child is made active before
                                            // PutSelectedToTarget runs, so the put acts on a
                                            // storage whose child is already showing.
                                            hit.collider.transform.GetChild(0).gameObject.SetActive(true);
                                            // PutSelectedToTarget receives the storage's own
                                            // transform, not its child.
                                            PutSelectedToTarget(hit.collider.transform);
                                            // ingredientIDs refers to the carried slab's own list,
                                            // so clearing it empties that ProductManager's list.
                                            ingredientIDs.Clear();
                                        }
                                        else
                                        {
                                            shouldMove = true;
                                        }
                                    }
                                    else
                                    {
                                        shouldMove = true;
                                    }
                                }
                                else if (result.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Count > 0 && selectedObject == null)
                                {
                                    // Picking from storage hands the storage's first child to
                                    // SelectItemFromWaffleSlab, the same method the slab branch
                                    // calls with the slab itself.
                                    SelectItemFromWaffleSlab(hit.collider.transform.GetChild(0));
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Contains("DustBin"))
                        {
                            // Any collider whose name contains DustBin goes to HandleDustBin. This
                            // branch has no tutorial or carried-object check of its own.
                            HandleDustBin();
                        }
                        else if (hit.collider.gameObject.name.Equals("Main Beverage"))
                        {
                            // Main Beverage pickups need empty hands and no tutorial, and the name
                            // must match exactly.
                            if (!OnBoarding.instance.onBoardingPlaying && (selectedObject == null))
                            {
                                Transform result = hit.collider.transform;
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                // The tapped object itself is cloned at its own position, so the
                                // clone starts with every child and component of the source.
                                selectedObject = Instantiate(result.gameObject, result.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                // Instantiate appends "(Clone)". The name is set back because the
                                // delivery sprite switch below matches on "Main Beverage".
                                selectedObject.name = "Main Beverage";
                                // Setting eulerAngles to (0, 0, -10) tilts the carried clone by
                                // -10 degrees about z.
                                selectedObject.transform.eulerAngles = new Vector3(0, 0, -10);
                                // mousePositionPressed has scaleOffset as its z, so
                                // ScreenToWorldPoint places the clone that distance in front of
                                // the camera, under the pointer.
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                isItemSelected = true;
                                // itemSelected keeps the source object, so a drop or a failed
                                // match can show it again.
                                itemSelected = result.gameObject;
                                itemSelected.transform.position = result.position;
                                // Only the source's SpriteRenderer is turned off; its collider
                                // stays enabled.
                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                // The source's sibling at index 2 and its Shadow are hidden while
                                // it is carried; the parent must have at least three children.
                                if (result.transform.parent != null)
                                {
                                    // GetChild(2) is the parent's third child in sibling order,
                                    // which may be the source itself if it sits at that index.
                                    result.transform.parent.GetChild(2).gameObject.SetActive(false);
                                    if (result.transform.parent.Find("Shadow") != null)
                                    {
                                        result.transform.parent.Find("Shadow").gameObject.SetActive(false);
                                    }
                                }
                                isItemSelected = true;
                                canMatchWithCustomers = true;
                                SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_SELECT);
                            }
                        }
                        else if (hit.collider.gameObject.name.Contains("Waffle_"))
                        {
                            // Waffle pickups are allowed on four tutorial steps, two in the normal
                            // track and two in the level 15 track, and whenever onboarding is not
                            // playing.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnTable ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToTable ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleOnTable_Level15 ||
                                OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleToTable_Level15 ||
                                    !OnBoarding.instance.onBoardingPlaying)
                            {
                                if (selectedObject == null)
                                {
                                    Transform result = hit.collider.transform;
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    // The clone has no parent, so copying the source's local
                                    // rotation sets it as the clone's world rotation.
                                    selectedObject = Instantiate(result.gameObject, result.position, Quaternion.identity);
                                    selectedObject.transform.localRotation = result.localRotation;
                                    // The carried waffle is forced fully opaque even if the source
                                    // was faded.
                                    selectedObject.transform.GetComponent<SpriteRenderer>().color = new Color(selectedObject.transform.GetComponent<SpriteRenderer>().color.r, selectedObject.transform.GetComponent<SpriteRenderer>().color.g, selectedObject.transform.GetComponent<SpriteRenderer>().color.b, 1);
                                    // Quaternion.Euler takes degrees, so the z value here gives
                                    // the clone a tilt of 0.47 degrees about z.
                                    selectedObject.gameObject.transform.localRotation = Quaternion.Euler(selectedObject.gameObject.transform.localRotation.x, selectedObject.gameObject.transform.localRotation.y, 0.47f);
                                    selectedObject.gameObject.transform.localPosition = new Vector3(-0.55f, 0.23f, selectedObject.transform.localPosition.z);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    // The clone's final world position is the pointer's point at
                                    // depth scaleOffset; it is set after the scale was saved.
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                    itemSelected = result.gameObject;
                                    itemSelected.transform.position = result.position;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                    // isItemSelected stays false, so tapping a customer with this
                                    // waffle does not run CheckProduct.
                                    isItemSelected = false;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK_WAFFLE_ICECREAM);
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleToTable &&
                                            OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragWaffleToTable);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnTable);
                                    }
                                    // As in the slab branch, the level 15 check is a separate if
                                    // that reads currentBoardingID again.
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWaffleOnTable_Level15 &&
                                            OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragWaffleOnTable_Level15);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceWaffleToTable_Level15);
                                    }
                                }
                            }
                        }
                        else if (hit.collider.gameObject.name.Contains("Customer"))
                        {
                            // A customer reacts only to an item picked for serving.
                            // canMatchWithCustomers allows one CheckProduct per pickup.
                            if (isItemSelected)
                            {
                                // Any collider whose name contains Customer counts as a customer,
                                // and its transform is what CheckProduct receives.
                                Transform result = hit.collider.transform;
                                if (canMatchWithCustomers)
                                {
                                    // CheckProduct is given the customer and the source item, not
                                    // the carried clone. matched is read right after it returns.
                                    CheckProduct(result, itemSelected.transform);
                                }
                                // This is cleared whether or not CheckProduct ran. A second
                                // customer tap with the same pickup skips the check, finds matched
                                // false and drops the item.
                                canMatchWithCustomers = false;
                                // matched is read after CheckProduct. Without a match, the source
                                // item is shown again and the clone is dropped.
                                if (!matched)
                                {
                                    if (isItemSelected)
                                    {
                                        // The source is both activated and given back its
                                        // renderer, which covers sources that were hidden either
                                        // way.
                                        itemSelected.SetActive(true);
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                        itemSelected = null;
                                    }
                                    isItemSelected = false;
                                    if (selectedObject != null)
                                    {
                                        // The saved scale is restored before Destroy, then the
                                        // saved values are zeroed and doScale is set.
                                        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                        // Destroy removes the clone at the end of the current
                                        // frame, after its scale has been restored.
                                        Destroy(selectedObject);
                                        scaleX = 0;
                                        scaleY = 0;
                                        // doScale is set to true on every drop in this method.
                                        doScale = true;
                                        selectedObject = null;
                                    }
                                }

                                // Cleared so the next customer tap starts unmatched.
                                matched = false;
                            }
                        }
                        else if (hit.collider.gameObject.name.Equals("SpecialItem Parent"))
                        {
                            // A cupcake can be taken only with empty hands and a
                            // Global.CupCakeCount other than 0. This branch has no tutorial check.
                            if (selectedObject == null && Global.CupCakeCount != 0)
                            {
                                // Pieces are taken from the front as the count drops; with 5
                                // children and 3 cupcakes left this picks child 2. A count above
                                // the child count clamps to 0.
                                int shadowIndex = hit.collider.transform.childCount - Global.CupCakeCount;
                                if (shadowIndex < 0)
                                    shadowIndex = 0;
                                // result is the tray piece at that index. It becomes itemSelected
                                // and is hidden while its clone is carried.
                                Transform result = hit.collider.transform.GetChild(shadowIndex);
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate(result.gameObject, result.position, Quaternion.identity);
                                // The clone's sprite is replaced with the delivery sprite for the
                                // level of productUpgrade[3].
                                selectedObject.GetComponent<SpriteRenderer>().sprite = cupCakeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "SpecialItem2";
                                // SpecialItem2.instance.selectedPeace records which tray piece was
                                // taken.
                                SpecialItem2.instance.selectedPeace = result;
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                                // The clone is shown at 0.8 scale only after its original scale is
                                // saved, so a drop restores the original size.
                                selectedObject.transform.localScale = new Vector3(0.8f, 0.8f, selectedObject.transform.localScale.z);
                                isItemSelected = true;
                                itemSelected = result.gameObject;
                                itemSelected.transform.position = result.position;
                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                // The shadow under the taken piece is hidden and the next one is
                                // shown, if there is one.
                                SpecialItem2.instance.shadowObj[shadowIndex].gameObject.SetActive(false);
                                // shadowObj is indexed by the same child index, so it must cover
                                // every index that can be picked. The last index has no next
                                // shadow to show.
                                if (shadowIndex < SpecialItem2.instance.shadowObj.Length - 1)
                                {
                                    SpecialItem2.instance.shadowObj[shadowIndex + 1].gameObject.SetActive(true);
                                }
                                isItemSelected = true;
                                canMatchWithCustomers = true;

                            }
                        }
                        else if (selectedObject != null)
                        {
                            // A cooked or burnt Ingredient1 stays carried, because break leaves
                            // the switch before the drop code runs.
                            if((selectedObject.name.Equals("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) ||
                                selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) )
                                )
                            {
                                break;
                            }
                            // Tapping anything else while carrying drops the item: the source is
                            // shown again and the clone destroyed.
                            if (isItemSelected)
                            {
                                isItemSelected = false;
                                canMatchWithCustomers = false;
                                itemSelected.SetActive(true);
                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                itemSelected = null;
                            }
                            // This runs whether or not isItemSelected was set, so any carried
                            // clone that reaches this point is destroyed, servable or not.
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            Destroy(selectedObject);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                        // This ends the only case. The steps after the switch run for every
                        // branch, including taps that matched no name.
                        break;
                }
            }
        }
        // From here the code runs for any tap that got past the early returns, whether or not the
        // ray hit anything.
        if (selectedObject != null)
        {
            // Items without a ProductManager get their delivery sprite by name, which is why the
            // clones above are renamed.
            if (!selectedObject.GetComponent<ProductManager>())
            {
                // Only the two renamed clones have a case here; any other name keeps the sprite it
                // already has.
                switch (selectedObject.name)
                {
                    case "Main Beverage":
                        // The Main Beverage clone shows the delivery sprite for the level of
                        // productUpgrade[0], in place of the sprite copied from the source.
                        selectedObject.GetComponent<SpriteRenderer>().sprite = redVelvetChocolateDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                        break;
                    case "SpecialItem2":
                        selectedObject.GetComponent<SpriteRenderer>().sprite = cupCakeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
                        break;
                }
            }
            // Instantiate names a cloned Item "Item(Clone)", so both names are matched.
            if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
                // Layer order of the carried dish: waffle 19, syrups 20, ice cream 21, any
                // grandchild 22, then the B, Str and Bb toppings at 23 to 25. A child with any
                // other name takes the value left by the previous child, starting at 19.
                int sortingOrder = 19;
                for (int i = 0; i < selectedObject.transform.childCount; i++)
                {
                    // Inactive children are skipped and keep whatever sorting order they had.
                    if (selectedObject.transform.GetChild(i).gameObject.activeSelf)
                    {
                        // itemSelected must be set and have a parent whenever an Item is carried.
                        // Items taken from a tray skip the switch, so all their children draw at
                        // 19.
                        if (!itemSelected.transform.parent.name.Contains("Tray"))
                        {
                            // The four syrup names all map to 20, so syrups share one layer above
                            // the waffle.
                            switch (selectedObject.transform.GetChild(i).name)
                            {
                                case "W":
                                    sortingOrder = 19;
                                    break;
                                case "Chs":
                                    sortingOrder = 20;
                                    break;
                                case "Bs":
                                    sortingOrder = 20;
                                    break;
                                case "Ms":
                                    sortingOrder = 20;
                                    break;
                                case "Ss":
                                    sortingOrder = 20;
                                    break;
                                case "I":
                                    sortingOrder = 21;
                                    break;
                                case "B":
                                    sortingOrder = 23;
                                    break;
                                case "Str":
                                    sortingOrder = 24;
                                    break;
                                case "Bb":
                                    sortingOrder = 25;
                                    break;
                            }
                        }
                        // Every active child needs a SpriteRenderer, because its order is written
                        // without a null check.
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
                        if (selectedObject.transform.GetChild(i).childCount > 0)
                        {
                            // Only the first grandchild is set to 22; any further grandchildren
                            // keep their own order.
                            selectedObject.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 22;
                        }
                    }
                }
            }
        }
        if (platePart != null && wrongDelivery)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
        }
        if (productPart != null && wrongDelivery)
        {
            switch (productPart.GetComponent<ProductDetails>().ID)
            {
                case 7:
                case 11:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
                case 4:
                    SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                    break;
            }
        }
        if (ingredientPart != null && wrongDelivery)
        {
            int ingredientID = ingredientPart.GetComponent<IngredientDetails>().ID;
        }
        // Set back to true after the checks above have read it.
        wrongDelivery = true;
        // destinationPos is taken after every branch has moved the clone. A fresh pickup records
        // the pointer's world point, and a kept item records wherever its clone is now.
        if (selectedObject != null)
        {
            // destinationPos records where the carried item sits at the end of this tap.
            destinationPos = selectedObject.transform.position;
            if (selectedObject.GetComponent<SpriteRenderer>())
            {
                // This runs after the Item layering, so the carried root ends at 14 while its
                // children keep 19 to 25.
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
            }
        }
        // Runs on every tap that gets past the early returns.
        DisablePlateParticle();
    }
}
