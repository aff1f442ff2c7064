/*
 * Runs the career screen of the menu state machine. For each implemented city it fills a card with
 * stars earned, the experience needed to unlock it and a lock image. For one selected city it
 * shows a progress bar: a food truck sits at the number of that city's levels that have stars,
 * and, when online and signed in to Facebook, friends' profile pictures sit on the levels they
 * have reached. OnEnter and SetCareerCityUI build the screen for Global.LatestPlayedCityID, and
 * OnClickCityCard rebuilds the bar for another unlocked city. Friend data moves from
 * FacebookManager's per-city lists into the static levelPlayerList buckets, one per level index,
 * and then on to ConverUrlToTexture, which downloads each picture and places it. Awake must run
 * before any of this, because it records the grids' rest positions and allocates the buckets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// A MenuState that MenuSystem enters and leaves through OnEnter, OnExit and OnBack. All scene
/// references below are assigned in the Inspector, and Awake reads two of them directly, so they
/// must be set before the scene loads.
/// </summary>
public class CareerState : MenuState {

	public GameObject MenuHudCanvas;
	public GameObject careerUI;
	public GameObject fbLoginPopUp;
	public Text fbLoginCoins;
	public Text fbLoginGems;
	/// <summary>
	/// One entry per city card, indexed by city ID, the same ID used by Global's per-city arrays,
	/// cityNames and foodTrucks.
	/// </summary>
	public CareerCityUI[] careerCityUI;
	public Text inviteFriendCoinReward;
	public Text inviteFriendGemReward;
	public FbFriendUI fbFriendUI;
	public Text levelProgressBarTitle;
	public Transform cardGlow;
	public GameObject invitePopUp;
	/// <summary>
	/// Anchor points along the progress bar, indexed by level position. The truck is parented to
	/// entry (levels with stars − 1), and a friend picture is parented to entry levelReached, so
	/// the array needs an entry for every index those can reach.
	/// </summary>
	public Transform[] levelProgressBarPositions;
	public RectTransform streetCardGrid;
	public RectTransform levelProgressGrid;
	public GameObject[] scrollBarDots;
	public Transform truck;
	public Image foodTruckImage;
	public Sprite[] foodTrucks;
	public GameObject fBLoginPopUpGift;
	public RectTransform fBLoginPopUpLoginButtonPos;

	/// <summary>
	/// Forty buckets shared by every instance because the field is static; bucket n holds the
	/// friends whose levelReached is n. SortPlayerListAccordingToLevelReached fills them, and
	/// OnClickCityCard and SetLevelProgress empty them before a city is shown.
	/// </summary>
	public static List<PlayerFbData>[] levelPlayerList = new List<PlayerFbData>[40];

	/// <summary>
	/// Localization keys for the progress bar title, indexed by city ID; each is joined with the
	/// "street" key, so the key for ID 2 produces the localized "texMex" text followed by the
	/// localized "street" text.
	/// </summary>
	private string[] cityNames = {"pasta", "pizza", "texMex", "bakers", "sandwich", "oriental", "bbq", 
		"breakfast", "waffle", "icecream", "bubbletea", "fishAndChips", "bratwurst", "tapas", "Space", "city16",
		"city17", "city18", "city19", "city20", "city21", "city22", "city23", "city24" };

	/// <summary>
	/// Indexes already returned by GetRandomNo. SetFriendPictures clears it before each pick, so
	/// within one pick it holds at most the entries that GetRandomNo adds.
	/// </summary>
	private List<int> textID = new List<int>();

	/// <summary>
	/// Rest positions of the two scrolling grids, captured once in Awake. SetCareerCityUI and
	/// OnClickCityCard put the grids back at these positions before moving them again.
	/// </summary>
	private Vector2 streetCardGridPos;
	private Vector2 levelProgressGridPos;

	/// <summary>
	/// Extra height added to each friend picture above its progress bar anchor in
	/// ConverUrlToTexture.
	/// </summary>
	public float careerFbPicOffset;

	/// <summary>
	/// Becomes true after the first SetLevelProgress that runs while online; nothing here sets it
	/// back to false.
	/// </summary>
	public static bool isPlayerSortedAccordingToLevels;

	/// <summary>
	/// Runs before the state is entered. It disables the component so that Update does not poll
	/// Escape until OnEnter runs, records the grid positions, and allocates the forty buckets.
	/// </summary>
	void Awake ()
	{
		enabled = false;
		stateID = StateID.CareerState;

		// This zeroing is overwritten by the next two lines; the stored values are the grids'
		// positions as laid out in the scene.
		streetCardGridPos = levelProgressGridPos = Vector2.zero;

		streetCardGridPos = streetCardGrid.localPosition;
		levelProgressGridPos = levelProgressGrid.localPosition;

		// The buckets must exist before any sorting runs, because
		// SortPlayerListAccordingToLevelReached and SetFriendPictures read them without a null
		// check.
		for (int i = 0; i < levelPlayerList.Length; i++) {
			levelPlayerList [i] = new List<PlayerFbData> ();
		}
	}

	/// <summary>
	/// Shows the career screen and hides the menu HUD. It rebuilds the cards and progress bar
	/// through SetCareerCityUI, then decides whether to show the Facebook login pop-up.
	/// </summary>
	public override void OnEnter ()
	{
		// Turning the component on starts Update, which routes Escape to OnBack while this state
		// is active.
		enabled = true;

		CitySelectionState.instance.citySelectionObj.SetActive (true);
		careerUI.transform.parent.gameObject.SetActive (true);
		careerUI.SetActive (true);

		// SetCareerCityUI runs after the canvases are activated, so every text, position and
		// parent change it makes lands on active objects.
		SetCareerCityUI ();

		MenuHudCanvas.transform.parent.gameObject.SetActive (false);
		MenuHudCanvas.SetActive (false);

		// The login pop-up appears only while signed out. Its reward texts use entry 0 of
		// StoreMenuState's free pack values, while the invite rewards in SetCareerCityUI use entry
		// 1.
		if (!FB.IsLoggedIn) {
			// Until FacebookManager.launchedOnce is true, the gift graphic shows and the login
			// button moves 45 units left to make room for it. Afterwards the button returns to x 0
			// and the gift is hidden.
			if (!FacebookManager.launchedOnce) {
				fBLoginPopUpLoginButtonPos.anchoredPosition = new Vector2 (-45.0f, fBLoginPopUpLoginButtonPos.anchoredPosition.y);
				fBLoginPopUpGift.SetActive (true);
			} else {
				fBLoginPopUpLoginButtonPos.anchoredPosition = new Vector2 (0.0f, fBLoginPopUpLoginButtonPos.anchoredPosition.y);
				fBLoginPopUpGift.SetActive (false);
			}
			// StoreMenuState must sit on the same GameObject; GetComponent looks only there.
			fbLoginCoins.text = GetComponent<StoreMenuState> ().freePackCoinValues [0].ToString ();
			fbLoginGems.text = GetComponent<StoreMenuState> ().freePackGemValues [0].ToString ();
			fbLoginPopUp.SetActive (true);
		} else {
			fbLoginPopUp.SetActive (false);
		}
	}

	/// <summary>
	/// Reverses OnEnter. It hides the career canvas, disables the component so Escape is no longer
	/// polled, and shows the menu HUD again.
	/// </summary>
	public override void OnExit ()
	{
		careerUI.transform.parent.gameObject.SetActive (false);
		careerUI.SetActive (false);
		enabled = false;

		MenuHudCanvas.transform.parent.gameObject.SetActive (true);
		MenuHudCanvas.SetActive (true);
	}

	/// <summary>
	/// Back goes one level at a time. An open notification pop-up closes first, then an open invite
	/// pop-up, and only when neither is open does the screen close and switch to
	/// CitySelectionState. Each early return keeps the state active.
	/// </summary>
	public override void OnBack ()
	{
		if (MainMenuState.instance.notificationPopUp.activeSelf) {
			MainMenuState.instance.DisableNotificationPopUp ();
			return;
		}

		if (invitePopUp.activeSelf) {
			OnClickCloseInvitePopUp ();
			return;
		}

		// The career canvas is hidden here before the state change, even though OnExit hides it
		// again.
		careerUI.transform.parent.gameObject.SetActive (false);
		careerUI.SetActive (false);
		MenuSystem.instance.changeState (StateID.CitySelectionState, true);
	}

	/// <summary>
	/// Polls Escape every frame while enabled and treats it as OnBack.
	/// </summary>
	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is ignored while the data-sync, loading or reset-sync pop-ups are showing, so
			// the player cannot leave this screen while one of them is up.
			if (MenuSystem.instance.dataSyncInProgressPopUp.activeSelf) {
				return;
			}

			if (MenuSystem.instance.loadingScreen.activeSelf) {
				return;
			}

			if (MenuSystem.instance.resetSyncPopUp.activeSelf) {
				return;
			}

			OnBack ();
		}
	}

	/// <summary>
	/// Login button handler. It plays the tap sound, switches the background music depending on
	/// connectivity, starts the Facebook login and closes the pop-up.
	/// </summary>
	public void OnClickFBLogin ()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);

		// Online, the background music stops before login starts; offline, the main menu music
		// plays instead. The login call below runs in both cases.
		if (MenuSystem.CheckInternetConnection ()) {
			SoundManager.instance.StopBGSound ();
		} else {
			SoundManager.instance.PlayBGSound (SoundState.BG_MUSIC_MAIN);
		}
		FacebookManager.instance.CallFBLogin (0);
		// The pop-up closes whatever the result of the login call.
		fbLoginPopUp.SetActive (false);
	}

	/// <summary>
	/// Rebuilds the whole screen for Global.LatestPlayedCityID: grid positions, invite reward
	/// texts, every city card, the card strip position, the truck, friend pictures when signed in,
	/// the card glow and the bar title. OnEnter calls it, and it is public so it can also be called
	/// from outside.
	/// </summary>
	public void SetCareerCityUI ()
	{
		// Resets both grids to the positions saved in Awake, keeping their current z, so every
		// rebuild starts from the same layout.
		levelProgressGrid.localPosition = new Vector3 (levelProgressGridPos.x, levelProgressGridPos.y, levelProgressGrid.localPosition.z);
		streetCardGrid.localPosition = new Vector3 (streetCardGridPos.x, streetCardGridPos.y, streetCardGrid.localPosition.z);

		// The invite reward texts come from free pack entry 1, while the login pop-up in OnEnter
		// uses entry 0.
		inviteFriendCoinReward.text = GetComponent<StoreMenuState> ().freePackCoinValues [1].ToString ();
		inviteFriendGemReward.text = GetComponent<StoreMenuState> ().freePackGemValues [1].ToString ();

		// The break runs only once i exceeds Global.totalCitiesImplemented, so card indexes 0 to
		// totalCitiesImplemented inclusive are filled. For example, a value of 14 fills 15 cards,
		// provided careerCityUI has that many entries.
		for (int i = 0; i < careerCityUI.Length; i++) {
			if (i > Global.totalCitiesImplemented) {
				break;
			}

			SetCityName (i);

			// Shows stars earned out of the maximum, which is three per level. For a city with 20
			// levels and 45 stars the text reads "45/60".
			careerCityUI [i].numberOfStarsEarned.text = CitySelectionState.instance.
			CalculateStarsAchieved (i).ToString () + "/" + (Global.totalLevelsPerCity [i] * 3).ToString ();
			careerCityUI [i].xpRequiredToUnlock.text = Global.unlockCityExperienceLevel [i].ToString ();

			// The lock image is hidden only for an unlocked city with an index above 0; for card 0
			// this loop activates it on every call.
			if (Global.citiesUnlocked [i] && i > 0) {
				careerCityUI [i].lockImage.SetActive (false);
			} else {
				careerCityUI [i].lockImage.SetActive (true);
			}
		}

		// Sets the card strip's x to a fixed value per latest played city, keeping the y from
		// Awake. IDs 0 and 1 share 1150; IDs 10 and 11 share −806; IDs 12 and 15 to 23 share −900.
		// Any other ID leaves the strip at the rest position set above.
		switch (Global.LatestPlayedCityID) {
		case 0://pasta
		case 1://pizza
			streetCardGrid.localPosition = new Vector3 (1150.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 2://texmex
			streetCardGrid.localPosition = new Vector3 (515.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 3://baker
			streetCardGrid.localPosition = new Vector3 (324.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 4://sandwich
			streetCardGrid.localPosition = new Vector3 (135.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 5://oriental
			streetCardGrid.localPosition = new Vector3 (-54.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 6://bbq
			streetCardGrid.localPosition = new Vector3 (701.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 7://breakfast
			streetCardGrid.localPosition = new Vector3 (-437.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 8://waffle
			streetCardGrid.localPosition = new Vector3 (-240.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 9://ice cream
			streetCardGrid.localPosition = new Vector3 (-633.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 10://bubble tea
			streetCardGrid.localPosition = new Vector3 (-806.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 11://fish
			streetCardGrid.localPosition = new Vector3 (-806.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 12://bratwurst
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 13://tapas
			streetCardGrid.localPosition = new Vector3 (-992.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 14://space
			streetCardGrid.localPosition = new Vector3 (-1076f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 15:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 16:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 17:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 18:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 19:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 20:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 21:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 22:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		case 23:
			streetCardGrid.localPosition = new Vector3 (-900.0f, streetCardGridPos.y, streetCardGrid.localPosition.z);
			break;
		}

		// The truck is placed whether or not the player is signed in; friend pictures need a
		// Facebook session.
		SetFoodTruckPosition (Global.LatestPlayedCityID);
		if (FB.IsLoggedIn) {
			SetLevelProgress (Global.LatestPlayedCityID);
		}

		// The glow copies the local position of the card's parent, so it lines up with the card
		// only while both share the same parent space.
		cardGlow.localPosition = careerCityUI [Global.LatestPlayedCityID].cityCardParent.localPosition;
		// For Arabic, the title passes through ArabicFixer and left alignment flips to right. No
		// branch here flips it back to left.
		if (Global.oldLanguageSelected == "Arabic") {
			levelProgressBarTitle.text = ArabicSupport.ArabicFixer.Fix (Localization.Get (cityNames [Global.LatestPlayedCityID]) + " " + 
			Localization.Get ("street"), false, false);

			if (levelProgressBarTitle.alignment == TextAnchor.MiddleLeft) {
				levelProgressBarTitle.alignment = TextAnchor.MiddleRight;
			}
		} else {
			levelProgressBarTitle.text = Localization.Get (cityNames [Global.LatestPlayedCityID]) + " " +
				Localization.Get ("street");
		}
	}

	/// <summary>
	/// Writes the localized street name into a card's name texts, using a different key for each
	/// ID. IDs 15 to 23 use the "tapasStreet1" key, the same as ID 13. An ID outside 0 to 23
	/// matches no case and leaves the card unchanged.
	/// </summary>
	void SetCityName (int id)
	{
		switch (id) {
		// Card 0 sets only cityName and lockImageCityName; every other case also sets
		// cityLockName.
		case 0:
			// For Arabic, every text passes through ArabicFixer, and any MiddleLeft alignment
			// becomes MiddleRight. Other alignments are left as they are.
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pastaStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pastaStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("pastaStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("pastaStreet1");
			}
			break;
		// Each case from here on repeats the same pattern with its own localization key, writing
		// the same string into all three texts.
		case 1:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pizzaStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pizzaStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("pizzaStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("pizzaStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("pizzaStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("pizzaStreet1");
			}
			break;
		case 2:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("texMexStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("texMexStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("texMexStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("texMexStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("texMexStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("texMexStreet1");
			}
			break;
		case 3:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bakerStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bakerStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bakerStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("bakerStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("bakerStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("bakerStreet1");
			}
			break;
		case 4:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("sandwichStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("sandwichStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("sandwichStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("sandwichStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("sandwichStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("sandwichStreet1");
			}
			break;
		case 5:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("orientalStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("orientalStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("orientalStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("orientalStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("orientalStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("orientalStreet1");
			}
			break;
		case 6:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bbqStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bbqStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bbqStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("bbqStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("bbqStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("bbqStreet1");
			}
			break;
		case 7:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("breakfastStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("breakfastStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("breakfastStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("breakfastStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("breakfastStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("breakfastStreet1");
			}
			break;
		case 8:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("waffleStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("waffleStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("waffleStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("waffleStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("waffleStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("waffleStreet1");
			}
			break;
		case 9:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("icecreamStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("icecreamStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("icecreamStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("icecreamStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("icecreamStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("icecreamStreet1");
			}
			break;
		case 10:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bubbleteaStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bubbleteaStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bubbleteaStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("bubbleteaStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("bubbleteaStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("bubbleteaStreet1");
			}
			break;
		case 11:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("fishAndChipsStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("fishAndChipsStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("fishAndChipsStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("fishAndChipsStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("fishAndChipsStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("fishAndChipsStreet1");
			}
			break;
		case 12:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bratwurststreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bratwurststreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("bratwurststreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("bratwurststreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("bratwurststreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("bratwurststreet1");
			}
			break;
		case 13:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 14:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("spaceStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("spaceStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("spaceStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("spaceStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("spaceStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("spaceStreet1");
			}
			break;
		// From ID 15 to 23 every case reuses the "tapasStreet1" key.
		case 15:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 16:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 17:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 18:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 19:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 20:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 21:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 22:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		case 23:
			if (Global.oldLanguageSelected == "Arabic") {
				careerCityUI [id].cityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].lockImageCityName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);
				careerCityUI [id].cityLockName.text = ArabicSupport.ArabicFixer.Fix (Localization.Get ("tapasStreet1"), false, false);

				if (careerCityUI [id].cityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].lockImageCityName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].lockImageCityName.alignment = TextAnchor.MiddleRight;
				}
				if (careerCityUI [id].cityLockName.alignment == TextAnchor.MiddleLeft) {
					careerCityUI [id].cityLockName.alignment = TextAnchor.MiddleRight;
				}
			} else {
				careerCityUI [id].cityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].lockImageCityName.text = Localization.Get ("tapasStreet1");
				careerCityUI [id].cityLockName.text = Localization.Get ("tapasStreet1");
			}
			break;
		}
	}

	/// <summary>
	/// Moves the truck along the progress bar to match how many of the city's levels have stars,
	/// swaps its sprite to the city's truck, and lights the matching scroll bar dot.
	/// </summary>
	private void SetFoodTruckPosition (int cityID)
	{
		int starsAchieved = 0;
		// Level data is read as equal-sized blocks per city: a city with ID 3 and 20 levels reads
		// starsAchievedPerLevel[60] to [79].
		int startingLevelIDofCurrentCity = cityID * Global.totalLevelsPerCity [cityID];

		// All dots are switched off first, so exactly one of the chains below can light a dot
		// without leaving earlier ones on.
		for (int i = 0; i < scrollBarDots.Length; i++) {
			scrollBarDots [i].SetActive (false);
		}

		// Chooses the dot index. ID 6 uses dot 2. IDs 2 to 5 and 15 and above use dot ID + 1, so
		// ID 4 lights dot 5. IDs 0, 1 and 7 to 14 use their own index, so ID 9 lights dot 9.
		// scrollBarDots needs enough entries for the largest index produced.
		if(cityID == 6) { //BBQ
			scrollBarDots[2].SetActive(true);	
		} else if (cityID > 1 && cityID != 7 && cityID != 8 && cityID != 9 && cityID != 10
		 && cityID != 11 && cityID != 12 && cityID != 13 && cityID != 14) {
			scrollBarDots[cityID + 1].SetActive(true);
		} else if (cityID <= 1 || cityID == 7 || cityID == 8 || cityID == 9 || cityID == 10 || cityID == 11 || cityID == 12 || cityID == 13 || cityID == 14) {
			scrollBarDots[cityID].SetActive(true);
		}

		// Counts levels that have any stars, not the number of stars: levels with 1, 2 or 3 each
		// add one, and 0 or any other value adds nothing.
		for (int i = startingLevelIDofCurrentCity; i < startingLevelIDofCurrentCity + Global.totalLevelsPerCity[cityID]; i++) {
			switch (Global.starsAchievedPerLevel [i]) {
			case 1:
			case 2:
			case 3:
				starsAchieved++;
				break;
			}
		}

		foodTruckImage.sprite = foodTrucks [cityID];

		// ID 9's truck gets a 70×50 rect, and every other city gets 70×30.
		if (cityID == 9) {
			foodTruckImage.rectTransform.sizeDelta = new Vector3 (70.0f, 50.0f);
		} else {
			foodTruckImage.rectTransform.sizeDelta = new Vector2 (70.0f, 30.0f);
		}

		// With n levels starred the truck is parented to anchor n − 1 and zeroed. Counts of 1, 5,
		// 7, 10, 15, 20, 25, 30, 35 and 40 then get fixed offsets; for example, 5 puts it on
		// anchor 4 at x −25. Any other count leaves it at the anchor's origin.
		if (starsAchieved > 0) {
			truck.SetParent (levelProgressBarPositions [starsAchieved - 1].transform);
			truck.localPosition = Vector3.zero;
			switch (starsAchieved) {
			case 1:
				truck.localPosition = new Vector3 (-30.0f, truck.localPosition.y, truck.localPosition.z);
				break;
			case 5:
				truck.localPosition = new Vector3 (-25.0f, truck.localPosition.y, truck.localPosition.z);
				break;
			case 7:
				truck.localPosition = new Vector3 (-12f, truck.localPosition.y - 8.0f, truck.localPosition.z);
				break;
			case 10:
				truck.localPosition = new Vector3 (-25.0f, truck.localPosition.y, truck.localPosition.z);
				break;
			case 15:
				truck.localPosition = new Vector3 (-22f, -22f, truck.localPosition.z);
				break;
			case 20:
				truck.localPosition = new Vector3 (-23.5f, -22.1f, truck.localPosition.z);
				break;
			case 25:
				truck.localPosition = new Vector3 (-29f, truck.localPosition.y, truck.localPosition.z);
				break;
			case 30:
				truck.localPosition = new Vector3 (-30f, truck.localPosition.y, truck.localPosition.z);
				break;
			case 35:
				truck.localPosition = new Vector3 (-25f, -19f, truck.localPosition.z);
				break;
			case 40:
				truck.localPosition = new Vector3 (-30.0f, truck.localPosition.y, truck.localPosition.z);
				break;
			}
		} else {
			// With no starred levels, the truck sits on the first anchor at x −30, the same spot
			// as a count of 1.
			truck.SetParent (levelProgressBarPositions [0].transform);
			truck.localPosition = Vector3.zero;
			truck.localPosition = new Vector3 (-30.0f, truck.localPosition.y, truck.localPosition.z);
		}
	}

	/// <summary>
	/// City card click handler. A locked city only plays the disabled tap sound. An unlocked city
	/// rebuilds the bar only when the title differs from that city's title, so tapping the city
	/// already shown does nothing, not even a sound.
	/// </summary>
	public void OnClickCityCard (int cityID)
	{
		if (!Global.citiesUnlocked [cityID]) {
			SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP_DISABLE);
			return;
		}

		if (Global.oldLanguageSelected == "Arabic") {
			// The comparison rebuilds the expected title the same way it is set below, so the
			// check and the assignment must stay in step or every tap will count as a new city.
			if (levelProgressBarTitle.text != ArabicSupport.ArabicFixer.Fix (Localization.Get (cityNames [cityID]) + " " +
			    Localization.Get ("street"))) {
				// Order matters: the level grid resets, the title and glow update, and the buckets
				// empty before SetLevelProgress refills them; the truck is placed last.
				levelProgressGrid.localPosition = new Vector3 (levelProgressGridPos.x, levelProgressGridPos.y, levelProgressGrid.localPosition.z);
				SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
				levelProgressBarTitle.text = ArabicSupport.ArabicFixer.Fix (Localization.Get (cityNames [cityID]) + " " +
				Localization.Get ("street"));

				if (levelProgressBarTitle.alignment == TextAnchor.MiddleLeft) {
					levelProgressBarTitle.alignment = TextAnchor.MiddleRight;
				}
				cardGlow.localPosition = careerCityUI [cityID].cityCardParent.localPosition;
				// The buckets are emptied here even when offline, but SetLevelProgress changes
				// nothing while offline, so no new pictures are placed.
				for (int i = 0; i < levelPlayerList.Length; i++) {
					levelPlayerList [i].Clear ();
				}
				SetLevelProgress (cityID);
				SetFoodTruckPosition (cityID);
			}
		} else {
			// This branch does the same rebuild as the Arabic one, without ArabicFixer or the
			// alignment flip.
			if (levelProgressBarTitle.text != Localization.Get (cityNames [cityID]) + " " +
			    Localization.Get ("street")) {
				levelProgressGrid.localPosition = new Vector3 (levelProgressGridPos.x, levelProgressGridPos.y, levelProgressGrid.localPosition.z);
				SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
				levelProgressBarTitle.text = Localization.Get (cityNames [cityID]) + " " +
				Localization.Get ("street");
				cardGlow.localPosition = careerCityUI [cityID].cityCardParent.localPosition;
				for (int i = 0; i < levelPlayerList.Length; i++) {
					levelPlayerList [i].Clear ();
				}
				SetLevelProgress (cityID);
				SetFoodTruckPosition (cityID);
			}
		}
	}

	/// <summary>
	/// Refills the level buckets from the selected city's Facebook friends and places their
	/// pictures. Nothing happens when MenuSystem reports no connection.
	/// </summary>
	private void SetLevelProgress (int cityID)
	{
		if (MenuSystem.CheckInternetConnection ()) {
			for (int i = 0; i < levelPlayerList.Length; i++) {
				if (levelPlayerList [i] != null) {
					levelPlayerList [i].Clear ();
				}
			}

			// All picture slots are hidden first, so pictures from the previously shown city
			// disappear before the new downloads finish.
			for (int i = 0; i < fbFriendUI.profilePics.Length; i++) {
				fbFriendUI.profilePics [i].gameObject.SetActive (false);
			}

			// The list is chosen by city ID plus one: ID 0 reads city1Friends and ID 23 reads
			// city24Friends. Any other ID reads no list.
			switch (cityID) {
			case 0:
				for (int i = 0; i < FacebookManager.city1Friends.Count; i++) {
					// SetFriendPictures runs after each friend is added, so a city with three
					// friends runs it three times, each time starting one download per non-empty
					// bucket.
					SortPlayerListAccordingToLevelReached (FacebookManager.city1Friends [i].levelReached, FacebookManager.city1Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 1:
				for (int i = 0; i < FacebookManager.city2Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city2Friends [i].levelReached, FacebookManager.city2Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 2:
				for (int i = 0; i < FacebookManager.city3Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city3Friends [i].levelReached, FacebookManager.city3Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 3:
				for (int i = 0; i < FacebookManager.city4Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city4Friends [i].levelReached, FacebookManager.city4Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 4:
				for (int i = 0; i < FacebookManager.city5Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city5Friends [i].levelReached, FacebookManager.city5Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 5:
				for (int i = 0; i < FacebookManager.city6Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city6Friends [i].levelReached, FacebookManager.city6Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 6:
				for (int i = 0; i < FacebookManager.city7Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city7Friends [i].levelReached, FacebookManager.city7Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 7:
				for (int i = 0; i < FacebookManager.city8Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city8Friends [i].levelReached, FacebookManager.city8Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 8:
				for (int i = 0; i < FacebookManager.city9Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city9Friends [i].levelReached, FacebookManager.city9Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 9:
				for (int i = 0; i < FacebookManager.city10Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city10Friends [i].levelReached, FacebookManager.city10Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 10:
				for (int i = 0; i < FacebookManager.city11Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city11Friends [i].levelReached, FacebookManager.city11Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 11:
				for (int i = 0; i < FacebookManager.city12Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city12Friends [i].levelReached, FacebookManager.city12Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 12:
				for (int i = 0; i < FacebookManager.city13Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city13Friends [i].levelReached, FacebookManager.city13Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 13:
				for (int i = 0; i < FacebookManager.city14Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city14Friends [i].levelReached, FacebookManager.city14Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 14:
				for (int i = 0; i < FacebookManager.city15Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city15Friends [i].levelReached, FacebookManager.city15Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 15:
				for (int i = 0; i < FacebookManager.city16Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city16Friends [i].levelReached, FacebookManager.city16Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 16:
				for (int i = 0; i < FacebookManager.city17Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city17Friends [i].levelReached, FacebookManager.city17Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 17:
				for (int i = 0; i < FacebookManager.city18Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city18Friends [i].levelReached, FacebookManager.city18Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 18:
				for (int i = 0; i < FacebookManager.city19Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city19Friends [i].levelReached, FacebookManager.city19Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 19:
				for (int i = 0; i < FacebookManager.city20Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city20Friends [i].levelReached, FacebookManager.city20Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 20:
				for (int i = 0; i < FacebookManager.city21Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city21Friends [i].levelReached, FacebookManager.city21Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 21:
				for (int i = 0; i < FacebookManager.city22Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city22Friends [i].levelReached, FacebookManager.city22Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 22:
				for (int i = 0; i < FacebookManager.city23Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city23Friends [i].levelReached, FacebookManager.city23Friends [i]);
					SetFriendPictures ();
				}
				break;
			case 23:
				for (int i = 0; i < FacebookManager.city24Friends.Count; i++) {
					SortPlayerListAccordingToLevelReached (FacebookManager.city24Friends [i].levelReached, FacebookManager.city24Friends [i]);
					SetFriendPictures ();
				}
				break;
			}

			// Set after the first online pass; later passes leave it true.
			if (!isPlayerSortedAccordingToLevels) {
				isPlayerSortedAccordingToLevels = true;
			}
		}
	}

	/// <summary>
	/// Starts one picture download for each non-empty bucket. A bucket with one friend uses that
	/// friend, and a bucket with more uses a random one, so each level shows at most one face per
	/// pass.
	/// </summary>
	private void SetFriendPictures ()
	{
		for (int i = 0; i < levelPlayerList.Length; i++) {
			List<PlayerFbData> playersFbData = levelPlayerList [i];
			if (playersFbData.Count > 0) {
				// Bucket i holds only friends whose levelReached is i, so the slot index and the
				// anchor index passed to the coroutine are the same number.
				if (playersFbData.Count < 2) {
					StartCoroutine (ConverUrlToTexture (playersFbData [0].profilePicUrl, i, playersFbData [0].levelReached));
				} else {
					// Clearing textID right before the pick means GetRandomNo's first draw is
					// always new, so the index returned is a plain random draw in 0 to Count − 1.
					textID.Clear ();
					int randomIndex = GetRandomNo (0, playersFbData.Count);
					StartCoroutine (ConverUrlToTexture (playersFbData [randomIndex].profilePicUrl, i, playersFbData [randomIndex].levelReached));
				}
			}
		}
	}

	/// <summary>
	/// Opens the invite pop-up; OnBack and the close button both shut it.
	/// </summary>
	public void OnClickInviteFriends ()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		invitePopUp.SetActive (true);
	}

	public void OnClickCloseInvitePopUp ()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		invitePopUp.SetActive (false);
	}

	/// <summary>
	/// Downloads a friend's profile picture, then moves picture slot index under progress bar
	/// anchor levelReached and shows it. The texture is applied only after the download completes,
	/// so for that frame wait the slot keeps its previous look.
	/// </summary>
	public IEnumerator ConverUrlToTexture(string url, int index, int levelReached)
	{
		WWW www = new WWW (url);

		yield return www;

		// The slot's current parent is activated, then the slot is detached and reparented under
		// the anchor. Its old parent stays active after the move.
		fbFriendUI.profilePics[index].transform.parent.gameObject.SetActive (true);
		fbFriendUI.profilePics[index].gameObject.SetActive (true);

		fbFriendUI.profilePics[index].transform.parent = null;
		fbFriendUI.profilePics [index].transform.SetParent (levelProgressBarPositions[levelReached].transform);
		fbFriendUI.profilePics [index].transform.localPosition = Vector3.zero;
		// The picture is zeroed on its anchor and then raised by careerFbPicOffset. For example,
		// an offset of 40 puts it 40 units above the level point.
		fbFriendUI.profilePics [index].transform.localPosition = new Vector3 (fbFriendUI.profilePics [index].transform.localPosition.x, 
			fbFriendUI.profilePics [index].transform.localPosition.y + careerFbPicOffset, 
			fbFriendUI.profilePics [index].transform.localPosition.z);
		// When several downloads target the same slot, as the repeated SetFriendPictures calls
		// cause, whichever finishes last decides the texture.
		fbFriendUI.profilePics [index].texture = www.texture;
	}

	/// <summary>
	/// Files a friend under the bucket matching levelReached.
	/// </summary>
	private void SortPlayerListAccordingToLevelReached (int levelReached, PlayerFbData playerFBData)
	{
		// Levels outside 0 to 39 are dropped silently, matching the forty buckets; a friend at
		// level 40 or −1 is not shown.
		if (levelReached >= 0 && levelReached < 40) {
			// Contains stops the same friend object being added twice when SetLevelProgress walks
			// a list more than once.
			if (!levelPlayerList [levelReached].Contains (playerFBData)) {
				levelPlayerList [levelReached].Add (playerFBData);
			}
		}
	}

	/// <summary>
	/// Returns a random int in min (inclusive) to max (exclusive), since UnityEngine.Random.Range
	/// excludes max for ints, and records it in textID.
	/// </summary>
	int GetRandomNo (int min, int max)
	{
		int randomNo = UnityEngine.Random.Range (min, max);
		// A new number is recorded and returned. On a repeat, textID is emptied once it holds max
		// entries, and the recursive call draws again from 0 to max.
		if (!textID.Contains (randomNo)) {
			textID.Add (randomNo);
		} else {
			if (textID.Count == max) {
				textID.Clear ();
			}
			// The recursive call's result is not used: the method returns the first draw even when
			// it was a repeat, and the recursion only adds a fresh entry to textID.
			GetRandomNo (0, max);
		}
		return randomNo;
	}
}
