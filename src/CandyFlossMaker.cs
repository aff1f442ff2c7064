/*
 * Runs the candy floss appliance. A tap starts a coroutine that shows the fryer particle and red
 * light, waits the upgrade's preparation time, then activates empty cone slots up to capacity as
 * sellable ingredients. canStartCandyFloss blocks overlapping runs.
 * IcecreamKitchenManager.startCandyFlossMaker must be true to start, and the tap clears it. The
 * auto-cooker flag replaces capacity and time with fixed values and selects its own light layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CandyFlossMaker : MonoBehaviour
{
	private static CandyFlossMaker _instance;
	/// <summary>
	/// Falls back to a scene search when Awake has not yet run or the stored instance was
	/// destroyed.
	/// </summary>
	public static CandyFlossMaker instance {
		get{
			if ( _instance == null )
			{
				_instance = FindObjectOfType<CandyFlossMaker> ();
			}
			return _instance;
		}
	}
	private void Awake () {
		// Only the first instance registers; a later one leaves the existing reference in place.
		if (_instance == null) {
			_instance = this;
		}
	}
	public static string[] cwafflesOverM_PlateSpriteName = new string[]{ "WaffleOnMachineandPlate_0", "WaffleOnMachineandPlate_1", "WaffleOnMachineandPlate_2", "WaffleOnMachineandPlate_3" };

	public GameObject candyFlossConeparent;
	public GameObject candyFlossMakerBase;
	public GameObject[] candyFlossCone;

	public ParticleSystem fryerParticle;

	public GameObject candyFlossRedLight;
	public GameObject candyFlossGreenLight;

	[HideInInspector]
	public ParticleSystem readyParticle;
	public AppetizerApplianceLightPos[] candyFlossLightPos;

	private bool canStartCandyFloss = true;
	void Start ()
	{
		candyFlossRedLight.SetActive (false);
		candyFlossGreenLight.SetActive (true);
		SetFryerOnOffLight ();
	}

	public void StartNow ()
	{  
		 
		// Slot 1 of the current city's appliance upgrades holds this maker's capacity, preparation
		// time and level.
		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1];
		int capacity = au.capacity[au.upgradeLevel];

		// Both flags must be set. The external flag is consumed here, so another start needs it
		// set to true again.
		if (canStartCandyFloss && IcecreamKitchenManager.startCandyFlossMaker == true)
		{
			if(!Global.isAutoCookerEnabledForIceCream)
			{
				SoundManager.instance.PlaySFX (SoundState.SFX_CANDYFLOSS_MAKER_TAP);
			}
			IcecreamKitchenManager.startCandyFlossMaker = false;
			ApplianceUpgrade au2 = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1];
			int upgradelevel = au2.upgradeLevel;
			SoundManager.instance.PlaySFX (SoundState.SFX_WAFFLE_CLOSE);
			GetComponent<Animator> ().enabled = true;
			StartCoroutine (PrepareCandyFloss ());
		}
	}
    
	// ON/OFF RENDERER LIGHT ACCORDING TO ON/OFF STATE
	private void SetFryerOnOffLight()
	{
		bool isRedLight = false;
        // The light reads the particle object's active state, so this must run after the particle
        // is toggled, as PrepareCandyFloss does.
        if (fryerParticle.gameObject.activeSelf)
        {
			isRedLight = true;
		}
		if (isRedLight)
        {
			candyFlossRedLight.SetActive (true);
			candyFlossGreenLight.SetActive (false);
		}
		else {
			candyFlossRedLight.SetActive (false);
			candyFlossGreenLight.SetActive (true);
		}
        ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1];
        int upgradelevel = au.upgradeLevel;
        candyFlossRedLight.transform.localPosition = Vector3.zero;
        candyFlossGreenLight.transform.localPosition = Vector3.zero;
        if (Global.isAutoCookerEnabledForIceCream)
        {
            
            // Index 4 of candyFlossLightPos is the auto-cooker layout. Otherwise the upgrade level
            // picks the entry, so the array must reach index 4 and every level in use.
            candyFlossRedLight.transform.localPosition = candyFlossLightPos[4].redLight.localPosition;
            candyFlossGreenLight.transform.localPosition = candyFlossLightPos[4].greenLight.localPosition;
        }
        else
        {
           
            candyFlossRedLight.transform.localPosition = candyFlossLightPos[upgradelevel].redLight.localPosition;
            candyFlossGreenLight.transform.localPosition = candyFlossLightPos[upgradelevel].greenLight.localPosition;
        }

	}
	IEnumerator StopReadyParticle ()
	{
		yield return new WaitForSeconds (1f);
		readyParticle.Stop ();
		readyParticle.gameObject.SetActive (false);
	}
	IEnumerator PrepareCandyFloss ()
	{         
		canStartCandyFloss = false;
		fryerParticle.gameObject.SetActive (true);
		fryerParticle.Play ();
		SetFryerOnOffLight(); //ON ON LIGHT RENDERER
		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1];
		int capacity = 0;

        // Auto-cooker gives 3 cones after 3s. Otherwise both values are read at the current
        // upgrade level, e.g. capacity[2] and preprationTime[2] at level 2.
        if (Global.isAutoCookerEnabledForIceCream)
        {
            capacity = 3;
        }
        else
        {
            capacity = au.capacity[au.upgradeLevel];
        }
        
		if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX (SoundState.SFX_CANDYFLOSS_MAKING); 
		}
		float fryTime = 0f;
        if (Global.isAutoCookerEnabledForIceCream)
        {
            fryTime = 3f;
        }
        else
        {
            fryTime = au.preprationTime[au.upgradeLevel];
        }
        yield return new WaitForSeconds (fryTime); 

		// During first-time onboarding, finishing a batch moves the guide from waiting to tapping
		// the floss.
		if (!Global.IsLevel1_IceCreamStreetOnboardinDone && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WaitForCandyFloss)
        {
			OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.WaitForCandyFloss);
			OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.TapOnCandyFlossWafer);
		}

		if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX (SoundState.SFX_ITEM_READY);
		}

		// Short pause after the ready sound before the cones appear.
		yield return new WaitForSeconds(0.35f);
			
		fryerParticle.Stop ();
		fryerParticle.gameObject.SetActive (false);
		SetFryerOnOffLight(); //ON/OFF LIGHT RENDERER
		GetComponent<Animator> ().enabled = false;
		int activechild = 0;
		IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [0];
		// Only inactive cones are filled, in array order, so served cones free their slots. With
		// capacity 2 and cone 0 still out, cones 1 and 2 are filled. If fewer slots are empty,
		// only those are filled.
		for (int i = 0; i < candyFlossCone.Length; i++)
		{
			if (!candyFlossCone [i].activeSelf)
            {
                
                candyFlossCone [i].SetActive (true);
				candyFlossCone [i].GetComponent<SpriteRenderer> ().enabled = true;
				// The sprite and price follow the level of ingredient upgrade slot 0. ID 66 also
				// indexes the XP table.
				candyFlossCone[i].GetComponent<SpriteRenderer> ().sprite = IcecreamKitchenManager.instance.candyFlossConeSprite[UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [0].upgradeLevel];
                candyFlossCone[i].GetComponent<IngredientDetails>().ID = 66;
                candyFlossCone[i].GetComponent<IngredientDetails>().price = iu.price[iu.upgradeLevel];
                candyFlossCone[i].GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[66];
                candyFlossCone [i].transform.GetChild (0).GetComponent<BoxCollider>().enabled = true;
				activechild++;
               
                if (activechild == capacity)
                {
					break;
				}
			}
		}
		// Re-enabled only after the cones are placed, so a tap during preparation does nothing.
		canStartCandyFloss = true;
	}

	public void Reset (string selectedObjectName)
	{
		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1];
		IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [0];
		int id = 0;
		int capacity = au.capacity[au.upgradeLevel];
		if (au != null) {

			// Checks run in order 0, 1, 2, so a name containing several digits matches the first.
			// A name with none leaves id at 0.
			if (selectedObjectName.Contains ("0"))
			{
				id = 0;
			}
			else if (selectedObjectName.Contains ("1"))
			{
				id = 1;
			}
			else if (selectedObjectName.Contains ("2"))
			{
				id = 2;
			}                            
		}
	}
}
