/*
 * Serializable bundle of the UI references for one achievement entry: texts, claim and tick
 * objects, a progress bar image and an id, all assignable in the Unity inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class AchievementUI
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

	public GameObject achievementUIObject;

	public GameObject claimButtonGrey;
	public int id;

	public Image achievementProgressBar;
}
