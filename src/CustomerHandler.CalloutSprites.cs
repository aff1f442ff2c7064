/*
 * Reskins the items in a customer's order callout so each sprite matches the current city's
 * upgrade level, and totals the coins still owed by served customers. For the Alpine street, the
 * product on the item root and then each ingredient child is identified by ID. The matching
 * upgrade record is read from UpgradeManager's per-city tables indexed by Global.cityID, and its
 * upgradeLevel indexes a sprite array on AlpineKitchenManager.instance. The Tapas street variant
 * does the same per order category against TapasKitchenManager.instance. Sorting orders are set
 * alongside sprites so plates and bases draw beneath sauces and toppings.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CustomerHandler : MonoBehaviour {
    public static int customerDefaultChildCount = 7;

    /// <summary>
    /// isPotatoSkin makes the three sauces use their on-tray sprite sets instead of the delivery
    /// sets. The root renderer, when present, is first put at order 10, so the ingredient children
    /// set to 13, 14 or 15 below draw above it.
    /// </summary>
    private void ChangeCustomerCallOutItemSpriteAccordingToUpgradeLevelAlpineStreet(Transform item, bool isPotatoSkin)
    {
        var itemName = "";

        IngredientUpgrade ingredientUpgrade;
        ProductUpgrade productUpgrade;

        var level = 0;
        // Set once a fresh potato child is found. It is never cleared, so it stays true for the
        // remaining children and stops the plate reskin at the end of each later loop pass.
        bool potatoSkin = false;

        if (item.GetComponent<SpriteRenderer>())
        {
            item.GetComponent<SpriteRenderer>().sortingOrder = 10;
        }

        // Product items carry ProductDetails on the root, and its ID picks the product upgrade
        // entry to read. An ID outside the three cases leaves the root sprite as it was.
        if (item.GetComponent<ProductDetails>() != null)
        {
            var Id = item.GetComponent<ProductDetails>().ID;

            switch (Id)
            {
                case Global.fonduePlateWithChocolateID:
                    // The enum value indexes this city's productUpgrade array, and that entry's
                    // upgradeLevel then indexes the sprite array. For example, an upgradeLevel of
                    // 2 shows chocolateFondueDeliverySprite[2].
                    level =
                        (int)ProductUpgradeType.ChocolateFond;
                    productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[level];
                    // The chocolate goes on child 0 and the plate goes on the root. Putting child
                    // 0 at order 11 draws it above the root at 10.
                    item.GetChild(0).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.chocolateFondueDeliverySprite[productUpgrade.upgradeLevel];
                    item.GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.fonduePlateSprite;
                    item.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 11;
                    break;

                case Global.blackForestWithCherryID:
                    level = (int)ProductUpgradeType.BlackForest;
                    productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[level];
                    item.GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.blackForestDeliverySprite[productUpgrade.upgradeLevel];
                    break;

                case Global.schorleID:
                    level = (int)ProductUpgradeType.Schorle;
                    productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[level];
                    item.GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.schorleSprite[productUpgrade.upgradeLevel];
                    // Child 0 at order 9 sits behind the root at 10, the opposite of the fondue
                    // layering.
                    item.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                    break;
            }
        }

        // Every child is inspected. A child without IngredientDetails skips the switch but still
        // reaches the plate reskin at the bottom of the loop.
        for (var i = 0; i < item.childCount; i++)
        {
            if (item.GetChild(i).GetComponent<IngredientDetails>() != null)
            {
                var Id = item.GetChild(i).GetComponent<IngredientDetails>().ID;
                switch (Id)
                {
                    case Global.ketchupID:
                        level = (int)IngredientType.Ketchup;
                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        
                        // The same sauce ID uses a different sprite array when the callout shows
                        // potato skins.
                        if(isPotatoSkin)
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.ketchupOnTraySprite[ingredientUpgrade.upgradeLevel];
                        }
                        else
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.ketchupDeliverySprite[ingredientUpgrade.upgradeLevel];
                        }
                        
                        // Sauces sit at order 14, above bases placed at 13.
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 14;                        
                        break;

                    case Global.currySauceID:
                        level = (int)IngredientType.CurrySauce;
                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        
                        if(isPotatoSkin)
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.currySauceOnTraySprite[ingredientUpgrade.upgradeLevel];
                        }
                        else
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.currySauceDeliverySprite[ingredientUpgrade.upgradeLevel];
                        }

                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 14;
                        break;

                    case Global.mustardSauceID:
                        level = (int)IngredientType.Mustard;
                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        
                        if(isPotatoSkin)
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.mustardSauceOnTraySprite[ingredientUpgrade.upgradeLevel];
                        }
                        else
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.mustardSauceDeliverySprite[ingredientUpgrade.upgradeLevel];
                        }
                        
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 14;
                        break;

                    // Rosti, sauerkraut and pretzel hide the root's renderer, when it has one, so
                    // only the child sprites are visible.
                    case Global.rostiID:
                        level = (int)IngredientType.Rosti;
                        if (item.GetComponent<SpriteRenderer>())
                        {
                            item.GetComponent<SpriteRenderer>().enabled = false;
                        }

                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.rostiDeliverySprite[ingredientUpgrade.upgradeLevel];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 13;
                        break;
                    
                    case Global.sauerKrautID:
                        level = (int)IngredientType.Sauerkraut;
                        if (item.GetComponent<SpriteRenderer>())
                        {
                            item.GetComponent<SpriteRenderer>().enabled = false;
                        }

                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.sauerkrautDeliverySprite[ingredientUpgrade.upgradeLevel];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 14;
                        break;

                    // Child 0 gets the potato-skins plate sprite and child i gets the potato
                    // sprite at order 13. Sauces at 14 then draw on top of the potato.
                    case Global.fresh_PotatoID:
                        potatoSkin =
                            true; // because we have to changed plate sprite....as plate doen't have as child item
                        item.GetComponent<SpriteRenderer>().enabled = false;
                        item.GetChild(0).GetComponent<SpriteRenderer>().sprite =
                            AlpineKitchenManager.instance.potatoSkinsPlateSprite;

                        level = (int)IngredientType.Fresh_Potatoes;
                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.potatoDeliverySprites[ingredientUpgrade.upgradeLevel];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 13;
                        break;

                    case Global.susageID:
                        level = (int)IngredientType.Susage;
                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.susageDeliverySprite[ingredientUpgrade.upgradeLevel];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 14;
                        break;

                    // The bun bottom is child i, and the first child of that bun holds the top.
                    // Orders 13 and 15 let anything at 14, such as sausage, draw between the two
                    // halves.
                    case Global.pretzelID:
                        level = (int)IngredientType.Pretzel;

                        if (item.GetComponent<SpriteRenderer>())
                        {
                            item.GetComponent<SpriteRenderer>().enabled = false;
                        }

                        ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[level];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.pretzelBunBottomDeliverySprite[ingredientUpgrade.upgradeLevel];
                        item.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.pretzelBunTopDeliverySprite[ingredientUpgrade.upgradeLevel];
                        item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 13;
                        item.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;
                        break;

                    // An ID of -1 marks a child that is not an ingredient. If its lowercased name
                    // contains "plate", it is put at order 10, level with the root. Names such as
                    // Plate or SidePlate both match.
                    case -1:
                        itemName = item.GetChild(i).name;
                        itemName = itemName.ToLower();
                        if (itemName.Contains("plate"))
                        {
                            item.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                        break;

                }
            }

            // This runs after every child rather than once per item. It acts only when the item
            // has more than one child and no potato has been seen yet. The plate is looked up by
            // the exact name Plate and skinned from the AlpinePlates appliance upgrade level.
            if (!potatoSkin && item.childCount > 1)
            {
                var plateLevel = (int)PlateUpgradeType.AlpinePlates;
                var applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[plateLevel];
                if (item.Find("Plate") != null)
                {
                    item.Find("Plate").GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.plateSprites[applianceUpgrade.upgradeLevel];                    
                }
            }
        }
    }


    /// <summary>
    /// catagory picks the branch. Desserts and mains reskin each child by its ingredient ID, while
    /// drinks reskin the root and child 0 by FrescaID. Ingredient upgrade slots are fixed literal
    /// indexes from 0 to 8 rather than enum values, and a category outside the three cases changes
    /// nothing.
    /// </summary>
    private void ChangeCustomerCallOutItemSpriteAccordingToUpgradeLevelForTapasStreet(Transform item, int catagory,
        int FrescaID)
    {
        var level = 0;

        switch (catagory)
        {
            case Global.Catagory_Desert:
                for (var i = 0; i < item.childCount; i++)
                {
                    // The GetComponent result is used directly, so every child in a dessert or
                    // main callout needs IngredientDetails.
                    var Id = item.GetChild(i).GetComponent<IngredientDetails>().ID;
                    switch (Id)
                    {
                        case Global.calamariID:
                            // The stored upgradeLevel indexes the sprite array directly. For
                            // example, calamari at level 1 shows calamariSprites[1].
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[00]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.calamariSprites[level];
                            break;

                        case Global.patatasBravasID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[01]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.patatasBravasSprites[level];
                            break;

                        case Global.marinatedOliveID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[02]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.marinatedOliveSprites[level];
                            break;

                        case Global.lemonSliceID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[03]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.lemonSliceSprites[level];
                            break;

                        case Global.chorizoID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[04]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.chorizoSprites[level];
                            break;

                        case Global.padronPepperID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[05]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.padronPepperSprites[level];
                            break;

                        case Global.chilliAioliID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[06]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.chilliAioliSprites[level];
                            break;

                        // In this branch, children marked -1 are plates, skinned from appliance
                        // upgrade slot 3.
                        case -1:
                            level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.plateSprites[level];
                            break;
                    }
                }

                break;
            case Global.Catagory_Drink:
                // Each of the four FrescaID values selects one fresca manager and product upgrade
                // slot 0 to 3. Both the root and child 0 get element 1 of that level's sprites,
                // and any other FrescaID changes nothing.
                switch (FrescaID)
                {
                    case 643:
                        level = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                        item.GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.cucumberFrescaManager.colaSprites[level].sprites[1];
                        item.GetChild(0).GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.cucumberFrescaManager.colaSprites[level].sprites[1];
                        break;
                    case 644:
                        level = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel;
                        item.GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.pineappleFrescaManager.colaSprites[level].sprites[1];
                        item.GetChild(0).GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.pineappleFrescaManager.colaSprites[level].sprites[1];
                        break;
                    case 645:
                        level = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;
                        item.GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.tamarindFrescaManager.colaSprites[level].sprites[1];
                        item.GetChild(0).GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.tamarindFrescaManager.colaSprites[level].sprites[1];
                        break;
                    case 646:
                        level = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel;
                        item.GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.watermelonFrescaManager.colaSprites[level].sprites[1];
                        item.GetChild(0).GetComponent<SpriteRenderer>().sprite =
                            TapasKitchenManager.instance.watermelonFrescaManager.colaSprites[level].sprites[1];
                        break;
                }

                break;
            // Mains read bechamel from slot 7 and croquette from slot 8. The order is reversed
            // relative to the case order.
            case Global.Catagory_Main:
                for (var i = 0; i < item.childCount; i++)
                {
                    var Id = item.GetChild(i).GetComponent<IngredientDetails>().ID;
                    switch (Id)
                    {
                        case Global.croquetteID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[08]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.croquetteSprites[level];
                            break;

                        case Global.bechamelSauceID:
                            level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[07]
                                .upgradeLevel;
                            item.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                                TapasKitchenManager.instance.bechamelSauceSprites[level];
                            break;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Walks every customer and counts only those with a nonzero bill whose coins are not yet
    /// collected. Each counted customer adds bill plus tip, and a positive tip also adds
    /// UpgradeManager.extraTipAmount once. For example, bill 20, tip 5 and extra 3 gives 28, bill
    /// 20 with tip 0 gives 20, and an empty list returns 0.
    /// </summary>
    public int CoinAmountForServedCustomerWhoDidNotPaid()
    {
        var totalCoin = 0;
        for (var i = 0; i < customerDetails.Count; i++)
        {
            if(customerDetails[i].BillAmount != 0 && customerDetails[i].IsCoinCollected == false)
            {
                if(customerDetails[i].TipAmount > 0)
                {
                    totalCoin += customerDetails[i].BillAmount + customerDetails[i].TipAmount + UpgradeManager.extraTipAmount;
                }
                else
                {
                    totalCoin += customerDetails[i].BillAmount + customerDetails[i].TipAmount;
                }
                
            }
        }
        return totalCoin;
    }
}
