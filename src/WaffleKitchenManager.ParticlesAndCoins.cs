/*
 * Holds the kitchen's sprite-name tables and helpers for steam particles, order-item scaling, the
 * coin-collection tutorial and returning a dragged item. Each sprite-name array has four entries.
 * Where one name repeats, every index 0 to 3 gives the same sprite while callers can still index
 * it like the varying tables. The helpers reach scene state through singletons: BeverageManager,
 * CustomerHandler, CustomerSpawnHandler, OnBoarding and MissionSystemManager. They also use fields
 * of this partial class such as selectedObject, destinationPos and deliveryItemOrignalScale.
 */
using UnityEngine;
using System.Collections; 

public partial class WaffleKitchenManager : MonoBehaviour    
{
    /// <summary>
    /// Shared across instances; starts at -1, which no zero-based index can equal.
    /// </summary>
    public static int selectedSlab = -1;

    // Local settings as Sprite names in case we want to have different sprites for different cities
    public static string[] redVelvetChocolateDeliverySpriteName = {
        "RedVelvetGlass_0", "RedVelvetGlass_1", "RedVelvetGlass_2", "RedVelvetGlass_3" };

    /// <summary>
    /// Single names rather than arrays, so the shadow sprites are the same at every index.
    /// </summary>
    public static string galassShade = "GlassShadow";
    public static string cupcakeShadow = "CupcakeShadow";

    public static  string[] cupCakeDeliverySpriteName = {
        "Cupcake_0", "Cupcake_1", "Cupcake_2", "Cupcake_2" };
    public static string[] vanilaDeliverySpriteName = {
        "VanillaThickShake_0_Picker", "VanillaThickShake_1_Picker", "VanillaThickShake_2_Picker", "VanillaThickShake_3_Picker" };
    public static string[] chocolateDeliverySpriteName = {
        "ChocolateThickShake_0_Picker", "ChocolateThickShake_1_Picker", "ChocolateThickShake_2_Picker", "ChocolateThickShake_3_Picker" };

    public static string[] plateSpritesName = {
        "Plate_0", "Plate_1", "Plate_2", "Plate_3"
    };

    /// <summary>
    /// Fruit toppings have two forms: a picker sprite and a separate over-plate sprite.
    /// </summary>
    public static string[] strawberrySpriteName = {
        "Strawberry_Picker", "Strawberry_Picker", "Strawberry_Picker", "Strawberry_Picker"
    };
    public static string[] strawberryOverPlateSpriteName = {
        "StrawberryToppings", "StrawberryToppings", "StrawberryToppings", "StrawberryToppings"
    };

    public static string[] bananaSpriteName = {
        "Banana_Picker", "Banana_Picker", "Banana_Picker", "Banana_Picker"
    };
    public static string[] bananaOverPlateSpriteName = {
        "BananaTopping", "BananaTopping", "BananaTopping", "BananaTopping"
    };

    public static string[] blackberrySpriteName = {
        "Blackberry_Picker", "Blackberry_Picker", "Blackberry_Picker", "Blackberry_Picker"
    };
    public static string[] blackberryOverPlateSpriteName = {
        "BlackberryToppings", "BlackberryToppings", "BlackberryToppings", "BlackberryToppings"
    };

    public static string[] icecreamSpriteName = {
         "IcreamScoop_0", "IcreamScoop_1", "IcreamScoop_2", "IcreamScoop_3"
    };
    public static string[] icecreamPickerSpriteName = {
        "IcecreamPicker_0", "IcecreamPicker_1", "IcecreamPicker_2", "IcecreamPicker_3"
    };
    /// <summary>
    /// Each syrup has three forms: on the waffle, on the ice cream, and its picker.
    /// </summary>
    public static string[] strawberrySyrupSpriteOnWaffleName = {
        "StrawberrySyrup_Waffle", "StrawberrySyrup_Waffle", "StrawberrySyrup_Waffle", "StrawberrySyrup_Waffle"
    };
    public static string[] strawberrySyrupSpriteOnIcecreamName = {
        "StrawberrySyrup_Icecream", "StrawberrySyrup_Icecream", "StrawberrySyrup_Icecream", "StrawberrySyrup_Icecream"
    };
    public static string[] strawberrySyrupPickerSpriteName = {
        "SyrupPicker_Strawberry", "SyrupPicker_Strawberry", "SyrupPicker_Strawberry", "SyrupPicker_Strawberry"
    };

    public static string[] blueberrySyrupSpriteOnWaffleName = {
        "BlueberrySyrup_Waffle", "BlueberrySyrup_Waffle", "BlueberrySyrup_Waffle", "BlueberrySyrup_Waffle"
    };
    public static string[] blueberrySyrupSpriteOnIcecreamName = {
        "BlueberrySyrup_Icecream", "BlueberrySyrup_Icecream", "BlueberrySyrup_Icecream", "BlueberrySyrup_Icecream"
    };
    public static string[] blueberrySyrupPickerSpriteName = {
        "SyrupPicker_Blueberry", "SyrupPicker_Blueberry", "SyrupPicker_Blueberry", "SyrupPicker_Blueberry"
    };

    public static string[] chocolateSyrupSpriteOnWaffleName = {
        "ChocolateSyrup_Waffle", "ChocolateSyrup_Waffle", "ChocolateSyrup_Waffle", "ChocolateSyrup_Waffle",
    };
    public static string[] chocolateSyrupSpriteOniceceamName = {
        "ChocolateSyrup_Icecream", "ChocolateSyrup_Icecream", "ChocolateSyrup_Icecream", "ChocolateSyrup_Icecream"
    };
    public static string[] chocolateSyrupPickerSpriteName = {
        "SyrupPicker_Chocolate", "SyrupPicker_Chocolate", "SyrupPicker_Chocolate", "SyrupPicker_Chocolate"

    };

    public static string[] mappleSyrupSpriteOnWaffleName = {
        "MapleSyrup_Waffle", "MapleSyrup_Waffle", "MapleSyrup_Waffle", "MapleSyrup_Waffle", };

    public static string[] mappleSyrupSpriteOnIcecreamName = {
        "MapleSyrup_Icecream", "MapleSyrup_Icecream", "MapleSyrup_Icecream", "MapleSyrup_Icecream", };

    public static string[] mappleSyrupPickerSpriteName = {
        "SyrupPicker_Maple", "SyrupPicker_Maple", "SyrupPicker_Maple", "SyrupPicker_Maple"
    };

    /// <summary>
    /// Storage containers are drawn as a base and a separate top, each with four names.
    /// </summary>
    public static string[] storageBaseSpriteName =
    {
        "StorageContainerBase_0","StorageContainerBase_1","StorageContainerBase_2","StorageContainerBase_3"
    };
    public static string[] storageTopSpriteName =
    {
        "StorageContainerTop_0","StorageContainerTop_1","StorageContainerTop_2","StorageContainerTop_3"
    };

    private static int Index = 0;

    /// <summary>
    /// The existing comment gives percentages; the three entries mean valid indices are 0 to 2, and
    /// index 0 adds nothing.
    /// </summary>
    public static float[] increaseWaitingTime = { 0, 10, 15 };   // in percentage;

    /// <summary>
    /// Static, so the value is shared by every WaffleKitchenManager and survives instance changes.
    /// </summary>
    public static bool ingredientSetOnPlate = false;

    /// <summary>
    /// Turns on the steam particle that shares an index with each dispenser whose ProductDetails.ID
    /// is 4 and whose sprite is visible. steamParticle must be at least as long as colaDispencer,
    /// and each dispenser needs ProductDetails and SpriteRenderer. This method only enables
    /// particles; turning them off is left to DisableAllParticles.
    /// </summary>
    void EnablePlateParticle()
    {
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++)
        {
            if (BeverageManager.instance.colaDispencer[i].GetComponent<ProductDetails>().ID == 4)
            {
                if (BeverageManager.instance.colaDispencer[i].GetComponent<SpriteRenderer>().enabled == true)
                {
                    BeverageManager.instance.steamParticle[i].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Switches every steam particle off, whatever its dispenser's state.
    /// </summary>
    public void DisableAllParticles()
    {
        for (int i = 0; i < BeverageManager.instance.steamParticle.Length; i++)
        {
            BeverageManager.instance.steamParticle[i].gameObject.SetActive(false);
        }
    }

    IEnumerator StopParticle(int id)
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Restores the original scale of order items on every customer whose customerDetail list is
    /// non-empty. Customers with a null or empty list are skipped entirely.
    /// </summary>
    void ResetCustomerOrderScale()
    {
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {

            if (CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>().customerDetail != null &&
                CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>().customerDetail.Count > 0)
            {
                // Children from customerDefaultChildCount upward are treated as order items and
                // walked from last to first. Example: childCount 7 and default 4 visit j = 6, 5,
                // 4. Each visited child must carry ProductDetails, or reading its ID throws.
                for (int j = CustomerHandler.instance.Customers[i].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--)
                {
                    // Any ID in this list gets deliveryItemOrignalScale[0] on x and y, with z
                    // fixed at 1; other IDs fall through with no change.
                    switch (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.GetComponent<ProductDetails>().ID)
                    {
                        case 288:
                        case 289:
                        case 290:
                        case 291:
                        case 292:
                        case 293:
                        case 294:
                        case 296:
                        case 297:
                        case 298:
                        case 299:
                        case 300:
                        case 301:
                        case 302:
                        case 312:
                        case 313:
                        case 314:
                        case 315:
                        case 316:
                        case 317:
                        case 318:
                        case 352:
                        case 353:
                        case 354:
                        case 355:
                        case 356:
                        case 357:
                        case 358:
                        case 360:
                        case 361:
                        case 362:
                        case 363:
                        case 364:
                        case 365:
                        case 366:
                        case 272:
                        case 273:
                        case 274:
                        case 275:
                        case 276:
                        case 277:
                        case 278:
                        case 336:
                        case 337:
                        case 338:
                        case 339:
                        case 340:
                        case 341:
                        case 342:

                            CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(
                                deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1);
                            break;
                    }
                    // These checks match the GameObject name, not the ID, and run after the switch
                    // for every child. A child hit by both therefore ends with the name-based
                    // scale: "368" to "370" use deliveryItemOrignalScale[1] to [3], and "371" a
                    // fixed 0.9.
                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 368.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(
                            deliveryItemOrignalScale[1], deliveryItemOrignalScale[1], 1);
                    }
                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 369.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(
                            deliveryItemOrignalScale[2], deliveryItemOrignalScale[2], 1);
                    }
                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 370.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(
                            deliveryItemOrignalScale[3], deliveryItemOrignalScale[3], 1);
                    }
                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 371.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(
                           0.9f, 0.9f, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same rules for a single customer; customerID must be a valid index into
    /// CustomerHandler.instance.Customers.
    /// </summary>
    public void ResetCustomerOrderScale(int customerID)
    {
        if (CustomerHandler.instance.Customers[customerID].GetComponent<MoveCustomer>().customerDetail != null &&
            CustomerHandler.instance.Customers[customerID].GetComponent<MoveCustomer>().customerDetail.Count > 0)
        {
            for (int j = CustomerHandler.instance.Customers[customerID].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--)
            {
                // Here ID 337 has its own empty case, so unlike the all-customers version it keeps
                // its current scale.
                switch (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.GetComponent<ProductDetails>().ID)
                {
                    case 288:
                    case 289:
                    case 290:
                    case 291:
                    case 292:
                    case 293:
                    case 294:
                    case 296:
                    case 297:
                    case 298:
                    case 299:
                    case 300:
                    case 301:
                    case 302:
                    case 312:
                    case 313:
                    case 314:
                    case 315:
                    case 316:
                    case 317:
                    case 318:
                    case 352:
                    case 353:
                    case 354:
                    case 355:
                    case 356:
                    case 357:
                    case 358:
                    case 360:
                    case 361:
                    case 362:
                    case 363:
                    case 364:
                    case 365:
                    case 366:
                    case 272:
                    case 273:
                    case 274:
                    case 275:
                    case 276:
                    case 277:
                    case 278:
                    case 336:
                    case 338:
                    case 339:
                    case 340:
                    case 341:
                    case 342:

                        CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(
                            deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1);
                        break;
                    case 337:
                        break;
                }

                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 368.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(
                        deliveryItemOrignalScale[1], deliveryItemOrignalScale[1], 1);
                }
                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 369.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(
                        deliveryItemOrignalScale[2], deliveryItemOrignalScale[2], 1);
                }
                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 370.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(
                        deliveryItemOrignalScale[3], deliveryItemOrignalScale[3], 1);
                }

                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 371.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(
                       0.9f, 0.9f, 1);
                }
            }
        }
    }

    /// <summary>
    /// Counts coin objects that are active and have a placeID other than -1. Once the coin tutorial
    /// is done, the method does nothing.
    /// </summary>
    void CheckAllCoinsCollected()
    {
        if (!Global.isCollectAllCoinsOnBoardingDone)
        {
            int coincnt=0;
            for (int loop = 0; loop < CustomerSpawnHandler.instance.coinObj.Length; loop++)
            {
                if (CustomerSpawnHandler.instance.coinObj[loop].GetComponent<CoinValue>().placeID != -1 && CustomerSpawnHandler.instance.coinObj[loop].gameObject.activeSelf)
                {
                    coincnt++;
                }
            }
            // Fires only at exactly three; 2 or 4 such coins do not trigger. The onboarding timer
            // is switched off and Time.time is stored as the start point.
            if (coincnt == 3 && !Global.isCollectAllCoinsOnBoardingDone)
            {              
                    StartCoroutine(DelayCoinCollect());
                    OnBoarding.instance.onBoardingPlaying = true;
                    OnBoarding.instance.disableTimer = true;
                    OnBoarding.instance.timeBeforeOnBoarding = Time.time;
             }
        }
    }
    /// <summary>
    /// Starts the coin tutorial display with a 1 second delay, then sets Time.timeScale to 0 after
    /// 0.25 seconds. That halts scaled time, so WaitForSeconds-based coroutines stall until the
    /// scale is raised again.
    /// </summary>
    IEnumerator DelayCoinCollect()
    {
            StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.collectAllCoins, 1f));
            yield return new WaitForSeconds(0.25f);
            Time.timeScale = 0;
    }

    /// <summary>
    /// Slides selectedObject back toward destinationPos at Global.traverseBackSpeed units per
    /// second. With a speed of 20 and a frame of 0.016 s, that is 0.32 units per frame. It stops
    /// once within 0.5 units and does not snap to the exact point. Then it runs the cleanup that
    /// fits the object, and OnMouseUpCustom1 last.
    /// </summary>
    IEnumerator TraverseBack()
    {
        if (selectedObject != null)
        {
            while (Vector2.Distance(selectedObject.transform.position, destinationPos) > 0.5f)
            {
                selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                // Yields once per frame, so the step size follows Time.deltaTime.
                yield return new WaitForEndOfFrame();
            }
            // Order matters: a ProductManager whose name contains "Slab" is handled first.
            // Ingredient ID 57 is kept out of the chunk reset and only reaches ResetPlate if it
            // also has ProductManager and "Item" in its name. Names are matched as substrings.
            if (selectedObject.GetComponent<ProductManager>()
                         != null && selectedObject.name.Contains("Slab"))
            {
                RearrangeWaffleStack();
            }
            else if (selectedObject.GetComponent<IngredientDetails>()
                         != null && selectedObject.GetComponent<IngredientDetails>().ID != 57)
            {
                RestIngridientChunkAfterUsed(selectedObject.GetComponent<IngredientDetails>().ID);
            }
            else if (selectedObject.GetComponent<ProductManager>()
                         != null && selectedObject.name.Contains("Item"))
            {
                ResetPlate();
            }
            OnMouseUpCustom1();
        }
    }

    /// <summary>
    /// These three forward to MissionSystemManager with no checks of their own.
    /// </summary>
    void CheckServe3WafflesIn3Seconds()
    {
        MissionSystemManager.instance.Serve3WafflesIn3Seconds();
    }
    void CheckServe3RedVelvetHotChocolateIn3Seconds()
    {
        MissionSystemManager.instance.Serve3RedVelvetHotChocolateIn3Seconds();
    }
    void CheckAllDoomplateFilld()
    {
        MissionSystemManager.instance.CheckMissions();
    }
 }
