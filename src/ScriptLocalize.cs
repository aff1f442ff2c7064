/*
 * Drives the settings screen's language display: it writes localized login, logout and title
 * labels, shows the current language's name and flag, highlights the chosen language tab and
 * scrolls the language grid. OnLocalize is the main entry: it reads Global.oldLanguageSelected,
 * pushes it into Localization.language, refreshes the linked UiLocalize labels and rewrites the
 * button texts. It then calls CorrectImagePositions, which places the sign-in icons from the new
 * label lengths. Arabic text goes through ArabicFixer, and left-anchored texts are flipped to
 * right-anchored. Awake publishes the instance through the static info field, and OnEnable sets
 * the base icon positions that CorrectImagePositions starts from.
 */
using System;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public class ScriptLocalize : MonoBehaviour
{
	/// <summary>
	/// Static handle to this screen, assigned in Awake; if several instances awake, the last one is
	/// kept.
	/// </summary>
	public static ScriptLocalize info;

	[SerializeField]
	private Text fblogin;

	[SerializeField]
	private Text fblogout;

	[SerializeField]
	private Text fbLogoutDisable;

	[SerializeField]
	private Text gpslogin;

	[SerializeField]
	private Text gpslogout;

	[SerializeField]
	private Text title;

	[SerializeField]
	private Text currentLanguage;

	[SerializeField]
	private RectTransform fbImage;

	[SerializeField]
	private RectTransform fbImageDisable;

	[SerializeField]
	private RectTransform gpsImage;

	[SerializeField]
	private GameObject dropDownGrey;

	[SerializeField]
	private GameObject dropDownActive;

	/// <summary>
	/// Base local position of the fb icons, set in OnEnable; CorrectImagePositions shifts its x by
	/// the length of the shown label.
	/// </summary>
	private Vector2 initFbImagePos;

	/// <summary>
	/// Base local position of the gps icon, used the same way with its own left limit.
	/// </summary>
	private Vector2 initGpsImagePos;

	public RectTransform gridScroll;

		/// <summary>
		/// Tab images, one per language entry; EnableCurrentLanguageTab swaps their sprites between
		/// buttonBlue and buttonGrey.
		/// </summary>
		public Image[] setectionImg;

		public Sprite buttonBlue;

		public Sprite buttonGrey;

		public Image flag;

		/// <summary>
		/// Read by fixed index in OnLocalize, 0 for English through 11 for Arabic, so it needs at
		/// least 12 sprites in that order.
		/// </summary>
		public Sprite[] languageFlags;

		/// <summary>
		/// Language name labels refreshed by LocalizeLanguages; null slots are allowed and skipped.
		/// </summary>
		public UiLocalize[] languageSelectionTexts;

		public UiLocalize fbConnectLocalize;

		public UiLocalize termsOfUseLocalize;

		public UiLocalize privacyPolicyLocalize;

		/// <summary>
		/// Resets the base icon positions each time the object is enabled; CorrectImagePositions
		/// reads them, so its offsets are measured from these values once this has run.
		/// </summary>
		private void OnEnable()
		{
			this.initFbImagePos = new Vector2(-41.46f, 1f);
			this.initGpsImagePos = new Vector2(-40.7f, 1f);
		}

		private void Awake()
		{
			info = this;
		}

		/// <summary>
		/// Marks one tab as selected: the entry at index gets buttonBlue and every other entry gets
		/// buttonGrey. An index outside 0..Length-1 leaves every tab grey, and the array is never
		/// read at that index because it is only used when i equals it.
		/// </summary>
		public void EnableCurrentLanguageTab(int index)
		{
			for (int i = 0; i < this.setectionImg.Length; i++)
			{
				if (i == index)
				{
					this.setectionImg[index].GetComponent<Image>().sprite = this.buttonBlue;
				}
				else
				{
					this.setectionImg[i].GetComponent<Image>().sprite = this.buttonGrey;
				}
			}
		}

		/// <summary>
		/// Scrolls the language grid between two fixed heights: an index above 5 sets y to 105.15,
		/// every other index, negatives included, sets -105.15; x and z are kept.
		/// </summary>
		public void EnableCurrentLanguageTabPosition(int index)
		{
			if (index > 5)
			{
				this.gridScroll.localPosition = new Vector3(this.gridScroll.localPosition.x, 105.15f, this.gridScroll.localPosition.z);
			}
			else
			{
				this.gridScroll.localPosition = new Vector3(this.gridScroll.localPosition.x, -105.15f, this.gridScroll.localPosition.z);
			}
		}

		/// <summary>
		/// Moves the fb and gps icons to suit the length of the label currently shown on each
		/// button. A 6-character label keeps the base position; each extra character moves the icon
		/// left by step units and each missing one moves it right.
		/// </summary>
		public void CorrectImagePositions()
		{
			// Per-character shift: 6 by default, 2 for Chinese and Korean, 0.5 for Japanese. It
			// reads Localization.language, which OnLocalize sets before calling here.
			float step = 6f;
			if (Localization.language == "Chinese" || Localization.language == "Korean")
			{
				step = 2f;
			}
			else if (Localization.language == "Japanese")
			{
				step = 0.5f;
			}
			string label;
			Vector2 nudge;
			// The login label is measured when it is active, otherwise the logout label; only the
			// logout case in Portuguese adds a nudge of one unit.
			if (this.fblogin.gameObject.activeSelf)
			{
				label = this.fblogin.text;
				nudge = Vector2.zero;
			}
			else
			{
				if (SettingScript.languageSelected == Languages.PORTUGUESE)
				{
					nudge = new Vector2(1f, 0f);
				}
				else
				{
					nudge = Vector3.zero;
				}
				label = this.fblogout.text;
			}
			// Example: an 8-character label with step 6 gives extraChars 2, so x = -41.46 - 12 =
			// -53.46; a 4-character label gives -41.46 + 12 = -29.46.
			int extraChars = label.Length - 6;
			Vector2 iconPos = this.initFbImagePos;
			iconPos.x -= extraChars * step;
			// Only the left side is clamped, at -76.4 however long the label. The nudge is
			// subtracted after the clamp, so the Portuguese logout case can reach -77.4.
			iconPos.x = ((iconPos.x < -76.4f) ? -76.4f : iconPos.x);
			this.fbImage.localPosition = iconPos - nudge;
			// The disabled fb icon is kept at exactly the same spot as the active one.
			this.fbImageDisable.localPosition = iconPos - nudge;
			// Same calculation for the gps icon, from initGpsImagePos and with a left limit of
			// -77.
			if (this.gpslogin.gameObject.activeSelf)
			{
				label = this.gpslogin.text;
				nudge = Vector3.zero;
			}
			else
			{
				if (SettingScript.languageSelected == Languages.PORTUGUESE)
				{
					nudge = new Vector2(1f, 0f);
				}
				else
				{
					nudge = Vector3.zero;
				}
				label = this.gpslogout.text;
			}
			extraChars = label.Length - 6;
			iconPos = this.initGpsImagePos;
			iconPos.x -= extraChars * step;
			iconPos.x = ((iconPos.x < -77f) ? -77f : iconPos.x);
			this.gpsImage.localPosition = iconPos - nudge;
		}

		/// <summary>
		/// Applies Global.oldLanguageSelected to the whole screen. The three linked labels refresh
		/// first; each sets Localization.language itself in Display, and only if its parent object
		/// is active. The language is then set here before any Localization.Get call below.
		/// </summary>
		public void OnLocalize()
		{
			this.fbConnectLocalize.CheckLocalization();
			this.termsOfUseLocalize.CheckLocalization();
			this.privacyPolicyLocalize.CheckLocalization();
			Localization.language = Global.oldLanguageSelected;
			// Fallback for a language that matches no case below: the raw name in upper case, with
			// the flag left unchanged.
			this.currentLanguage.text = Global.oldLanguageSelected.ToUpper();
			// Each case shows the language's localized name, read with its own lowercase key, and
			// selects its flag by a fixed index into languageFlags.
			switch (Global.oldLanguageSelected)
			{
			case "English":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("english"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("english");
				}
				this.flag.sprite = this.languageFlags[0];
				break;
			case "Chinese":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("chinese"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("chinese");
				}
				this.flag.sprite = this.languageFlags[1];
				break;
			case "German":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("german"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("german");
				}
				this.flag.sprite = this.languageFlags[2];
				break;
			case "Spanish":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("spanish"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("spanish");
				}
				this.flag.sprite = this.languageFlags[3];
				break;
			case "French":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("french"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("french");
				}
				this.flag.sprite = this.languageFlags[4];
				break;
			case "Indonesian":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("indonesian"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("indonesian");
				}
				this.flag.sprite = this.languageFlags[5];
				break;
			case "Italian":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("italian"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("italian");
				}
				this.flag.sprite = this.languageFlags[6];
				break;
			case "Japanese":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("japanese"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("japanese");
				}
				this.flag.sprite = this.languageFlags[7];
				break;
			case "Korean":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("korean"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("korean");
				}
				this.flag.sprite = this.languageFlags[8];
				break;
			case "Portuguese":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("portuguese"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("portuguese");
				}
				this.flag.sprite = this.languageFlags[9];
				break;
			case "Russian":
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("russian"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("russian");
				}
				this.flag.sprite = this.languageFlags[10];
				break;
			case "Arabic":
				// In the Arabic case the name passes through ArabicFixer before display, and a
				// MiddleLeft anchor is switched to MiddleRight; other anchors are left as they
				// are.
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.currentLanguage.text = ArabicFixer.Fix(Localization.Get("arabic"), false, false);
					if (this.currentLanguage.alignment == TextAnchor.MiddleLeft)
					{
						this.currentLanguage.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.currentLanguage.text = Localization.Get("arabic");
				}
				this.flag.sprite = this.languageFlags[11];
				break;
			}
			string buttonLabel;
			// Arabic gets the fixed strings and right anchoring on each label that was MiddleLeft;
			// other languages get the plain localized strings.
			if (Global.oldLanguageSelected == "Arabic")
			{
				// One fixed login string is shared by the gps and fb login buttons; the logout
				// string is then shared the same way by both logout buttons.
				buttonLabel = ArabicFixer.Fix(Localization.Get("login"), false, false);
				this.gpslogin.text = buttonLabel;
				this.fblogin.text = buttonLabel;
				if (this.fblogin.alignment == TextAnchor.MiddleLeft)
				{
					this.fblogin.alignment = TextAnchor.MiddleRight;
				}
				if (this.gpslogin.alignment == TextAnchor.MiddleLeft)
				{
					this.gpslogin.alignment = TextAnchor.MiddleRight;
				}
				buttonLabel = ArabicFixer.Fix(Localization.Get("logout"), false, false);
				this.gpslogout.text = buttonLabel;
				this.fblogout.text = buttonLabel;
				if (this.fblogout.alignment == TextAnchor.MiddleLeft)
				{
					this.fblogout.alignment = TextAnchor.MiddleRight;
				}
				if (this.gpslogout.alignment == TextAnchor.MiddleLeft)
				{
					this.gpslogout.alignment = TextAnchor.MiddleRight;
				}
				// The disabled fb logout label is fetched and fixed separately, but it uses the
				// same logout key.
				this.fbLogoutDisable.text = ArabicFixer.Fix(Localization.Get("logout"), false, false);
				if (this.fbLogoutDisable.alignment == TextAnchor.MiddleLeft)
				{
					this.fbLogoutDisable.alignment = TextAnchor.MiddleRight;
				}
				this.title.text = ArabicFixer.Fix(Localization.Get("settings"), false, false);
				if (this.title.alignment == TextAnchor.MiddleLeft)
				{
					this.title.alignment = TextAnchor.MiddleRight;
				}
			}
			else
			{
				// Only the text is written here; the anchoring of each label stays as it is.
				buttonLabel = Localization.Get("login");
				this.gpslogin.text = buttonLabel;
				this.fblogin.text = buttonLabel;
				buttonLabel = Localization.Get("logout");
				this.gpslogout.text = buttonLabel;
				this.fblogout.text = buttonLabel;
				this.fbLogoutDisable.text = Localization.Get("logout");
				this.title.text = Localization.Get("settings");
			}
			// With more than three children, the one at index 3 is destroyed, so at most one child
			// goes per call. Destroy takes effect at the end of the frame, so childCount still
			// counts it until then.
			if (this.dropDownActive.transform.childCount > 3)
			{
				UnityEngine.Object.Destroy(this.dropDownActive.transform.GetChild(3).gameObject);
			}
			// Runs last because the icon offsets are derived from the label texts written above.
			this.CorrectImagePositions();
		}

		/// <summary>
		/// Refreshes every language name label; each UiLocalize redraws only if its parent object
		/// is active.
		/// </summary>
		public void LocalizeLanguages()
		{
			int i = 0;
			while (i < this.languageSelectionTexts.Length)
			{
				if (this.languageSelectionTexts[i] != null)
				{
					this.languageSelectionTexts[i].CheckLocalization();
				}
				i += 1;
			}
		}

		/// <summary>
		/// Replaces the grey placeholder dropdown with the active one; nothing in this method
		/// switches them back.
		/// </summary>
		public void OnClickGreyDropDown()
		{
			this.dropDownGrey.SetActive(false);
			this.dropDownActive.SetActive(true);
		}
}
