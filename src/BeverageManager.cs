/*
 * Runs the drink dispensers of a kitchen scene. Each slot's cup starts with an empty sprite, a
 * timed coroutine fills it and turns it into a servable product with an ID, price and XP, and
 * after delivery it is reset. Global.cityID picks the branch in the start, reset and light
 * methods, and it also decides which upgrade entries set the sprite, fill time and price, and
 * which particles, sounds and red/green lights are used. The usual cycle is StartNow, then a Fill
 * coroutine, then ResetAfterRightDelivery, which calls StartNow again for every city except 9;
 * ResetAfterWrongDelivery only returns the cup to its spot. City 9 starts fills through
 * StartIcecreamSmoothiNow, and city 13 works through four fresca managers reached via
 * TapasKitchenManager. The slot arrays (productDetails, spriteRanderer, pos, colaDrop,
 * colaTransform, shadow, steamParticle) share one slot index, so each must be long enough for
 * every slot used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeverageManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for instance. Awake sets it when it is still empty, or the getter fills it on
    /// first lookup.
    /// </summary>
    private static BeverageManager _instance;
    public BeverageDispenser[] colaDispencer;
    /// <summary>
    /// Per-slot product data. ID is -1 while the cup is empty or filling, and each Fill coroutine
    /// sets the finished product's ID, price and XP.
    /// </summary>
    public ProductDetails[] productDetails;
    /// <summary>
    /// Indexed by an upgrade level, plus a block offset for the city 9 smoothies. Within each
    /// entry, sprites[0] is the cup's look before and during filling, and sprites[1] is the
    /// finished drink.
    /// </summary>
    public ColaSprites[] colaSprites;
    public SpriteRenderer[] spriteRanderer;
    /// <summary>
    /// Resting position of each cup. It is captured when a fill starts and written back by both
    /// reset methods. City 9 stores and restores local positions and the other cities use world
    /// positions, so capture and restore must use the same space for a city.
    /// </summary>
    public Vector3[] pos;
    public ParticleSystem[] colaDrop;
    public ParticleSystem[] steamParticle;
    /// <summary>
    /// Indexed by the appliance upgrade level in city 5. StartNow moves the pour particles and the
    /// teapot steam to that entry, so it needs one entry per reachable level.
    /// </summary>
    public Vector3[] colaDropPos;
    public Transform[] colaTransform;
    public GameObject[] shadow;
    /// <summary>
    /// Single status light pair used by cities 0 and 7. SwitchFrescaKnob uses each fresca manager's
    /// own pair. Green means nothing is pouring or the drink is ready.
    /// </summary>
    public GameObject redLight, greenLight;
    /// <summary>
    /// Per-slot light pairs indexed like the slot arrays. The Bakery arrays serve cities 3, 4 and
    /// 9, and the WaffleStreet arrays serve city 8.
    /// </summary>
    public GameObject[] redLightBakery;
    public GameObject[] greenLightBakery;
    public GameObject[] redLightWaffleStreet;
    public GameObject[] greenLightWaffleStreet;

    /// <summary>
    /// Per-slot ready flags, three slots each, that drive the per-slot lights. They start true, so
    /// those lights begin green. StartNow clears the hot chocolate, sandwich cola and red velvet
    /// flags of its slot, and each matching fill coroutine sets its own flag back to true.
    /// </summary>
    private bool[] isHotChoclateFilled = new bool[] { true, true, true };
    private bool[] isSandwichColaFilled = new bool[] { true, true, true };
    private bool[] isOrangejuiceFilled = new bool[] { true, true, true };
    private bool[] isRedvelvetChocolateFilled = new bool[] { true, true, true };
    /// <summary>
    /// Uses the opposite sense from the flags around it. True means a city 9 smoothie is filling
    /// (red light); false means idle or done (green). It starts all false.
    /// </summary>
    private bool[] isSmoothiFilled = new bool[3];
    /// <summary>
    /// Cleared by SetDispenserOnOffLight for the first pouring slot and set true again by FillCider
    /// when its slot finishes.
    /// </summary>
    private bool[] isFishandChipsCiderFilled = new bool[] { true, true, true };

    public GameObject[] teaPotParents;
    public ParticleSystem[] teaPotFlames;
    public ParticleSystem[] teaPotSteamParticle;
    /// <summary>
    /// Offsets added to the teapot's world position, and the Z angle it rotates to, while it pours
    /// in FillAsianGreenTea. Afterwards the pot tweens back to its saved position and zero
    /// rotation.
    /// </summary>
    public float teaPotLift_Y;
    public float teaPotLift_X;
    public float teaPotRot_Z;

    /// <summary>
    /// Ready flag read and written on the four fresca managers in city 13. StartNow clears it,
    /// FillFresca sets it, and SwitchFrescaKnob turns it into the light state.
    /// </summary>
    public bool isFrescaFilled;

    /// <summary>
    /// Lazy accessor. It returns the stored object, or if none is stored yet it searches the loaded
    /// scene with FindObjectOfType and caches the result. It stays null when no BeverageManager
    /// exists.
    /// </summary>
    public static BeverageManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BeverageManager>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // Keeps whichever object registered first, so when several BeverageManagers wake, later
        // ones do not replace the stored instance.
        if (_instance == null)
        {
            _instance = this;
        }
        // Sets the lights once at wake-up so they match the drop particles' active state before
        // any fill has run.
        SetDispenserOnOffLight();
    }

    /// <summary>
    /// Shows slot i with its empty-cup sprite (sprites[0]) for the current upgrade level. Most
    /// cities read product upgrade 0. City 6 reads ingredient upgrade 4 and city 7 reads product
    /// upgrade 2, the same entries their fill coroutines use for sprites[1]. Cities with no case
    /// here, such as 10 and 12, only get the renderer enabled.
    /// </summary>
    public void SetMainBeverageDispenser(int i)
    {
        spriteRanderer[i].enabled = true;

        switch (Global.cityID)
        {
            case 0:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 1:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 2:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 3:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 4:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 5:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 6:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].sprites[0];
                break;
            case 7:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].sprites[0];
                break;
            case 8:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 9:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            case 11:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
            // In city 13, i chooses which product upgrade sets the sprite, but the result always
            // goes to renderer slot 0. Example: i = 2 at upgrade level 1 shows
            // colaSprites[1].sprites[0] on spriteRanderer[0].
            case 13:
                switch (i)
                {
                    case 0:
                        spriteRanderer[0].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                        break;
                    case 1:
                        spriteRanderer[0].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].sprites[0];
                        break;
                    case 2:
                        spriteRanderer[0].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].sprites[0];
                        break;
                    case 3:
                        spriteRanderer[0].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].sprites[0];
                        break;
               }
                break;

            case 14:
                spriteRanderer[i].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                break;
        }
    }

    /// <summary>
    /// Begins filling slot i. It marks the slot unfilled (ID -1), shows the cup, remembers its
    /// position and starts the pour particles. It disables the cup's collider until the fill
    /// coroutine turns it back on, then starts the city's Fill coroutine. Calling it on a slot that
    /// is already filling starts a second coroutine for the same slot.
    /// </summary>
    public void StartNow(int i)
    {        
        switch (Global.cityID)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 14:
                productDetails[i].ID = -1;
                spriteRanderer[i].enabled = true;
                // This world position is where ResetAfterRightDelivery and ResetAfterWrongDelivery
                // move the cup back to for these cities.
                pos[i] = colaTransform[i].position;
                colaDrop[i].gameObject.SetActive(true);
                colaDrop[i].Play();

                // These three flags are cleared whatever the city is. Each is set true again only
                // by its own fill coroutine.
                isHotChoclateFilled[i] = false;
                isSandwichColaFilled[i] = false;
                isRedvelvetChocolateFilled[i] = false;

                // Runs after the drop particle is activated, so in cities 0 and 7 the single light
                // sees this slot as pouring and turns red.
                SetDispenserOnOffLight();

                colaTransform[i].GetComponent<BoxCollider>().enabled = false;

                // Sounds play only in the in-game menu state. Examples: city 0 plays the espresso
                // start and cup filling. City 5 plays only the espresso start here, and its
                // cup-filling sound comes later when FillAsianGreenTea pours. City 6 plays only
                // cup filling here, then the beer sound in FillRootBeer. City 7 plays only the
                // juice-on sound.
                if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                {
                    if (Global.cityID!=8&&Global.cityID!=11)
                    {
                        if (Global.cityID != 6 && Global.cityID != 7 && Global.cityID != 14)
                        {
                            SoundManager.instance.PlaySFX(SoundState.SFX_EXPRESSO_START);
                        }

                        if (Global.cityID != 5 && Global.cityID != 7)
                        {
                            SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                        }

                        if (Global.cityID == 7)
                        {
                            SoundManager.instance.PlaySFX(SoundState.SFX_BREAKFAST_JUICE_ON);
                        }
                    }
                    else if (Global.cityID==8)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                    }
                    else if (Global.cityID == 11)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                    }
                }
                // Tunes the drop particle's start lifetime from an upgrade level before starting
                // the city's coroutine. Cities 10 and 12 match no case, so no fill coroutine
                // starts for them.
                switch (Global.cityID)
                {
                    case 0:
                        int upgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                        if (upgradeLevel != 0 || upgradeLevel != 2)
                        {
                            colaDrop[i].startLifetime = 0.4f;
                        }
                        else
                        {
                            colaDrop[i].startLifetime = 0.25f;
                        }
                        StartCoroutine(FillCoke(i));
                        break;
                    case 1:
                        StartCoroutine(FillLemonIcedTea(i));
                        break;
                    case 2:
                        StartCoroutine(FillChocolateSmoothie(i));
                        break;
                    case 3:
                        // City 3: upgrade level 0 gives a 0.62 s drop lifetime, and any other
                        // level gives 0.42 s.
                        int upgradeLevel3 = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                        if (upgradeLevel3 == 0)
                        {
                            colaDrop[i].startLifetime = 0.62f;
                        }
                        else
                        {
                            colaDrop[i].startLifetime = 0.42f;
                        }
                        StartCoroutine(FillHotChocolate(i));
                        break;
                    case 4:
                        // Cities 4 and 11 use the same rule: upgrade level 3 gives 0.36 s, and
                        // every other level gives 1.08 s.
                        int upgradeLevel4 = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                        if (upgradeLevel4 == 3)
                        {
                            colaDrop[i].startLifetime = 0.36f;
                        }
                        else
                        {
                            colaDrop[i].startLifetime = 1.08f;
                        }
                        StartCoroutine(FillSandwitchCola(i));
                        break;
                    case 5:
                        // City 5 stops the pour particles at once, because FillAsianGreenTea heats
                        // the pot first and plays them only when the teapot tilts. The 0.275 s
                        // lifetime is the fallback for appliance levels outside 0–3.
                        colaDrop[i].Stop();
                        colaDrop[i].startLifetime = 0.275f;

                        int ApplianceUpgradeLevel5 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].upgradeLevel;

                        switch (ApplianceUpgradeLevel5)
                        {
                            case 0:
                                colaDrop[i].startLifetime = 0.3f;
                                break;
                            case 1:
                                colaDrop[i].startLifetime = 0.275f;
                                break;
                            case 2:
                                colaDrop[i].startLifetime = 0.275f;
                                break;
                            case 3:
                                colaDrop[i].startLifetime = 0.285f;
                                break;
                        }
                        

                        // The appliance level picks the drop and steam positions. Example: level 2
                        // uses colaDropPos[2] together with a 0.275 s lifetime.
                        colaDrop[i].transform.localPosition = colaDropPos[ApplianceUpgradeLevel5];
                        teaPotSteamParticle[i].transform.localPosition = colaDropPos[ApplianceUpgradeLevel5];

                        StartCoroutine(FillAsianGreenTea(i));
                        break;
                    case 6:
                        StartCoroutine(FillRootBeer(i));
                        break;
                    case 7:
                        StartCoroutine(FillOrangejuice(i));
                        break;
                    case 8:
                        int upgradeLevel8 = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                        // Only level 0 changes the lifetime (0.67 s). Other levels keep whatever
                        // lifetime the particle already has.
                        if (upgradeLevel8 == 0)
                        {
                            colaDrop[i].startLifetime = 0.67f;
                        }
                        StartCoroutine(FillRedvelvetChocolate(i));
                        break;
                    case 11:
                        int upgradeLevel11 = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                        if (upgradeLevel11 == 3)
                        {
                            colaDrop[i].startLifetime = 0.36f;
                        }
                        else
                        {
                            colaDrop[i].startLifetime = 1.08f;
                        }
                        StartCoroutine(FillCider(i));
                        break;
                    case 14:
                        StartCoroutine(FillNeutronZing(i));
                        break;
                }

                break;
            // i picks one of four fresca managers. Each of those drives a single cup, so their
            // arrays are used at slot 0; only the cup's collider is taken at i, as FillFresca(i)
            // turns it on again.
            case 13:
                switch (i)
                {
                    case 0:
                        // The flag is cleared before SwitchFrescaKnob runs, and the drop is active
                        // by then, so the knob method turns this fresca's light red.
                        TapasKitchenManager.instance.cucumberFrescaManager.isFrescaFilled = false;
                        
                        TapasKitchenManager.instance.cucumberFrescaManager.productDetails[0].ID = -1;
                        TapasKitchenManager.instance.cucumberFrescaManager.spriteRanderer[0].enabled = true;
                        // Only the cucumber branch saves the cup's position here. The other three
                        // keep whatever their pos[0] already holds.
                        TapasKitchenManager.instance.cucumberFrescaManager.pos[0] = TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[0].position;
                        TapasKitchenManager.instance.cucumberFrescaManager.colaDrop[0].gameObject.SetActive(true);
                        TapasKitchenManager.instance.cucumberFrescaManager.shadow[0].SetActive(true);
                        TapasKitchenManager.instance.cucumberFrescaManager.colaDrop[0].Play();
                        SwitchFrescaKnob(0);
                        TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[i].GetComponent<BoxCollider>().enabled = false;

                        break;
                    case 1:
                        TapasKitchenManager.instance.pineappleFrescaManager.isFrescaFilled = false;

                        TapasKitchenManager.instance.pineappleFrescaManager.productDetails[0].ID = -1;
                        TapasKitchenManager.instance.pineappleFrescaManager.spriteRanderer[0].enabled = true;
                        TapasKitchenManager.instance.pineappleFrescaManager.colaDrop[0].gameObject.SetActive(true);
                        TapasKitchenManager.instance.pineappleFrescaManager.shadow[0].SetActive(true);
                        TapasKitchenManager.instance.pineappleFrescaManager.colaDrop[0].Play();
                        SwitchFrescaKnob(1);
                        TapasKitchenManager.instance.pineappleFrescaManager.colaTransform[i].GetComponent<BoxCollider>().enabled = false;

                        break;
                    case 2:
                        TapasKitchenManager.instance.tamarindFrescaManager.isFrescaFilled = false;

                        TapasKitchenManager.instance.tamarindFrescaManager.productDetails[0].ID = -1;
                        TapasKitchenManager.instance.tamarindFrescaManager.spriteRanderer[0].enabled = true;
                        TapasKitchenManager.instance.tamarindFrescaManager.colaDrop[0].gameObject.SetActive(true);
                        TapasKitchenManager.instance.tamarindFrescaManager.shadow[0].SetActive(true);
                        TapasKitchenManager.instance.tamarindFrescaManager.colaDrop[0].Play();
                        SwitchFrescaKnob(2);
                        TapasKitchenManager.instance.tamarindFrescaManager.colaTransform[i].GetComponent<BoxCollider>().enabled = false;

                        break;
                    case 3:
                        TapasKitchenManager.instance.watermelonFrescaManager.isFrescaFilled = false;

                        TapasKitchenManager.instance.watermelonFrescaManager.productDetails[0].ID = -1;
                        TapasKitchenManager.instance.watermelonFrescaManager.spriteRanderer[0].enabled = true;
                        TapasKitchenManager.instance.watermelonFrescaManager.colaDrop[0].gameObject.SetActive(true);
                        TapasKitchenManager.instance.watermelonFrescaManager.shadow[0].SetActive(true);
                        TapasKitchenManager.instance.watermelonFrescaManager.colaDrop[0].Play();
                        SwitchFrescaKnob(3);
                        TapasKitchenManager.instance.watermelonFrescaManager.colaTransform[i].GetComponent<BoxCollider>().enabled = false;
                        break;
                }

                // One juice-on sound plays for any of the four frescas. FillFresca(i) then runs as
                // a coroutine on this object, not on the chosen fresca manager.
                if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_BREAKFAST_JUICE_ON);
                }

                StartCoroutine(FillFresca(i));
                break;
        }
    }
    
    /// <summary>
    /// City 9 start. It locks every other child dispenser by clearing its isready flag, marks slot
    /// index as filling (red light), resets and shows the cup, then starts FillSmoothiInIcecream.
    /// Child order under this transform must match the slot indexes, and each child needs a
    /// DispenserDetails component. ResetAfterRightDelivery makes all children ready again
    /// afterwards.
    /// </summary>
    public void StartIcecreamSmoothiNow(int index)
    {
        // Slot 0's collider is turned off whatever index is. The fill coroutine later re-enables
        // only the collider of its own slot.
        colaTransform[0].GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i != index)
            {
                transform.GetChild(i).GetComponent<DispenserDetails>().isready = false;
            }
        }
        // True marks the slot as filling, which the city 9 branch of SetDispenserOnOffLight shows
        // as red.
        isSmoothiFilled[index] = true;
        SetDispenserOnOffLight();

        productDetails[index].ID = -1;
        spriteRanderer[index].enabled = true;
        // Saves the local position, matching the localPosition restore that both reset methods use
        // for city 9.
        pos[index] = colaTransform[index].localPosition;
        colaDrop[index].gameObject.SetActive(true);
        colaDrop[index].Play();

        colaTransform[index].GetComponent<BoxCollider>().enabled = false;
        SoundManager.instance.PlaySFX(SoundState.SFX_SMOOTHI_FILLING);
        StartCoroutine(FillSmoothiInIcecream(index));
    }

    /// <summary>
    /// City 0 fill. It waits the preparation time of appliance upgrade 2, then swaps in the filled
    /// sprite and sets product ID 4 with the price of product upgrade 0 at its current level. It
    /// re-enables the collider, hides the pour and shows steam. It also handles the coffee-ready
    /// tutorial step and onboarding hints.
    /// </summary>
    IEnumerator FillCoke(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        float fillTime;
        
        // Demo levels use the time of the maximum upgrade level instead of the owned level.
        // Example: with maxUpgradeLevel 3 the wait is preprationTime[3].
        if (ServerDataHandler.OpenDemoLevel)
            fillTime = AU.preprationTime[AU.maxUpgradeLevel];
        else
            fillTime = AU.preprationTime[AU.upgradeLevel];

        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 4;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        // The price is read when the fill ends, so an upgrade bought during the wait changes the
        // price of this drink.
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.mainBeverageXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        // Called after the drop object is deactivated, so the city 0 light can return to green
        // once no slot is pouring.
        SetDispenserOnOffLight();

        steamParticle[dispenserID].gameObject.SetActive(true);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }

        // A global flag guards this, so the analytics event is sent only the first time a coffee
        // is ready.
        if(!Global.IsFTUE016_CoffeeReadyCompleted)
        {
            Global.IsFTUE016_CoffeeReadyCompleted = true;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_coffee_ready);
        }
       
        // During onboarding, after the first coffee order, the "customer wants coffee" hint is
        // swapped for the hand-over hint.
        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.customerWantsCoffeeMsg);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
        }
    }

    /// <summary>
    /// Recomputes status lights for the current city. Cities 0 and 7 share one light pair that is
    /// green only while no drop particle object is active. Cities 3 and 4 first clear the flag of
    /// the first slot found pouring, then light each slot from its flag. City 8 lights each slot
    /// from its flag, city 9 uses isSmoothiFilled with the inverted sense, and city 11 only clears
    /// a flag. Other cities change nothing.
    /// </summary>
    void SetDispenserOnOffLight()
    {

        switch (Global.cityID)
        {
            case 0:
                bool isTrue = true;
                for (int i = 0; i < colaDrop.Length; i++)
                {
                    if (colaDrop[i].gameObject.activeSelf == true)
                    {
                        isTrue = false;
                        break;
                    }
                }

                if (isTrue)
                {
                    redLight.SetActive(false);
                    greenLight.SetActive(true);
                }
                else
                {
                    redLight.SetActive(true);
                    greenLight.SetActive(false);
                }

                break;
            case 3:
                // The loop stops at the first active drop, so at most one flag is cleared per
                // call. Other pouring slots already had their flags cleared by StartNow.
                for (int i = 0; i < colaDrop.Length; i++)
                {
                    if (colaDrop[i].gameObject.activeSelf == true)
                    {
                        isHotChoclateFilled[i] = false;
                        break;
                    }
                }

                for (int i = 0; i < isHotChoclateFilled.Length; i++)
                {
                    if (isHotChoclateFilled[i] == true)
                    {
                        redLightBakery[i].SetActive(false);
                        greenLightBakery[i].SetActive(true);
                    }
                    else
                    {
                        redLightBakery[i].SetActive(true);
                        greenLightBakery[i].SetActive(false);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < colaDrop.Length; i++)
                {
                    if (colaDrop[i].gameObject.activeSelf == true)
                    {
                        isSandwichColaFilled[i] = false;
                        break;
                    }
                }

                for (int i = 0; i < isSandwichColaFilled.Length; i++)
                {
                    if (isSandwichColaFilled[i] == true)
                    {
                        redLightBakery[i].SetActive(false);
                        greenLightBakery[i].SetActive(true);
                    }
                    else
                    {
                        redLightBakery[i].SetActive(true);
                        greenLightBakery[i].SetActive(false);
                    }
                }

                break;
            case 7:
                bool isTrue7 = true;
                for (int i = 0; i < colaDrop.Length; i++)
                {
                    if (colaDrop[i].gameObject.activeSelf == true)
                    {
                        isTrue7 = false;
                        break;
                    }
                }

                if (isTrue7)
                {
                    redLight.SetActive(false);
                    greenLight.SetActive(true);
                }
                else
                {
                    redLight.SetActive(true);
                    greenLight.SetActive(false);
                }
                break;
            case 8:
                bool isTrue8 = true;
                for (int i = 0; i < colaDrop.Length; i++)
                {
                    if (colaDrop[i].gameObject.activeSelf == true)
                    {
                        isTrue8 = false;
                        break;
                    }
                }

                for (int i = 0; i < isRedvelvetChocolateFilled.Length; i++)
                {
                    if (isRedvelvetChocolateFilled[i] == true)
                    {
                        redLightWaffleStreet[i].SetActive(false);
                        greenLightWaffleStreet[i].SetActive(true);
                    }
                    else
                    {
                        redLightWaffleStreet[i].SetActive(true);
                        greenLightWaffleStreet[i].SetActive(false);
                    }
                }
                break;
            case 9:
                // Here false means idle or finished and shows green. True, set by
                // StartIcecreamSmoothiNow, shows red.
                for (int i = 0; i < isSmoothiFilled.Length; i++)
                {
                    if (isSmoothiFilled[i] == false)
                    {
                        redLightBakery[i].SetActive(false);
                        greenLightBakery[i].SetActive(true);
                    }
                    else
                    {
                        redLightBakery[i].SetActive(true);
                        greenLightBakery[i].SetActive(false);
                    }
                }
                break;
            case 11:
                for (int i = 0; i < colaDrop.Length; i++)
                {
                    if (colaDrop[i].gameObject.activeSelf == true)
                    {
                        isFishandChipsCiderFilled[i] = false;
                        break;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// City 13 light update for one fresca (id 0–3). An active drop first forces the flag to false,
    /// so a pouring fresca shows red even if its flag was left true. Otherwise the flag alone picks
    /// red or green. Outside city 13 the method does nothing.
    /// </summary>
    void SwitchFrescaKnob(int id)
    {
        if (Global.cityID == 13)
        {
            switch (id)
            {
                case 0:
                    if (TapasKitchenManager.instance.cucumberFrescaManager.colaDrop[0].gameObject.activeSelf == true)
                    {
                        TapasKitchenManager.instance.cucumberFrescaManager.isFrescaFilled = false;
                    }
                    if (TapasKitchenManager.instance.cucumberFrescaManager.isFrescaFilled == true)
                    {
                        TapasKitchenManager.instance.cucumberFrescaManager.redLight.SetActive(false);
                        TapasKitchenManager.instance.cucumberFrescaManager.greenLight.SetActive(true);                        
                    }
                    else
                    {
                        TapasKitchenManager.instance.cucumberFrescaManager.redLight.SetActive(true);
                        TapasKitchenManager.instance.cucumberFrescaManager.greenLight.SetActive(false);
                    }
                    break;
                case 1:
                    if (TapasKitchenManager.instance.pineappleFrescaManager.colaDrop[0].gameObject.activeSelf == true)
                    {
                        TapasKitchenManager.instance.pineappleFrescaManager.isFrescaFilled = false;
                    }
                    if (TapasKitchenManager.instance.pineappleFrescaManager.isFrescaFilled == true)
                    {
                        TapasKitchenManager.instance.pineappleFrescaManager.redLight.SetActive(false);
                        TapasKitchenManager.instance.pineappleFrescaManager.greenLight.SetActive(true);
                    }
                    else
                    {
                        TapasKitchenManager.instance.pineappleFrescaManager.redLight.SetActive(true);
                        TapasKitchenManager.instance.pineappleFrescaManager.greenLight.SetActive(false);

                    }
                    break;
                case 2:
                    if (TapasKitchenManager.instance.tamarindFrescaManager.colaDrop[0].gameObject.activeSelf == true)
                    {
                        TapasKitchenManager.instance.tamarindFrescaManager.isFrescaFilled = false;
                    }
                    if (TapasKitchenManager.instance.tamarindFrescaManager.isFrescaFilled == true)
                    {
                        TapasKitchenManager.instance.tamarindFrescaManager.redLight.SetActive(false);
                        TapasKitchenManager.instance.tamarindFrescaManager.greenLight.SetActive(true);
                    }
                    else
                    {
                        TapasKitchenManager.instance.tamarindFrescaManager.redLight.SetActive(true);
                        TapasKitchenManager.instance.tamarindFrescaManager.greenLight.SetActive(false);

                    }
                    break;
                case 3:
                    if (TapasKitchenManager.instance.watermelonFrescaManager.colaDrop[0].gameObject.activeSelf == true)
                    {
                        TapasKitchenManager.instance.watermelonFrescaManager.isFrescaFilled = false;
                    }
                    if (TapasKitchenManager.instance.watermelonFrescaManager.isFrescaFilled == true)
                    {
                        TapasKitchenManager.instance.watermelonFrescaManager.redLight.SetActive(false);
                        TapasKitchenManager.instance.watermelonFrescaManager.greenLight.SetActive(true);
                    }
                    else
                    {
                        TapasKitchenManager.instance.watermelonFrescaManager.redLight.SetActive(true);
                        TapasKitchenManager.instance.watermelonFrescaManager.greenLight.SetActive(false);

                    }
                    break;
            }
        }
       
    }
    /// <summary>
    /// City 1 fill. It follows the same completion steps as FillCoke, with product ID 23 and peach
    /// iced tea XP, timed by appliance upgrade 2. It shows no steam and calls no light update.
    /// </summary>
    IEnumerator FillLemonIcedTea(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        float fillTime = AU.preprationTime[AU.upgradeLevel];

        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 23;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.PeachIcedTeaXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }
    /// <summary>
    /// City 2 fill. Its steps match FillLemonIcedTea, with product ID 63 and smoothie XP.
    /// </summary>
    IEnumerator FillChocolateSmoothie(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        float fillTime = AU.preprationTime[AU.upgradeLevel];

        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 63;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.smoothieXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }
    /// <summary>
    /// City 14 fill with product ID 649, timed by appliance upgrade 2 like the fills for cities
    /// 0–2.
    /// </summary>
    IEnumerator FillNeutronZing(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        float fillTime = AU.preprationTime[AU.upgradeLevel];

        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 649;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.Space_neutronZingXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }

    /// <summary>
    /// City 7 fill. Timing comes from appliance upgrade 0, while sprite and price come from product
    /// upgrade 2, matching the sprite that SetMainBeverageDispenser and ResetAfterRightDelivery use
    /// for city 7. The ID comes from the Drinks enum.
    /// </summary>
    IEnumerator FillOrangejuice(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        float fillTime = AU.preprationTime[AU.upgradeLevel];

        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = (int)Drinks.OrangeJuice;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;

        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2];

        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.breakfastOrangeJuiceXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }

    /// <summary>
    /// City 3 fill, timed by appliance upgrade 4. The slot's flag is set before
    /// SetDispenserOnOffLight, which turns that slot's bakery light green. This slot's drop is
    /// already inactive, so the light method's loop will not clear its flag again.
    /// </summary>
    IEnumerator FillHotChocolate(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        yield return new WaitForSeconds(fillTime);

         spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 130;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];

        productDetails[dispenserID].XP = Products.hotChocolateXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        isHotChoclateFilled[dispenserID] = true;
        SetDispenserOnOffLight();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }
    /// <summary>
    /// City 8 fill with product ID 368, timed by appliance upgrade 0. It sets its slot flag before
    /// refreshing the waffle street lights, in the same order as FillHotChocolate.
    /// </summary>
    IEnumerator FillRedvelvetChocolate(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 368;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.waffleRedvelvetChocolateXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        isRedvelvetChocolateFilled[dispenserID] = true;
        SetDispenserOnOffLight();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }

    /// <summary>
    /// City 4 fill with product ID 186. It uses the same flag-then-light order as FillHotChocolate
    /// but is timed by appliance upgrade 0.
    /// </summary>
    IEnumerator FillSandwitchCola(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 186;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.sandwichColaXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        isSandwichColaFilled[dispenserID] = true;
        SetDispenserOnOffLight();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }

    /// <summary>
    /// City 11 fill. It shows the on-knob sprite for the slot during the wait and switches back to
    /// the off-knob when done, so nobOffBeverage and nobOnBeverage on FishAndChipsKitchenManager
    /// need an entry per slot.
    /// </summary>
    IEnumerator FillCider(int dispenserID)
    {

        FishAndChipsKitchenManager.instance.nobOffBeverage[dispenserID].GetComponent<SpriteRenderer>().enabled = false;
        FishAndChipsKitchenManager.instance.nobOnBeverage[dispenserID].GetComponent<SpriteRenderer>().enabled = true;

        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 548;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.CiderXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        isFishandChipsCiderFilled[dispenserID] = true;
        SetDispenserOnOffLight();

        FishAndChipsKitchenManager.instance.nobOffBeverage[dispenserID].GetComponent<SpriteRenderer>().enabled = true;
        FishAndChipsKitchenManager.instance.nobOnBeverage[dispenserID].GetComponent<SpriteRenderer>().enabled = false;
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }

    /// <summary>
    /// City 5 fill animation, with preparation time T. The pot heats with flames for T − 3 s, then
    /// tilts to teaPotRot_Z and lifts by the offsets over 1.3 s. It starts pouring 0.5 s into the
    /// tilt and the drink is ready 2.5 s later, at about T. Example: T = 8 gives flames until 5 s,
    /// pouring from 5.5 s and a ready drink at 8 s. The pot then tweens back and snaps to its saved
    /// position.
    /// </summary>
    IEnumerator FillAsianGreenTea(int dispenserID)
    {
        // Hides steam left from a previous drink so it does not show while the new one heats.
        teaPotSteamParticle[dispenserID].gameObject.SetActive(false);
        steamParticle[dispenserID].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.01f);

        // Stops any tween still moving the pot from the previous cycle, so the position read after
        // the heating wait is its resting place.
        iTween.Stop(teaPotParents[dispenserID]);
        yield return new WaitForSeconds(0.01f);

        teaPotFlames[dispenserID].gameObject.SetActive(true);
        teaPotFlames[dispenserID].Play();
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        // If T is under 3 the wait is not positive, and the tilt starts almost at once.
        yield return new WaitForSeconds(fillTime - 3);


        Vector3 rotAngle = new Vector3(0, 0, teaPotRot_Z);
        // Captured before the tilt. It is used both as the target of the return tween and for the
        // final snap.
        Vector3 originalPotPos = teaPotParents[dispenserID].transform.position;
        Vector3 newPotPos = new Vector3(originalPotPos.x + teaPotLift_X, originalPotPos.y + teaPotLift_Y, originalPotPos.z);

        iTween.RotateTo(teaPotParents[dispenserID], rotAngle, 1.3f);
        iTween.MoveTo(teaPotParents[dispenserID], newPotPos, 1.3f);


        yield return new WaitForSeconds(0.5f);

        colaDrop[dispenserID].Play();
        SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
        yield return new WaitForSeconds(2.5f);        

        spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 213;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Products.asianGreenTeaXP;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        steamParticle[dispenserID].gameObject.SetActive(true);
        teaPotSteamParticle[dispenserID].gameObject.SetActive(true);
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }

        // Stops the outward tweens before the return tweens start on the same object.
        iTween.Stop(teaPotParents[dispenserID]);
        yield return new WaitForSeconds(0.01f);

        iTween.RotateTo(teaPotParents[dispenserID], Vector3.zero, 1.3f);
        iTween.MoveTo(teaPotParents[dispenserID], originalPotPos, 1.3f);

        // Waits just past the 1.3 s return tween, then sets the position directly so the pot ends
        // exactly where it started.
        yield return new WaitForSeconds(1.31f);
        teaPotParents[dispenserID].transform.position = originalPotPos;
    }

    /// <summary>
    /// City 6 fill. Sprite and price come from ingredient upgrade 4 rather than a product upgrade,
    /// timing comes from appliance upgrade 4, and XP comes from the Ingredients table. The beer
    /// sound plays at the start whatever the menu state, on top of the cup-filling sound from
    /// StartNow.
    /// </summary>
    IEnumerator FillRootBeer(int dispenserID)
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BEER_FILLING);
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        yield return new WaitForSeconds(fillTime);

        spriteRanderer[dispenserID].sprite =  colaSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].sprites[1];

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        productDetails[dispenserID].ID = 220;
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        IngredientUpgrade PU = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4];

        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        productDetails[dispenserID].XP = Ingredients.IngredientXP[45];
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }

    #region SMOOTHIE IN ICECREAM
    /// <summary>
    /// City 9 fill for slot 0, 1 or 2, timed by appliance upgrade 3. Each slot reads its own
    /// product upgrade, and sprite indexes are offset by 0, 4 and 8, so with levels 0–3 each
    /// flavour uses its own block of four colaSprites entries. Example: slot 1 at level 2 shows
    /// colaSprites[6].sprites[1].
    /// </summary>
    IEnumerator FillSmoothiInIcecream(int dispenserID)
    {
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3];
        float fillTime = AU.preprationTime[AU.upgradeLevel];
        yield return new WaitForSeconds(fillTime);

        // Default used for slot values outside 0–2, which otherwise get no sprite, ID or XP
        // change.
        ProductUpgrade PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];

        switch (dispenserID)
        {
            case 0:
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
                spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[1];
                productDetails[dispenserID].ID = 376;
                productDetails[dispenserID].XP = Products.spearmintSmoothieXP;
                break;
            case 1:
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1];
                productDetails[dispenserID].XP = Products.roseSmoothieXP;
                spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel + 4].sprites[1];
                productDetails[dispenserID].ID = 396;
                break;
            case 2:
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2];
                productDetails[dispenserID].XP = Products.forestBerrySmoothieXP;
                spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel + 8].sprites[1];
                productDetails[dispenserID].ID = 419;
                break;
        }

        colaTransform[dispenserID].gameObject.name = "Main Beverage";
        colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
        productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
        colaDrop[dispenserID].Stop();
        colaDrop[dispenserID].gameObject.SetActive(false);
        // Clears this child's isready too, so after the fill no child is ready until
        // ResetAfterRightDelivery makes them ready again.
        transform.GetChild(dispenserID).GetComponent<DispenserDetails>().isready = false;
        // False turns the slot's light back to green in the city 9 branch of the light method.
        isSmoothiFilled[dispenserID] = false;
        SetDispenserOnOffLight();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }
    #endregion

    /// <summary>
    /// Called after a correct hand-over. It restores the cup (active, ID -1, visible, back at its
    /// saved position, shadow on, renamed) and puts back the empty sprite for the current upgrade
    /// level. Except in city 9, it then calls StartNow to begin the next fill at once. In city 13
    /// the same steps apply to slot 0 of fresca manager id.
    /// </summary>
    public void ResetAfterRightDelivery(int id)
    {
        if (Global.cityID == 13)
        {
            switch (id)
            {
                case 0:
                    TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.cucumberFrescaManager.productDetails[0].ID = -1;
                    TapasKitchenManager.instance.cucumberFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[0].position = TapasKitchenManager.instance.cucumberFrescaManager.pos[0];
                    if (TapasKitchenManager.instance.cucumberFrescaManager.shadow != null)
                        TapasKitchenManager.instance.cucumberFrescaManager.shadow[0].SetActive(true);
                    if (TapasKitchenManager.instance.cucumberFrescaManager.spriteRanderer[0].sprite != null)
                    {
                        TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[0].gameObject.name = TapasKitchenManager.instance.cucumberFrescaManager.spriteRanderer[0].sprite.name;

                    }
                    break;
                case 1:
                    TapasKitchenManager.instance.pineappleFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.pineappleFrescaManager.productDetails[0].ID = -1;
                    TapasKitchenManager.instance.pineappleFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.pineappleFrescaManager.colaTransform[0].localPosition = TapasKitchenManager.instance.pineappleFrescaManager.pos[0];
                    if (TapasKitchenManager.instance.pineappleFrescaManager.shadow != null)
                        TapasKitchenManager.instance.pineappleFrescaManager.shadow[0].SetActive(true);
                    if (TapasKitchenManager.instance.pineappleFrescaManager.spriteRanderer[0].sprite != null)
                    {
                        TapasKitchenManager.instance.pineappleFrescaManager.colaTransform[0].gameObject.name = TapasKitchenManager.instance.pineappleFrescaManager.spriteRanderer[0].sprite.name;

                    }
                    break;
                case 2:
                    TapasKitchenManager.instance.tamarindFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.tamarindFrescaManager.productDetails[0].ID = -1;
                    TapasKitchenManager.instance.tamarindFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.tamarindFrescaManager.colaTransform[0].localPosition = TapasKitchenManager.instance.tamarindFrescaManager.pos[0];
                    if (TapasKitchenManager.instance.tamarindFrescaManager.shadow != null)
                        TapasKitchenManager.instance.tamarindFrescaManager.shadow[0].SetActive(true);
                    if (TapasKitchenManager.instance.tamarindFrescaManager.spriteRanderer[0].sprite != null)
                    {
                        TapasKitchenManager.instance.tamarindFrescaManager.colaTransform[0].gameObject.name = TapasKitchenManager.instance.tamarindFrescaManager.spriteRanderer[0].sprite.name;

                    }
                    break;
                case 3:
                    TapasKitchenManager.instance.watermelonFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.watermelonFrescaManager.productDetails[0].ID = -1;
                    TapasKitchenManager.instance.watermelonFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.watermelonFrescaManager.colaTransform[0].localPosition = TapasKitchenManager.instance.watermelonFrescaManager.pos[0];
                    if (TapasKitchenManager.instance.watermelonFrescaManager.shadow != null)
                        TapasKitchenManager.instance.watermelonFrescaManager.shadow[0].SetActive(true);
                    if (TapasKitchenManager.instance.watermelonFrescaManager.spriteRanderer[0].sprite != null)
                    {
                        TapasKitchenManager.instance.watermelonFrescaManager.colaTransform[0].gameObject.name = TapasKitchenManager.instance.watermelonFrescaManager.spriteRanderer[0].sprite.name;

                    }
                    break;
            }
        }
        else
        {
            colaTransform[id].gameObject.SetActive(true);
            productDetails[id].ID = -1;
            spriteRanderer[id].enabled = true;
            
            // City 9 restores the local position, matching StartIcecreamSmoothiNow. Other cities
            // restore the world position saved by StartNow.
            if (Global.cityID == 9)
                colaTransform[id].localPosition = pos[id];
            else  
                colaTransform[id].position = pos[id];


            // Shadows stay off in city 0. The array null check lets scenes without shadows skip
            // this step.
            if (shadow != null && Global.cityID!=0)
                shadow[id].SetActive(true);
            // The name is taken before the switch below swaps in the empty sprite, so it is the
            // name of the sprite on the cup at delivery.
            if (spriteRanderer[id].sprite != null)
            {
                colaTransform[id].gameObject.name = spriteRanderer[id].sprite.name;

            }
        }

        switch (Global.cityID)
        {
            case 0:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillCoke(id));
                break;
            case 1:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillLemonIcedTea(id));
                break;
            case 2:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillChocolateSmoothie(id));
                break;
            case 3:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillHotChocolate(id));
                break;
            case 4:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillSandwitchCola(id));
                break;
            case 5:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillAsianGreenTea(id));
                break;
            case 6:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].sprites[0];
                StopCoroutine(FillRootBeer(id));
                break;
            case 7:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].sprites[0];
                StopCoroutine(FillOrangejuice(id));
                break;
            case 8:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillRedvelvetChocolate(id));
                break;
            case 9:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                // City 9 does not restart a fill. It turns slot 0's collider off and marks every
                // child dispenser ready again, so the next smoothie starts through
                // StartIcecreamSmoothiNow.
                colaTransform[0].GetComponent<BoxCollider>().enabled = false;
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).GetComponent<DispenserDetails>().isready = true;
                }
                break;
            case 11:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillCider(id));
                break;
            case 13:
                switch (id)
                {
                    case 0:
                        TapasKitchenManager.instance.cucumberFrescaManager. spriteRanderer[0].sprite = TapasKitchenManager.instance.cucumberFrescaManager.colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                        break;
                    case 1:
                        TapasKitchenManager.instance.pineappleFrescaManager.spriteRanderer[0].sprite = TapasKitchenManager.instance.pineappleFrescaManager.colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].sprites[0];
                        break;
                    case 2:
                        TapasKitchenManager.instance.tamarindFrescaManager.spriteRanderer[0].sprite = TapasKitchenManager.instance.tamarindFrescaManager.colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].sprites[0];
                        break;
                    case 3:
                        TapasKitchenManager.instance.watermelonFrescaManager.spriteRanderer[0].sprite = TapasKitchenManager.instance.watermelonFrescaManager.colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].sprites[0];
                        break;
                }
                break;
            case 14:
                spriteRanderer[id].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].sprites[0];
                StopCoroutine(FillNeutronZing(id));
                break;

        }
        // The restart comes last, after sprite and position are reset, because StartNow reads the
        // cup's current position into pos.
        if (Global.cityID != 9)
            StartNow(id);
    }
    /// <summary>
    /// Called when a delivery is rejected. It makes the cup visible again at its saved position
    /// with its shadow, but keeps its product ID, sprite and name, so the finished drink can still
    /// be served and no new fill starts.
    /// </summary>
    public void ResetAfterWrongDelivery(int id)
    {
        if (Global.cityID == 13)
        {
            switch (id)
            {
                case 0:
                    TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.cucumberFrescaManager.spriteRanderer[0].enabled = true;

                    // The fresca branches place the cup at this object's pos[0], in local
                    // coordinates.
                    TapasKitchenManager.instance.cucumberFrescaManager.colaTransform[0].localPosition = pos[0];

                    if (TapasKitchenManager.instance.cucumberFrescaManager.shadow != null && TapasKitchenManager.instance.cucumberFrescaManager.shadow[0]!=null)
                        TapasKitchenManager.instance.cucumberFrescaManager.shadow[0].SetActive(true);
                
                    break;
                case 1:
                    TapasKitchenManager.instance.pineappleFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.pineappleFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.pineappleFrescaManager.colaTransform[0].localPosition = pos[0];

                    if (TapasKitchenManager.instance.pineappleFrescaManager.shadow != null && TapasKitchenManager.instance.pineappleFrescaManager.shadow[0] != null)
                        TapasKitchenManager.instance.pineappleFrescaManager.shadow[0].SetActive(true);
                    break;
                case 2:
                    TapasKitchenManager.instance.tamarindFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.tamarindFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.tamarindFrescaManager.colaTransform[0].localPosition = pos[0];

                    if (TapasKitchenManager.instance.tamarindFrescaManager.shadow != null && TapasKitchenManager.instance.tamarindFrescaManager.shadow[0] != null)
                        TapasKitchenManager.instance.tamarindFrescaManager.shadow[0].SetActive(true);
                    break;
                case 3:
                    TapasKitchenManager.instance.watermelonFrescaManager.colaTransform[0].gameObject.SetActive(true);
                    TapasKitchenManager.instance.watermelonFrescaManager.spriteRanderer[0].enabled = true;

                    TapasKitchenManager.instance.watermelonFrescaManager.colaTransform[0].localPosition = pos[0];

                    if (TapasKitchenManager.instance.watermelonFrescaManager.shadow != null && TapasKitchenManager.instance.watermelonFrescaManager.shadow[0] != null)
                        TapasKitchenManager.instance.watermelonFrescaManager.shadow[0].SetActive(true);
                    break;
            }
        }
        else
        {
            colaTransform[id].gameObject.SetActive(true);
            spriteRanderer[id].enabled = true;
            if (Global.cityID == 9)
                colaTransform[id].localPosition = pos[id];
            else
                colaTransform[id].position = pos[id];


            // Unlike the right-delivery path, this also null-checks each shadow entry.
            if (shadow != null && Global.cityID != 0 && shadow[id] != null)
                shadow[id].SetActive(true);

        }
    }

    /// <summary>
    /// City 13 fill for fresca dispenserID (0 cucumber, 1 pineapple, 2 tamarind, 3 watermelon).
    /// Each case asks TapasKitchenManager to calculate the fresca clip length, plays the
    /// cup-filling sound and waits its own appliance upgrade time (entries 2, 5, 8 and 9). It then
    /// writes sprite, ID, price and XP into this object's slot arrays at dispenserID and marks the
    /// matching fresca manager filled, so SwitchFrescaKnob turns its light green.
    /// </summary>
    IEnumerator FillFresca(int dispenserID)
    {
        ApplianceUpgrade AU;
        float fillTime;
        ProductUpgrade PU;

        // An id outside 0–3 matches no case, so the coroutine ends after playing only the prepared
        // sound.
        switch (dispenserID)
        {
            case 0:
                AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
                TapasKitchenManager.instance.CalculateClipLengthForFresca(0);
                SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                fillTime = AU.preprationTime[AU.upgradeLevel];
                yield return new WaitForSeconds(fillTime);

                // Example: at upgrade level 2 the cup shows colaSprites[2].sprites[1], and the
                // price is preprationTime's companion entry price[2] of product upgrade 0.
                int tempLevelUpgradeNumber = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                spriteRanderer[dispenserID].sprite = colaSprites[tempLevelUpgradeNumber].sprites[1];

                colaTransform[dispenserID].gameObject.name = "Main Beverage";
                productDetails[dispenserID].ID = 643;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
                productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
                productDetails[dispenserID].XP = Products.cucumberFrescaXP;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                colaDrop[dispenserID].Stop();
                colaDrop[dispenserID].gameObject.SetActive(false);
                // Set before SwitchFrescaKnob runs, and the drop is already inactive, so the knob
                // method keeps it true and shows green.
                TapasKitchenManager.instance.cucumberFrescaManager.isFrescaFilled = true;
                SwitchFrescaKnob(0);

                break;
            case 1:
                AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
                TapasKitchenManager.instance.CalculateClipLengthForFresca(1);
                SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                fillTime = AU.preprationTime[AU.upgradeLevel];
                yield return new WaitForSeconds(fillTime);

                spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].sprites[1];

                colaTransform[dispenserID].gameObject.name = "Main Beverage";
                productDetails[dispenserID].ID = 644;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1];
                productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
                productDetails[dispenserID].XP = Products.pineappleFrescaXP;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                colaDrop[dispenserID].Stop();
                colaDrop[dispenserID].gameObject.SetActive(false);
                TapasKitchenManager.instance.pineappleFrescaManager.isFrescaFilled = true;
                SwitchFrescaKnob(1);
                break;
            case 2:
                AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[8];
                TapasKitchenManager.instance.CalculateClipLengthForFresca(2);
                SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                fillTime = AU.preprationTime[AU.upgradeLevel];
                yield return new WaitForSeconds(fillTime);

                spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].sprites[1];

                colaTransform[dispenserID].gameObject.name = "Main Beverage";
                productDetails[dispenserID].ID = 645;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2];
                productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
                productDetails[dispenserID].XP = Products.tamarindFrescaXP;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                colaDrop[dispenserID].Stop();
                colaDrop[dispenserID].gameObject.SetActive(false);
                TapasKitchenManager.instance.tamarindFrescaManager.isFrescaFilled = true;
                SwitchFrescaKnob(2);
                break;
            case 3:
                AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[9];
                TapasKitchenManager.instance.CalculateClipLengthForFresca(3);
                SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
                fillTime = AU.preprationTime[AU.upgradeLevel];
                yield return new WaitForSeconds(fillTime);

                spriteRanderer[dispenserID].sprite = colaSprites[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].sprites[1];

                colaTransform[dispenserID].gameObject.name = "Main Beverage";
                productDetails[dispenserID].ID = 646;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                PU = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3];
                productDetails[dispenserID].price = PU.price[PU.upgradeLevel];
                productDetails[dispenserID].XP = Products.watermelonFrescaXP;
                colaTransform[dispenserID].GetComponent<BoxCollider>().enabled = true;
                colaDrop[dispenserID].Stop();
                colaDrop[dispenserID].gameObject.SetActive(false);
                TapasKitchenManager.instance.watermelonFrescaManager.isFrescaFilled = true;
                SwitchFrescaKnob(3);
                break;
        }


        // The prepared sound plays once for whichever fresca finished, and only in the in-game
        // state.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PREPARED);
        }
    }
}
