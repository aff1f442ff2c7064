/*
 * One quest template parsed from the config JSON, with slash-separated target counts and one
 * reward array per reward key.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailyQuestServerData
{
    public string str_Title;
    public string str_Description;
    public e_Quest_Type mQuestType;
    public e_Quest_Activity_Type mActivityType;
    public e_Quest_Activity_Type mCustomerMoodActivityType;
    public int[] arr_iTargetCount;
    public bool isCoinReward;
    public List<int[]> arr_iRewardValues = new List<int[]>();
}
