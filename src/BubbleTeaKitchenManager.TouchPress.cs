/*
 * Handles one press of the pointer in the kitchen scene. It casts a 3D ray from the main camera
 * through the pointer, and the name of the nearest collider hit decides what happens. A gold coin
 * pays out its place and frees it for the next customer. Any other tap works only while nothing is
 * held in selectedObject: it starts a blender, the oven or the steamer, fills an empty glass slot,
 * or clones a source object into selectedObject, saving the clone's scale in scaleX and scaleY and
 * the press point in mousePositionPressed. Many branches also move the in-game onboarding on by
 * hiding the current step and showing the next one. At the end, the held clone gets sorting
 * orders, wrongDelivery is set back to true and plate particles are turned off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Reads Input.mousePosition itself, so the point used is wherever the pointer is when this is
    /// called. It returns early, without the closing sorting and particle steps, in three cases:
    /// the result screen is up, the ray hits "BG Overlay", or GameManager.canGoInside is false and
    /// the hit is not a gold coin. Every other path, including a tap that hits nothing, runs
    /// through to DisablePlateParticle.
    /// </summary>
    public void OnMouseDownCustom()
    {
        // Both flags are cleared at the start of every press, before any early return, so values
        // left by an earlier interaction never carry into this one, even when the press is then
        // ignored.
        playPlatePutDownSound = false;
        shouldPlaySFX = false;

        // While the result screen is shown the press is ignored entirely. No ray is cast,
        // Global.isTapped keeps its old value, nothing is selected and the closing steps do not
        // run.
        if (resultScreen.activeSelf)
        {
            return;
        }

        // The hourglass is moved only while it is hidden and onboarding is playing, so it sits at
        // the latest tap point while hidden. Once it is active, taps leave it where it is.
        if (!OnBoarding.instance.hourGlassObject.activeSelf)
        {
            if (OnBoarding.instance.onBoardingPlaying)
            {
                Vector3 scanPoint = Vector3.zero;
                scanPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Only x and y of the converted point are used. The hourglass goes 0.8 world units
                // above the tap, at z 0; for example, a tap that maps to (2, -1) puts it at (2,
                // -0.2, 0).
                OnBoarding.instance.hourGlassObject.transform.position = new Vector3(scanPoint.x, scanPoint.y + 0.8f, 0);
            }
        }

        // Set on every press that gets past the result-screen check, whether or not the ray hits
        // anything.
        Global.isTapped = true;
        GameObject foodObject = null;
        GameObject iceCreamObject = null;
        GameObject ingredientObject = null;
        // Physics.Raycast sees only 3D colliders and reports the nearest one along the ray. Every
        // tappable sprite therefore needs a 3D collider, which is why the branches below turn
        // BoxCollider components off to make a source untappable, and an object in front hides any
        // behind it.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // The refill flag is set, but the press carries on, so the same hit still goes through
            // the checks and the switch below.
            if (hit.collider.gameObject.name.Equals("FortuneCookiesRefillButton"))
            {
                isRefillButtonPressed = true;
            }

            // A hit on "BG Overlay" ends the press before the customer gate, before the switch and
            // before the sorting and particle steps at the end of the method.
            if (hit.collider.gameObject.name.Equals("BG Overlay"))
            {
                return;
            }

            // While GameManager.canGoInside is false, gold coins are the only thing that can still
            // be tapped; every other hit returns here.
            if (!GameManager.canGoInside && !hit.collider.gameObject.name.Equals("Coin_Gold"))
            {
                return;
            }

            // All pickup logic runs only when nothing is held. A second press while a clone is
            // being carried therefore never picks up a second object. The coin handling is inside
            // this check too, so coins cannot be collected while something is held.
            if (selectedObject == null)
            {
                // A coin tap is not exclusive: after this block the same hit still goes through
                // the switch on inputType below.
                if (hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    // The coin's parent is the place transform it belongs to. The loop below
                    // compares it with each PlaceTransform to find which place is being paid.
                    Transform target = hit.collider.gameObject.transform.parent;

                    GameObject go = hit.collider.gameObject;
                    CoinValue coinValue = go.GetComponent<CoinValue>();
                    // isMenuHUD is cleared before any GenerateCoinsInGame call in this method.
                    GenerateCollectableCoins.instance.isMenuHUD = false;
                    // A coin under any of the parents C1 to C4 spawns 10 collectable coins that
                    // travel from the tapped coin to targetPosForCollectable. A coin under any
                    // other parent spawns none, but the pick sound and the payout below still
                    // happen.
                    if (go.transform.parent.transform.name.Equals("C1"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }
                    else if (go.transform.parent.transform.name.Equals("C2"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }
                    else if (go.transform.parent.transform.name.Equals("C3"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }
                    else if (go.transform.parent.transform.name.Equals("C4"))
                    {
                        GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                    }

                    // Streak bookkeeping follows. coinIndex counts picks inside a 5 second window,
                    // and coinPickStartTime marks when that window opened.
                    SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);
                    // If more than 5 seconds have passed since the window opened, the count
                    // restarts. For example, a window opened at time 10 is closed by a pick at
                    // 15.5, which resets coinIndex to 0 and so reopens the window at 15.5.
                    if (Time.time - coinPickStartTime > 5)
                    {
                        coinIndex = 0;
                    }

                    if (coinIndex == 0)
                    {
                        // The window opens whenever coinIndex is 0 at this point. That happens
                        // after the timeout reset, and also when a broken streak at -1 has been
                        // counted back up.
                        coinPickStartTime = Time.time;
                    }

                    // coinIndex is incremented before the place loop, so the comparison there sees
                    // the count including this pick. A first pick gives coinIndex 1, and a coin
                    // with placeID 2 then sets coinIndex to 2.
                    coinIndex++;

                    // Linear search for the place whose PlaceTransform is this coin's parent. If
                    // none matches, no coins, XP or place state change, the coin stays active, and
                    // coinIndex keeps its incremented value.
                    for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
                    {
                        if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == target)
                        {
                            // The coin's full amount and XP are added. XP goes to both
                            // PlayerExperience.PX and Global.totalXPEarned before
                            // CalculatePlayerExperience is called.
                            GameManager.coinsCollected = GameManager.coinsCollected + coinValue.amount;

                            PlayerExperience.PX = PlayerExperience.PX + coinValue.XP;
                            Global.totalXPEarned = Global.totalXPEarned + coinValue.XP;

                            // If the coin's placeID is one more than the current count, the streak
                            // continues and coinIndex jumps to placeID; any other placeID sets
                            // coinIndex to -1. From -1, the next pick inside the window increments
                            // to 0 without reopening the window, and then needs placeID 1 to
                            // continue.
                            if (coinValue.placeID == coinIndex + 1)
                            {
                                coinIndex = coinValue.placeID;
                            }
                            else
                            {
                                coinIndex = -1;
                            }

                            PlayerExperience.CalculatePlayerExperience();
                            // The place is freed and its customer is marked as having had the coin
                            // collected. The customer is looked up through the place's CustomerID,
                            // so this line must run before CustomerID is set to -1 below.
                            CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                            CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = target;
                            CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;
                            // Zeroing amount and placeID leaves this coin with no value until
                            // something sets them again. The coin is then hidden, and its first
                            // child is hidden too if it is currently active.
                            coinValue.amount = 0;
                            coinValue.placeID = -1;
                            go.SetActive(false);
                            if (go.transform.GetChild(0).gameObject.activeSelf)
                            {
                                go.transform.GetChild(0).gameObject.SetActive(false);
                            }
                            // CustomerID is cleared last, after every line above that reads it.
                            CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;

                            // During onboarding, the first coin pick closes the first-earning
                            // message, stops onboarding playback, flags the second onboarding
                            // customer and turns on the dustbin's BoxCollider. The dustbin can
                            // only be hit by the ray from then on.
                            if (OnBoarding.instance.onBoardingPlaying)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.firstEarningMsg);
                                OnBoarding.instance.onBoardingPlaying = false;
                                OnBoarding.instance.disableTimer = false;
                                OnBoarding.instance.spawnSecondCustomerForOnBoarding = true;
                                dustbin.GetComponent<BoxCollider>().enabled = true;
                                // startTime is moved back so that Time.time minus startTime equals
                                // timeBeforeOnBoarding plus 2 right now. For example, at Time.time
                                // 40 with timeBeforeOnBoarding 6, startTime becomes 32.
                                CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
                            }
                            // Only the first matching place is paid; the break stops the search.
                            break;
                        }
                    }


                }

                // Only InputType.SelectAndPut is handled, so with any other input type a tap does
                // nothing beyond the coin handling. The branches below are tested in order, and a
                // name that fits an earlier test never reaches a later one.
                switch (inputType)
                {
                    case InputType.SelectAndPut:
                        // Matches glass slots on the counter: any name containing "Glass" except
                        // the "GlassChunk" stack, which has its own branch below.
                        if (hit.collider.gameObject.name.Contains("Glass") && !hit.collider.gameObject.name.Contains("GlassChunk"))
                        {
                            // During onboarding a slot's drink can be lifted only at the
                            // ServerLimeTeaToCustomer step. Outside onboarding the same logic runs
                            // at any time.
                            if (OnBoarding.instance.onBoardingPlaying)
                            {
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServerLimeTeaToCustomer)
                                {
                                    if (selectedObject != null && !selectedObject.name.Contains("Item"))
                                    {
                                        PutSelectedToTarget(hit.collider.transform);
                                    }

                                    else if (!string.IsNullOrEmpty(hit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName) || hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                                    {
                                        // A slot counts as holding a drink when its first child's
                                        // ProductManager has a sprite name or that child's
                                        // SpriteRenderer has a sprite. The slot's own renderer and
                                        // its shadow, indexed by PlateDetails.ID, are hidden, and
                                        // the child goes to SelectItemFromSlab.
                                        hit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                        SelectItemFromSlab(hit.collider.transform.GetChild(0));
                                        glassShadow[hit.collider.gameObject.GetComponent<PlateDetails>().ID].SetActive(false);
                                    }
                                }
                            }
                            else
                            {
                                if (selectedObject != null && !selectedObject.name.Contains("Item"))
                                {
                                    PutSelectedToTarget(hit.collider.transform);
                                }

                                else if (!string.IsNullOrEmpty(hit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName) || hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                                {
                                    // Same pickup as in the onboarding case: the slot's renderer
                                    // and shadow are hidden and the first child goes to
                                    // SelectItemFromSlab.
                                    hit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                    SelectItemFromSlab(hit.collider.transform.GetChild(0));
                                    glassShadow[hit.collider.gameObject.GetComponent<PlateDetails>().ID].SetActive(false);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("GlassChunk_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel))
                        {
                            // The glass stack responds only under the name that matches the
                            // current glass upgrade level. For example, at applianceUpgrade[1]
                            // level 2 only a name containing "GlassChunk_2" gets here. During
                            // onboarding the tap works only at the TapOnglass step.
                            if (OnBoarding.instance.onBoardingPlaying)
                            {
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnglass)
                                {

                                    // The number of slots scanned is the capacity at the current
                                    // applianceUpgrade[2] level. With capacities {2, 3, 4} and
                                    // level 1, only glass[0] to glass[2] are checked, so the glass
                                    // array must be at least that long.
                                    int maxCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel];
                                    for (int i = 0; i < maxCapacity; i++)
                                    {
                                        if (glass[i].gameObject.activeSelf)
                                        {
                                            Transform t = glass[i].transform;
                                            bool isEmptyPlate = glass[i].GetComponent<PlateDetails>().isEmpty;
                                            bool isPlateUnlocked = glass[i].GetComponent<PlateDetails>().isUnlocked;
                                            // The first slot that is active, empty and unlocked
                                            // gets a new empty glass, and the break limits one tap
                                            // to one slot. If there is no such slot, the tap only
                                            // moves onboarding on.
                                            if (isEmptyPlate && isPlateUnlocked)
                                            {
                                                // The slot is marked not empty first, so later taps
                                                // skip it. Its shadow and its "Item" child are then
                                                // shown, the item is reset to the slot's centre, and
                                                // it is allowed to take ingredients.
                                                t.GetComponent<PlateDetails>().isEmpty = false;
                                                glassShadow[t.GetComponent<PlateDetails>().ID].SetActive(true);
                                                t.Find("Item").GetComponent<SpriteRenderer>().enabled = true;
                                                t.Find("Item").GetComponent<SpriteRenderer>().sprite = hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite;
                                                t.Find("Item").GetComponent<ProductManager>().canPutIngredients = true;
                                                t.Find("Item").transform.localPosition = Vector3.zero;
                                                // The item's sprite ends up as the empty-glass
                                                // sprite for the current glass upgrade level;
                                                // glassEmptySprite must have an entry for every
                                                // level.
                                                t.Find("Item").transform.GetComponent<SpriteRenderer>().sprite = glassEmptySprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
                                                int lvl = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel;
                                                // productPrice is read from the same capacity table,
                                                // at the same level, that bounded the loop.
                                                t.Find("Item").GetComponent<ProductManager>().productPrice = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].capacity[lvl];
                                                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                                                break;
                                            }
                                        }
                                    }

                                    // Moves onboarding from TapOnglass to DragLimemtchaOnGlass.
                                    // The step was already checked above in this branch, so it
                                    // advances once the loop ends whether or not a slot was
                                    // filled.
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnglass)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnglass);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragLimemtchaOnGlass);
                                    }
                                }
                            }
                            else
                            {
                                // Outside onboarding the same fill logic runs: scan up to the
                                // current capacity and fill the first active, empty, unlocked
                                // slot.
                                int maxCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel];
                                for (int i = 0; i < maxCapacity; i++)
                                {
                                    if (glass[i].gameObject.activeSelf)
                                    {
                                        Transform t = glass[i].transform;
                                        bool isEmptyPlate = glass[i].GetComponent<PlateDetails>().isEmpty;
                                        bool isPlateUnlocked = glass[i].GetComponent<PlateDetails>().isUnlocked;
                                        if (isEmptyPlate && isPlateUnlocked)
                                        {
                                            t.GetComponent<PlateDetails>().isEmpty = false;
                                            glassShadow[t.GetComponent<PlateDetails>().ID].SetActive(true);
                                            t.Find("Item").GetComponent<SpriteRenderer>().enabled = true;
                                            t.Find("Item").GetComponent<SpriteRenderer>().sprite = hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite;
                                            t.Find("Item").GetComponent<ProductManager>().canPutIngredients = true;
                                            t.Find("Item").transform.localPosition = Vector3.zero;
                                            t.Find("Item").transform.GetComponent<SpriteRenderer>().sprite = glassEmptySprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
                                            int lvl = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel;
                                            t.Find("Item").GetComponent<ProductManager>().productPrice = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].capacity[lvl];
                                            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                                            break;
                                        }
                                    }
                                }

                                // The step check runs here too, so if TapOnglass is still the
                                // current step while onboarding is not playing, it is closed and
                                // the next step is shown.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnglass)
                                {
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnglass);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragLimemtchaOnGlass);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("Blueberry_Blackberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel) ||
                                 hit.collider.gameObject.name.Contains("Coconut_Vanila_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel) ||
                                 hit.collider.gameObject.name.Contains("Strawberry_Raspberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel) ||
                                 hit.collider.gameObject.name.Contains("Taro_Lavender_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel) ||
                                 hit.collider.gameObject.name.Contains("Lime_Matcha_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) ||
                                 hit.collider.gameObject.name.Contains("Mango_PassionFruit_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel))
                        {
                            // Each ingredient source is recognised only under its name followed by
                            // its own current upgrade level, read from a fixed ingredientUpgrade
                            // slot. Lime_Matcha_ uses slot 1, so at level 0 the name must contain
                            // "Lime_Matcha_0". The "..._Juice" objects carry no digit, so they
                            // skip this branch and reach their own branches below.
                            string name = hit.collider.gameObject.name;
                            // Outside onboarding, tapping a source starts a blender only once the
                            // level 1 bubble-tea onboarding is done. The pick sound plays before
                            // the ID is checked.
                            if (!OnBoarding.instance.onBoardingPlaying && Global.Islevel_1_BubbleteaOnboardingDone)
                            {
                                int IdForDragObjects = hit.collider.gameObject.GetComponent<IngredientDetails>().ID;
                                SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                // The source's IngredientDetails.ID picks the blender: 82 starts
                                // blender 0, 79 blender 1, 83 blender 2, 78 blender 3, 77 blender
                                // 4 and 80 blender 5. Any other ID plays the sound and starts
                                // nothing.
                                switch (IdForDragObjects)
                                {
                                    case 82:
                                        
                                        StartBlender(0);
                                        break;
                                    case 79:
                                        
                                        StartBlender(1);
                                        break;
                                    case 83:

                                        StartBlender(2);
                                        break;
                                    case 78:

                                        StartBlender(3);
                                        break;
                                    case 77:

                                        StartBlender(4);
                                        break;
                                    case 80:
                                        
                                        StartBlender(5);
                                        break;
                                }
                            }
                            else if (OnBoarding.instance.onBoardingPlaying)
                            {
                                // During onboarding only a name containing "Lime_Matcha_" works,
                                // and only at the TapOnLimematcha step. It starts blender 4, the
                                // same blender ID 77 starts, and moves onboarding on to
                                // WaitForLimeJuice.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnLimematcha && name.Contains("Lime_Matcha_"))
                                {
                                    StartBlender(4);
                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnLimematcha);
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WaitForLimeJuice);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Cup_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups].upgradeLevel))
                        {
                            // Cups, lollipops, popcorn and balloons are picked up the same way.
                            // Outside onboarding and with nothing held, the obj[1] entry of the
                            // chunk for the current upgrade level is cloned at that entry's own
                            // position, not at the tap point.
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying==false)
                                {
                                    // mousePositionPressed keeps the screen point of the press,
                                    // with scaleOffset as its z; that z is the camera distance
                                    // ScreenToWorldPoint uses when the point is converted, as the
                                    // fortune-cookie branch does. moved starts false for this
                                    // press.
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    // The chunk table is indexed by the current Cups upgrade
                                    // level, so cupChunk needs an entry for every level, each with
                                    // at least two objects.
                                    selectedObject = Instantiate(cupChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups].upgradeLevel].obj[1],
                                                                             cupChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups].upgradeLevel].obj[1].transform.position, Quaternion.identity);

                                    // The clone's x and y scale are saved so they can be put back
                                    // before the clone is destroyed, as the Customer branch does.
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;

                                    // itemSelected points at the template entry, not at the clone.
                                    // canMatchWithCustomers lets the next customer tap run
                                    // CheckProduct once with that template.
                                    canMatchWithCustomers = true;
                                    isItemSelected = true;
                                    itemSelected = cupChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups].upgradeLevel].obj[1];
                                    SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Lolipop_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop].upgradeLevel))
                        {
                            // Same pattern as cups, with the Lollipop upgrade level choosing the
                            // lolipopChunk entry.
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(lolipopChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop].upgradeLevel].obj[1],
                                                                             lolipopChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop].upgradeLevel].obj[1].transform.position, Quaternion.identity);

                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;

                                    canMatchWithCustomers = true;
                                    isItemSelected = true;
                                    itemSelected = lolipopChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop].upgradeLevel].obj[1];
                                    SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Popcorn_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel))
                        {
                            // Same pattern; the popcorn level is read from productUpgrade slot 4
                            // directly, and popcornChunk is indexed by it.
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(popcornChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel].obj[1],
                                                                             popcornChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel].obj[1].transform.position, Quaternion.identity);

                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;

                                    canMatchWithCustomers = true;
                                    isItemSelected = true;
                                    itemSelected = popcornChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel].obj[1];
                                    SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Baloon_" + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon].upgradeLevel))
                        {
                            // Same pattern, with the Baloon upgrade level choosing the baloonChunk
                            // entry.
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(baloonChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon].upgradeLevel].obj[1],
                                                                             baloonChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon].upgradeLevel].obj[1].transform.position, Quaternion.identity);

                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;

                                    canMatchWithCustomers = true;
                                    isItemSelected = true;
                                    itemSelected = baloonChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon].upgradeLevel].obj[1];
                                    SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("Pretzel_"))
                        {
                            // Any name containing "Pretzel_" is a ready pretzel, and its whole
                            // parent is cloned at the parent's position. "Pretzel Oven Maker" does
                            // not match here, because it has a space after "Pretzel" rather than
                            // an underscore, so it reaches its own branch below.
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                   Input.mousePosition.y, scaleOffset);
                                moved = false;
                                Transform t = hit.collider.transform;
                                selectedObject = Instantiate(t.parent.gameObject, t.parent.position, Quaternion.identity);

                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;

                                // The original pretzel is hidden rather than removed and kept in
                                // itemSelected, so a failed customer match can show it again.
                                // destinationPos records where the clone started.
                                t.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                destinationPos = selectedObject.transform.position;
                                canMatchWithCustomers = true;
                                isItemSelected = true;
                                itemSelected = t.parent.gameObject;
                                SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_PICK);
                            }
                        }


                        else if (hit.collider.gameObject.name.Equals("Blueberry_blackberry_Juice") && hit.collider.transform.parent.gameObject.GetComponent<JuiceDetails>().isItemReady)
                        {
                            // A juice can be picked only when its parent's
                            // JuiceDetails.isItemReady is true. A juice that is not ready falls
                            // through to the later branches of the chain.
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    // The ready juice is cloned and the clone made visible. The
                                    // source loses its BoxCollider, renderer and first child, so
                                    // it can be neither hit nor seen again, and ingredientobject
                                    // keeps a reference to it.
                                    selectedObject = Instantiate(hit.collider.gameObject,
                                                                             hit.collider.gameObject.transform.position, Quaternion.identity);

                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    ingredientobject = hit.collider.gameObject;
                                    // The scale is fixed before scaleX and scaleY are read, so a
                                    // later restore keeps this size; here it is (1, 1, 1).
                                    selectedObject.transform.localScale = new Vector3(1, 1, 1);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Taro_Lavender_Juice") && hit.collider.transform.parent.gameObject.GetComponent<JuiceDetails>().isItemReady)
                        {
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(hit.collider.gameObject,
                                                                             hit.collider.gameObject.transform.position, Quaternion.identity);

                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    ingredientobject = hit.collider.gameObject;
                                    // An x scale of -1 mirrors the taro-lavender clone
                                    // horizontally. scaleX is read afterwards, so the saved value
                                    // is -1 and any restore keeps the mirror.
                                    selectedObject.transform.localScale = new Vector3(-1, 1, 1);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Coconut_Vanila_Juice") && hit.collider.transform.parent.gameObject.GetComponent<JuiceDetails>().isItemReady)
                        {
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(hit.collider.gameObject,
                                                                             hit.collider.gameObject.transform.position, Quaternion.identity);
                                    // The coconut-vanilla clone is set to (1, 1, 1) both before
                                    // and after the source is hidden, so scaleX is read as 1.
                                    selectedObject.transform.localScale = new Vector3(1, 1, 1);
                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                    selectedObject.transform.localScale = new Vector3(1, 1, 1);
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    ingredientobject = hit.collider.gameObject;
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Mango_PassionFruit_Juice") && hit.collider.transform.parent.gameObject.GetComponent<JuiceDetails>().isItemReady)
                        {
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(hit.collider.gameObject,
                                                                             hit.collider.gameObject.transform.position, Quaternion.identity);

                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                    // The mango-passion-fruit clone is mirrored with an x scale of
                                    // -1 before scaleX is recorded.
                                    selectedObject.transform.localScale = new Vector3(-1, 1, 1);
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    ingredientobject = hit.collider.gameObject;
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Lime_Matcha_Juice") && hit.collider.transform.parent.gameObject.GetComponent<JuiceDetails>().isItemReady)
                        {
                            // The lime-matcha juice can be picked outside onboarding or at the
                            // DragLimemtchaOnGlass step. && binds tighter than ||, so the test
                            // reads "not playing, or playing at that step".
                            if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragLimemtchaOnGlass)
                            {
                                if (selectedObject == null)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(hit.collider.gameObject,
                                                                             hit.collider.gameObject.transform.position, Quaternion.identity);

                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                    // Mirrored like the other -1 juices. Unlike them, the
                                    // empty-hand check is the inner if, so onboarding can use this
                                    // branch.
                                    selectedObject.transform.localScale = new Vector3(-1, 1, 1);
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    ingredientobject = hit.collider.gameObject;
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);

                                    // Picking the juice during its step hides the drag hint and
                                    // shows PlaceLimematchaOnGlass.
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragLimemtchaOnGlass)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragLimemtchaOnGlass);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceLimematchaOnGlass);
                                    }
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Strawberry_Raspberry_Juice") && hit.collider.transform.parent.gameObject.GetComponent<JuiceDetails>().isItemReady)
                        {
                            if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                            {
                                if (OnBoarding.instance.onBoardingPlaying == false)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    selectedObject = Instantiate(hit.collider.gameObject,
                                                                             hit.collider.gameObject.transform.position, Quaternion.identity);

                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                                    // The strawberry-raspberry clone keeps an unmirrored x scale
                                    // of 1.
                                    selectedObject.transform.localScale = new Vector3(1, 1, 1);
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    ingredientobject = hit.collider.gameObject;
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Fruit_Garnish_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel) ||
                                 hit.collider.gameObject.name.Equals("WhippedCream_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel))
                        {
                            // The outer test lets either topping through. This inner test splits
                            // them again using the same level-suffixed names, so the WhippedCream_
                            // case below is the only other possibility.
                            if (hit.collider.gameObject.name.Equals("Fruit_Garnish_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel))
                            {
                                // Fruit garnish can be picked only outside onboarding. The clone
                                // comes from fruit_GarnishChunk at the current
                                // ingredientUpgrade[5] level and is placed at that template's
                                // position.
                                if (!OnBoarding.instance.onBoardingPlaying && selectedObject == null)
                                {
                                    if (OnBoarding.instance.onBoardingPlaying == false)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                           Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        selectedObject = Instantiate(fruit_GarnishChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[1],
                                            fruit_GarnishChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[1].transform.position, Quaternion.identity);

                                        selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("WhippedCream_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel))
                            {
                                // Whipped cream is also allowed at the DragWhippedcream step.
                                // Picking it hides whipperedcreamSpoonOnIcecream and moves
                                // onboarding on to PlaceWhippedCream.
                                if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWhippedcream)
                                {
                                    if (selectedObject == null)
                                    {
                                        mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                           Input.mousePosition.y, scaleOffset);
                                        moved = false;

                                        selectedObject = Instantiate(whippedCreameChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[1],
                                            whippedCreameChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[1].transform.position, Quaternion.identity);

                                        selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                        whipperedcreamSpoonOnIcecream.SetActive(false);
                                        scaleX = selectedObject.transform.localScale.x;
                                        scaleY = selectedObject.transform.localScale.y;
                                        SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);

                                        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragWhippedcream)
                                        {
                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragWhippedcream);
                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PlaceWhippedCream);
                                        }
                                    }
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("Boba_"))
                        {
                            // Boba is allowed outside onboarding or at the DragBobaToGlass step;
                            // any name containing "Boba_" matches.
                            if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBobaToGlass)
                            {
                                if (selectedObject == null)
                                {
                                    mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                       Input.mousePosition.y, scaleOffset);
                                    moved = false;

                                    GameObject t = hit.collider.gameObject;

                                    // The clone shows BobaSteamer's bobaPicker sprite rather than
                                    // the tapped sprite. The source is hidden and loses its
                                    // BoxCollider, so it cannot be picked twice.
                                    selectedObject = Instantiate(t, t.transform.position, Quaternion.identity);
                                    selectedObject.GetComponent<SpriteRenderer>().sprite = BobaSteamer.instance.bobaPicker;
                                    selectedObject.GetComponent<SpriteRenderer>().enabled = true;
                                    t.GetComponent<SpriteRenderer>().enabled = false;
                                    t.GetComponent<BoxCollider>().enabled = false;
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);

                                    // Once the boba is picked up during its step, onboarding moves
                                    // from DragBobaToGlass to WhiledragingBoba.
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBobaToGlass)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragBobaToGlass);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WhiledragingBoba);
                                    }
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("Pretzel Oven Maker"))
                        {
                            // Tapping the oven works outside onboarding or at the TapOnPretzelOven
                            // step. StartPretzelOven runs before the tap sound, and the onboarding
                            // step is not advanced here.
                            if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPretzelOven)
                            {
                                StartPretzelOven();
                                SoundManager.instance.PlaySFX(SoundState.SFX_CANDYFLOSS_MAKER_TAP);
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("BobaSteamer"))
                        {
                            // The steamer responds outside onboarding once level 1 onboarding is
                            // done, or at the TapAndHoldOnBoba step. With the auto cooker on, a
                            // tap does nothing.
                            if ((!OnBoarding.instance.onBoardingPlaying && Global.Islevel_1_BubbleteaOnboardingDone) ||
                                (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapAndHoldOnBoba))
                            {
                                if (!Global.isAutoCookerEnabledForBubbleTea)
                                {
                                    SoundManager.instance.PlaySFX(SoundState.SFX_ICECREAM_MAKER_TAP);
                                    // istapOnBobaSteamer records the press. The switch-off visual
                                    // is hidden, and the steam particle is activated and played.
                                    istapOnBobaSteamer = true;
                                    BobaSteamer.instance.bobaSteamerSwitchOFF.SetActive(false);
                                    BobaSteamer.instance.bobasteamparticle.gameObject.SetActive(true);
                                    BobaSteamer.instance.bobasteamparticle.Play();
                                    // InvokeRepeating calls StartBobaSteamer by name at once, then
                                    // every 0.5 seconds until CancelInvoke stops it. Renaming that
                                    // method would break this call without a compile error.
                                    InvokeRepeating("StartBobaSteamer", 0f, 0.5f);
                                    SoundManager.instance.BobaSteamerSFX(true);
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapAndHoldOnBoba)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapAndHoldOnBoba);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WhileHolding);
                                    }
                                }
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("DustBin"))
                        {
                            // The dustbin works only outside onboarding; HandleDustBin does the
                            // work.
                            if (!OnBoarding.instance.onBoardingPlaying)
                            {
                                HandleDustBin();
                            }
                        }

                        else if (hit.collider.gameObject.name.Contains("Customer"))
                        {
                            // A customer tap matters only while isItemSelected is set, as it is
                            // after a cup, lollipop, popcorn, balloon, pretzel or fortune-cookie
                            // pickup. CheckProduct runs at most once per pickup, because
                            // canMatchWithCustomers is cleared right after it.
                            if (isItemSelected)
                            {
                                Transform place = hit.collider.transform;


                                if (canMatchWithCustomers)
                                {
                                    CheckProduct(place, itemSelected.transform);
                                }

                                canMatchWithCustomers = false;

                                // If matched is still false after the check, the hidden source is
                                // shown again and the selection is dropped. matched is reset
                                // afterwards either way, so the next customer tap starts
                                // unmatched.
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
                                        selectedObject.transform.localScale = new Vector3(scaleX,
                                                                                          scaleY, selectedObject.transform.localScale.z);
                                        Destroy(selectedObject);
                                        scaleX = 0;
                                        scaleY = 0;
                                        doScale = true;
                                        selectedObject = null;
                                    }
                                }
                                matched = false;
                            }
                        }

                        else if (hit.collider.gameObject.name.Equals("SpecialItem Parent"))
                        {
                            // A fortune cookie can be taken when nothing is held, the cookie count
                            // is not zero and onboarding is not playing.
                            if (selectedObject == null && Global.BubbleTeaFortuneCookiesCount != 0 && !OnBoarding.instance.onBoardingPlaying)
                            {

                                // Cookies are taken from the front: index is the child count minus
                                // the cookies left, clamped at 0. With 5 children and 3 cookies
                                // left, child 2 is taken. With 7 cookies left the result would be
                                // -2, so child 0 is taken.
                                int index = hit.collider.transform.childCount - Global.BubbleTeaFortuneCookiesCount;
                                if (index < 0)
                                {
                                    index = 0;
                                }

                                Transform t = hit.collider.transform.GetChild(index);
                                mousePositionPressed = new Vector3(Input.mousePosition.x,
                                                                   Input.mousePosition.y, scaleOffset);
                                moved = false;
                                // The clone is renamed "SpecialItem2" so the closing steps below
                                // can recognise it. It is given the sprite for the current
                                // productUpgrade[5] level, and SpecialItem2.instance.selectedPeace
                                // keeps the source child.
                                selectedObject = Instantiate(t.gameObject, t.position, Quaternion.identity);
                                selectedObject.GetComponent<SpriteRenderer>().sprite = fortuneCakeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
                                // scaleX and scaleY hold the size before the 0.8 shrink below, so
                                // a restore returns the cookie to full size.
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "SpecialItem2";
                                SpecialItem2.instance.selectedPeace = t;
                                // The clone jumps to the tap point, converted at depth
                                // scaleOffset, rather than staying at the source child's position.
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                                selectedObject.transform.localScale = new Vector3(0.8f, 0.8f, selectedObject.transform.localScale.z);
                                isItemSelected = true;
                                // The real cookie stays in place but hidden, and is kept in
                                // itemSelected so CheckProduct can compare it.
                                itemSelected = t.gameObject;
                                itemSelected.transform.position = t.position;
                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                // The taken cookie's shadow is hidden and the next shadow, if
                                // there is one, is shown. The bound check keeps index + 1 inside
                                // shadowObj.
                                SpecialItem2.instance.shadowObj[index].gameObject.SetActive(false);
                                if (index < SpecialItem2.instance.shadowObj.Length - 1)
                                {
                                    SpecialItem2.instance.shadowObj[index + 1].gameObject.SetActive(true);
                                }
                                isItemSelected = true;
                                canMatchWithCustomers = true;
                            }
                        }

                        else if (selectedObject != null)
                        {
                            if (isItemSelected)
                            {
                                isItemSelected = false;
                                canMatchWithCustomers = false;
                                itemSelected.SetActive(true);
                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                itemSelected = null;
                            }
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY,
                                                                          selectedObject.transform.localScale.z);
                            Destroy(selectedObject);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                        break;
                }
            }
        }

        // These closing steps apply to whatever is held after the switch, including a clone
        // created by this press.
        if (selectedObject != null)
        {
            if (selectedObject.GetComponent<ProductManager>())
            {

            }
            else
            {
                // A held clone without a ProductManager that is named "SpecialItem2" gets the
                // fortune-cookie sprite for the current level set again.
                switch (selectedObject.name)
                {
                    case "SpecialItem2":
                        selectedObject.GetComponent<SpriteRenderer>().sprite = fortuneCakeDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
                        break;
                } 
            }
            // Instantiate adds "(Clone)" to names, so both "Item" and its copy match. The item
            // itself draws at sorting order 19, and its active children draw above it.
            if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 19;
                destinationPos = selectedObject.transform.position;

                // Each active child gets a sorting order from its name: "Lmch", "Tlv", "Cvl",
                // "Mpf", "Bbr" and "Strrs" get 20, "Wcr" and "Boba" get 21, and "FGs" gets 22. A
                // name not listed keeps the previous child's order, or 19 if none came before; for
                // example, "Boba" followed by an unlisted child gives both 21.
                int lastSortingOrder = 19;
                for (int i = 0; i < selectedObject.transform.childCount; i++)
                {
                    if (selectedObject.transform.GetChild(i).gameObject.activeSelf)
                    {
                        switch (selectedObject.transform.GetChild(i).name)
                        {
                            case "Wcr":
                                lastSortingOrder = 21;
                                break;

                            case "Lmch":
                                lastSortingOrder = 20;
                                break;

                            case "Tlv":
                                lastSortingOrder = 20;
                                break;

                            case "Cvl":
                                lastSortingOrder = 20;
                                break;

                            case "Mpf":
                                lastSortingOrder = 20;
                                break;

                            case "FGs":
                                lastSortingOrder = 22;
                                break;

                            case "Bbr":
                                lastSortingOrder = 20;
                                break;

                            case "Strrs":
                                lastSortingOrder = 20;
                                break;

                            case "Boba":
                                lastSortingOrder = 21;
                                break;
                        }
                        // Inactive children keep whatever sorting order they had.
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = lastSortingOrder;
                    }
                }
            }

        }

        if (foodObject != null && wrongDelivery)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
        }

        if (iceCreamObject != null && wrongDelivery)
        {
            switch (iceCreamObject.GetComponent<ProductDetails>().ID)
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

        if (ingredientObject != null && wrongDelivery)
        {
            int indexIngredient = ingredientObject.GetComponent<IngredientDetails>().ID;
        }
        // wrongDelivery is set back to true at the end of every press that gets this far.
        wrongDelivery = true;

        // The held object's current position becomes destinationPos. A juice clone draws at 20
        // with its first child behind it at 19. Any other held object with a SpriteRenderer draws
        // at 19, which also sets an "Item" clone's own renderer to 19 again.
        if (selectedObject != null)
        {
            destinationPos = selectedObject.transform.position;
            if (selectedObject.name.Contains("_Juice"))
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 20;
                selectedObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 19;
            }
            else if (selectedObject.GetComponent<SpriteRenderer>())
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 19;
            }
        }

        // Runs last on every path that did not return early, including presses whose ray hit
        // nothing.
        DisablePlateParticle();
    }
}
