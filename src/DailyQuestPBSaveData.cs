/*
 * Progress save snapshot: quests plus preference entries held as parallel key and value lists
 * matched by index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailyQuestPBSaveData
{
    public List<DailyQuest> m_Quest = new List<DailyQuest>();
    public List<string> mKeys = new List<string>();
    public List<DailyQuestPlayerPrefData> mValues = new List<DailyQuestPlayerPrefData>();
}
