/*
 * Inspector-filled holders of the kitchen upgrade screen's auto cooker interface, with one
 * serializable class per city and no behaviour of their own. Every city class repeats the same
 * thirteen references. In that set, the main panel's timer label, XP transform and timer object
 * each have a counterpart for the unlock info popup. Only the trailing cooker panel fields differ
 * between cities. The classes share no base type or interface, so the common fields cannot be
 * reached through one shared type.
 */
using UnityEngine;
using UnityEngine.UI;

// Interface references of each city's auto cooker panel in the kitchen upgrade screen, filled in
// through the Unity inspector.

[System.Serializable]
public class AutoCookerTexMex
{
	/// <summary>
	/// The city suffix on each field name repeats the class name. Keep the existing field names
	/// when editing, because Unity matches serialized inspector assignments by field name, and
	/// renaming a field drops what scenes assigned to it.
	/// </summary>
	public GameObject autoCookerPanelTexMex;
	public GameObject autoCookerGemCostTexMex;
	public GameObject autoCookerOnButtonTexMex;
	public GameObject autoCookerOffButtonTexMex;
	public GameObject autoCookerToggleButtonTexMex;
	public GameObject autoCookerUnlockButtonTexMex;
	/// <summary>
	/// The unlock info popup gets its own timer label, XP transform and timer object below, so the
	/// popup and the main panel are filled through separate references rather than shared ones.
	/// </summary>
	public GameObject autoCookerUnlockInfoPopupTexMex;
	public Text autoCookerTimerLableTexMex;
	public Text autoCookerUnlockInfoPopupTimerLableTexMex;
	public Transform autoCookerXPObjTexMex;
	public Transform autoCookerUnlockInfoPopupXPObjTexMex;
	public GameObject timerObjectTexMex;
	public GameObject timerObjectUnlockInfoPopupTexMex;
	/// <summary>
	/// This set ends with three pan panels, one per cooker in the city. The number of trailing
	/// panels varies between the city classes, so these last fields are not uniform across them.
	/// </summary>
	public GameObject chickenSteakPanPanel;
	public GameObject chimichangaPanPanel;
	public GameObject quesadillaPanPanel;
}

[System.Serializable]
public class AutoCookerAsianCafe
{
	public GameObject autoCookerPanelAsian;
	public GameObject autoCookerGemCostAsian;
	public GameObject autoCookerOnButtonAsian;
	public GameObject autoCookerOffButtonAsian;
	public GameObject autoCookerToggleButtonAsian;
	public GameObject autoCookerUnlockButtonAsian;
	public GameObject autoCookerUnlockInfoPopupAsian;
	public Text autoCookerTimerLableAsian;
	public Text autoCookerUnlockInfoPopupTimerLableAsian;
	public Transform autoCookerXPObjAsian;
	public Transform autoCookerUnlockInfoPopupXPObjAsian;
	public GameObject timerObjectAsian;
	public GameObject timerObjectUnlockInfoPopupAsian;
	public GameObject fishPanPanel;
	public GameObject steakPanPanel;
	public GameObject tofuPanPanel;
}

/// <summary>
/// BreakFast keeps the three-pan layout of TexMex and Asian, with bacon, egg and sausage panels as
/// its trailing fields.
/// </summary>
[System.Serializable]
public class AutoCookerBreakFast
{
	public GameObject autoCookerPanelBreakFast;
	public GameObject autoCookerGemCostBreakFast;
	public GameObject autoCookerOnButtonBreakFast;
	public GameObject autoCookerOffButtonBreakFast;
	public GameObject autoCookerToggleButtonBreakFast;
	public GameObject autoCookerUnlockButtonBreakFast;
	public GameObject autoCookerUnlockInfoPopupBreakFast;
	public Text autoCookerTimerLableBreakFast;
	public Text autoCookerUnlockInfoPopupTimerLableBreakFast;
	public Transform autoCookerXPObjBreakFast;
	public Transform autoCookerUnlockInfoPopupXPObjBreakFast;
	public GameObject timerObjectBreakFast;
	public GameObject timerObjectUnlockInfoPopupBreakFast;
	public GameObject baconPanPanel;
	public GameObject eggPanPanel;
	public GameObject sausagePanPanel;
}

/// <summary>
/// Unlike the three-pan cities, this set ends with a single iceCreamPanel. Code written for the
/// TexMex, Asian, BreakFast or SpaceStreet layout cannot assume three panel fields here.
/// </summary>
[System.Serializable]
public class AutoCookerIceCream
{
	public GameObject autoCookerPanelIceCream;
	public GameObject autoCookerGemCostIceCream;
	public GameObject autoCookerOnButtonIceCream;
	public GameObject autoCookerOffButtonIceCream;
	public GameObject autoCookerToggleButtonIceCream;
	public GameObject autoCookerUnlockButtonIceCream;
	public GameObject autoCookerUnlockInfoPopupIceCream;
	public Text autoCookerTimerLableIceCream;
	public Text autoCookerUnlockInfoPopupTimerLableIceCream;
	public Transform autoCookerXPObjIceCream;
	public Transform autoCookerUnlockInfoPopupXPObjIceCream;
	public GameObject timerObjectIceCream;
	public GameObject timerObjectUnlockInfoPopupIceCream;
	public GameObject iceCreamPanel;
}

[System.Serializable]
public class AutoCookerBubbleTea
{
	public GameObject autoCookerPanelBubbleTea;
	public GameObject autoCookerGemCostBubbleTea;
	public GameObject autoCookerOnButtonBubbleTea;
	public GameObject autoCookerOffButtonBubbleTea;
	public GameObject autoCookerToggleButtonBubbleTea;
	public GameObject autoCookerUnlockButtonBubbleTea;
	public GameObject autoCookerUnlockInfoPopupBubbleTea;
	public Text autoCookerTimerLableBubbleTea;
	public Text autoCookerUnlockInfoPopupTimerLableBubbleTea;
	public Transform autoCookerXPObjBubbleTea;
	public Transform autoCookerUnlockInfoPopupXPObjBubbleTea;
	public GameObject timerObjectBubbleTea;
	public GameObject timerObjectUnlockInfoPopupBubbleTea;
	public GameObject bobaSteamerPanel;
}

/// <summary>
/// Another single-panel set, like IceCream, BubbleTea and Tapas, ending with only
/// sausageMakerPanel.
/// </summary>
[System.Serializable]
public class AutoCookerAlpine
{
	public GameObject autoCookerPanelAlpine;
	public GameObject autoCookerGemCostAlpine;
	public GameObject autoCookerOnButtonAlpine;
	public GameObject autoCookerOffButtonAlpine;
	public GameObject autoCookerToggleButtonAlpine;
	public GameObject autoCookerUnlockButtonAlpine;
	public GameObject autoCookerUnlockInfoPopupAlpine;
	public Text autoCookerTimerLableAlpine;
	public Text autoCookerUnlockInfoPopupTimerLableAlpine;
	public Transform autoCookerXPObjAlpine;
	public Transform autoCookerUnlockInfoPopupXPObjAlpine;
	public GameObject timerObjectAlpine;
	public GameObject timerObjectUnlockInfoPopupAlpine;
	public GameObject sausageMakerPanel;
}

[System.Serializable]
public class AutoCookerTapas
{
	public GameObject autoCookerPanelTapas;
	public GameObject autoCookerGemCostTapas;
	public GameObject autoCookerOnButtonTapas;
	public GameObject autoCookerOffButtonTapas;
	public GameObject autoCookerToggleButtonTapas;
	public GameObject autoCookerUnlockButtonTapas;
	public GameObject autoCookerUnlockInfoPopupTapas;
	public Text autoCookerTimerLableTapas;
	public Text autoCookerUnlockInfoPopupTimerLableTapas;
	public Transform autoCookerXPObjTapas;
	public Transform autoCookerUnlockInfoPopupXPObjTapas;
	public GameObject timerObjectTapas;
	public GameObject timerObjectUnlockInfoPopupTapas;
	public GameObject croquetteMakerPanel;
}

/// <summary>
/// SpaceStreet returns to the three-pan layout, matching TexMex, Asian and BreakFast.
/// </summary>
[System.Serializable]
public class AutoCookerSpaceStreet
{
	public GameObject autoCookerPanelSpaceStreet;
	public GameObject autoCookerGemCostSpaceStreet;
	public GameObject autoCookerOnButtonSpaceStreet;
	public GameObject autoCookerOffButtonSpaceStreet;
	public GameObject autoCookerToggleButtonSpaceStreet;
	public GameObject autoCookerUnlockButtonSpaceStreet;
	public GameObject autoCookerUnlockInfoPopupSpaceStreet;
	public Text autoCookerTimerLableSpaceStreet;
	public Text autoCookerUnlockInfoPopupTimerLableSpaceStreet;
	public Transform autoCookerXPObjSpaceStreet;
	public Transform autoCookerUnlockInfoPopupXPObjSpaceStreet;
	public GameObject timerObjectSpaceStreet;
	public GameObject timerObjectUnlockInfoPopupSpaceStreet;
	public GameObject astroBurritoPanPanel;
	public GameObject grilledSpaceCrabPanPanel;
	public GameObject starSteakPanPanel;
}

/// <summary>
/// Unlike the per-city sets, this class only pairs an Image with a sprite name string as plain
/// data. Nothing in it loads the sprite or assigns it to the Image.
/// </summary>
[System.Serializable]
public class AutoCookerForAssetBundle
{
	public Image autoCookerUI_Image;
	public string autoCookerSpriteName;
}
