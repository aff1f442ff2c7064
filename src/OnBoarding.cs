/*
 * Places the shared tutorial hand and girl objects on whichever onboarding step is showing, and
 * holds the flags and timers that onboarding uses. One `OnBoarding` instance is kept in a static
 * field. A step is chosen by an `InGameBoardingIDs` value, which also indexes the array of step
 * objects. The hand and girl are reparented under that step's object and take their transform from
 * marker children placed there. Steps shown over mission, achievement or daily quest screens also
 * get a sorting canvas.
 */
using System;
using UnityEngine;
using TapjoyUnity;
using UnityEngine.Events;
using System.Linq;
using UnityEngine.Purchasing;
using DG.Tweening;

public partial class OnBoarding : MonoBehaviour {

    #region Public Objects
    public GameObject level11OnboardinginCity7;
    /// <summary>
    /// Set in `Awake` by the first instance to wake, or looked up lazily by the `instance` getter.
    /// </summary>
    private static OnBoarding _instance;
    public GameObject city1Button;
	public GameObject city2Button;
	public GameObject customerHandler;
	public GameObject gameManager;
	/// <summary>
	/// Indexed by casting an `InGameBoardingIDs` value to int, so the element order must match the
	/// enum's numeric values.
	/// </summary>
	public GameObject[] inGameOnBoardingObjs;
	public bool disableTimer;
	public bool onBoardingPlaying;
	[HideInInspector]
	public bool orderedPastaFirstTime;
	[HideInInspector]
	public bool orderedCoffeeFirstTime;
    [HideInInspector]
    public bool orderedGarlicBreadFirstTime;
    [HideInInspector]
	public bool spawnSecondCustomerForOnBoarding;
	[HideInInspector]
	public bool burnedPastaFirstTime;
    [HideInInspector]
    public bool levelUpFirstTime;
	[HideInInspector]
	public bool orderedLemonTeaFirstTime;
    [HideInInspector]
    public bool pizzaOrderedFirstTime;
    [HideInInspector]
    public bool pizzaBakeWithOliveTutorial;
    [HideInInspector]
    public bool orderedMashPotatoFirstTime;
    [HideInInspector]
    public bool orderedPorkChopsFirstTime;
    [HideInInspector]
    public bool orderedMacCheeseFirstTime;
    [HideInInspector]
    public bool orderedCornDogFirstTime;
    [HideInInspector]
    public bool orderedSquareCake;
    [HideInInspector]
    public bool orderedGlazedSquareCake;
    [HideInInspector]
	public float startTimer;
	[HideInInspector]
	public float timeBeforeOnBoarding;
    public InGameBoardingIDs currentBoardingID;
    public InGameBoardingIDs previousBoardingID;
    public GameObject pauseBtn;
	public GameObject hourGlassObject;
	public float onBoardingWaitTime;
	public float maxWaitTime;
	public bool onBoardingIsSkippable;
	public Animator dragAnimator;
    public Animator girlAnimator;
	public GameObject girlObject;
    public GameObject handTapObject;
    public GameObject handTapObject2;
    public GameObject hourGlassObj2;
    #endregion


    /// <summary>
    /// Returns the cached instance and falls back to the first `OnBoarding` found in the scene when
    /// the cache is empty; it still yields null if the scene has none.
    /// </summary>
    public static OnBoarding instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<OnBoarding>();
            }
            return _instance;
        }
    }

    private int fryingPanID;

    private bool isDisappointedAnimatedOnce;

    private float counter;

    private void Awake()
    {
        // Only fills an empty cache, so a later duplicate does not replace the first instance.
        if (_instance == null)
        {
            _instance = this;
        }
        currentBoardingID = InGameBoardingIDs.defaultID;
        disableTimer = false;

        if (dragAnimator != null)
        {
            // Hides the parent of the drag animator so the drag hint starts off. The null check
            // allows scenes without one.
            dragAnimator.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each marker is looked up by its Right name first and its Left name second. Without either
    /// marker, the hand or girl is not moved or activated for this step. For example, a step object
    /// with only a "Girl Object_Left" child gets the girl but no hand.
    /// </summary>
    private void SetOnboadingGirlAndHandPosition(InGameBoardingIDs id)
    {
        // `Transform.Find` with a plain name searches only direct children of the step object.
        Transform tempHandTap = inGameOnBoardingObjs[(int)id].transform.Find("Tapping_Hand_Right");
        if (tempHandTap == null)
        {
            tempHandTap = inGameOnBoardingObjs[(int)id].transform.Find("Tapping_Hand_Left");
        }

        // Unscaled time keeps the tap animation running while `Time.timeScale` is 0.
        handTapObject.transform.GetChild(0).GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        handTapObject.transform.GetChild(0).Find("Tap With Ripple").gameObject.SetActive(true);
        if (tempHandTap != null)
        {
            // Reparenting comes before the local values are copied, because local scale and
            // rotation are measured against the new parent.
            handTapObject.transform.SetParent(inGameOnBoardingObjs[(int)id].transform);
            handTapObject.transform.localScale = tempHandTap.localScale;
            handTapObject.transform.localRotation = tempHandTap.localRotation;
            if (InGameState.instance != null)
            {
                InGameState.instance.ComputeSize();
            }

            // A UI marker gives its anchors and anchored position. For any other marker, its local
            // position is used as the anchored offset instead.
            if (tempHandTap.GetComponent<RectTransform>() != null)
            {
                handTapObject.GetComponent<RectTransform>().anchoredPosition = tempHandTap.GetComponent<RectTransform>().anchoredPosition;
                handTapObject.GetComponent<RectTransform>().anchorMax = tempHandTap.GetComponent<RectTransform>().anchorMax;
                handTapObject.GetComponent<RectTransform>().anchorMin = tempHandTap.GetComponent<RectTransform>().anchorMin;
            }
            else
            {
                handTapObject.GetComponent<RectTransform>().anchoredPosition = tempHandTap.localPosition;
            }

            handTapObject.SetActive(true);
            if (handTapObject.GetComponent<Canvas>())
            {
                // Removes a canvas left by an earlier step, so the sorting override applies only
                // to the step IDs checked below.
                DestroyImmediate(handTapObject.GetComponent<Canvas>());
            }

            // Mission, achievement and daily quest steps appear over other screens, so their
            // hand gets its own sorting to draw above them; daily quest steps are matched
            // by enum name, so new IDs must keep "dailyQuest" in the name.
            if (id == InGameBoardingIDs.achievementClaimBtn || id == InGameBoardingIDs.achievementTapOnMissionBtn
                || id == InGameBoardingIDs.missionTapHereMsg1 || id == InGameBoardingIDs.missionTapHereMsg2
                || id.ToString().Contains("dailyQuest"))
            {
                Canvas tempCanvas = handTapObject.AddComponent<Canvas>();
                tempCanvas.overrideSorting = true;
                tempCanvas.sortingLayerName = "CanvasLayer";
                // The hand is sorted at 54 in CanvasLayer, below the girl at 103.
                tempCanvas.sortingOrder = 54;
            }
        }

        Transform tempGirl = inGameOnBoardingObjs[(int)id].transform.Find("Girl Object_Right");
        if (tempGirl == null)
        {
            tempGirl = inGameOnBoardingObjs[(int)id].transform.Find("Girl Object_Left");
        }

        if (tempGirl != null)
        {
            girlObject.transform.SetParent(inGameOnBoardingObjs[(int)id].transform);
            girlObject.transform.localPosition = tempGirl.localPosition;
            girlObject.transform.localScale = tempGirl.localScale;
            girlObject.transform.localRotation = tempGirl.localRotation;
            // Index 1 puts the girl just after the step object's first child, so she draws over it
            // but under the later children.
            girlObject.transform.SetSiblingIndex(1);
            girlObject.SetActive(true);
            // Called after the girl is activated, so the call runs on an active object.
            ToggleGirlAnimation();
            if (girlObject.GetComponent<Canvas>())
            {
                // The same cleanup as for the hand: a leftover canvas from an earlier step is
                // removed before it can be added back.
                DestroyImmediate(girlObject.GetComponent<Canvas>());
            }

            if (id == InGameBoardingIDs.achievementClaimBtn || id == InGameBoardingIDs.achievementTapOnMissionBtn
                || id == InGameBoardingIDs.missionTapHereMsg1 || id == InGameBoardingIDs.missionTapHereMsg2
                || id.ToString().Contains("dailyQuest"))
            {
                Canvas tempCanvas = girlObject.gameObject.AddComponent<Canvas>();
                tempCanvas.overrideSorting = true;
                tempCanvas.sortingLayerName = "CanvasLayer";
                tempCanvas.sortingOrder = 103;
                // For these overlay steps the girl moves from index 1 to the last sibling, so she
                // draws after everything else in the step object.
                girlObject.transform.SetAsLastSibling();
            }
        }
    }
}
