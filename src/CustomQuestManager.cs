using System;
using UnityEngine;

/// <summary>
/// The daily quests in play: the three running quests (one Clear, one Collect, one Serve), when
/// they started, and the counters the kitchens raise for them. The "InLoc" counters count only in
/// the quest's location (specificQuestLocation[Global.specificQuestLocationIndex], a city id).
/// </summary>
public class CustomQuestManager : MonoBehaviour
{
	public static CustomQuestManager instance;

	public static bool isEligibleForQuest;
	public static bool isCheatEnabledForQuest;
	public static bool isQuestStarted;
	public static bool isQuestEnded;
	public static bool isQuestCalloutShown;
	public static string startQuestTimer = string.Empty;

	public static Quest[] currentQuest = new Quest[3];
	public static int[] currentRunningQuests = new int[3];
	public static int[] currentRunningQuestType = new int[3];
	public static int[] specificQuestLocation = new int[1];
	public static int[] levelUnlocked = new int[0];
	public static bool[] locationUnlockedForQuest = new bool[0];

	public static int[] completedClearCommonQuestID = new int[10];
	public static int[] completedClearSpecificQuestID = new int[10];
	public static int[] completedCollectCommonQuestID = new int[10];
	public static int[] completedCollectSpecificQuestID = new int[10];
	public static int[] completedServeCommonQuestID = new int[10];
	public static int[] completedServeSpecificQuestID = new int[10];

	public static int totalCustServed, totalCustServedInLoc;
	public static int served2orMoreOrder, served2orMoreOrderInLoc;
	public static int servedWithin3Sec, servedWithin3SecInLoc;
	public static int noOfCustGaveTips, noOfCustGaveTipsInLoc;
	public static int totalDrinksServed, totalDrinksServedInLoc;
	public static int totalNoOfAngryCustServed, totalNoOfAngryCustServedInLoc;
	public static int uniqueLevels, uniqueLevelsInLoc;
	public static int anyLevel, anyLevelInLoc;
	public static int uniqueLevelsWith2Stars, uniqueLevelsWith2StarsInLoc;
	public static int uniqueLevelsWith3Stars, uniqueLevelsWith3StarsInLoc;
	public static int uniqueLevelsCompletedWithoutMissingCust, uniqueLevelsCompletedWithoutMissingCustInLoc;
	public static int tipsFromAllCustUniqueLevel, tipsFromAllCustInLocUniqueLevel;
	public static string strUniqueLevels = string.Empty;
	public static string strTipsFromAllCustUniqueLevel = string.Empty;
	public static string strUniqueLevelsCompletedWithoutMissingCust = string.Empty;
	public static string strUniqueLevelsWith2Stars = string.Empty;
	public static string strUniqueLevelsWith3Stars = string.Empty;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Starts a new set of quests: for each type (1 Clear, 2 Collect, 3 Serve) a quest from
	/// QuestHandler's common list that is not completed yet (any one when all are), and the quest
	/// timer from now.
	/// </summary>
	public void InitQuest()
	{
		Quest[][] lists = { QuestHandler.instance.ClearCommon, QuestHandler.instance.CollectCommon, QuestHandler.instance.ServeCommon };
		int[][] completed = { completedClearCommonQuestID, completedCollectCommonQuestID, completedServeCommonQuestID };
		currentQuest = new Quest[3];
		for (int i = 0; i < 3; i++)
		{
			Quest[] list = lists[i];
			int pick = UnityEngine.Random.Range(0, list.Length);
			for (int j = 0; j < list.Length; j++)
			{
				if (Array.IndexOf(completed[i], list[j].id) < 0)
				{
					pick = j;
					break;
				}
			}
			currentQuest[i] = list[pick];
			currentQuest[i].currentProgress = 0;
			currentQuest[i].isCompleted = false;
			currentQuest[i].isClaimed = false;
			currentQuest[i].isUnlocked = false;
			currentRunningQuestType[i] = i + 1;
			currentRunningQuests[i] = list[pick].id;
		}
		startQuestTimer = DateTime.Now.ToString();
		isQuestStarted = true;
		isQuestEnded = false;
		isQuestCalloutShown = false;
	}
}
