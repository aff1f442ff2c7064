/*
 * Singleton component that drives a potato oven. Start calls ChangeSpriteAccordingToUpgrade, which
 * sets the idle look from the current city's upgrade levels. StartingPotatoOven runs the
 * PreparePotato coroutine, which closes the oven and turns on three lights over the preparation
 * time. When cooking ends, PreparePotato fills every empty plate up to capacity with a cooked
 * potato item and reports a quest event for each. PreparePotato also starts GlowPotatoOven, which
 * pulses the glow for as long as the shared ismaking flag stays true. canStartPotatoOven blocks a
 * second cycle while one is running.
 */
using UnityEngine;
using System.Collections;

public class PotatoOven : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first instance to wake, or found by a scene search if the getter runs
    /// first.
    /// </summary>
    private static PotatoOven _instance;

    public static PotatoOven instance
    {
        get
        {
            // Still null if no PotatoOven exists in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PotatoOven)) as PotatoOven;
            }
            return _instance;
        }       
    }        

    /// <summary>
    /// False while a cooking cycle runs, so start requests are ignored until it ends.
    /// </summary>
    public bool canStartPotatoOven = true;

    public GameObject ovenGlow;
    public GameObject[] ovenLights;
    public GameObject[] potatoOvenUpgrade;
    public GameObject potatoOvenOpen;
    public GameObject potatoOvenClose;
    public GameObject potatoSwitchOn;
    public GameObject potatoSwitchOff;
    public GameObject[] potatoPlate;
    public GameObject[] potato;
    public Sprite potatoPlateSprite;
    public string potatoPlateSpriteName;

    /// <summary>
    /// fadeIn and fadeOut hold the glow pulse direction, and ismaking keeps the glow loop running.
    /// </summary>
    private bool fadeIn;
    private bool fadeOut;
    private bool ismaking;

    void Awake()
    {
        // A later instance does not replace the first one.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {        
        canStartPotatoOven = true;
        ChangeSpriteAccordingToUpgrade();
    }

    /////change according to upgrade
    public void ChangeSpriteAccordingToUpgrade()
    {
        // Entry 4 of the city's appliance upgrades gives the level, capacity and preparation time
        // used throughout this class.
        ApplianceUpgrade appetizerUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        // Levels 0 and 1 both show only the first tier, and each higher level adds one more. Tiers
        // are only switched on here, never off, and any other level changes nothing.
        switch (appetizerUpgrade.upgradeLevel)
        {
            case 0:
            case 1:
                potatoOvenUpgrade[0].SetActive(true);
                break;

            case 2:
                potatoOvenUpgrade[0].SetActive(true);
                potatoOvenUpgrade[1].SetActive(true);
                break;

            case 3:
                potatoOvenUpgrade[0].SetActive(true);
                potatoOvenUpgrade[1].SetActive(true);
                potatoOvenUpgrade[2].SetActive(true);
                break;
        }

        // Capacity is looked up by upgrade level; for example, a capacity of 2 shows plates 0 and
        // 1 and hides the rest.
        int capacity = appetizerUpgrade.capacity[appetizerUpgrade.upgradeLevel];

        for (int i = 0; i < potatoPlate.Length; i++)
        {
            if (i < capacity)
            {                
		        potatoPlate[i].SetActive(true);                          
            }
            else
            {
                potatoPlate[i].SetActive(false);
            }
        }

        for (int i = 0; i < potato.Length; i++)
        {
            // The potato sprite index is the level of ingredient upgrade entry 2.
            potato[i].GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.potatoSkinsSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel];
        }

        // Idle look: door open, switch off, glow hidden.
        potatoOvenOpen.SetActive(true);
        potatoOvenClose.SetActive(false);
        potatoSwitchOn.SetActive(false);
        potatoSwitchOff.SetActive(true);
        ovenGlow.SetActive(false);
    }

    public void StartingPotatoOven()
    {
        // Calls made while a cycle is running do nothing.
        if (canStartPotatoOven)
        {
            StartCoroutine(PreparePotato());
        }
    }

    IEnumerator PreparePotato()
    {
        // Keeps the glow's RGB but sets alpha to 0.3; GlowPotatoOven then overwrites the color
        // with white, starting from alpha 0.2.
        ovenGlow.GetComponent<SpriteRenderer>().color = new Color(ovenGlow.GetComponent<SpriteRenderer>().color.r, ovenGlow.GetComponent<SpriteRenderer>().color.g, ovenGlow.GetComponent<SpriteRenderer>().color.b, 0.3f);
        // Must be set before GlowPotatoOven starts, or its loop would exit at once.
        ismaking = true;
        canStartPotatoOven = false;
        potatoOvenOpen.SetActive(false);
        potatoOvenClose.SetActive(true);
        potatoOvenClose.SetActive(true);
        potatoSwitchOn.SetActive(true);
        potatoSwitchOff.SetActive(false);
        StartCoroutine(GlowPotatoOven());
        // Same tier selection as ChangeSpriteAccordingToUpgrade, but it also shows the first child
        // of each visible tier; those children are hidden again after cooking.
        int upgradelevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;
        switch (upgradelevel)
        {
            case 0:
            case 1:
                potatoOvenUpgrade[0].SetActive(true);
                potatoOvenUpgrade[0].transform.GetChild(0).gameObject.SetActive(true);
                break;
            case 2:
                potatoOvenUpgrade[0].SetActive(true);
                potatoOvenUpgrade[1].SetActive(true);
                potatoOvenUpgrade[0].transform.GetChild(0).gameObject.SetActive(true);
                potatoOvenUpgrade[1].transform.GetChild(0).gameObject.SetActive(true);
                break;

            case 3:
                potatoOvenUpgrade[0].SetActive(true);
                potatoOvenUpgrade[1].SetActive(true);
                potatoOvenUpgrade[2].SetActive(true);
                potatoOvenUpgrade[0].transform.GetChild(0).gameObject.SetActive(true);
                potatoOvenUpgrade[1].transform.GetChild(0).gameObject.SetActive(true);
                potatoOvenUpgrade[2].transform.GetChild(0).gameObject.SetActive(true);
                break;
        }

        ApplianceUpgrade appetizerUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];

        int capacity = appetizerUpgrade.capacity[appetizerUpgrade.upgradeLevel];
        // Sound effects play only in the in-game menu state.
        if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_OVEN);
        }

        // The preparation time is split into three equal waits, one per light; for example, 6 s
        // gives three 2 s steps, then 0.35 s more before the oven reopens.
        float makingTime = appetizerUpgrade.preprationTime[appetizerUpgrade.upgradeLevel];
        makingTime /= 3;

        ovenLights[0].SetActive(true);
        yield return new WaitForSeconds(makingTime);

        ovenLights[1].SetActive(true);
        yield return new WaitForSeconds(makingTime);

        ovenLights[2].SetActive(true);
        yield return new WaitForSeconds(makingTime);

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }

        yield return new WaitForSeconds(0.35f);
        // The oven is usable again before the plates are filled.
        canStartPotatoOven = true;
        potatoOvenOpen.SetActive(true);
        potatoOvenClose.SetActive(false);
        potatoSwitchOn.SetActive(false);
        potatoSwitchOff.SetActive(true);
        // Clearing this ends the glow loop at its next check.
        ismaking = false;

        for (int i = 0; i < ovenLights.Length; i++)
        {
            ovenLights[i].SetActive(false);
        }

        IngredientUpgrade productUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2];
        int activechild = 0;
        int upgradelevelappliance = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;

        for (int i = 0; i < potatoOvenUpgrade.Length; i++)
        {
            // Assumes every tier object has at least one child.
            potatoOvenUpgrade[i].transform.GetChild(0).gameObject.SetActive(false);
        }        

        // Only plates whose matching potato object is inactive get filled, and the loop indexes
        // both arrays up to capacity, so each array must hold at least that many entries.
        int itemCount = 0;
        for (int j = 0; j < capacity; j++)
        {
            if (!potato[j].gameObject.activeInHierarchy)
            {
				// Turns on the plate's first child, with its collider and renderer enabled, and
				// gives it the plate sprite and a potato sprite matching the ingredient level.
				potatoPlate[j].transform.GetChild(0).gameObject.SetActive(true);
                potatoPlate[j].transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
                potatoPlate[j].SetActive(true);
                potatoPlate[j].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                potatoPlate[j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.potatoSkinsPlateSprite;
                potatoPlate[j].transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                potatoPlate[j].transform.GetChild(0).GetChild(3).GetComponent<SpriteRenderer>().sprite = AlpineKitchenManager.instance.potatoSkinsSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel];
                // Each filled plate is set up through its ProductManager and then counted as a
                // cook event for daily quests.
                potatoPlate[j].transform.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForAlpineStreet(92);
				DailyQuestManager.OnEventForQuest(potatoPlate[j].transform.GetChild(0).GetComponent<ProductManager>(),e_Quest_Type.Cook, false);
                itemCount++;
            }
        }

        canStartPotatoOven = true;
    }

    public void ResetpotatoOven()
    {
        // Above level 1, tier index level−1 is used (level 2 → 1, level 3 → 2); otherwise tier 0
        // is used. Only that tier is switched on, and its children named "Raw_Potato" are hidden.
        int upgradeLevelforoven = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;

        if (upgradeLevelforoven > 1)
        {
            potatoOvenUpgrade[upgradeLevelforoven - 1].SetActive(true);
            for (int i = 0; i < potatoOvenUpgrade[upgradeLevelforoven - 1].transform.childCount; i++)
            {
                if (potatoOvenUpgrade[upgradeLevelforoven - 1].transform.GetChild(i).name == "Raw_Potato")
                {
                    potatoOvenUpgrade[upgradeLevelforoven - 1].transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            potatoOvenUpgrade[0].SetActive(true);
            for (int i = 0; i < potatoOvenUpgrade[0].transform.childCount; i++)
            {
                if (potatoOvenUpgrade[0].transform.GetChild(i).name == "Raw_Potato")
                {
                    potatoOvenUpgrade[0].transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    /////potato oven glow 
    IEnumerator GlowPotatoOven()
    {
        // Every 0.1 s, alpha moves by 0.1 starting from 0.2. It rises (0.3, 0.4 … 1.0) until the
        // renderer's alpha reaches 1, then falls until it reaches 0.1 or below, and repeats.
        fadeOut = true;
        ovenGlow.SetActive(true);
        float alpha = 0.2f;
        float speed = 0.1f;
        // ismaking is checked before each wait, so one more color step can happen after cooking
        // ends.
        while (ismaking)
        {
            yield return new WaitForSeconds(0.1f);            
            if (fadeOut)
            {
                if (ovenGlow.GetComponent<SpriteRenderer>().color.a < 1)
                {
                    ovenGlow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha = alpha + speed);
                }
                else
                {
                    fadeOut = false;
                    fadeIn = true;
                }
            }
            else if (fadeIn)
            {
                if (ovenGlow.GetComponent<SpriteRenderer>().color.a > 0.1f)
                {
                    ovenGlow.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha = alpha - speed);
                }
                else
                {
                    fadeOut = true;
                    fadeIn = false;
                }
            }
        }

        // Clears both direction flags and hides the glow, so the next cycle starts from a known
        // state.
        fadeIn = false;
        fadeOut = false;
        ovenGlow.gameObject.SetActive(false);
        StopCoroutine(GlowPotatoOven());
    }
}
