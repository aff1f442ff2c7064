/*
 * Serializable holder for a quest reward: coin amount, gem amount and reward-type string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class DailyQuestHUDUIHandler
{
	public int iCoinReward;
	public int iGemReward;
	public string strRewardType = string.Empty;
}
