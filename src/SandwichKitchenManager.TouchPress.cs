using UnityEngine;

public partial class SandwichKitchenManager : MonoBehaviour
{
    /// <summary>
    /// A press: picks up what is under the pointer (a sandwich from a plate or a grill, a filling,
    /// the cola, a soup, the cookies), puts a tapped bread on a plate, starts the soup pot or
    /// collects a coin.
    /// </summary>
    public void OnMouseDownCustom()
    {
        shouldPlaySFX = false;

        // While the result screen is shown the tap is ignored.
        if (resultScreen.activeSelf)
            return;

        isObjScaled = false;
        Global.isTapped = true;

        // One raycast from the main camera decides the whole tap, by the name of the first
        // collider hit.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // The refill flag is set without returning; the release on the same button opens the
            // refill popup.
            if (hit.collider.gameObject == refillSpecialItem)
            {
                isRefillButtonPressed = true;
            }
            if (hit.collider.gameObject.name.Equals("BG Overlay"))
            {
                return;
            }

            // While canGoInside is false, coins are the only thing a tap can act on.
            if (!GameManager.canGoInside && !hit.collider.gameObject.name.Equals("Coin_Gold"))
            {
                return;
            }

            if (selectedObject == null)
            {
                // Coins are collected outside the tutorials.
                if (hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    if (!OnBoarding.instance.onBoardingPlaying)
                    {
                        // The coin's parent is the seat place, matched against placeDetails to
                        // find the customer who paid.
                        Transform place = hit.collider.gameObject.transform.parent;
                        GameObject coinObj = hit.collider.gameObject;
                        CoinValue coin = coinObj.GetComponent<CoinValue>();
                        GenerateCollectableCoins.instance.isMenuHUD = false;

                        switch (coinObj.transform.parent.transform.name)
                        {
                            case "C1":
                            case "C2":
                            case "C3":
                            case "C4":
                                GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                                break;
                        }

                        SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

                        for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
                        {
                            if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == place)
                            {
                                // Coin value and XP are added before the coin is zeroed.
                                GameManager.coinsCollected += coin.amount;
                                PlayerExperience.PX += coin.XP;
                                Global.totalXPEarned += coin.XP;
                                PlayerExperience.CalculatePlayerExperience();

                                CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                                CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = place;
                                CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;

                                coin.amount = 0;
                                coin.placeID = -1;
                                coinObj.SetActive(false);

                                if (coinObj.transform.GetChild(0).gameObject.activeSelf)
                                    coinObj.transform.GetChild(0).gameObject.SetActive(false);

                                CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;
                                break;
                            }
                        }
                    }
                }

                switch (inputType)
                {
                    case InputType.SelectAndPut:
                        {
                            // Plates are matched with Contains; a plate holding a sandwich hands
                            // it over for dragging.
                            if (hit.collider.gameObject.name.Contains("Plate"))
                            {
                                Transform sandwich = hit.collider.transform.GetChild(0);
                                if (sandwich.gameObject.activeSelf && sandwich.GetComponent<ProductManager>().ingredientIDs.Count > 0)
                                {
                                    SelectItemFromSlab(sandwich);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Bread_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel))
                            {
                                // Bread names end in the current upgrade level of the bread.
                                PutBreadOnPlate(hit.collider.transform);
                            }
                            else if (hit.collider.gameObject.name.Equals("Cheese_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
                            {
                                PickIngredient(cheese, 1);
                            }
                            else if (hit.collider.gameObject.name.Equals("Avocado_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel))
                            {
                                PickIngredient(avocado, 2);
                            }
                            else if (hit.collider.gameObject.name.Equals("Tomato_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel))
                            {
                                PickIngredient(tomato, 3);
                            }
                            else if (hit.collider.gameObject.name.Equals("Lettuce_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel))
                            {
                                PickIngredient(lettuce, 4);
                            }
                            else if (hit.collider.gameObject.name.Equals("Ham_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel))
                            {
                                PickIngredient(ham, 5);
                            }
                            else if (hit.collider.gameObject.name.Equals("Onion_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel))
                            {
                                PickIngredient(onion, 6);
                            }
                            else if (hit.collider.gameObject.name.Contains("DustBin"))
                            {
                                HandleDustBin();
                            }
                            else if (hit.collider.gameObject.name.Equals("Main Beverage"))
                            {
                                Transform box = hit.collider.transform;
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                // The held object is a copy; the cup stays in place with its sprite
                                // hidden as itemSelected, to be shown again if the delivery fails.
                                selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "Main Beverage";
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                itemSelected = box.gameObject;
                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                if (box.transform.parent != null)
                                {
                                    // The cup's tray (child 2 of its dispenser) and its shadow are
                                    // hidden while the cup is held.
                                    box.transform.parent.GetChild(2).gameObject.SetActive(false);

                                    if (box.transform.parent.Find("Shadow") != null)
                                    {
                                        box.transform.parent.Find("Shadow").gameObject.SetActive(false);
                                    }
                                }
                                isItemSelected = true;
                                canMatchWithCustomers = true;

                                SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
                            }
                            else if (hit.collider.gameObject.name.Contains("Appetizer") && !hit.collider.gameObject.name.Contains("Raw"))
                            {
                                // A ready soup in its bowl; the bowl's plate is hidden with it.
                                Transform box = hit.collider.transform;
                                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                selectedObject.transform.localScale = new Vector3(.8f, .8f, selectedObject.transform.localScale.z);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "Appetizer";
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                itemSelected = box.gameObject;
                                itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                itemSelected.transform.parent.transform.GetComponent<SpriteRenderer>().enabled = false;
                                isItemSelected = true;
                                canMatchWithCustomers = true;

                                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
                            }
                            else if (hit.collider.gameObject.name.Equals("Appetizer_Raw"))
                            {
                                // The raw soup starts the soup pot (PotatoWedgesManager's soup).
                                PotatoWedgesManager.instance.StartNow();
                            }
                            else if (hit.collider.gameObject.name.Equals("SpecialItem Parent"))
                            {
                                // The cookies tray: the next cookies are taken from the end of the
                                // tray, at childCount minus the cookies left.
                                if (Global.CookiesCount != 0)
                                {
                                    int childIndex = hit.collider.transform.childCount - Global.CookiesCount;
                                    if (childIndex < 0)
                                    {
                                        childIndex = 0;
                                    }
                                    Transform box = hit.collider.transform.GetChild(childIndex);
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.name = "SpecialItem2";
                                    SpecialItem2.instance.selectedPeace = box;
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
                                    selectedObject.transform.localScale = new Vector3(1f, 1f, selectedObject.transform.localScale.z);
                                    itemSelected = box.gameObject;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                    SpecialItem2.instance.shadowObj[childIndex].gameObject.SetActive(false);
                                    isItemSelected = true;
                                    canMatchWithCustomers = true;
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Item"))
                            {
                                // A sandwich on a grill. Keep this test last: "SpecialItem" names
                                // contain "Item" too.
                                SelectItemFromGrill(hit.collider.transform);
                            }
                        }
                        break;
                }
            }
        }

        // The held copy shows the delivery sprite for the product's current upgrade level:
        // productUpgrade[0] for the cola, [1] for the soup and [2] for the cookies.
        if (selectedObject != null)
        {
            switch (selectedObject.name)
            {
                case "Main Beverage":
                    selectedObject.GetComponent<SpriteRenderer>().sprite = colaDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                    break;
                case "Appetizer":
                    selectedObject.GetComponent<SpriteRenderer>().sprite = soupDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel];
                    break;
                case "SpecialItem2":
                    selectedObject.GetComponent<SpriteRenderer>().sprite = cookiesDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    break;
            }

            // Sorting order 10 draws the held object above the kitchen.
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
            destinationPos = selectedObject.transform.position;
        }

        wrongDelivery = true;

        DisablePlateParticle();
    }

    /// <summary>
    /// Puts the tapped bread on the first free plate among the plates the upgrade has opened. The
    /// sandwich is made on it: the fillings are dragged onto the bread.
    /// </summary>
    void PutBreadOnPlate(Transform bread)
    {
        for (int i = 0; i < slab.Length; i++)
        {
            PlateDetails plate = slab[i].GetComponent<PlateDetails>();
            if (slab[i].gameObject.activeSelf && plate.isEmpty && plate.isUnlocked)
            {
                // Marked as occupied first, so the next bread tap skips this plate.
                plate.isEmpty = false;
                Transform sandwich = slab[i].GetChild(0);
                ProductManager productManager = sandwich.GetComponent<ProductManager>();
                productManager.Reset();
                productManager.SetPlateItemsForSandwich(bread.GetComponent<IngredientDetails>().ID);
                ShowSandwichLayers(sandwich, false);
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);
                break;
            }
        }
    }

    /// <summary>
    /// Takes a copy of the filling at the current upgrade level of its slot in hand, to be dragged
    /// onto a sandwich.
    /// </summary>
    void PickIngredient(GameObject[] ingredient, int upgradeIndex)
    {
        int level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex].upgradeLevel;
        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
        moved = false;
        selectedObject = Instantiate(ingredient[level], ingredient[level].transform.position, Quaternion.identity);
        scaleX = selectedObject.transform.localScale.x;
        scaleY = selectedObject.transform.localScale.y;
        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
    }

    /// <summary>
    /// Starts a drag from a plate: the copy is dragged, the plate's sandwich is hidden meanwhile.
    /// </summary>
    void SelectItemFromSlab(Transform sandwich)
    {
        mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
        moved = false;
        selectedObject = Instantiate(sandwich.gameObject);
        selectedObject.transform.position = sandwich.position;
        itemSelected = sandwich.gameObject;
        itemSelected.SetActive(false);
        isItemSelected = true;
        canMatchWithCustomers = true;
        SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
    }

    /// <summary>
    /// Starts a drag from a grill holding a sandwich. The grill stops toasting (and burning) it
    /// while it is in hand.
    /// </summary>
    void SelectItemFromGrill(Transform sandwich)
    {
        FryingPanDetails grill = sandwich.parent.GetComponent<FryingPanDetails>();
        if (grill && !grill.IsEmpty)
        {
            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            moved = false;
            selectedObject = Instantiate(sandwich.gameObject);
            selectedObject.transform.position = sandwich.position;
            itemSelected = sandwich.gameObject;
            itemSelected.SetActive(false);
            grill.isIngredientInHand = true;
            isItemSelected = true;
            canMatchWithCustomers = true;
            SoundManager.instance.PlaySFX(SoundState.SFX_PICK_PAN);
        }
    }

    /// <summary>
    /// Shows a sandwich as its ProductManager holds it, raw, toasted (isItemPrepared) or burnt: the
    /// item draws the bottom bread and each child with IngredientDetails is a layer shown when that
    /// ingredient is on, in the sprite of its upgrade level. The top bread (28) closes the
    /// sandwich once it is on the grill. An empty item shows nothing.
    /// </summary>
    public void ShowSandwichLayers(Transform item, bool burnt)
    {
        ProductManager sandwich = item.GetComponent<ProductManager>();
        int state = burnt ? 2 : sandwich.isItemPrepared ? 1 : 0;
        IngredientUpgrade[] upgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade;
        Sprite[] bottom = state == 0 ? downBreadSprites : state == 1 ? downBreadSpritesCooked : downBreadSpritesBurnt;
        item.GetComponent<SpriteRenderer>().sprite = sandwich.ingredientIDs.Count == 0 ? null : bottom[upgrade[0].upgradeLevel];
        for (int i = 0; i < item.childCount; i++)
        {
            IngredientDetails layer = item.GetChild(i).GetComponent<IngredientDetails>();
            if (layer == null)
            {
                continue;
            }
            item.GetChild(i).gameObject.SetActive(sandwich.ingredientIDs.Contains(layer.ID) && (layer.ID != 28 || !sandwich.canPutIngredients));
            // The ingredient's place in the city's table (ID less 28) is its upgrade slot.
            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = LayerSprites(layer.ID, state)[upgrade[layer.ID - 28].upgradeLevel];
        }
        item.gameObject.SetActive(sandwich.ingredientIDs.Count > 0);
    }

    /// <summary>
    /// The raw (state 0), toasted (1) or burnt (2) sprites of a sandwich's layer by ingredient ID.
    /// </summary>
    Sprite[] LayerSprites(int ingredientID, int state)
    {
        switch (ingredientID)
        {
            case 29:
                return state == 0 ? cheeseSprites : state == 1 ? cheeseSpritesCooked : cheeseSpritesBurnt;
            case 30:
                return state == 0 ? avocadoSprites : state == 1 ? avocadoSpritesCooked : avocadoSpritesBurnt;
            case 31:
                return state == 0 ? tomatoSprites : state == 1 ? tomatoSpritesCooked : tomatoSpritesBurnt;
            case 32:
                return state == 0 ? lettuceSprites : state == 1 ? lettuceSpritesCooked : lettuceSpritesBurnt;
            case 33:
                return state == 0 ? hamSprites : state == 1 ? hamSpritesCooked : hamSpritesBurnt;
            case 34:
                return state == 0 ? onionSprites : state == 1 ? onionSpritesCooked : onionSpritesBurnt;
            default:
                return state == 0 ? breadSprites : state == 1 ? breadSpritesCooked : breadSpritesBurnt;
        }
    }
}
