/*
 * Downloads, caches and loads one asset bundle per city slot (24 slots), pulls the bundle's
 * sprites out by name and puts them onto the Image and SpriteRenderer components of that city's
 * prefabs. LoadCityImages either starts a download through StartLoadingBundle, which runs
 * LoadBundle, or goes straight to ShowImage when the bundle is already in memory. LoadBundle saves
 * the bundle to a file under persistentDataPath and loads it from bytes, then ShowImage fills
 * spriteAsset and spriteDict and ChangeSprite applies them. Static arrays indexed by city slot
 * hold this state. Installed bundle versions are kept in PlayerPrefs and compared with
 * Global.bundleVersion, so CheckDownloading can restart outdated downloads while Update drives the
 * overall progress bar.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Collections;


public class Game : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to run Awake, or found lazily by the instance getter.
	/// </summary>
	private static Game _instance;
	/// <summary>
	/// Bundle loaded for each city slot, or null until LoadBundle loads it; LoadCityImages checks
	/// for null to choose between downloading and showing.
	/// </summary>
	public static AssetBundle[] myBundle = new AssetBundle[24];
	/// <summary>
	/// Set by ShowImage once a slot's sprites have been extracted, so later ShowImage calls skip
	/// straight to ChangeSprite.
	/// </summary>
	public static bool[] isLoaded = new bool[24];
	public static List<SpriteAsset>[] spriteAsset = new List<SpriteAsset>[24];
	/// <summary>
	/// Sprites keyed by sprite name for each slot; ChangeSprite looks up SpriteBundle.spriteName
	/// here, and the first sprite added under a name keeps that key.
	/// </summary>
	public static Dictionary<string, Sprite>[] spriteDict = new Dictionary<string, Sprite>[24];

	private static float[] downloadProgress = new float[24];
	/// <summary>
	/// Set true when a city that is not downloaded is requested while offline; cleared once a
	/// bundle finishes loading.
	/// </summary>
	public static bool makeReturn = false;
	/// <summary>
	/// Download URL per slot; LoadBundle trims whitespace before use.
	/// </summary>
	public string[] bundleURL;
	/// <summary>
	/// Raised at the start of LoadCityImages and lowered only when LoadBundle has a loaded bundle.
	/// </summary>
	public static bool isLoadCityImagesRunning = false;

	[SerializeField]
	public GameObject[] gameplayPrefab;
	[SerializeField]
	public GameObject[] exteriorPrefab;
	[SerializeField]
	public Image progressBar;
	public Text progressText;
	/// <summary>
	/// Overall bar for all outdated bundles, filled by CalculateDownloadProgress.
	/// </summary>
	public Image progressBarAllPatchDownloads;
	public Text progressTextAllPatchDownloads;

	/// <summary>
	/// Last slot passed to LoadBundle; OnApplicationFocus restarts this slot's download.
	/// </summary>
	private int currentIndex;
	/// <summary>
	/// Guard set at the start of LoadBundle and cleared only by StopLoadingBundle, so
	/// StartLoadingBundle never runs two downloads for one slot at once.
	/// </summary>
	public static bool[] isCoroutineRunning = new bool[24];

	/// <summary>
	/// Enumerator of each slot's LoadBundle run, kept so StopLoadingBundle can stop it.
	/// </summary>
	private IEnumerator[] coroutine = new IEnumerator[24];

	/// <summary>
	/// Local bundle file path per slot, empty until LoadBundle fills it in; StopLoadingBundle
	/// deletes the file at this path.
	/// </summary>
	private string[] filePath = new string[]{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	/// <summary>
	/// File names under persistentDataPath; slot i maps to the entry i, e.g. slot 0 to
	/// "assetCity1".
	/// </summary>
	public string[] bundleFileName = new string[]{
		"assetCity1",
		"assetCity2",
		"assetCity3",
		"assetCity4",
		"assetCity5",
		"assetCity6",
		"assetCity7",
		"assetCity8",
		"assetCity9",
		"assetCity10",
		"assetCity11",
		"assetCity12",
		"assetCity13",
		"assetCity14",
		"assetCity15",
		"assetCity16",
		"assetCity17",
		"assetCity18",
		"assetCity19",
		"assetCity20",
		"assetCity21",
		"assetCity22",
		"assetCity23",
		"assetCity24"
	};

	/// <summary>
	/// ChangeSprite keeps looping while this is true; LoadCityImages raises it and ChangeSprite
	/// lowers it after one pass.
	/// </summary>
	public bool changeSprite = true;

	/// <summary>
	/// Used to get Unique instance of the class.
	/// </summary>
	public static Game instance {
		get {
			// Covers calls that arrive before Awake has run.
			if (_instance == null)
				_instance = FindObjectOfType<Game>();
			return _instance;
		}
	}

	void Awake ()
	{
		// The first instance to wake becomes the singleton; later instances leave it unchanged.
		if (_instance == null)
			_instance = this;
		// The arrays are static and outlive this object, so only null slots are created and
		// sprites already extracted are kept.
		for(int i = 0; i < spriteAsset.Length; i++) {
			if(spriteAsset[i] == null) {
				spriteAsset[i] = new List<SpriteAsset>(); 
			}
		}

		for(int i = 0; i < spriteDict.Length; i++) {
			if(spriteDict[i] == null) {
				spriteDict[i] = new Dictionary<string, Sprite>(); 
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Coroutine run when a city is picked. For a slot with no bundle in memory and a city not
	/// downloaded, it shows the no-internet popup while offline and waits for a connection, then
	/// switches to the online download popup and starts the download. A bundle already in memory
	/// goes straight to ShowImage. StartLoadingBundle returns at once, so the header text set at
	/// the end appears while the download is still running.
	/// </summary>
	public IEnumerator LoadCityImages(int index)
	{
		changeSprite = true;
		isLoadCityImagesRunning = true;
		if(myBundle[index] == null) {
			if(!Global.citiesDownloaded[index])
			{
				// Offline and not downloaded: shows the download popup over the city map in its
				// no-internet form.
				if (!MenuSystem.CheckInternetConnection()) {

					CitySelectionState.instance.downloadCityPopup.transform.parent.gameObject.SetActive (true);
					CitySelectionState.instance.downloadCityPopup.SetActive (true);
					CitySelectionState.instance.CityMapScreenCanvas.transform.parent.gameObject.SetActive (false);
					CitySelectionState.instance.CityMapScreenCanvas.SetActive (false);
					CitySelectionState.instance.OnDownloadCityLoadCityName ();

					CitySelectionState.instance.noInternetDownloadCityPopup.SetActive (true);
					CitySelectionState.instance.internetDownloadCityPopup.SetActive (false);
					makeReturn = true;
				}
				// Polled each frame; when already online it finishes on the first check.
				yield return new WaitUntil(() => {
					bool connectionStatus = true;
					return MenuSystem.CheckInternetConnection() == connectionStatus;
				});
			}
			else
			{
				// A downloaded city only waits one frame before loading from its local file.
				yield return 0;
			}
			// Reached only once a connection exists for a city not downloaded, so the popup
			// switches to its online variant.
			if (!Global.citiesDownloaded [index]) {
				CitySelectionState.instance.downloadCityPopup.transform.parent.gameObject.SetActive (true);
				CitySelectionState.instance.downloadCityPopup.SetActive (true);
				CitySelectionState.instance.CityMapScreenCanvas.transform.parent.gameObject.SetActive (false);
				CitySelectionState.instance.CityMapScreenCanvas.SetActive (false);
				CitySelectionState.instance.OnDownloadCityLoadCityName ();

				CitySelectionState.instance.noInternetDownloadCityPopup.SetActive (false);
				CitySelectionState.instance.internetDownloadCityPopup.SetActive (true);
			}

			// Downloaded cities load from disk with no connection needed.
			if (Global.citiesDownloaded [index] || MenuSystem.CheckInternetConnection()) {
				StartLoadingBundle (index);
			}
		}
		else
		{
			// Bundle already in memory: no download, only sprite extraction and assignment.
			StartCoroutine(ShowImage(index));
		}
		// Each case picks a localization key for the slot. Arabic text goes through
		// ArabicFixer.Fix, and a left-aligned header is flipped to right-aligned; e.g. slot 2 uses
		// "texMexStreet". Slot 6 has no case, so the header keeps its previous text.
		if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState) {
			switch (index) {

			case 0:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pastaStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("pastaStreet");
				}
				break;

			case 1:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pizzaStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("pizzaStreet");
				}
				break;

			case 2:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("texMexStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("texMexStreet");
				}
				break;

			case 3:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bakerStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("bakerStreet");
				}
				break;

			case 4:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("sandwichStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("sandwichStreet");
				}
				break;

			case 5:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("orientalStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("orientalStreet");
				}
				break;

				//index 6 unused

			case 7:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("breakfastStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("breakfastStreet");
				}
				break;

			case 8:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("waffleStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("waffleStreet");
				}
				break;

			case 9:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("icecreamStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("icecreamStreet");
				}
				break;

			case 10:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bubbleteaStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("bubbleteaStreet");
				}
				break;

			case 11:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("fishAndChipsStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("fishAndChipsStreet");
				}
				break;

			case 12:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bratwurststreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("bratwurststreet");
				}
				break;

			case 13:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("tapasStreet");
				}
				break;

			case 14:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("spaceStreet"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("spaceStreet");
				}
				break;

			// From slot 15 on, the key is "city" + (slot + 1) + "Street", e.g. slot 15 uses
			// "city16Street".
			case 15:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city16Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city16Street");
				}
				break;

			case 16:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city17Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city17Street");
				}
				break;
			case 17:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city18Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city18Street");
				}
				break;

			case 18:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city19Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city19Street");
				}
				break;

			case 19:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city20Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city20Street");
				}
				break;

			case 20:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city21Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city21Street");
				}
				break;

			case 21:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city22Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city22Street");
				}
				break;

			case 22:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city23Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city23Street");
				}
				break;

			case 23:
				if (Global.oldLanguageSelected == "Arabic") {
					CitySelectionState.instance.downloadPopupHeader.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("city24Street"), false, false);
					if (CitySelectionState.instance.downloadPopupHeader.alignment == TextAnchor.MiddleLeft) {
						CitySelectionState.instance.downloadPopupHeader.alignment = TextAnchor.MiddleRight;
					}
				}
				else 
				{
					CitySelectionState.instance.downloadPopupHeader.text = Localization.Get ("city24Street");
				}
				break;

			}
		}
	}

	/// <summary>
	/// Reads each installed version from PlayerPrefs key "bundleVersion" + slot, defaulting to 0;
	/// only the first bundleVersion.Length slots are tracked.
	/// </summary>
	private static void LoadBundleVersions()
	{
		for (int i = 0; i < bundleVersion.Length; i++) {
			bundleVersion [i] = PlayerPrefs.GetInt ("bundleVersion" + i, 0);
		}
	}
	/// <summary>
	/// Writes the current Global.bundleVersion values as installed and reloads them, after which
	/// GetNumberOfBundlesToBeUpdated finds no mismatch until Global.bundleVersion changes.
	/// </summary>
	public static void SaveBundleVersionAfterReset()
	{
		for (int i = 0; i < bundleVersion.Length; i++) {
			PlayerPrefs.SetInt ("bundleVersion" + i, Global.bundleVersion [i]);
		}
		LoadBundleVersions ();
	}
	/// <summary>
	/// Persists one slot's installed version after a successful download.
	/// </summary>
	private void SaveBundleVersions(int index)
	{
		PlayerPrefs.SetInt ("bundleVersion" + index, bundleVersion [index]);
	}

	/// <summary>
	/// Installed version per slot, as stored in PlayerPrefs; it has 15 entries, so version checks
	/// cover slots 0 to 14.
	/// </summary>
	public static int[] bundleVersion = new int[15];
	/// <summary>
	/// Pending download count; in this class it is only decremented, on each successful download,
	/// and DisableLoadingBG waits for it to reach zero.
	/// </summary>
	public static int downloadCounter = 0;

	/// <summary>
	/// Download-or-load coroutine for one slot. A local file is loaded directly; otherwise the
	/// bundle is fetched with WWW while progress is shown, saved to the file, and loaded from its
	/// bytes. On success the city is marked downloaded and saved, and sprite extraction starts.
	/// </summary>
	public IEnumerator LoadBundle(int index)
	{
		currentIndex = index;
		isCoroutineRunning[index] = true;
		// Refreshes installed versions from PlayerPrefs so the version comparison after download
		// uses stored values.
		LoadBundleVersions();

		filePath[index] = Path.Combine(Application.persistentDataPath, bundleFileName[index]);

		// A leftover file for a city not yet marked downloaded is deleted so it is fetched again
		// rather than loaded.
		if ((int)downloadProgress[index] != 100 && !Global.citiesDownloaded[index] && File.Exists(filePath[index])) {
			File.Delete (filePath [index]);
		}
		if (!File.Exists(filePath[index]))
		{
				WWW www = new WWW(bundleURL[index].Trim());
				// Polls once per frame until the request completes.
				while(!www.isDone)
				{
					// Example: progress 0.437 fills the bar to 0.437 and shows the "progress" text
					// followed by "- 43%", since (int)(0.437 * 100) is 43.
					if(progressBar != null && MenuSystem.CheckInternetConnection())
					{
						progressBar.fillAmount = www.progress;
						downloadProgress[index] = www.progress;
						if (Global.oldLanguageSelected == "Arabic") {
							progressText.text = ArabicSupport.ArabicFixer.Fix (string.Format (Localization.Get("progress")+"- {0}%", (int)(progressBar.fillAmount * 100)), false, false);
							if (progressText.alignment == TextAnchor.MiddleLeft) {
								progressText.alignment = TextAnchor.MiddleRight;
							}
						}
						else 
						{
							progressText.text = string.Format (Localization.Get("progress")+"- {0}%", (int)(progressBar.fillAmount * 100));
						}
					}
					else {
						// Offline during a first download: shows the no-internet popup and keeps
						// waiting on the request.
						if(!Global.citiesDownloaded [index]) {
						CitySelectionState.instance.downloadCityPopup.transform.parent.gameObject.SetActive (true);
						CitySelectionState.instance.downloadCityPopup.SetActive (true);
						CitySelectionState.instance.CityMapScreenCanvas.transform.parent.gameObject.SetActive (false);
						CitySelectionState.instance.CityMapScreenCanvas.SetActive (false);
						CitySelectionState.instance.noInternetDownloadCityPopup.SetActive (true);
						CitySelectionState.instance.internetDownloadCityPopup.SetActive (false);
						} else {
							
						// Offline during an update of a downloaded city: shows the main-menu
						// no-internet screen, and StopLoadingBundle deletes the file and stops
						// this slot's stored coroutine.
						MainMenuState.instance.assetDownloadingScreen.transform.parent.gameObject.SetActive(true);
						MainMenuState.instance.assetDownloadingScreen.SetActive(true);
						MainMenuState.instance.CityMapCanvas.transform.parent.gameObject.SetActive(false);
						MainMenuState.instance.CityMapCanvas.SetActive(false);
						MainMenuState.instance.assetDownloadingScreenWithInternet.SetActive(false);
						MainMenuState.instance.assetDownloadingScreenNoInternet.SetActive(true);
							
						StopLoadingBundle (index);

						}

					}
					yield return null;
				}

				// On a failed request, the no-internet screens are shown when offline; then the
				// slot is stopped, which clears its running flag so StartLoadingBundle can begin a
				// fresh LoadBundle.
				if(!string.IsNullOrEmpty(www.error))
				{
					if (!MenuSystem.CheckInternetConnection ()) {
					if (!Global.citiesDownloaded [index]) {
						CitySelectionState.instance.downloadCityPopup.transform.parent.gameObject.SetActive (true);
						CitySelectionState.instance.downloadCityPopup.SetActive (true);
						CitySelectionState.instance.CityMapScreenCanvas.transform.parent.gameObject.SetActive (false);
						CitySelectionState.instance.CityMapScreenCanvas.SetActive (false);
						CitySelectionState.instance.noInternetDownloadCityPopup.SetActive (true);
						CitySelectionState.instance.OnDownloadCityLoadCityName ();
						CitySelectionState.instance.internetDownloadCityPopup.SetActive (false);
					} else {
						
						MainMenuState.instance.assetDownloadingScreen.transform.parent.gameObject.SetActive(true);
						MainMenuState.instance.assetDownloadingScreen.SetActive(true);
						MainMenuState.instance.CityMapCanvas.transform.parent.gameObject.SetActive(false);
						MainMenuState.instance.CityMapCanvas.SetActive(false);
						MainMenuState.instance.assetDownloadingScreenWithInternet.SetActive(false);
						MainMenuState.instance.assetDownloadingScreenNoInternet.SetActive(true);
						StopLoadingBundle (index);

					}
				}
				StopLoadingBundle (index);
					StartLoadingBundle(index);
				}
				else
				{
					// Success: counts one pending download as done and records the new version, if
					// the slot is tracked.
					downloadCounter--;
					// The index check is needed because bundleVersion has fewer slots than the
					// bundle arrays.
					if(index < bundleVersion.Length && bundleVersion[index] != Global.bundleVersion[index]) {

						bundleVersion[index] = Global.bundleVersion[index];
						SaveBundleVersions(index);

					}
					// Appends the slot followed by a comma, e.g. after slots 3 and 7 the list is
					// "3,7,"; CheckDownloading later resets those slots' progress.
					successfullyDownloadedBundleIDOnUpdate = successfullyDownloadedBundleIDOnUpdate + index+",";
					if (CitySelectionState.instance.downloadCityPopup.activeSelf) {
						CitySelectionState.instance.noInternetDownloadCityPopup.SetActive (false);
						CitySelectionState.instance.internetDownloadCityPopup.SetActive (true);
					}
				}
				// The downloaded bytes are written to disk first, then read back from the file to
				// create the bundle.
				if(www.bytes != null)
				{
					byte[] results = www.bytes;
					File.WriteAllBytes(filePath[index], results);
					if(File.Exists(filePath[index]))
					{
						byte[] assetData = File.ReadAllBytes(filePath[index]);
						myBundle[index] = AssetBundle.LoadFromMemory(assetData);
					}
				}
		}
		else
		{
			// File already on disk: loads it without a network request.
			byte[] assetData = File.ReadAllBytes(filePath[index]);
			myBundle[index] = AssetBundle.LoadFromMemory(assetData);
		}
	
	// A null bundle here leaves the city state and flags unchanged.
	if (myBundle [index] != null) {
			isLoadCityImagesRunning = false;
			Global.citiesDownloaded [index] = true;
			makeReturn = false;
			Global.SaveCityDetails ();
			StartCoroutine (ShowImage (index));
		}
	}

	/// <summary>
	/// Waits until the slot's bundle exists, loads every Sprite in it asynchronously, and adds each
	/// to spriteAsset and, by name, to spriteDict. It skips entries already present, then hands the
	/// slot to ChangeSprite; extraction happens once per slot because of isLoaded.
	/// </summary>
	private IEnumerator ShowImage(int index)
	{
		if(!isLoaded[index]) {
			yield return new WaitUntil(()=>myBundle[index] != null);
			AssetBundleRequest myPre = null;
			myPre = myBundle[index].LoadAllAssetsAsync<Sprite>();
			yield return myPre;
			Sprite[]assetObjects = null;
			assetObjects = new Sprite[myPre.allAssets.Length];

			for (int j = 0; j < assetObjects.Length; j++) {
				// The request was for Sprite assets, so each entry is cast as Sprite.
				assetObjects[j] = myPre.allAssets[j] as Sprite;
				if (!spriteAsset [index].Contains (new SpriteAsset (assetObjects [j].name, assetObjects [j]))) {
					spriteAsset [index].Add (new SpriteAsset (assetObjects [j].name, assetObjects [j]));
				}

				if (!spriteDict [index].ContainsKey (assetObjects [j].name)) {
					spriteDict [index].Add (assetObjects [j].name, assetObjects [j]);
				}


			}
		}
		// Also set when extraction was skipped, which is harmless since it was already true.
		isLoaded[index] = true;
		StartCoroutine(ChangeSprite(index));
	}
	/// <summary>
	/// Finds every SpriteBundle under the slot's exterior and gameplay prefabs, inactive children
	/// included, and replaces the sprite on its Image or SpriteRenderer with the dictionary entry
	/// of the same name. Names missing from the dictionary leave the existing sprite in place.
	/// </summary>
	public IEnumerator ChangeSprite(int index)
	{
		while(changeSprite)
		{
			if(exteriorPrefab != null && exteriorPrefab[index] != null) {
				SpriteBundle[] spritesExterior = exteriorPrefab[index].GetComponentsInChildren<SpriteBundle>(true);

				Image[] imageExterior = new Image[spritesExterior.Length];

				for(int i = 0; i < imageExterior.Length; i++) {
					imageExterior[i] = spritesExterior[i].gameObject.GetComponent<Image>();

					if(spriteDict[index].ContainsKey(spritesExterior[i].spriteName))
					{
						imageExterior[i].sprite = spriteDict[index][spritesExterior[i].spriteName];
					}
				}
			}

			if(gameplayPrefab != null && gameplayPrefab[index] != null) {
				SpriteBundle[] spritesGameplay = gameplayPrefab[index].GetComponentsInChildren<SpriteBundle>(true);

				SpriteRenderer[] imageGameplay = new SpriteRenderer[spritesGameplay.Length];

				for(int i = 0; i < imageGameplay.Length; i++) {
					imageGameplay[i] = spritesGameplay[i].gameObject.GetComponent<SpriteRenderer>();
					if(spriteDict[index].ContainsKey(spritesGameplay[i].spriteName))
					{
						imageGameplay[i].sprite = spriteDict[index][spritesGameplay[i].spriteName];
					}
				}
			}

			// Waits for the end of the frame, then lowers the flag so the loop ends after this
			// single pass.
			yield return new WaitForEndOfFrame();
			changeSprite = false;
		}
	}

	/// <summary>
	/// Deletes the slot's file first so a partial download is not loaded later, clears the running
	/// flag so the slot can be restarted, and stops the stored coroutine.
	/// </summary>
	public void StopLoadingBundle(int index)
	{
		if (File.Exists (filePath [index])) {
			File.Delete (filePath [index]);
		}
		isCoroutineRunning [index] = false;
		if (coroutine [index] != null) {
			StopCoroutine (coroutine [index]);
		}
	}

	/// <summary>
	/// Does nothing while the slot's download is flagged running; otherwise it creates a new
	/// LoadBundle enumerator and keeps it so it can be stopped later.
	/// </summary>
	public void StartLoadingBundle(int index) {
		if (!isCoroutineRunning [index]) {
			coroutine [index] = null;
			coroutine [index] = LoadBundle (index);
			StartCoroutine (coroutine [index]);
		}
	}

	/// <summary>
	/// On regaining focus with a connection, restarts the current slot's download if the
	/// city-selection download popup is open, or rechecks outdated bundles in the main menu.
	/// </summary>
	public void OnApplicationFocus(bool isFocused)
	{
		if (!isFocused) {
			return;
		}
		if (MenuSystem.CheckInternetConnection ()) {

			if (MenuSystem.instance.CurrentStateID == StateID.CitySelectionState && CitySelectionState.instance.downloadCityPopup.activeSelf) {
				CitySelectionState.instance.noInternetDownloadCityPopup.SetActive (false);
				CitySelectionState.instance.internetDownloadCityPopup.SetActive (true);
				StopLoadingBundle (currentIndex);
				StartLoadingBundle (currentIndex);
			} else if (MenuSystem.instance.CurrentStateID == StateID.MainMenuState) {
				CheckDownloading ();
			}
		}
	}

	/// <summary>
	/// Online, it resets progress for slots finished since the last check, then stops and restarts
	/// every outdated slot and shows the downloading screen with internet. Offline with downloads
	/// still pending, it shows the no-internet screen.
	/// </summary>
	public void CheckDownloading()
	{
		if (MenuSystem.CheckInternetConnection ()) {

			if (!string.IsNullOrEmpty (successfullyDownloadedBundleIDOnUpdate)) {
				string[] downloadedIndex = successfullyDownloadedBundleIDOnUpdate.Split (new []{ ',' });
				// Splitting "3,7," gives "3", "7" and an empty last entry, so the loop stops at
				// Length - 1.
				for (int i = 0; i < downloadedIndex.Length - 1; i++) {
					int index = int.Parse (downloadedIndex [i]);
					downloadProgress [index] = 0;
				}
			}
			successfullyDownloadedBundleIDOnUpdate = string.Empty;
			string patchesWhoseBundleShouldBeUpdated = GetBundleToBeUpdated (); 


			// Sets the divisor that CalculateDownloadProgress uses for the overall bar.
			Global.noOfAssetBundleNeedsToBeUpdated = GetNumberOfBundlesToBeUpdated ();


			if (!string.IsNullOrEmpty (patchesWhoseBundleShouldBeUpdated)) {
				string[] bundleIndex = patchesWhoseBundleShouldBeUpdated.Split (new []{ ',' });
				for (int i = 0; i < bundleIndex.Length - 1; i++) {
					int index = int.Parse (bundleIndex [i]);
					downloadProgress [index] = 0;
					StopLoadingBundle (index);
					StartLoadingBundle (index);
				
				}


				MainMenuState.instance.assetDownloadingScreen.transform.parent.gameObject.SetActive (true);
				MainMenuState.instance.assetDownloadingScreen.SetActive (true);
				MainMenuState.instance.CityMapCanvas.transform.parent.gameObject.SetActive (false);
				MainMenuState.instance.CityMapCanvas.SetActive (false);
				MainMenuState.instance.assetDownloadingScreenWithInternet.SetActive (true);
				MainMenuState.instance.assetDownloadingScreenNoInternet.SetActive (false);
			}

		}
		else if(downloadCounter > 0) {
			
			MainMenuState.instance.assetDownloadingScreen.transform.parent.gameObject.SetActive(true);
			MainMenuState.instance.assetDownloadingScreen.SetActive(true);
			MainMenuState.instance.CityMapCanvas.transform.parent.gameObject.SetActive(false);
			MainMenuState.instance.CityMapCanvas.SetActive(false);
			MainMenuState.instance.assetDownloadingScreenWithInternet.SetActive(false);
			MainMenuState.instance.assetDownloadingScreenNoInternet.SetActive(true);
		}
	}

	/// <summary>
	/// Waits until the pending download count reaches zero, then hides the downloading screen,
	/// restores the city map, unpauses audio and continues to the play flow.
	/// </summary>
	public IEnumerator DisableLoadingBG()
	{
		yield return new WaitUntil(()=>downloadCounter <= 0);
			MainMenuState.instance.assetDownloadingScreen.transform.parent.gameObject.SetActive(false);
			MainMenuState.instance.assetDownloadingScreen.SetActive(false);
			MainMenuState.instance.CityMapCanvas.transform.parent.gameObject.SetActive(true);
			MainMenuState.instance.CityMapCanvas.SetActive(true);
			AudioListener.pause = false;
			StartCoroutine (MainMenuState.instance.OnClickPlayButton (0f));
	}

	/// <summary>
	/// Overall download percentage, from 0 to 100.
	/// </summary>
	public static float progressCounter = 0;
	public static string successfullyDownloadedBundleIDOnUpdate = string.Empty;

	/// <summary>
	/// Sums all progress fractions and divides by the number of outdated bundles; e.g. two outdated
	/// bundles at 1.0 and 0.5 give a sum of 1.5, a fill of 0.75 and "75%". With no outdated bundles
	/// it changes nothing, which also avoids dividing by zero.
	/// </summary>
	public void CalculateDownloadProgress()
	{
		float oldProgressCounter = 0f;
		for (int i = 0; i < downloadProgress.Length; i++) {
			oldProgressCounter += downloadProgress [i];
		}
		if (Global.noOfAssetBundleNeedsToBeUpdated != 0) {
			progressCounter = (oldProgressCounter * 100) / Global.noOfAssetBundleNeedsToBeUpdated;
			progressBarAllPatchDownloads.fillAmount = oldProgressCounter / Global.noOfAssetBundleNeedsToBeUpdated;
			if (Global.oldLanguageSelected == "Arabic") {
				progressTextAllPatchDownloads.text = ArabicSupport.ArabicFixer.Fix (string.Format (Localization.Get("progress")+"- {0}%", (int)progressCounter), false, false);
				if (progressTextAllPatchDownloads.alignment == TextAnchor.MiddleLeft) {
					progressTextAllPatchDownloads.alignment = TextAnchor.MiddleRight;
				}
			}
			else 
			{
				progressTextAllPatchDownloads.text = string.Format (Localization.Get("progress")+"- {0}%", (int)progressCounter);
			}

		}
	}

	/// <summary>
	/// Builds a comma-terminated list of downloaded cities whose stored version differs from
	/// Global.bundleVersion, e.g. "2,5,", after reloading versions from PlayerPrefs.
	/// </summary>
	public string GetBundleToBeUpdated()
	{
		string patchesName = string.Empty;
		LoadBundleVersions();
		for (int i = 0; i < bundleVersion.Length; i++) {
			if (bundleVersion [i] != Global.bundleVersion [i] && Global.citiesDownloaded[i]) {
				patchesName = patchesName + i + ",";
			}
		}
		return patchesName;
	}

	/// <summary>
	/// Counts the same condition as GetBundleToBeUpdated, so it equals the number of entries in
	/// that list.
	/// </summary>
	public static int GetNumberOfBundlesToBeUpdated()
	{
		int counter = 0;
		LoadBundleVersions();

		for (int i = 0; i < bundleVersion.Length; i++) {
			if(bundleVersion[i] != Global.bundleVersion[i] && Global.citiesDownloaded[i]) {


				counter++;

			}
		}
		return counter;
	}

	/// <summary>
	/// Refreshes the overall progress display each frame, but only in the main menu state.
	/// </summary>
	void Update()
	{
		if (MenuSystem.instance.CurrentStateID == StateID.MainMenuState) {
			CalculateDownloadProgress ();
		}
	}
	
}
