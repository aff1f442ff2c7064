/*
 * Writes the localized string for key into the Text on the same object. Display does the work: it
 * sets Localization.language from Global.oldLanguageSelected, uses Localization.Get, or
 * LocalizeAndReplaceVal when formatNLocalize is set, applies ArabicFixer for Arabic, then records
 * prevLang. It runs on Start, on each OnEnable (also in the editor, through ExecuteInEditMode) and
 * through CheckLocalization.
 */
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UiLocalize : MonoBehaviour
{
		[SerializeField]
		private string key;

		[SerializeField]
		private bool formatNLocalize;

		[SerializeField]
		private bool LocalizeOnChangeLang;

		private Text resultText;

		private string prevLang;

		private void Start()
		{
			this.resultText = base.GetComponent<Text>();
			this.Display();
		}

		private void Display()
		{
			Localization.language = Global.oldLanguageSelected;
			// An empty key or a missing Text leaves the text unchanged, but prevLang is still
			// updated below.
			if (!string.IsNullOrEmpty(this.key) && this.resultText != null)
			{
				if (!this.formatNLocalize)
				{
					if (Global.oldLanguageSelected == "Arabic")
					{
						this.resultText.text = ArabicFixer.Fix(Localization.Get(this.key), false, false);
						if (this.resultText.alignment == TextAnchor.MiddleLeft)
						{
							this.resultText.alignment = TextAnchor.MiddleRight;
						}
					}
					else
					{
						this.resultText.text = Localization.Get(this.key);
					}
				}
				else if (Global.oldLanguageSelected == "Arabic")
				{
					this.resultText.text = ArabicFixer.Fix(Localization.LocalizeAndReplaceVal(this.key), false, false);
					if (this.resultText.alignment == TextAnchor.MiddleLeft)
					{
						this.resultText.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.resultText.text = Localization.LocalizeAndReplaceVal(this.key);
				}
			}
			this.prevLang = Global.oldLanguageSelected;
		}

		private void OnEnable()
		{
			this.resultText = base.GetComponent<Text>();
			this.Display();
		}

		/// <summary>
		/// With LocalizeOnChangeLang set, rewrites the text whenever the language differs from
		/// prevLang, the language used by the last Display call.
		/// </summary>
		private void Update()
		{
			if (this.LocalizeOnChangeLang && Global.oldLanguageSelected != this.prevLang)
			{
				if (Global.oldLanguageSelected == "Arabic")
				{
					this.resultText.text = ArabicFixer.Fix(this.formatNLocalize ? Localization.LocalizeAndReplaceVal(this.key) : Localization.Get(this.key));
					if (this.resultText.alignment == TextAnchor.MiddleLeft)
					{
						this.resultText.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					this.resultText.text = this.formatNLocalize ? Localization.LocalizeAndReplaceVal(this.key) : Localization.Get(this.key);
				}
			}
		}

		/// <summary>
		/// Redraws only while the parent object is active, so this object needs a parent transform.
		/// </summary>
		public void CheckLocalization()
		{
			if (base.gameObject.transform.parent.gameObject.activeSelf)
			{
				this.Display();
			}
		}
}
