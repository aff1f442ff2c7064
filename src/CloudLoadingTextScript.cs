/*
 * Runs a loading screen. On enable it places the row of dots for the current language and hides
 * the dots. It then fills the tip and "loading" labels according to whether a level was clicked
 * without going back, and starts LoadingAnimation. That coroutine shows and hides the three dots
 * in a repeating cycle. Every step reads Global.oldLanguageSelected, so that value must be set
 * before the object is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CloudLoadingTextScript : MonoBehaviour
{
	[Serializable]
	public class LoadingText
	{
		public string loadingText;
		public float loadingTime;
		public string[] Tips;
	}

	public LoadingTextData loadingTextData;

	public Text tipText;

	public Text loadingText;

	public GameObject dot1;

	public GameObject dot2;

	public GameObject dot3;

	public RectTransform parentDot;

	public Vector3[] parentPos;

	private int tipNo;

	public static bool isBackPressedForLoading;

	private static Dictionary<string, int> atk;

	private void OnEnable()
	{
		// The dots are hidden here because the looping animation can leave some of them active
		// when the object was last disabled, and each enable starts a fresh cycle.
		ResetDotPosition(Global.oldLanguageSelected);
		dot1.SetActive(value: false);
		dot2.SetActive(value: false);
		dot3.SetActive(value: false);
		StartCoroutine(DisplayLoadingText());
	}

	private IEnumerator DisplayLoadingText()
	{
		// Random.Range with ints excludes the upper bound, so the index falls between 0 and
		// Tips.Length minus one; for example, five tips give 0 to 4.
		int randomNo = UnityEngine.Random.Range(0, loadingTextData.Tips.Length);
		if (MenuSystem.isLevelClicked && !isBackPressedForLoading)
		{
			if (!tipText.gameObject.activeSelf)
			{
				tipText.gameObject.SetActive(value: true);
			}
			tipText.text = loadingTextData.Tips[randomNo];
			// For English the label is emptied and no dot animation starts, so only the tip shows.
			if (Global.oldLanguageSelected.Equals("English"))
			{
				loadingText.text = string.Empty;
			}
			else
			{
				if (Global.oldLanguageSelected == "Arabic")
				{
					// ArabicFixer reshapes the localized text for display, and a left-anchored
					// label is flipped to the right so the right-to-left text lines up on that
					// side.
					loadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("loading"), showTashkeel: false, useHinduNumbers: false);
					if (loadingText.alignment == TextAnchor.MiddleLeft)
					{
						loadingText.alignment = TextAnchor.MiddleRight;
					}
				}
				else
				{
					loadingText.text = Localization.Get("loading");
				}
				StartCoroutine(LoadingAnimation());
			}
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			if (tipText.gameObject.activeSelf)
			{
				tipText.gameObject.SetActive(value: false);
			}
			tipText.text = string.Empty;
			if (Global.oldLanguageSelected == "Arabic")
			{
				loadingText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("loading"), showTashkeel: false, useHinduNumbers: false);
				if (loadingText.alignment == TextAnchor.MiddleLeft)
				{
					loadingText.alignment = TextAnchor.MiddleRight;
				}
			}
			else
			{
				loadingText.text = Localization.Get("loading");
			}
			StartCoroutine(LoadingAnimation());
		}
		yield return null;
	}

	public void ResetDotPosition(string language)
	{
		// Each language maps to a fixed slot in parentPos, indices 0 to 11, so the array needs
		// twelve entries; any other string leaves the dots where they were.
		switch (language)
		{
		case "English":
			parentDot.localPosition = parentPos[0];
			break;
		case "Chinese":
			parentDot.localPosition = parentPos[1];
			break;
		case "German":
			parentDot.localPosition = parentPos[2];
			break;
		case "Spanish":
			parentDot.localPosition = parentPos[3];
			break;
		case "French":
			parentDot.localPosition = parentPos[4];
			break;
		case "Indonesian":
			parentDot.localPosition = parentPos[5];
			break;
		case "Italian":
			parentDot.localPosition = parentPos[6];
			break;
		case "Japanese":
			parentDot.localPosition = parentPos[7];
			break;
		case "Korean":
			parentDot.localPosition = parentPos[8];
			break;
		case "Portuguese":
			parentDot.localPosition = parentPos[9];
			break;
		case "Russian":
			parentDot.localPosition = parentPos[10];
			break;
		case "Arabic":
			parentDot.localPosition = parentPos[11];
			break;
		}
	}

	public IEnumerator LoadingAnimation()
	{
		// For Arabic the dots light from dot3 to dot1 so they grow right to left; one cycle in
		// either branch lasts 0.2 + 0.3 + 0.4 + 0.2 + 0.3 = 1.4 seconds.
		if (Global.oldLanguageSelected == "Arabic")
		{
			yield return new WaitForSeconds(0.2f);
			dot3.SetActive(value: true);
			yield return new WaitForSeconds(0.3f);
			dot2.SetActive(value: true);
			yield return new WaitForSeconds(0.4f);
			dot1.SetActive(value: true);
			yield return new WaitForSeconds(0.2f);
			dot1.SetActive(value: false);
			dot2.SetActive(value: false);
			dot3.SetActive(value: false);
			yield return new WaitForSeconds(0.3f);
			// Each cycle starts a new coroutine instead of looping, so the animation continues
			// until the object is disabled, which stops its coroutines.
			StartCoroutine(LoadingAnimation());
			yield break;
		}
		yield return new WaitForSeconds(0.2f);
		dot1.SetActive(value: true);
		yield return new WaitForSeconds(0.3f);
		dot2.SetActive(value: true);
		yield return new WaitForSeconds(0.4f);
		dot3.SetActive(value: true);
		yield return new WaitForSeconds(0.2f);
		dot1.SetActive(value: false);
		dot2.SetActive(value: false);
		dot3.SetActive(value: false);
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(LoadingAnimation());
	}
}
