/*
 * Runs the crumpet pan. A tap shows raw batter, lights red for the upgrade's preparation time,
 * then clears the batter and activates empty crumpet slots up to capacity as prepared products.
 * Each new crumpet is reported to the daily quests. canStartCrumpetPan blocks overlapping runs.
 * Appliance upgrade slot 7 supplies capacity, time and level; product upgrade slot 1 supplies the
 * crumpet sprite and price.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CrumpetPanmaker : MonoBehaviour
{
	private static CrumpetPanmaker _instance;
	/// <summary>
	/// Falls back to a scene search when Awake has not yet run or the stored instance was
	/// destroyed.
	/// </summary>
	public static CrumpetPanmaker instance {
		get{
			if ( _instance == null )
			{
				_instance = FindObjectOfType<CrumpetPanmaker> ();
			}
			return _instance;
		}
	}
	private void Awake () {
		if (_instance == null) {
			_instance = this;
		}
	}

	public GameObject[] crumpetBatterRaw;
	public GameObject crumpetPan;
	public GameObject[] crumpet;

	public Sprite[] crumpetPanSprite;
	public Sprite[] crumpetSprite;

	public static string[] crumpetPanSpriteName = new string[]{"CrumpetPan_0","CrumpetPan_0","CrumpetPan_1","CrumpetPan_2", };
	public static string[] crumpetSpriteName = new string[]{"Crumpet_0","Crumpet_1","Crumpet_2","Crumpet_3"};

	public GameObject RedLight;
	public GameObject GreenLight;
	[HideInInspector]
	public ParticleSystem readyParticle;
	private bool canStartCrumpetPan = true;
	void Start ()
	{
		RedLight.SetActive (false);
		GreenLight.SetActive (true);
		SetFryerOnOffLight (false);
		ChangeSpriteAcordingToUpgrade ();
	}
	public void ChangeSpriteAcordingToUpgrade()
	{
		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [7];
		int capacity = au.capacity[au.upgradeLevel];

		// The pan sprite is indexed by capacity, not level, so crumpetPanSprite needs an entry at
		// every capacity value.
		crumpetPan.GetComponent<SpriteRenderer> ().sprite = crumpetPanSprite[capacity];
		for (int i = 0; i < crumpet.Length; i++) 
		{
			crumpet [i].GetComponent<SpriteRenderer> ().sprite = crumpetPanSprite[au.upgradeLevel];
		}
		// Hides leftover batter so the pan shows empty after an upgrade changes the sprites.
		for (int i = 0; i < crumpetBatterRaw.Length; i++) 
		{
			if (crumpetBatterRaw [i].activeSelf) {
				crumpetBatterRaw [i].SetActive (false);
			}
		}
	}

	public void StartNow ()
	{
		if (canStartCrumpetPan)
		{
			canStartCrumpetPan = false;
			ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [7];
			int capacity = au.capacity[au.upgradeLevel];
			// Only the batter object at capacity − 1 is shown. Capacity must therefore be at least
			// 1 and within crumpetBatterRaw; capacity 3 shows crumpetBatterRaw[2].
			crumpetBatterRaw [capacity - 1].SetActive (true);
			SoundManager.instance.PlaySFX (SoundState.SFX_CANDYFLOSS_MAKER_TAP);
			StartCoroutine (PrepareCrumpetPan ());
		}
	}

	// ON/OFF RENDERER LIGHT ACCORDING TO ON/OFF STATE
	private void SetFryerOnOffLight(bool isfrying)
	{
		bool isRedLight=false;

		// Red means cooking and green means idle.
		if (isfrying) {
			RedLight.SetActive (true);
			GreenLight.SetActive (false);
		}
		else {
			RedLight.SetActive (false);
			GreenLight.SetActive (true);
		}

	}

	IEnumerator StopReadyParticle ()
	{
		yield return new WaitForSeconds (1f);
		readyParticle.Stop ();
		readyParticle.gameObject.SetActive (false);
	}

	IEnumerator PrepareCrumpetPan ()
	{
		SetFryerOnOffLight (true);
		canStartCrumpetPan = false;
		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [7];
		int capacity = au.capacity[au.upgradeLevel];
		if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX (SoundState.SFX_CANDYFLOSS_MAKING); 
		}
		float fryTime=0f;
		fryTime = au.preprationTime [au.upgradeLevel];
	
		yield return new WaitForSeconds (fryTime); 

		if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX (SoundState.SFX_ITEM_READY);

		}
		yield return new WaitForSeconds(0.35f);
		// Hides every batter object, whichever one StartNow showed.
		for (int i = 0; i < crumpetBatterRaw.Length; i++) 
		{
			if (crumpetBatterRaw [i].activeSelf) 
			{
				crumpetBatterRaw [i].SetActive (false);
			}
		}
		SetFryerOnOffLight (false); 

		ProductUpgrade pu = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [1];
		int activechild = 0;

		// Fills inactive slots in array order up to capacity. With capacity 2 and crumpet[0] still
		// out, crumpet[1] and crumpet[2] are filled.
		for (int i = 0; i < crumpet.Length; i++)
		{
			if (!crumpet [i].activeSelf)
			{
                crumpet[i].SetActive (true);
				crumpet [i].GetComponent<SpriteRenderer> ().enabled = true;
				crumpet [i].GetComponent<SpriteRenderer> ().sprite = crumpetSprite [pu.upgradeLevel];
				crumpet [i].GetComponent<ProductDetails> ().ID = 547;
				crumpet [i].GetComponent<ProductDetails> ().price = pu.price [pu.upgradeLevel];
				crumpet [i].GetComponent<ProductDetails> ().XP = Products.CrumpetXP;
				crumpet [i].GetComponent<ProductDetails> ().isPreparedItem = true;
				crumpet [i].GetComponent<BoxCollider> ().enabled = true;

                // Each crumpet counts as one Cook event when it is made, not when it is served.
                DailyQuestManager.OnEventForQuest(crumpet[i].GetComponent<ProductDetails>(), e_Quest_Type.Cook);
  				activechild++;
                
                if (activechild == capacity)
                {
					break;
				}
			}
		}
		// Reopened only after output is placed, so taps during cooking are ignored.
		canStartCrumpetPan = true;
	}
   
	public void Reset (string selectedObjectName)
	{
	}
  
}
