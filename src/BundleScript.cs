/*
 * Fills a static name-to-sprite table from the inspector-assigned seasonalEventSprites, then walks
 * several popup and button prefabs and swaps in the matching sprite for each Image whose
 * SpriteBundle names an entry in that table. Start calls SeasonalAssetsDownload, which starts the
 * work only while the seasonal event runs or its announcement timer may show. Two chained
 * coroutines each wait for end of frame before the table is filled and the prefabs are patched.
 * Each prefab is patched only when assigned, and some only when further event flags agree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AnnouncementPopUpObjects
{
    public Text comingSoonText;
    public Text announcementText1;
    public Text announcementText2;
    public GameObject pumpkinIcon;
    public GameObject AnnouncementButton;
}
public class BundleScript : MonoBehaviour {
	public GameObject AccouncementButtonPrefab;
	public GameObject cityEventFestivalPrefab;
	public GameObject cityEventLevelSelectionPrefab;
	public GameObject curseHasBeenLiftedPrefab;
	public GameObject halloweenStreetPopupPrefab;
	public GameObject tillNextTimePopupPrefab;
	public GameObject commingSoonPopupPrefab;
	public GameObject HalloweenStatsScreenPrefab;
	public Sprite[] seasonalEventSprites;

	/// <summary>
	/// Persisted through PlayerPrefsX under the key "IsDownloaded"; reads false when nothing has
	/// been stored yet.
	/// </summary>
	public static bool IsDownloaded
	{
		set
		{
			PlayerPrefsX.SetBool ("IsDownloaded", value);
		}
		get
		{
			return PlayerPrefsX.GetBool ("IsDownloaded", false);
		}
	}

	/// <summary>
	/// Keyed by Sprite.name and static, so entries outlive this component and are shared by every
	/// BundleScript.
	/// </summary>
	public static Dictionary<string,Sprite> spriteDictForEvent=new Dictionary<string, Sprite>(); 

	public static BundleScript _instance;
	/// <summary>
	/// Returns the cached component, or searches the scene when none is cached; returns null if the
	/// scene has no BundleScript.
	/// </summary>
	public static BundleScript instance
	{
		get {
			if (_instance == null)
				_instance = GameObject.FindObjectOfType<BundleScript> ();
			return _instance; 
		}
	}

	void Start () {
            SeasonalAssetsDownload();
	}

    public void SeasonalAssetsDownload()
    {
            // If neither flag holds, no coroutine starts and the prefabs keep their current
            // sprites.
            if (SeasonalEventManager.isSeasonalEventRunning || SeasonalEventManager.instance.canShowAnnouncementTimerForSeasonalEvent)
            {
                StartCoroutine(GetBundle());
            }
    }

	private IEnumerator GetBundle()
	{
		// Waits one frame end, then hands off to AssignSprites, which waits again before doing any
		// work.
		yield return new WaitForEndOfFrame ();
        StartCoroutine (AssignSprites ());

	}
	private IEnumerator AssignSprites()
	{
		yield return new WaitForEndOfFrame ();

		// A name already in the table is skipped, so with two sprites both named "X" the first in
		// the array wins, and sprites added on an earlier run stay in place.
		for (int i = 0; i < seasonalEventSprites.Length; i++)
		{
			if (!spriteDictForEvent.ContainsKey(seasonalEventSprites[i].name))
			{
                spriteDictForEvent.Add(seasonalEventSprites[i].name,seasonalEventSprites[i]);
			}
		}
        
        
        // The stats screen is patched only when IsSeasonalEventClicked equals 1 and the event is
        // running.
        if (HalloweenStatsScreenPrefab != null && SeasonalEventManager.IsSeasonalEventClicked == 1 && SeasonalEventManager.isSeasonalEventRunning) {
            // Passing true includes inactive children, so parts of the prefab that are hidden when
            // this runs are patched too.
            var spriteBundleArray = HalloweenStatsScreenPrefab.GetComponentsInChildren<SpriteBundle>(true);
            var _images = new Image[spriteBundleArray.Length];
            for (int i = 0; i < _images.Length; i++)
            {
                _images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
                // A spriteName with no entry in the table leaves that Image's sprite unchanged.
                if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
                {
                    _images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
                }
            }
        }
        if (AccouncementButtonPrefab != null && SeasonalEventManager.instance.canShowAnnouncementTimerForSeasonalEvent) {
            // Hides the first grandchild before patching, so the prefab must have a first child
            // that itself has a child, or GetChild throws.
            AccouncementButtonPrefab.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            var spriteBundleArray = AccouncementButtonPrefab.GetComponentsInChildren<SpriteBundle>(true);
            var _images = new Image[spriteBundleArray.Length];
            for (int i = 0; i < _images.Length; i++)
            {
                _images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
                if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
                {
                    _images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
                }
            }
        }
        
		if(cityEventFestivalPrefab!=null&& SeasonalEventManager.isSeasonalEventRunning)
		{
            // The festival prefab is patched when the event does not conflict with a challenge, or
            // when cityIDForEnableChallenge is -1, even if it does conflict.
            if (!SeasonalEventManager.isConflictsWithChallenge || Global.cityIDForEnableChallenge == -1)
            {
                var spriteBundleArray = cityEventFestivalPrefab.GetComponentsInChildren<SpriteBundle>(true);
                var _images = new Image[spriteBundleArray.Length];
                for (int i = 0; i < _images.Length; i++)
                {
                    _images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
                    if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
                    {
                        _images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
                    }
                }
            }
		}
        // The level selection prefab, like the stats screen, needs both the running event and a
        // clicked flag equal to 1.
        if(cityEventLevelSelectionPrefab!=null&& SeasonalEventManager.isSeasonalEventRunning&&SeasonalEventManager.IsSeasonalEventClicked==1)
        {
            var spriteBundleArray = cityEventLevelSelectionPrefab.GetComponentsInChildren<SpriteBundle>(true);
            var _images = new Image[spriteBundleArray.Length];
            for (int i = 0; i < _images.Length; i++)
            {
                _images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
                if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
                {
                    _images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
                }
            }
        }
		// The curse-lifted prefab is patched whenever it is assigned, with no event flags checked.
		if (curseHasBeenLiftedPrefab != null)
		{
			var spriteBundleArray = curseHasBeenLiftedPrefab.GetComponentsInChildren<SpriteBundle>(true);
			var _images = new Image[spriteBundleArray.Length];
			for (int i = 0; i < _images.Length; i++)
			{
				_images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
				if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
				{
					_images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
				}
			}
		}
		// The street popup needs only the running event, not the clicked flag.
		if (halloweenStreetPopupPrefab != null&& SeasonalEventManager.isSeasonalEventRunning)
		{
			var spriteBundleArray = halloweenStreetPopupPrefab.GetComponentsInChildren<SpriteBundle>(true);
			var _images = new Image[spriteBundleArray.Length];
			for (int i = 0; i < _images.Length; i++)
			{
				_images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
				if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
				{
					_images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
				}
			}
		}
		// The till-next-time and coming-soon prefabs are patched whenever assigned, with no event
		// checks.
		if (tillNextTimePopupPrefab != null)
		{
			var spriteBundleArray = tillNextTimePopupPrefab.GetComponentsInChildren<SpriteBundle>(true);
			var _images = new Image[spriteBundleArray.Length];
			for (int i = 0; i < _images.Length; i++)
			{
				_images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
				if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
				{
					_images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
				}
			}
		}
		if (commingSoonPopupPrefab != null)
		{
			var spriteBundleArray = commingSoonPopupPrefab.GetComponentsInChildren<SpriteBundle>(true);
			var _images = new Image[spriteBundleArray.Length];
			for (int i = 0; i < _images.Length; i++)
			{
				_images[i] = spriteBundleArray[i].gameObject.GetComponent<Image>();
				if (spriteDictForEvent.ContainsKey(spriteBundleArray[i].spriteName))
				{
					_images[i].sprite = spriteDictForEvent[spriteBundleArray[i].spriteName];
				}
			}
		}
	}

}
