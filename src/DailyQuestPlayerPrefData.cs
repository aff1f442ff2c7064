/*
 * One saved preference value held as text, tagged with the type to restore it as.
 */
using UnityEngine;

[System.Serializable]
public class DailyQuestPlayerPrefData
{
    public e_DailyQuest_PlayerPrefType mType;
    public string str_SavedValue = string.Empty;

}
