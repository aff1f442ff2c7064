/*
 * Serializable bundle of UI references for one mission row: text labels, tick and claim objects
 * and a progress bar image, set in the Unity inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MissionsUIItems
{
	public Text titleText;

	public Text descriptionText;

	public Text xpText;

	public Text rewardText;

	public Text targetText;

	public Text currentProgressText;

	public Text statusText;

	public GameObject tickObject;

	public GameObject claimButtonObject;

	public GameObject claimInfoObject;

	public GameObject missionUIObject;

	public GameObject claimButtonGrey;

	public Image achievementProgressBar;
}
