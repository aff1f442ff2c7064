/*
 * Runs the appetizer station of each city kitchen: it picks sprites for the current upgrade
 * levels, starts a cooking batch, waits out the appliance's preparation time in a coroutine, then
 * fills each empty serving slot with a finished product and, in most flows, reports a Cook quest
 * event per item. Global.cityID chooses the branch in Start, StartNow, ResetAfterRightDelivery and
 * SetFryerOnOffLight, and the city appliance's upgrade level indexes the capacity, time, sprite
 * and light-position arrays. StartNow comes first: it reserves empty slots, blocks the raw item's
 * collider and launches the city's coroutine, which re-enables that collider when done. In BBQ
 * Street and Tapas the code drives the cornDogManager, MacNCheeseManager and croquetteFyerManager
 * held by BBQKitchenManager and TapasKitchenManager, and two public automatic coroutines cook
 * fixed batches behind a shared busy flag. A slot whose GameObject is inactive counts as empty
 * everywhere in this code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class PotatoWedgesManager : MonoBehaviour
{
    /// <summary>
    /// Batch size of the automatic MacNCheese oven: PrepareMacNCheeseAuto fills at most this many
    /// slots, the first three of MacNCheeseManager.potatoWedges, regardless of any appliance
    /// upgrade level, so that array must hold at least three entries.
    /// </summary>
    int autoOvenCapacityBBQ = 3;
    /// <summary>
    /// Seconds PrepareMacNCheeseAuto waits before filling slots; it replaces the preprationTime
    /// lookup used by the manual oven, so an automatic batch takes 3 seconds plus the fixed
    /// 0.35-second ready pause, about 3.35 seconds in all.
    /// </summary>
    int autoOvenCookingTimeBBQ = 3;
    /// <summary>
    /// Seconds PrepareCroquetteAuto waits before filling croquette slots. Unlike the other
    /// automatic settings it is public and static, so every instance and any outside class share
    /// one value; a change applies to batches that reach their wait afterwards, not to one already
    /// waiting.
    /// </summary>
    public static int autoFryerCroquetteTimeTapas = 3;
    /// <summary>
    /// Number of croquette slots the automatic fryer fills; ResetAfterRightDelivery also switches
    /// to this count in Tapas when the auto cooker is enabled, so resetting and automatic cooking
    /// cover the same first three slots.
    /// </summary>
    int autoFryerCroquetteCapacityTapasTapas = 3;

    /// <summary>
    /// Backing field for the singleton accessor; set by Awake on the first instance to wake or by
    /// the lazy scene search, and never cleared here.
    /// </summary>
    private static PotatoWedgesManager _instance;

    /// <summary>
    /// Lazy singleton accessor: returns the cached instance, or searches the scene when nothing is
    /// cached yet. If several of these components exist, which one the search returns is not fixed
    /// by this code, and null comes back when none exists.
    /// </summary>
    public static PotatoWedgesManager instance {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PotatoWedgesManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Registers only the first instance that wakes; later instances keep running but never replace
    /// the cached one, so instance keeps pointing at the first.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// Raw-ingredient renderers, one per product upgrade level; the one at the current level
    /// carries the BoxCollider that StartNow switches off while cooking and the coroutines switch
    /// back on. The BBQ Street and Tapas flows use only entry 0 of their managers' arrays.
    /// </summary>
    public SpriteRenderer[] raw;
    /// <summary>
    /// Serving slots for finished items, indexed from 0 up to the appliance capacity. An inactive
    /// slot is free and gets filled when a batch completes; an active one already holds an item and
    /// is left alone. Its parent carries the plate renderer that StartNow shows while the slot
    /// waits.
    /// </summary>
    public GameObject[] potatoWedges;

    /// <summary>
    /// Sprite sets per product or ingredient upgrade level; Start picks the entry at the current
    /// level and takes the cooked sprite, and in CafeEatery also the raw sprite, at each slot
    /// index, so each set needs one sprite per slot.
    /// </summary>
    public AppetizerUpgrade[] appetizerUpgrade;
    /// <summary>
    /// Idle and frying sprites per appliance upgrade level; the fryer shows the frying sprite from
    /// StartNow until its coroutine sets the idle one back.
    /// </summary>
    public FryerImages[] fryerSprite;

    /// <summary>
    /// Lid objects for the pot; either may be left unassigned, which the open and close helpers
    /// tolerate.
    /// </summary>
    public GameObject soupPotTopOpenObj, soupPotTopCloseObj;

    /// <summary>
    /// Oven door and status lights for the oven flows in CafeEatery and on the BBQ and Tapas
    /// managers: red and a closed door while cooking, green when done. croquetteBlueLight is lit
    /// only during the automatic croquette batch.
    /// </summary>
    public GameObject openedDoor, closedDoor, greenLight, redLight, croquetteBlueLight;
    /// <summary>
    /// Raw-item visuals shown inside the appliance while cooking, one per slot in the oven flows;
    /// the croquette flow uses only entry 0.
    /// </summary>
    public GameObject[] rawAppetizer;
    /// <summary>
    /// Appliance renderer whose sprite Start sets to idle and StartNow to frying, both taken from
    /// fryerSprite at the appliance's upgrade level.
    /// </summary>
    public SpriteRenderer fryer;
    /// <summary>
    /// Cooking particle; besides the visual, its active state decides which fryer light
    /// SetFryerOnOffLight shows.
    /// </summary>
    public ParticleSystem fryerParticle;
    public GameObject fryerRedLight, fryerGreenLight;
    /// <summary>
    /// Extra effect shown once a waffle or dumpling batch is ready; StopReadyParticle hides it
    /// again a second later.
    /// </summary>
    public ParticleSystem readyParticle;
    /// <summary>
    /// Reference transforms per appliance upgrade level; SetFryerOnOffLight copies their local
    /// position and rotation, and for some cities scale, onto the fryer lights so the lights sit on
    /// the art of the current appliance level.
    /// </summary>
    public AppetizerApplianceLightPos[] appetizerApplianceLightPos;

    /// <summary>
    /// Glow shown on the MacNCheese manager while its automatic batch cooks.
    /// </summary>
    public GameObject glowForAutoOvenBBQ;
    /// <summary>
    /// Busy flag for the automatic batches; PrepareMacNCheeseAuto and PrepareCroquetteAuto both
    /// check and set it, so on one instance they never overlap and a request made while one runs
    /// returns at once without cooking.
    /// </summary>
    bool isPreparingAuto = false;

    // Use this for initialization
    void Start()
    {
        // Runs the city branch once per slot, so slot sprites are set per index while the fryer
        // sprite is written again with the same value on each pass; for BBQ Street and Tapas this
        // instance's slot count bounds indexes into the other manager's arrays.
        for(int index = 0; index < potatoWedges.Length; ++index)
        {
            // Each city reads its appetizer's upgrade level for the plate sprites and the level of
            // its own appliance for the fryer's idle sprite; the appliance differs per city
            // (Fryer, Deeper, Oven, MTriller, DogFryer, CroquetteFryer).
            switch (Global.cityID)
            {
                case ((int)CityID.CafeEatery):
                    // Example: with the appetizer product at upgrade level 2, slot 1 gets
                    // appetizerUpgrade[2].sprite[1] as its cooked look and
                    // appetizerUpgrade[2].spriteRaw[1] as its raw look.
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    rawAppetizer[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].spriteRaw[index];
                    break;
                case ((int)CityID.Hotdog):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    // Hotdog's fryer art follows the Fryer appliance's upgrade level, independent
                    // of the appetizer product level used for the plate sprites.
                    ApplianceUpgrade appUpFryerHotdog = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Fryer];
                    fryer.sprite = fryerSprite[appUpFryerHotdog.upgradeLevel].fryerIdle;
                    break;
                case ((int)CityID.IceCream):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    ApplianceUpgrade appUpFryerIceCream = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                    fryer.sprite = fryerSprite[appUpFryerIceCream.upgradeLevel].fryerIdle;
                    break;
                case ((int)CityID.Beach):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    ApplianceUpgrade appUpFryerBeach = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                    fryer.sprite = fryerSprite[appUpFryerBeach.upgradeLevel].fryerIdle;
                    // Beach, Taco and FarmMarket also enable the fryer renderer here, so it stays
                    // hidden until Start runs.
                    fryer.enabled = true;
                    break;
                case ((int)CityID.Taco):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    ApplianceUpgrade appUpFryerTaco = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                    fryer.sprite = fryerSprite[appUpFryerTaco.upgradeLevel].fryerIdle;
                    fryer.enabled = true;
                    // Taco and FarmMarket start with the pot lid open; StartNow closes it and the
                    // cook coroutine opens it again when done.
                    SoupPotTopOpen();
                    break;
                case ((int)CityID.FarmMarket):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    ApplianceUpgrade appUpFryerFarmMarket = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
                    fryer.sprite = fryerSprite[appUpFryerFarmMarket.upgradeLevel].fryerIdle;
                    fryer.enabled = true;
                    SoupPotTopOpen();
                    break;
                case ((int)CityID.BBQStreet):
                    // BBQ Street has two stations on instances of this component, and the
                    // GameObject's name decides which one this is: CornDogPlate sets up the corn
                    // dog station, any other name the MacNCheese oven. Sprites here come from
                    // ingredient upgrades rather than product upgrades.
                    if (name.Equals("CornDogPlate"))
                    {
                        // The corn dog plate sprite is indexed by the CornDog ingredient upgrade
                        // level, and the fryer idle sprite by the DogFryer level, taken from this
                        // instance's fryerSprite but written to cornDogManager's fryer.
                        BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<SpriteRenderer>().sprite = BBQKitchenManager.instance.cornDogManager.appetizerUpgrade[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientUpgradeIndex.CornDog].upgradeLevel].sprite[index];
                        ApplianceUpgrade appUpFryerBBQStreet = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                        BBQKitchenManager.instance.cornDogManager.fryer.sprite = fryerSprite[appUpFryerBBQStreet.upgradeLevel].fryerIdle;
                        BBQKitchenManager.instance.cornDogManager.fryer.enabled = true;
                        BBQKitchenManager.instance.cornDogManager.redLight.SetActive(false);
                        BBQKitchenManager.instance.cornDogManager.greenLight.SetActive(true);
                    }
                    else
                    {
                        // With the automatic oven enabled, the manual MacNCheese setup is skipped
                        // entirely, leaving its sprites and lights as they are in the scene.
                        if (!Global.isAutoOvenEnabledForBBQ)
                        {
                            BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<SpriteRenderer>().sprite = BBQKitchenManager.instance.MacNCheeseManager.appetizerUpgrade[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientUpgradeIndex.MacNCheese].upgradeLevel].sprite[index];
                            ApplianceUpgrade appUpFryerBBQStreet = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
                            BBQKitchenManager.instance.MacNCheeseManager.fryer.enabled = true;
                            BBQKitchenManager.instance.MacNCheeseManager.redLight.SetActive(false);
                            BBQKitchenManager.instance.MacNCheeseManager.greenLight.SetActive(true);
                        }
                    }
                    break;
                case ((int)CityID.Market):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    ApplianceUpgrade appUpFryerEastern = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                    fryer.sprite = fryerSprite[appUpFryerEastern.upgradeLevel].fryerIdle;
                    break;
                case ((int)CityID.Tapas):
                    // The croquette fryer gets its manual setup only when the Tapas auto cooker is
                    // off.
                    if (!Global.isAutoCookerEnabledForTapas)
                    {
                        // Croquette plate sprites use the Croquette ingredient level; the fryer
                        // starts on its idle sprite with the green light on.
                        TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<SpriteRenderer>().sprite = TapasKitchenManager.instance.croquetteFyerManager.appetizerUpgrade[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientUpgradeIndex.Croquette].upgradeLevel].sprite[index];
                        ApplianceUpgrade appUpFryerTapas = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.CroquetteFryer];
                        TapasKitchenManager.instance.croquetteFyerManager.fryer.sprite = fryerSprite[appUpFryerTapas.upgradeLevel].fryerIdle;
                        TapasKitchenManager.instance.croquetteFyerManager.fryer.enabled = true;
                        TapasKitchenManager.instance.croquetteFyerManager.redLight.SetActive(false);
                        TapasKitchenManager.instance.croquetteFyerManager.greenLight.SetActive(true);
                    }
                    break;
                case ((int)CityID.Space):
                    potatoWedges[index].GetComponent<SpriteRenderer>().sprite = appetizerUpgrade[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].sprite[index];
                    ApplianceUpgrade appUpFryerSpace = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                    fryer.sprite = fryerSprite[appUpFryerSpace.upgradeLevel].fryerIdle;
                    break;
            }
        }
        // CafeEatery uses the oven door lights and BBQ Street its managers' own lights, so only
        // the remaining cities switch and place the fryer lights here, after the sprites for the
        // current upgrade level are set.
        if(Global.cityID != (int)CityID.CafeEatery && Global.cityID != (int)CityID.BBQStreet)
        {
            SetFryerOnOffLight();
        }        
    }

    /// <summary>
    /// Starts one cooking batch for the current city. It reads the capacity at the appliance's
    /// upgrade level, reserves each empty slot as a pending prepared item, disables the raw item's
    /// collider so the batch cannot be started twice, and launches the city's coroutine, which
    /// fills the slots and re-enables the collider. Slots already holding an item are skipped. A
    /// capacity above potatoWedges.Length would throw an index error.
    /// </summary>
    public void StartNow()
    {
        switch (Global.cityID)
        {
            case ((int)CityID.CafeEatery):
                // CafeEatery cooks only once the appetizer is unlocked; otherwise the call does
                // nothing.
                if (Global.isAppetizerUnlocked)
                {
                    ApplianceUpgrade appUpOven = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                    // Example: if the oven's capacity array is {2, 3, 4} and its upgradeLevel is
                    // 1, slots 0 to 2 are reserved and slot 3 keeps whatever state it had.
                    int capacity = appUpOven.capacity[appUpOven.upgradeLevel];
                    for (int index = 0; index < capacity; ++index)
                    {
                        // Only free slots are reset, and the plate under each is shown so the
                        // player sees where cooked items will land.
                        if (!potatoWedges[index].activeSelf)
                        {
                            potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                            // ID -1 with price and XP 0 marks a slot as reserved for the batch but
                            // not yet worth anything, until the coroutine writes the real product.
                            potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                            potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                            potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                            potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                        }
                    }

                    int pwUpgradeLvl = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel;
                    // Both the raw item's collider and its parent's collider are turned off so
                    // neither can be tapped again until FryPotaoWedges turns them back on.
                    raw[pwUpgradeLvl].GetComponent<BoxCollider>().enabled = false;
                    raw[pwUpgradeLvl].transform.parent.GetComponent<BoxCollider>().enabled = false;

                    openedDoor.SetActive(false);
                    closedDoor.SetActive(true);
                    redLight.SetActive(true);
                    greenLight.SetActive(false);
                    // Sounds play only in the in-game menu state, so a batch started from another
                    // screen is silent; the same check guards most sounds below.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_OVEN_LID_CLOSE);
                    }
                    StartCoroutine(FryPotaoWedges());
                }
                break;
            case ((int)CityID.Hotdog):
                ApplianceUpgrade appUpFryerHotdog = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Fryer];
                int fryerUpFryerLvlHotdog = appUpFryerHotdog.upgradeLevel;
                int fryerUpCapacityHotdog = appUpFryerHotdog.capacity[fryerUpFryerLvlHotdog];
                // The fryer switches to its frying sprite here; the coroutine switches it back to
                // idle at the end.
                fryer.sprite = fryerSprite[fryerUpFryerLvlHotdog].fryerFrying;
                for (int index = 0; index < fryerUpCapacityHotdog; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                // Fryer cities disable only the raw item's own collider, not also its parent's as
                // CafeEatery does.
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(FryChickenWings());
                break;
            case ((int)CityID.IceCream):
                ApplianceUpgrade appUpFryerIceCream = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                int fryerUpFryerLvlIceCream = appUpFryerIceCream.upgradeLevel;
                int fryerUpCapacityIceCream = appUpFryerIceCream.capacity[fryerUpFryerLvlIceCream];
                fryer.sprite = fryerSprite[fryerUpFryerLvlIceCream].fryerFrying;
                for (int index = 0; index < fryerUpCapacityIceCream; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(FryCorn());
                break;
            case ((int)CityID.Beach):
                ApplianceUpgrade appUpFryerBeach = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                int fryerUpFryerLvlBeach = appUpFryerBeach.upgradeLevel;
                int fryerUpCapacityBeach = appUpFryerBeach.capacity[fryerUpFryerLvlBeach];
                fryer.sprite = fryerSprite[fryerUpFryerLvlBeach].fryerFrying;
                // The Beach lid sound plays without the in-game state check used for the oven
                // sounds.
                SoundManager.instance.PlaySFX(SoundState.SFX_WAFFLE_CLOSE);
                for (int index = 0; index < fryerUpCapacityBeach; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(PrepareWaffle());
                break;
            case ((int)CityID.Taco):
                ApplianceUpgrade appUpFryerTaco = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                int fryerUpFryerLvlTaco = appUpFryerTaco.upgradeLevel;
                int fryerUpCapacityTaco = appUpFryerTaco.capacity[fryerUpFryerLvlTaco];
                fryer.sprite = fryerSprite[fryerUpFryerLvlTaco].fryerFrying;
                // The pot lid closes for the cook; PrepareSoup opens it again when done.
                SoupPotTopClose();
                SoundManager.instance.PlaySFX(SoundState.SFX_WAFFLE_CLOSE);
                for (int index = 0; index < fryerUpCapacityTaco; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(PrepareSoup());
                break;
            case ((int)CityID.FarmMarket):
                ApplianceUpgrade appUpFryerFarmMarket = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
                int fryerUpFryerLvlFarmMarket = appUpFryerFarmMarket.upgradeLevel;
                int fryerUpCapacityFarmMarket = appUpFryerFarmMarket.capacity[fryerUpFryerLvlFarmMarket];
                fryer.sprite = fryerSprite[fryerUpFryerLvlFarmMarket].fryerFrying;
                SoupPotTopClose();
                SoundManager.instance.PlaySFX(SoundState.SFX_WAFFLE_CLOSE);
                for (int index = 0; index < fryerUpCapacityFarmMarket; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(PrepareDumpling());
                break;
            case ((int)CityID.BBQStreet):
                // The two BBQ stations are triggered by static request flags on BBQKitchenManager.
                // Each flag is cleared as it is consumed, so one request starts one batch, and
                // both stations can start in the same call when both flags are set. The MacNCheese
                // oven is skipped while the automatic oven is enabled.
                if (BBQKitchenManager.startMacNCheeseOven && !Global.isAutoOvenEnabledForBBQ)
                {
                    BBQKitchenManager.startMacNCheeseOven = false;
                    ApplianceUpgrade appUpOvenMNC = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
                    int capacity = appUpOvenMNC.capacity[appUpOvenMNC.upgradeLevel];
                    for (int index = 0; index < capacity; ++index)
                    {
                        if (!BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].activeSelf)
                        {
                            // These plates use ProductManager rather than ProductDetails, so the
                            // pending marker is written through productID, productPrice, XP and
                            // isItemPrepared; the plate renderer is not shown here as it is in the
                            // other cities.
                            BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>().productID = -1;
                            BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>().productPrice = 0;
                            BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>().XP = 0;
                            BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>().isItemPrepared = true;
                        }
                    }

                    // Each BBQ and Tapas station has a single raw item, entry 0, whose collider is
                    // turned off to block a second start.
                    BBQKitchenManager.instance.MacNCheeseManager.raw[0].GetComponent<BoxCollider>().enabled = false;

                    BBQKitchenManager.instance.MacNCheeseManager.openedDoor.SetActive(false);
                    BBQKitchenManager.instance.MacNCheeseManager.closedDoor.SetActive(true);
                    BBQKitchenManager.instance.MacNCheeseManager.redLight.SetActive(true);
                    BBQKitchenManager.instance.MacNCheeseManager.greenLight.SetActive(false);

                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_OVEN_LID_CLOSE);
                    }
                    // The coroutine owns the rest of the cycle; StartNow returns right after
                    // launching it.
                    StartCoroutine(PrepareMacNCheese());
                }
                // The corn dog branch runs whether or not the MacNCheese branch ran above.
                if(BBQKitchenManager.startCornDogFryer)
                {
                    BBQKitchenManager.startCornDogFryer = false;
                    ApplianceUpgrade appUpOvenCornDog = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                    int capacity = appUpOvenCornDog.capacity[appUpOvenCornDog.upgradeLevel];
                    for (int index = 0; index < capacity; ++index)
                    {
                        if (!BBQKitchenManager.instance.cornDogManager.potatoWedges[index].activeSelf)
                        {
                            BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<ProductManager>().productID = -1;
                            BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<ProductManager>().productPrice = 0;
                            BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<ProductManager>().XP = 0;
                            BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<ProductManager>().isItemPrepared = true;
                        }
                    }

                    BBQKitchenManager.instance.cornDogManager.raw[0].GetComponent<BoxCollider>().enabled = false;

                    BBQKitchenManager.instance.cornDogManager.redLight.SetActive(true);
                    BBQKitchenManager.instance.cornDogManager.greenLight.SetActive(false);

                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SoundManager.instance.PlaySFX(SoundState.SFX_OVEN_LID_CLOSE);
                    }
                    StartCoroutine(PrepareCornDog());
                }
                break;
            case ((int)CityID.Market):
                ApplianceUpgrade appUpFryerEastern = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                int fryerUpFryerLvlEastern = appUpFryerEastern.upgradeLevel;
                int fryerUpCapacityEastern = appUpFryerEastern.capacity[fryerUpFryerLvlEastern];
                fryer.sprite = fryerSprite[fryerUpFryerLvlEastern].fryerFrying;
                for (int index = 0; index < fryerUpCapacityEastern; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(FryPancake());
                break;
            case ((int)CityID.Tapas):
                // Tapas starts a manual croquette batch only when the auto cooker is off and
                // TapasKitchenManager's request flag is set; the flag is cleared first so one
                // request starts one batch.
                if (!Global.isAutoCookerEnabledForTapas)
                {
                    if (TapasKitchenManager.startcroquetteFyer)
                    {
                        TapasKitchenManager.startcroquetteFyer = false;
                        ApplianceUpgrade appUpOvenCroquette = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.CroquetteFryer];
                        int capacity = appUpOvenCroquette.capacity[appUpOvenCroquette.upgradeLevel];
                        for (int index = 0; index < capacity; ++index)
                        {
                            if (!TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].activeSelf)
                            {
                                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().productID = -1;
                                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().productPrice = 0;
                                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().XP = 0;
                                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().isItemPrepared = true;
                            }
                        }

                        TapasKitchenManager.instance.croquetteFyerManager.raw[0].GetComponent<BoxCollider>().enabled = false;

                        TapasKitchenManager.instance.croquetteFyerManager.redLight.SetActive(true);
                        TapasKitchenManager.instance.croquetteFyerManager.greenLight.SetActive(false);

                        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                        {
                            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN_LID_CLOSE);
                        }

                        StartCoroutine(PrepareCroquette());
                    }
                }
                break;
            case ((int)CityID.Space):
                ApplianceUpgrade appUpFryerSpace = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                int fryerUpFryerLvlSpace = appUpFryerSpace.upgradeLevel;
                int fryerUpCapacitySpace = appUpFryerSpace.capacity[fryerUpFryerLvlSpace];
                fryer.sprite = fryerSprite[fryerUpFryerLvlSpace].fryerFrying;
                for (int index = 0; index < fryerUpCapacitySpace; ++index)
                {
                    if (!potatoWedges[index].activeSelf)
                    {
                        potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                        potatoWedges[index].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[index].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().XP = 0;
                        potatoWedges[index].GetComponent<ProductDetails>().isPreparedItem = true;
                    }
                }
                raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(FrySpaceKabab());
                break;
        }
    }

    /// <summary>
    /// CafeEatery oven cycle: shows the raw items, waits the oven's preparation time, lights green
    /// and opens the door, then fills each free slot with a priced product and re-enables the raw
    /// colliders that StartNow disabled. Example: with preprationTime at the current level equal to
    /// 6, the items appear about 6.35 seconds after StartNow.
    /// </summary>
    IEnumerator FryPotaoWedges()
    {
        ApplianceUpgrade appUpOven = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
        int capacity = appUpOven.capacity[appUpOven.upgradeLevel];

        for (int index = 0; index < capacity; ++index)
        {
            // Raw items are shown in every capacity slot, including ones whose serving slot is
            // occupied.
            rawAppetizer[index].SetActive(true);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN);
        }

        // preprationTime is indexed by the same upgrade level as capacity, so both arrays need an
        // entry for every level.
        float fryTime = appUpOven.preprationTime[appUpOven.upgradeLevel];
        yield return new WaitForSeconds(fryTime);

        // The green light and ready sound signal completion before the door opens 0.35 seconds
        // later.
        redLight.SetActive(false);
        greenLight.SetActive(true);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        // Short pause between the ready sound and the items appearing; every manual cook coroutine
        // except the dumpling one uses the same 0.35 seconds.
        yield return new WaitForSeconds(0.35f);

        for (int index = 0; index < capacity; ++index)
        {
            rawAppetizer[index].SetActive(false);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN_LID_OPEN);
        }

        // The green light goes off as the door opens, leaving neither light lit until the next
        // batch.
        greenLight.SetActive(false);
        closedDoor.SetActive(false);
        openedDoor.SetActive(true);

        for (int index = 0; index < capacity; ++index)
        {
            // Slots already holding an item keep it; only free slots get this batch, so a batch
            // never overwrites an unserved item.
            if(!potatoWedges[index].activeSelf)
            {
                // Activating the slot marks it occupied; the plate renderer on the parent is
                // hidden and the item's own renderer shown instead.
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                // The product ID is written as a literal 7; the price comes from the appetizer
                // product's current upgrade level.
                potatoWedges[index].GetComponent<ProductDetails>().ID = 7;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.AppetizerXP;
                // Each item placed reports one Cook event to the daily quests, so a batch filling
                // three slots reports three events.
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        // The level is read again after the wait, and the raw item at that level is the one whose
        // colliders come back on.
        int pwUpgradeLvl = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel;
        raw[pwUpgradeLvl].GetComponent<BoxCollider>().enabled = true;
        raw[pwUpgradeLvl].transform.parent.GetComponent<BoxCollider>().enabled = true;

        // During onboarding, once the first ordered garlic bread is ready, the waiting message is
        // replaced by the ready message.
        if(OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.waitTillGarlicBreaReadyMsg);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.garlicBreadReadyMsg);
        }
    }

    /// <summary>
    /// Clears the data of free slots after a delivery, taking the slot count from the current
    /// city's appliance capacity. In Tapas with the auto cooker on, the count becomes
    /// autoFryerCroquetteCapacityTapasTapas so it matches the automatic batch size.
    /// </summary>
    public void ResetAfterRightDelivery()
    {
        
        // appUpgrade stays null for BBQ Street and any unlisted city, which the check below turns
        // into a no-op.
        ApplianceUpgrade appUpgrade = null;
        switch (Global.cityID)
        {
            case (int)CityID.CafeEatery:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                break;
            case (int)CityID.Hotdog:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Fryer];
                break;
            case (int)CityID.IceCream:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                break;
            case (int)CityID.Beach:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                break;
            case (int)CityID.Taco:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                break;
            case (int)CityID.FarmMarket:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
                break;
            case (int)CityID.Market:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                break;
            case (int)CityID.Tapas:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.CroquetteFryer];
                break;
            case (int)CityID.Space:
                appUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                break;
        }
        if(appUpgrade != null)
        {
            // Example: with the Tapas auto cooker on and a fryer capacity of 5, only slots 0 to 2
            // are reset.
            int capacity = appUpgrade.capacity[appUpgrade.upgradeLevel];
            if(Global.cityID == (int)CityID.Tapas && Global.isAutoCookerEnabledForTapas)
            {
                capacity = autoFryerCroquetteCapacityTapasTapas;
            }
            for (int ind = 0; ind < capacity; ++ind)
            {
                // Only inactive slots are touched, so items still on display keep their data; each
                // free slot also has its first child hidden.
                if (!potatoWedges[ind].activeSelf)
                {
                    potatoWedges[ind].SetActive(false);

                    // childCount is checked first because GetChild(0) throws on a transform with
                    // no children.
                    if (potatoWedges[ind].transform.childCount > 0 && potatoWedges[ind].transform.GetChild(0) != null)
                    {
                        potatoWedges[ind].transform.GetChild(0).gameObject.SetActive(false);
                    }

                    // A slot carries either ProductDetails or ProductManager; whichever is found
                    // first is reset, and a ProductManager also gets an empty ingredient list and
                    // sprite name so no ingredients carry over to the next item.
                    if (potatoWedges[ind].GetComponent<ProductDetails>())
                    {
                        potatoWedges[ind].GetComponent<ProductDetails>().ID = -1;
                        potatoWedges[ind].GetComponent<ProductDetails>().price = 0;
                        potatoWedges[ind].GetComponent<ProductDetails>().XP = 0;
                    }
                    else if (potatoWedges[ind].GetComponent<ProductManager>())
                    {
                        potatoWedges[ind].GetComponent<ProductManager>().productID = -1;
                        potatoWedges[ind].GetComponent<ProductManager>().productPrice = 0;
                        potatoWedges[ind].GetComponent<ProductManager>().XP = 0;

                        // A new list is assigned rather than the old one cleared, so any other
                        // holder of the old list keeps its contents.
                        potatoWedges[ind].GetComponent<ProductManager>().ingredientIDs = new List<int>();
                        potatoWedges[ind].GetComponent<ProductManager>().spriteName = string.Empty;
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Hotdog fryer cycle. The particle is activated before SetFryerOnOffLight, which reads the
    /// particle's active state to light red, and deactivated before the second call to light green;
    /// reversing these steps would show the wrong light. After the preparation time plus 0.35
    /// seconds it fills free slots with the frenchFries ID and ChickenWingsXP and re-enables the
    /// raw collider.
    /// </summary>
    IEnumerator FryChickenWings()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        ApplianceUpgrade appUpFryerChickenWings = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Fryer];
        int capacity = appUpFryerChickenWings.capacity[appUpFryerChickenWings.upgradeLevel];
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_CHICKEN_WINGS_FRYING);
        }
        float fryTime = appUpFryerChickenWings.preprationTime[appUpFryerChickenWings.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);
        // The fryer returns to its idle sprite at the same level, undoing the frying sprite
        // StartNow set.
        fryer.sprite = fryerSprite[appUpFryerChickenWings.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();
        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;
                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.frenchFries;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.ChickenWingsXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        // Re-enables the raw item collider StartNow disabled, so the next batch can start.
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// IceCream cycle on the Deeper appliance; same sequence as FryChickenWings, with the corn
    /// product ID, cornXP and a grill sound.
    /// </summary>
    IEnumerator FryCorn()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        ApplianceUpgrade appUpFryerCorn = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
        int capacity = appUpFryerCorn.capacity[appUpFryerCorn.upgradeLevel];

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_GRILL_CORN);
        }
        float fryTime = appUpFryerCorn.preprationTime[appUpFryerCorn.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);
        fryer.sprite = fryerSprite[appUpFryerCorn.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();
        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.corn;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.cornXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Space cycle, also on the Deeper appliance and with the same steps and sound as FryCorn; only
    /// the product ID and XP differ.
    /// </summary>
    IEnumerator FrySpaceKabab()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        ApplianceUpgrade appUpFryerCorn = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
        int capacity = appUpFryerCorn.capacity[appUpFryerCorn.upgradeLevel];

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_GRILL_CORN);
        }
        float fryTime = appUpFryerCorn.preprationTime[appUpFryerCorn.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);
        fryer.sprite = fryerSprite[appUpFryerCorn.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();
        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.space_spaceKabab;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.Space_spaceKababXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Market cycle on the DogFryer appliance. Besides the fryer particle it raises isBaking and
    /// starts the pulsing glow, which keeps running until isBaking is set false after the wait; the
    /// glow loop then exits within one 0.1-second tick and hides its object.
    /// </summary>
    IEnumerator FryPancake()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        // isBaking must be true before the glow coroutine starts, because its loop condition is
        // checked on entry and the glow would end at once otherwise.
        isBaking = true;
        StartCoroutine(PancakeBakinGlowEffect());

        ApplianceUpgrade appUpFryerPancake = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
        int capacity = appUpFryerPancake.capacity[appUpFryerPancake.upgradeLevel];
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BREAKFAST_PANCAKE);
        }
        float fryTime = appUpFryerPancake.preprationTime[appUpFryerPancake.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);
        fryer.sprite = fryerSprite[appUpFryerPancake.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();
        // Clearing isBaking is what ends the glow loop.
        isBaking = false;
        StopCoroutine(PancakeBakinGlowEffect());
        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.breakfast_pancake;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.breakfastPancakeXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Beach cycle on the Oven appliance; like the fryer cycles, but after cooking it also plays
    /// readyParticle and schedules StopReadyParticle to hide it a second later.
    /// </summary>
    IEnumerator PrepareWaffle()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        ApplianceUpgrade appUpFryerWaffle = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
        int capacity = appUpFryerWaffle.capacity[appUpFryerWaffle.upgradeLevel];
        if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_WAFFLE_MAKER);
        }
        
        float fryTime = appUpFryerWaffle.preprationTime[appUpFryerWaffle.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);
        fryer.sprite = fryerSprite[appUpFryerWaffle.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();

        readyParticle.gameObject.SetActive(true);
        readyParticle.Play();
        // StopReadyParticle runs on its own, so the slots fill right away while the particle plays
        // for one second.
        StartCoroutine(StopReadyParticle());

        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.waffle;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.waffleXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Taco cycle on the Oven appliance with a boiling sound; when done it reopens the pot lid
    /// closed by StartNow, then fills free slots with the sandwichSoup product.
    /// </summary>
    IEnumerator PrepareSoup()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        ApplianceUpgrade appUpFryerWaffle = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
        int capacity = appUpFryerWaffle.capacity[appUpFryerWaffle.upgradeLevel];
        if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BOILING);
        }
        
        float fryTime = appUpFryerWaffle.preprationTime[appUpFryerWaffle.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);
        fryer.sprite = fryerSprite[appUpFryerWaffle.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();
        // The lid opens before the slots fill, so the finished pot shows open as the items appear.
        SoupPotTopOpen();

        StartCoroutine(StopReadyParticle());

        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.sandwichSoup;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.sandwichSoupXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// FarmMarket cycle on the MTriller appliance. Its timing differs from the others: right after
    /// the wait the ready sound plays, the light turns green and the lid opens, then a 0.2-second
    /// pause precedes the ready particle and the items, in place of the 0.35-second pause.
    /// </summary>
    IEnumerator PrepareDumpling()
    {
        fryerParticle.gameObject.SetActive(true);
        fryerParticle.Play();
        SetFryerOnOffLight();
        ApplianceUpgrade appUpFryerWaffle = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
        int capacity = appUpFryerWaffle.capacity[appUpFryerWaffle.upgradeLevel];
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ASIAN_DUMPLING_BOILING);
        }
        
        float fryTime = appUpFryerWaffle.preprationTime[appUpFryerWaffle.upgradeLevel];
        yield return new WaitForSeconds(fryTime);
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        fryer.sprite = fryerSprite[appUpFryerWaffle.upgradeLevel].fryerIdle;
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();
        
        SoupPotTopOpen();
        yield return new WaitForSeconds(0.2f);
        readyParticle.gameObject.SetActive(true);
        readyParticle.Play();
        StartCoroutine(StopReadyParticle());

        for (int index = 0; index < capacity; ++index)
        {
            if (!potatoWedges[index].activeSelf)
            {
                potatoWedges[index].SetActive(true);
                potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                potatoWedges[index].transform.GetComponent<SpriteRenderer>().enabled = true;

                potatoWedges[index].GetComponent<ProductDetails>().ID = (int)ProductListID.asian_dumpling;
                ProductUpgrade proUp = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer];
                potatoWedges[index].GetComponent<ProductDetails>().price = proUp.price[proUp.upgradeLevel];
                potatoWedges[index].GetComponent<ProductDetails>().XP = Products.asianDumplingXP;
                DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(potatoWedges[index].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
            }
        }
        raw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)ProductType.Appetizer].upgradeLevel].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Manual MacNCheese oven cycle, run on this instance but acting on BBQKitchenManager's
    /// MacNCheeseManager: raw items in, oven sound, wait the MTriller level's preparation time,
    /// green light, 0.35 seconds, raw items out and door open, then each free slot is filled and
    /// its quest event reported.
    /// </summary>
    IEnumerator PrepareMacNCheese()
    {
        ApplianceUpgrade appUpOvenMNC = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
        int capacity = appUpOvenMNC.capacity[appUpOvenMNC.upgradeLevel];

        // Raw MacNCheese items show in the manager's oven for every capacity slot.
        for (int index = 0; index < capacity; ++index)
        {
            BBQKitchenManager.instance.MacNCheeseManager.rawAppetizer[index].SetActive(true);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN);

            float fryTime = appUpOvenMNC.preprationTime[appUpOvenMNC.upgradeLevel];
            yield return new WaitForSeconds(fryTime);

            // The lights and door here belong to MacNCheeseManager, not to this instance.
            BBQKitchenManager.instance.MacNCheeseManager.redLight.SetActive(false);
            BBQKitchenManager.instance.MacNCheeseManager.greenLight.SetActive(true);
            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
            }
            yield return new WaitForSeconds(0.35f);

            for (int index = 0; index < capacity; ++index)
            {
                BBQKitchenManager.instance.MacNCheeseManager.rawAppetizer[index].SetActive(false);
            }
            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_OVEN_LID_OPEN);
            }
            BBQKitchenManager.instance.MacNCheeseManager.closedDoor.SetActive(false);
            BBQKitchenManager.instance.MacNCheeseManager.openedDoor.SetActive(true);

            for (int index = 0; index < capacity; ++index)
            {
                if (!BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].activeSelf)
                {
                    // These plates need their parent GameObject activated as well as the
                    // renderers, and a first child with a SpriteRenderer, since GetChild(0) throws
                    // when the slot has no child. SetPlateItemsForBBQStreet then fills the product
                    // data for the MacNCheese ID.
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].transform.parent.gameObject.SetActive(true);
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<SpriteRenderer>().enabled = true;
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>().SetPlateItemsForBBQStreet((int)ProductListID.MacNCheese);
                    DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>(), e_Quest_Type.Cook);
                }
            }
            // Re-enables the single raw item's collider, so the next batch can be requested.
            BBQKitchenManager.instance.MacNCheeseManager.raw[0].GetComponent<BoxCollider>().enabled = true;

            // If onboarding is waiting on this cook, it advances to the next prompt.
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.waitForMacNCheeseCooking && OnBoarding.instance.onBoardingPlaying)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.waitForMacNCheeseCooking);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.canPutRootBeerOnMacNCheese);
            }
        }        
    }

    /// <summary>
    /// Corn dog fryer cycle on the DogFryer appliance, acting on BBQKitchenManager's
    /// cornDogManager: per slot, the raw corn dog replaces the idle fryer visual while the particle
    /// runs, and the two swap back once cooking ends, so BBQKitchenManager.cornDogFryerIdle needs
    /// an entry for each slot up to capacity.
    /// </summary>
    IEnumerator PrepareCornDog()
    {
        ApplianceUpgrade appUpOvenCornDog = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
        int capacity = appUpOvenCornDog.capacity[appUpOvenCornDog.upgradeLevel];
        for (int index = 0; index < capacity; ++index)
        {
            BBQKitchenManager.instance.cornDogManager.rawAppetizer[index].SetActive(true);
            BBQKitchenManager.instance.cornDogFryerIdle[index].SetActive(false);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_CORN_DOG_FRY);
        }

        // This cycle switches the particle and lights directly on cornDogManager and does not call
        // SetFryerOnOffLight.
        BBQKitchenManager.instance.cornDogManager.fryerParticle.gameObject.SetActive(true);
        BBQKitchenManager.instance.cornDogManager.fryerParticle.Play();
        float fryTime = appUpOvenCornDog.preprationTime[appUpOvenCornDog.upgradeLevel];
        yield return new WaitForSeconds(fryTime);

        BBQKitchenManager.instance.cornDogManager.redLight.SetActive(false);
        BBQKitchenManager.instance.cornDogManager.greenLight.SetActive(true);

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);

        BBQKitchenManager.instance.cornDogManager.fryerParticle.Stop();
        BBQKitchenManager.instance.cornDogManager.fryerParticle.gameObject.SetActive(false);

        for (int index = 0; index < capacity; ++index)
        {
            BBQKitchenManager.instance.cornDogManager.rawAppetizer[index].SetActive(false);
            BBQKitchenManager.instance.cornDogFryerIdle[index].SetActive(true);
        }

        for (int index = 0; index < capacity; ++index)
        {
            if (!BBQKitchenManager.instance.cornDogManager.potatoWedges[index].activeSelf)
            {
                BBQKitchenManager.instance.cornDogManager.potatoWedges[index].transform.parent.gameObject.SetActive(true);
                BBQKitchenManager.instance.cornDogManager.potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<SpriteRenderer>().enabled = true;
                BBQKitchenManager.instance.cornDogManager.potatoWedges[index].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                // SetPlateItemsForBBQStreet fills each free plate with the cornDogs product.
                BBQKitchenManager.instance.cornDogManager.potatoWedges[index].GetComponent<ProductManager>().SetPlateItemsForBBQStreet((int)ProductListID.cornDogs);
            }
        }
        BBQKitchenManager.instance.cornDogManager.raw[0].GetComponent<BoxCollider>().enabled = true;
        // If onboarding is waiting on the corn dogs, it advances to its next prompt.
        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.waitForCornDogCooking && OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.waitForCornDogCooking);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnGrilledPotatos);
        }
    }

    /// <summary>
    /// Automatic MacNCheese batch: a fixed 3 slots after a fixed 3 seconds, independent of the
    /// appliance's capacity and time arrays. It is public and returns an IEnumerator, so a caller
    /// must run it with StartCoroutine; calling it as a plain method runs none of its body. Outside
    /// the in-game state, or while a batch already runs on this instance, it ends at once.
    /// </summary>
    public IEnumerator PrepareMacNCheeseAuto()
    {
        if(MenuSystem.instance.CurrentStateID == StateID.InGameState && !isPreparingAuto)
        {
            // Set before the first yield, so a second start during the wait sees the flag and
            // returns; cleared only after the slots are filled.
            isPreparingAuto = true;
            // The glow marks the oven as auto-cooking through the wait and goes off after the
            // slots are filled.
            BBQKitchenManager.instance.MacNCheeseManager.glowForAutoOvenBBQ.SetActive(true);

            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN);

            float fryTime = autoOvenCookingTimeBBQ;
            yield return new WaitForSeconds(fryTime);

            // The sounds here have no separate in-game check because the whole batch already
            // required that state on entry.
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
            yield return new WaitForSeconds(0.35f);


            // Example: with slot 1 already holding an item, only slots 0 and 2 are filled and
            // report quest events.
            for (int index = 0; index < autoOvenCapacityBBQ; ++index)
            {
                if (!BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].activeSelf)
                {
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].transform.parent.gameObject.SetActive(true);
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<SpriteRenderer>().enabled = true;
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>().SetPlateItemsForBBQStreet((int)ProductListID.MacNCheese);
                    DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(BBQKitchenManager.instance.MacNCheeseManager.potatoWedges[index].GetComponent<ProductManager>(), e_Quest_Type.Cook);
                }
            }
            isPreparingAuto = false;
            BBQKitchenManager.instance.MacNCheeseManager.glowForAutoOvenBBQ.SetActive(false);
        }        
    }

    /// <summary>
    /// Shows the red light while the fryer particle is active and green otherwise, so callers must
    /// change the particle's state before calling. It then moves both lights to the reference
    /// transforms for the city appliance's upgrade level, since each level's appliance art puts the
    /// lights in a different place; appetizerApplianceLightPos needs an entry for every level.
    /// </summary>
    private void SetFryerOnOffLight()
    {
        bool check = false;
        if (fryerParticle.gameObject.activeSelf)
        {
            check = true;
        }
        if (check)
        {
            fryerRedLight.SetActive(true);
            fryerGreenLight.SetActive(false);
        }
        else
        {
            fryerRedLight.SetActive(false);
            fryerGreenLight.SetActive(true);
        }
        switch (Global.cityID)
        {
            // Hotdog and BBQ Street also copy scale; IceCream, Beach, Taco, FarmMarket, Market and
            // Space copy only position and rotation, keeping the lights' own scale.
            case (int)CityID.Hotdog:
                ApplianceUpgrade appUpFryerHotdog = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Fryer];
                int lvl = appUpFryerHotdog.upgradeLevel;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvl].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvl].redLight.transform.localRotation;
                fryerRedLight.transform.localScale = appetizerApplianceLightPos[lvl].redLight.transform.localScale;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvl].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvl].greenLight.transform.localRotation;
                fryerGreenLight.transform.localScale = appetizerApplianceLightPos[lvl].greenLight.transform.localScale;
                break;
            case (int)CityID.IceCream:
                ApplianceUpgrade appUpFryerIceCream = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                int lvl1 = appUpFryerIceCream.upgradeLevel;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvl1].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvl1].redLight.transform.localRotation;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvl1].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvl1].greenLight.transform.localRotation;
                break;
            case (int)CityID.Beach:
                ApplianceUpgrade appUpFryerBeach = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                int lvl2 = appUpFryerBeach.upgradeLevel;
                fryerRedLight.transform.localPosition = Vector3.zero;
                fryerGreenLight.transform.localPosition = Vector3.zero;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvl2].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvl2].redLight.transform.localRotation;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvl2].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvl2].greenLight.transform.localRotation;
                break;
            case (int)CityID.Taco:
                ApplianceUpgrade appUpFryerTaco = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Oven];
                int lvl3 = appUpFryerTaco.upgradeLevel;
                fryerRedLight.transform.localPosition = Vector3.zero;
                fryerGreenLight.transform.localPosition = Vector3.zero;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvl3].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvl3].redLight.transform.localRotation;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvl3].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvl3].greenLight.transform.localRotation;
                break;
            case (int)CityID.FarmMarket:
                ApplianceUpgrade appUpFryerFarmMarket = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
                int lvl4 = appUpFryerFarmMarket.upgradeLevel;
                fryerRedLight.transform.localPosition = Vector3.zero;
                fryerGreenLight.transform.localPosition = Vector3.zero;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvl4].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvl4].redLight.transform.localRotation;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvl4].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvl4].greenLight.transform.localRotation;
                break;
            // BBQ Street moves cornDogManager's lights rather than this instance's, using that
            // manager's reference transforms and the DogFryer level.
            case (int)CityID.BBQStreet:
                ApplianceUpgrade appUpFryerBBQStreet = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                int lvl5 = appUpFryerBBQStreet.upgradeLevel;

                BBQKitchenManager.instance.cornDogManager.fryerRedLight.transform.localPosition = BBQKitchenManager.instance.cornDogManager.appetizerApplianceLightPos[lvl5].redLight.transform.localPosition;
                BBQKitchenManager.instance.cornDogManager.fryerRedLight.transform.localRotation = BBQKitchenManager.instance.cornDogManager.appetizerApplianceLightPos[lvl5].redLight.transform.localRotation;
                BBQKitchenManager.instance.cornDogManager.fryerRedLight.transform.localScale = BBQKitchenManager.instance.cornDogManager.appetizerApplianceLightPos[lvl5].redLight.transform.localScale;

                BBQKitchenManager.instance.cornDogManager.fryerGreenLight.transform.localPosition = BBQKitchenManager.instance.cornDogManager.appetizerApplianceLightPos[lvl5].greenLight.transform.localPosition;
                BBQKitchenManager.instance.cornDogManager.fryerGreenLight.transform.localRotation = BBQKitchenManager.instance.cornDogManager.appetizerApplianceLightPos[lvl5].greenLight.transform.localRotation;
                BBQKitchenManager.instance.cornDogManager.fryerGreenLight.transform.localScale = BBQKitchenManager.instance.cornDogManager.appetizerApplianceLightPos[lvl5].greenLight.transform.localScale;
                break;
            case (int)CityID.Market:
                ApplianceUpgrade appUpFryerEastern = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.DogFryer];
                int lvlEastern = appUpFryerEastern.upgradeLevel;
                fryerRedLight.transform.localPosition = Vector3.zero;
                fryerGreenLight.transform.localPosition = Vector3.zero;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvlEastern].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvlEastern].redLight.transform.localRotation;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvlEastern].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvlEastern].greenLight.transform.localRotation;
                break;
            case (int)CityID.Tapas:
                ApplianceUpgrade appUpFryerTapas = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.CroquetteFryer];
                int lvlTapas = appUpFryerTapas.upgradeLevel;
                break;
            case (int)CityID.Space:
                ApplianceUpgrade appUpFryerSpace = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
                int lvlSpace = appUpFryerSpace.upgradeLevel;

                fryerRedLight.transform.localPosition = appetizerApplianceLightPos[lvlSpace].redLight.transform.localPosition;
                fryerRedLight.transform.localRotation = appetizerApplianceLightPos[lvlSpace].redLight.transform.localRotation;

                fryerGreenLight.transform.localPosition = appetizerApplianceLightPos[lvlSpace].greenLight.transform.localPosition;
                fryerGreenLight.transform.localRotation = appetizerApplianceLightPos[lvlSpace].greenLight.transform.localRotation;
                break;
        }
    }

    /// <summary>
    /// Shows the open lid and hides the closed one; each reference is checked because scenes
    /// without a pot leave them unassigned.
    /// </summary>
    private void SoupPotTopOpen()
    {
        if (soupPotTopOpenObj != null)
        {
            soupPotTopOpenObj.SetActive(true);
        }
        if (soupPotTopCloseObj != null)
        {
            soupPotTopCloseObj.SetActive(false);
        }

    }

    /// <summary>
    /// Reverse of SoupPotTopOpen; both do nothing for a lid object that is unassigned.
    /// </summary>
    private void SoupPotTopClose()
    {
        if (soupPotTopOpenObj != null)
        {
            soupPotTopOpenObj.SetActive(false);
        }
        if (soupPotTopCloseObj != null)
        {
            soupPotTopCloseObj.SetActive(true);
        }
    }

    /// <summary>
    /// Hides readyParticle one second after a batch completes; the null check lets scenes without
    /// that particle skip it.
    /// </summary>
    IEnumerator StopReadyParticle()
    {
        yield return new WaitForSeconds(1f);
        if (readyParticle != null)
        {
            readyParticle.Stop();
            readyParticle.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Automatic croquette batch: plays the oven sound, lights red with the blue indicator, waits
    /// autoFryerCroquetteTimeTapas seconds, then fills up to autoFryerCroquetteCapacityTapasTapas
    /// free slots of the croquette manager. It uses this instance's fryer lights and
    /// croquetteBlueLight, shares isPreparingAuto with PrepareMacNCheeseAuto, and likewise must be
    /// started with StartCoroutine.
    /// </summary>
    public IEnumerator PrepareCroquetteAuto()
    {
        if(MenuSystem.instance.CurrentStateID == StateID.InGameState && !isPreparingAuto)
        {
            isPreparingAuto = true;
            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN);
            fryerRedLight.SetActive(true);
            fryerGreenLight.SetActive(false);
            // The blue light marks an automatic batch in progress, alongside the red light.
            croquetteBlueLight.SetActive(true);

            // The static time is read when the coroutine reaches this line. Example: a value of 3
            // gives items after 3.35 seconds.
            float fryTime = autoFryerCroquetteTimeTapas;
            yield return new WaitForSeconds(fryTime);

            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
            yield return new WaitForSeconds(0.35f);

            for (int index = 0; index < autoFryerCroquetteCapacityTapasTapas; ++index)
            {
                if (!TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].activeSelf)
                {
                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.parent.gameObject.SetActive(true);
                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;

                    fryerGreenLight.SetActive(true);
                    fryerRedLight.SetActive(false);
                    croquetteBlueLight.SetActive(false);

                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<SpriteRenderer>().enabled = true;
                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.gameObject.SetActive(true);
                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    // canPutIngredients is switched on for each new croquette plate before
                    // SetPlateItemsForTapasStreet fills in the croquette_crab product.
                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().canPutIngredients = true;
                    TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().SetPlateItemsForTapasStreet((int)ProductListID.croquette_crab);
                    DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>(), e_Quest_Type.Cook);
                }
            }
            // Clearing the flag lets either automatic batch start again on this instance.
            isPreparingAuto = false;
        }
    }

    /// <summary>
    /// Renderer pulsed by PancakeBakinGlowEffect while a Market batch cooks; its object is shown
    /// only for that time.
    /// </summary>
    public SpriteRenderer glowRender;
    /// <summary>
    /// Public so other code can read whether a pancake batch is cooking, but hidden from the
    /// Inspector; it is the loop condition of the glow coroutine.
    /// </summary>
    [HideInInspector]
    public bool isBaking;
    /// <summary>
    /// Direction flags for the glow pulse: fadeOut means alpha is rising, fadeIn that it is
    /// falling; exactly one is true while the glow runs and both are false afterwards.
    /// </summary>
    bool fadeIn = false, fadeOut = false;
    /// <summary>
    /// Pulses the glow every 0.1 seconds while isBaking holds. Alpha is tracked in a local starting
    /// at 0.2 and moves 0.1 per tick: it rises while the renderer's alpha is below 1, then falls
    /// while it is above 0.3, then rises again. Example: the first tick writes 0.3, the next 0.4,
    /// and so on up to about 1, after which one tick flips the direction and the values step down.
    /// </summary>
    IEnumerator PancakeBakinGlowEffect()
    {
        fadeOut = true;
        glowRender.gameObject.SetActive(true);
        float alpha = 0.2f;
        float speed = 0.1f;
        while (isBaking)
        {
            // One tick every 0.1 seconds, so a rise from 0.3 to about 1 takes roughly eight ticks,
            // under a second.
            yield return new WaitForSeconds(0.1f);
            if(fadeOut)
            {
                if(glowRender.color.a < 1f)
                {
                    // The local alpha, not the renderer's current value, is incremented, so the
                    // first write jumps to 0.3 whatever alpha the sprite had in the scene; the
                    // color is also forced to white.
                    glowRender.color = new Color(1, 1, 1, alpha += speed);
                }
                else
                {
                    fadeOut = false;
                    fadeIn = true;
                }
            }
            else if(fadeIn)
            {
                // The fall stops once alpha reaches about 0.3, so the glow never fades out fully
                // between pulses.
                if(glowRender.color.a > 0.3f)
                {
                    glowRender.color = new Color(1, 1, 1, alpha -= speed);
                }
                else
                {
                    fadeOut = true;
                    fadeIn = false;
                }
            }
        }
        // Once isBaking is false the flags reset and the glow object hides; the next batch
        // restarts the pulse from a rising 0.2.
        fadeIn = false;
        fadeOut = false;
        glowRender.gameObject.SetActive(false);
        StopCoroutine(PancakeBakinGlowEffect());        
    }

    /// <summary>
    /// Manual croquette cycle on the CroquetteFryer appliance, acting on TapasKitchenManager's
    /// croquetteFryer and croquetteFyerManager: frying sprite and particle on, raw croquette
    /// hidden, wait the level's preparation time, lights green, 0.35 seconds, then idle sprite, raw
    /// croquette back, and each free slot filled with a croquette plate and its quest event.
    /// </summary>
    IEnumerator PrepareCroquette()
    {
        ApplianceUpgrade appUpOvenCroquette = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.CroquetteFryer];
        // The frying sprite goes on TapasKitchenManager's croquetteFryer object, taken from this
        // instance's fryerSprite at the CroquetteFryer level.
        TapasKitchenManager.instance.croquetteFryer.GetComponent<SpriteRenderer>().sprite = fryerSprite[appUpOvenCroquette.upgradeLevel].fryerFrying;
        int capacity = appUpOvenCroquette.capacity[appUpOvenCroquette.upgradeLevel];
        for (int index = 0; index < capacity; ++index)
        {
            TapasKitchenManager.instance.croquetteFyerManager.rawAppetizer[0].SetActive(false);
        }
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_CHICKEN_WINGS_FRYING);
        }

        TapasKitchenManager.instance.croquetteFyerManager.fryerParticle.gameObject.SetActive(true);
        TapasKitchenManager.instance.croquetteFyerManager.fryerParticle.Play();
        float fryTime = appUpOvenCroquette.preprationTime[appUpOvenCroquette.upgradeLevel];
        yield return new WaitForSeconds(fryTime);

        // These are the croquette manager's lights, which StartNow set red.
        TapasKitchenManager.instance.croquetteFyerManager.redLight.SetActive(false);
        TapasKitchenManager.instance.croquetteFyerManager.greenLight.SetActive(true);

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        yield return new WaitForSeconds(0.35f);

        TapasKitchenManager.instance.croquetteFyerManager.fryerParticle.Stop();
        TapasKitchenManager.instance.croquetteFyerManager.fryerParticle.gameObject.SetActive(false);
        TapasKitchenManager.instance.croquetteFryer.GetComponent<SpriteRenderer>().sprite = fryerSprite[appUpOvenCroquette.upgradeLevel].fryerIdle;

        for (int index = 0; index < capacity; ++index)
        {
            TapasKitchenManager.instance.croquetteFyerManager.rawAppetizer[0].SetActive(true);
            if (!TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].activeSelf)
            {
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.parent.gameObject.SetActive(true);
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<SpriteRenderer>().enabled = true;
                // Cooked croquettes take their sprite from TapasKitchenManager.croquetteSprites at
                // the fryer's upgrade level, replacing the sprite Start set from the Croquette
                // ingredient level.
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<SpriteRenderer>().sprite = TapasKitchenManager.instance.croquetteSprites[appUpOvenCroquette.upgradeLevel];
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().canPutIngredients = true;
                TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>().SetPlateItemsForTapasStreet((int)ProductListID.croquette_crab);
                DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(TapasKitchenManager.instance.croquetteFyerManager.potatoWedges[index].GetComponent<ProductManager>(), e_Quest_Type.Cook);
            }
        }
        // Re-enables the raw croquette collider that StartNow turned off, so the next batch can be
        // requested.
        TapasKitchenManager.instance.croquetteFyerManager.raw[0].GetComponent<BoxCollider>().enabled = true;
    }
}
