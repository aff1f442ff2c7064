/*
 * Serializable bundle of UI references for one quest row: text labels, tick, claim, gems and coins
 * objects, and a progress bar image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class QuestUIItems
{
	public Text titleText;

	public Text descriptionText;

	public Text rewardText;

	public Text completedText;

	public Text currentProgressText;

	public Text statusText;

	public GameObject tickObject;

	public GameObject claimButtonObject;

	public GameObject claimInfoObject;

	public GameObject questUIObject;

	public GameObject gemsObject;

	public GameObject coinsObject;

	public Image achievementProgressBar;
}
