/*
 * Holds the serializable state of one daily quest: localization keys, target and progress,
 * completion and claim flags, rewards, and the city, ingredient, product, sides, level and
 * preference details it tracks. ResetDailyQuestData returns it to an empty state.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[Serializable]
public class DailyQuest 
{
	public string m_strTitleKey; //Language Key
	public string m_strDescriptionKey; //Language Key

	public int m_iQuestID;
	public int m_iTarget;
	public int m_iProgression;
	public bool m_bIsCompleted;
	public bool m_bIsClaimed;
	public bool m_bIsCoinReward;

	public e_Quest_Type mQuestType;
	public e_Quest_Activity_Type mActivityType;

	public e_Quest_Activity_Type mCustomerMoodActivity;

	public int m_iQuestRepeatCount;
	public int m_iCoinRewards;
	public int m_iGemRewards;
	public int m_iXPRewards;

	public int m_cityID = -1;
	
	public int m_iIngredientID = -1;

	public List<int> m_ListSidesID = new List<int>();
	public List<string> m_ListSidesName = new List<string>();

	public int m_iProductID = -1;

	public string m_sIngredientName = string.Empty;

	public string m_sProductName = string.Empty;

	public string m_sPlayerPrefToChange = string.Empty;
	public List<int> m_iLevelNumberForContinuousLevelCount = new List<int>();
	/// <summary>
	/// Uses the unset values found throughout: 0 for target, progress and rewards, false for flags,
	/// -1 for city, ingredient and product IDs, none for the enums, and empty strings and lists.
	/// The title and description keys, quest ID, repeat count and coin-reward flag keep their
	/// values.
	/// </summary>
	public void ResetDailyQuestData ()
	{
		m_iTarget = 0;
		m_iProgression = 0;
		m_bIsCompleted = false;
		m_bIsClaimed = false;
		m_cityID = -1;
		mQuestType = e_Quest_Type.none;
		mActivityType = e_Quest_Activity_Type.none;
		mCustomerMoodActivity = e_Quest_Activity_Type.none;
		m_iIngredientID = -1;
		m_iProductID = -1;
		m_iCoinRewards = 0;
		m_iGemRewards = 0;
		m_iXPRewards = 0;
		m_sIngredientName = string.Empty;
		m_sProductName = string.Empty;
		m_sPlayerPrefToChange = string.Empty;
        m_iLevelNumberForContinuousLevelCount.Clear();
        m_ListSidesID.Clear ();
		m_ListSidesName.Clear ();
	}
}
