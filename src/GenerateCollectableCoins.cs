/*
 * Spawns a collectable coin, gold or XP object at a start position and writes its target position
 * onto its MoveCollectable component. Each public Generate method sets the shared instance's
 * isMenuHUD flag and starts the IntializeObjs coroutine with a fixed pattern of flags that picks
 * the prefab and any achievement, mission or quest tag. Quest rewards are added to GameManager's
 * TC or TG totals at spawn time, and the menu treasury display is refreshed then.
 */
using UnityEngine;
using System.Collections;

public class GenerateCollectableCoins : MonoBehaviour {
	public Transform parentObj;
	public GameObject coinObj;
	public GameObject coinObjInGame;
	public GameObject goldObj;
	public GameObject xpObj;
	public GameObject coinObjFortuneWheel;
	public GameObject goldObjFortuneWheel;
	public Animator inGameHUDCoinAnimator;
	public Animator inMenuHUDCoinAnimator;
	public Animator inMenuHUDGoldAnimator;
	public Animator inMenuHUDXPAnimator;
	/// <summary>
	/// The first instance registered in Awake or Start is kept; later copies do not replace it.
	/// </summary>
	public static GenerateCollectableCoins instance;
	public bool isMenuHUD;
	
	void Awake()
	{
		if (instance == null) {
			instance = this;
		}	
	}

	void Start(){
		if (instance == null) {
			instance = this;
		}	

		// Start clears isMenuHUD; each Generate call sets it again on the shared instance, true
		// for all but GenerateCoinsInGame.
		isMenuHUD = false;
	}

	public void GenerateCoinsForAchievement(int size, Vector3 startPos, Vector3 targetPos,int id)
	{
		instance.isMenuHUD = true;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, false, false,false,true,id,false,-1,-1,false,-1));

	
	
	}
	
	public void GenerateXPForAchievement(int size, Vector3 startPos, Vector3 targetPos,int id)
	{
		instance.isMenuHUD = true;
		StartCoroutine (IntializeObjs (size, startPos, targetPos, false, true,false,true,id,false,-1,-1,false,-1));
		
	}

	public void GenerateCoinsForMission(int size, Vector3 startPos, Vector3 targetPos,int missionSetId,int missionid)
	{
		instance.isMenuHUD = true;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, false, false,false,false,-1,true,missionSetId,missionid,false,-1));
		
		
		
	}
	
	public void GenerateXPForMission(int size, Vector3 startPos, Vector3 targetPos,int missionSetId,int missionid)
	{
		instance.isMenuHUD = true;
		StartCoroutine (IntializeObjs (size, startPos, targetPos, false, true,false,false,-1,true,missionSetId,missionid,false,-1));
		
	}

	public void GenerateCoinsForQuest(int size, Vector3 startPos, Vector3 targetPos,int questId)
	{
		instance.isMenuHUD = true;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, false, false,false,false,-1,false,-1,-1,true, questId));
		
		
		
	}

	public void GenerateGoldForQuest(int size, Vector3 startPos, Vector3 targetPos,int questId)
	{
		instance.isMenuHUD = true;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, true, false,false,false,-1,false,-1,-1,true, questId));
		
		
		
	}

	
	public void GenerateCoins(int size, Vector3 startPos, Vector3 targetPos)
	{
		instance.isMenuHUD = true;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, false, false,false,false,-1, false, -1, -1, false,-1));
		


	}

	public void GenerateCoinsInGame(int size, Vector3 startPos, Vector3 targetPos)
	{
		instance.isMenuHUD = false;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, false, false,true, false, -1, false, -1, -1, false,-1));



	}

	public void GenerateXP(int size, Vector3 startPos, Vector3 targetPos)
	{
		instance.isMenuHUD = true;
		StartCoroutine (IntializeObjs (size, startPos, targetPos, false, true,false, false, -1, false, -1, -1, false,-1));
		
	}
	
	public void GenerateGolds(int size, Vector3 startPos, Vector3 targetPos)
	{
		instance.isMenuHUD = true;
		StartCoroutine(IntializeObjs(size, startPos, targetPos, true, false, false, false, -1, false, -1, -1,false,-1));
		
		
	}


    /// <summary>
    /// Flags are checked as nested branches: isXP wins over isGold, which wins over isInGameCoin;
    /// an id of -1 means that tag is not written.
    /// </summary>
    IEnumerator IntializeObjs(int size, Vector3 startPos, Vector3 targetPos, bool isGold, bool isXP,bool isInGameCoin,
		bool isAchievement,int id,bool isMission,int setID,int missionId,bool isQuest,int questId)
    {

        int i = 0;

		// Caps the count at one object per call: size 5 spawns one, while 0 or a negative size
		// spawns none.
		if(size>1) size = 1;

		while (i < size)
        {
			GameObject obj;
			if(!isXP)
			{
				if(!isGold)
				{
					if(isInGameCoin)
					{
						obj = Instantiate(coinObjInGame, startPos, Quaternion.identity);
						// Only in-game coins are parented under parentObj; the other prefabs are
						// instantiated at the scene root.
						obj.transform.SetParent(parentObj);
					}
					else
					{
						obj = Instantiate(coinObj, startPos, Quaternion.identity);
						if(isAchievement)
						{
							if(id>-1)
								obj.GetComponent<MoveCollectable>().achievementId = id;
						}


					// Mission and quest tags sit inside the non-in-game coin branch, so in-game
					// coins never carry them.
					if(isMission)
					{
						if(setID>-1 && missionId>-1)
						{
							obj.GetComponent<MoveCollectable>().missionSetID = setID;
							obj.GetComponent<MoveCollectable>().missionID = missionId;
						}
					}

					if(isQuest)
					{
						if(questId>-1)
						{
						obj.GetComponent<MoveCollectable> ().questId = questId;
						// Quest ids are 1-based across two lists: ids up to the local count index
						// list_DailyQuest[questId - 1], larger ids index the server list. With 3
						// local quests, questId 5 reads server entry 5 - 3 - 1 = 1.
						if (questId <= DailyQuestManager.list_DailyQuest.Count) {
							GameManager.TC = GameManager.TC + DailyQuestManager.list_DailyQuest [questId - 1].m_iCoinRewards;
							DailyQuestUIHandler.Instance.questUIObjects [questId - 1].GetComponent<UIForDailyQuest> ().OnClaimAfterAddingCoins ();

						} else {
							GameManager.TC = GameManager.TC + DailyQuestServerHandler.Instance._dailyQuestHudServerData [questId - DailyQuestManager.list_DailyQuest.Count - 1].iCoinReward;
						}

						MainMenuState.instance.UpdateTreasury ();

						}
					}

					}

				}

				else
				{
					obj = Instantiate(goldObj, startPos, Quaternion.identity);

					if(isQuest)
					{
						if(questId>-1)
						{
						// Gold uses the same split between the local and server quest lists,
						// adding gem rewards to TG.
						if (questId <= DailyQuestManager.list_DailyQuest.Count) {
							GameManager.TG = GameManager.TG + DailyQuestManager.list_DailyQuest [questId - 1].m_iGemRewards;
							DailyQuestUIHandler.Instance.questUIObjects [questId - 1].GetComponent<UIForDailyQuest> ().OnClaimAfterAddingCoins ();

						} else {
							GameManager.TG = GameManager.TG + DailyQuestServerHandler.Instance._dailyQuestHudServerData [questId - DailyQuestManager.list_DailyQuest.Count - 1].iGemReward;
						}
						MainMenuState.instance.UpdateTreasury();
						}
					}
				}
			}

			else
			{
				obj = Instantiate(xpObj, startPos, Quaternion.identity);

				if(isAchievement)
				{
					if(id>-1)
						obj.GetComponent<MoveCollectable>().achievementId = id;
				}
				
				
				if(isMission)
				{
					if(setID>-1 && missionId>-1)
					{
						obj.GetComponent<MoveCollectable>().missionSetID = setID;
						obj.GetComponent<MoveCollectable>().missionID = missionId;
					}
				}

				obj.GetComponent<MoveCollectable>().isXP = true;
			}
		
			obj.GetComponent<MoveCollectable>().targetPos = targetPos;

            // With size capped at one, the single object is flagged as both first and last.
            if (i == 0)
            {
                 obj.GetComponent<MoveCollectable>().isFirstCoinAdded = true;
            }

            if (i == size - 1)
            {
                obj.GetComponent<MoveCollectable>().isLastCoinAdded = true;
            }
			
			// Waits in unscaled real time, so spawning continues while Time.timeScale is zero; the
			// tiny delay still yields until a later frame.
			yield return new WaitForSecondsRealtime(0.00000001f);

            i++;
        }

      

    }
}
