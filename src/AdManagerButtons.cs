/*
 * Serializable holders that group each reward placement's interface objects so that one inspector
 * field can carry the whole set. They hold only references and have no logic. Each set keeps its
 * enabled and disabled button as two separate object references.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rewarded-video buttons and labels of each ad placement, switched by AdManager.
/// </summary>
[System.Serializable]
public class FreeSpinObjects
{
    public GameObject adEnabledButtton;
    public GameObject adDisabledButtton;
    public Text freeSpinText;
    public Text freeSpinFreeText;
    public Text freeSpinTimer;
}

[System.Serializable]
public class CappedTVObjects
{
    public GameObject adEnabledButtton;
    public GameObject adDisabledButtton;
    public Text cappedTVTimer;
    /// <summary>
    /// CitySelectionState.OnBack checks this reference for null first, so it may be left
    /// unassigned. When the popup is active, OnBack closes it through
    /// AdManager.instance.DisableCapTVAdPopup and ends back handling there.
    /// </summary>
    public GameObject NextAdAvailablePopup;
    public Text NextAdAvailablePopupTimerText;
}

[System.Serializable]
public class FreeCoinObjects
{
    public GameObject adEnabledButtton;
    public GameObject adDisabledButtton;
    public GameObject offerWallEnableButton;
    public GameObject offerWallDisableButton;
}

[System.Serializable]
public class ExteriorUpgradeSpeedupObjects
{
    public GameObject adEnabledButtonForExterior;
    public GameObject adDisabledButtonForExterior;
    public Text rewardInfoTextForEnableButton;
    public Text rewardInfoTextForDisableButton;
}

[System.Serializable]
public class LevelEarningBoosterObjects
{
    public GameObject adEnabledButtton;
    public GameObject adDisabledButtton;
    public GameObject adEnabledButttonTextBg;
    public GameObject adDisabledButttonTextBg;
    public Text rewardAmountText;
    public Text moreAdsLaterText;
    public Text watchAndEarnText;
    public LevelResultState levelResultState;
}
