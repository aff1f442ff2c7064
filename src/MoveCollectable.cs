/*
 * Moves one collectible from its spawn point to a HUD target, then on arrival drives HUD counter
 * animations and, if it is flagged as the last of its batch, credits rewards before destroying
 * itself. Awake picks one of two mutually exclusive movement modes. One is a per-frame coroutine
 * that steps the transform directly; the other is a physics mode in which FixedUpdate steers a
 * Rigidbody2D. Both modes treat a 2D distance under 0.75 from targetPos as arrival, and both run
 * near-duplicate arrival logic. That logic reads and writes static state such as currency totals,
 * XP, analytics fields and singleton managers. targetPos, the first/last/XP flags and the reward
 * ids are read here but are not assigned anywhere in this class.
 */
using UnityEngine;
using System.Collections;

public class MoveCollectable : MonoBehaviour
{

    /// <summary>
    /// -1 means no achievement reward; any value above -1 is used directly as an index into
    /// CustomAchievementsManager.customAchievements when the last collectible arrives.
    /// </summary>
    public int achievementId = -1;
    /// <summary>
    /// Both must be above -1 for a mission payout, but only missionID is used as an index,
    /// alongside Global.cityID; missionSetID is only tested against -1.
    /// </summary>
    public int missionSetID = -1, missionID = -1;
    /// <summary>
    /// Daily quest id, 1-based: quest 3 reads list index 2. It is consulted only by the FixedUpdate
    /// arrival path.
    /// </summary>
    public int questId = -1;

    /// <summary>
    /// originalPos is overwritten in Awake with the spawn position and later measured against to
    /// decide whether to triple the physics speed.
    /// </summary>
    public Vector3 targetPos, originalPos;
    /// <summary>
    /// targetScale is fixed in Awake to (0.35, 0.35, 0.45); FixedUpdate moves from it toward
    /// originalScale.
    /// </summary>
    private Vector3 targetScale, originalScale;
    public float animDelay, speed;
    /// <summary>
    /// Grows by 0.002 per coroutine frame and multiplies speed to give that frame's step, so
    /// movement accelerates frame by frame rather than with elapsed time.
    /// </summary>
    private float lerpTime;
    /// <summary>
    /// isFirstCoinAdded starts the HUD animators, isLastCoinAdded stops them and applies rewards,
    /// and isXP routes both to the XP animator and XP rewards instead of currency.
    /// </summary>
    public bool isLastCoinAdded, isFirstCoinAdded,isXP;
    public int coinsAdded, goldsAdded;
    /// <summary>
    /// turn scales the rotation slerp factor and keeps growing by an accumulating lastTurn until it
    /// passes 150, so steering tightens quickly after spawn.
    /// </summary>
    private float lastTurn = 0f, turn = 2.5f;
    /// <summary>
    /// Exactly one of these is set true by Awake, selecting coroutine or physics movement; the
    /// physics path clears its flag on arrival so no second payout runs before the deferred Destroy
    /// takes effect.
    /// </summary>
    private bool enableFixedUpdate, enableCoroutine;
    private Rigidbody2D rigidbody;
    public ParticleAnimatorUnscaleTime[] particleAnimatorUnscaleTime;
    public ParticleSystemRenderer[] particleSystemRenderer;

    /// <summary>
    /// Captures spawn position and scale, puts the particle renderers on a sorting layer that
    /// matches the current menu state, then chooses the movement mode. Coroutine mode is chosen
    /// when timeScale is below 1 outside the pause menu, or in the pause menu while the daily quest
    /// screen exists and is active. Physics and FixedUpdate follow scaled time, whereas a coroutine
    /// yielding null resumes every rendered frame.
    /// </summary>
    void Awake()
    {
        #region CODE FOR UPDATING COINS AND GOLDS IN REAL TIME ON PURCHASE

        originalPos = transform.position;
        originalScale = transform.localScale;
        targetScale = new Vector3(0.35f, 0.35f, 0.45f);
        coinsAdded = 0;
        goldsAdded = 0;
        rigidbody = GetComponent <Rigidbody2D>();

        // In the slot machine state, particles go on the "Fortune Wheel" layer at order 7;
        // otherwise they use "CollectibleLayer" at order 5.
        if(MenuSystem.instance.CurrentStateID.Equals(StateID.SlotMachineState))
        {

            for (int i = 0; i < particleSystemRenderer.Length; i++)
            {
                particleSystemRenderer[i].sortingLayerName = "Fortune Wheel";
                particleSystemRenderer[i].sortingOrder = 7;
            }

        }
        else
        {
            for (int i = 0; i < particleSystemRenderer.Length; i++)
            {
                particleSystemRenderer[i].sortingLayerName = "CollectibleLayer";
                particleSystemRenderer[i].sortingOrder = 5;          
            }
        }


        #region Events in Background
        //UPGRADE EVENT (When User Not In)
        if (Time.timeScale < 1.0f && MenuSystem.instance.CurrentStateID != StateID.PauseMenuState)
        {
            // Coroutine mode: unscaled-time particle animators are enabled, the body is made
            // kinematic so physics does not also move it, and speed is forced to 5 before the
            // coroutine starts.
            for (int i = 0; i < particleAnimatorUnscaleTime.Length; i++)
            {
                particleAnimatorUnscaleTime[i].enabled = true;
            }
            rigidbody.isKinematic = true;
            speed = 5.0f;
            enableCoroutine = true;
            enableFixedUpdate = false;
            StartCoroutine(CoinMovement());
        }
        else if (MenuSystem.instance.CurrentStateID == StateID.PauseMenuState && MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen
            && MenuSystem.instance.gameObject.GetComponent<LevelSelection>().dailyQuestSystemScreen.activeInHierarchy)
        {
            //DAILY QUEST COIN MOVEMENT (When User Not In)
            for (int i = 0; i < particleAnimatorUnscaleTime.Length; i++)
            {
                particleAnimatorUnscaleTime[i].enabled = true;
            }
            rigidbody.isKinematic = true;
            speed = 5.0f;
            enableCoroutine = true;
            enableFixedUpdate = false;
            StartCoroutine(CoinMovement());
        }
        #endregion
        else
        {
            // Physics mode: unscaled particle animators are switched off, the body is left
            // non-kinematic so FixedUpdate's velocity moves it, and the coroutine flag is cleared.
            for (int i = 0; i < particleAnimatorUnscaleTime.Length; i++)
            {
                particleAnimatorUnscaleTime[i].enabled = false;
            }
            rigidbody.isKinematic = false;
             enableCoroutine = false;
            enableFixedUpdate = true;
        }
    }
       
    #endregion


    void Start()
    {
    }

    /// <summary>
    /// Switches a collectible from coroutine mode to physics mode by flipping both flags.
    /// </summary>
    void EnableMovement()
    {
        enableCoroutine = false;
        enableFixedUpdate = true;
    }

    /// <summary>
    /// Physics-mode driver. It rotates toward targetPos, pushes along transform.up, rescales, then
    /// checks for arrival and runs the reward logic once before destroying the object.
    /// </summary>
    void FixedUpdate()
    {
        if (enableFixedUpdate)
        {
            // LookRotation from target to self about the z-forward axis, with x and y zeroed,
            // keeps only a roll around z for a 2D sprite whose up vector steers the velocity.
            Quaternion targetRotation = Quaternion.LookRotation(transform.position - targetPos, Vector3.forward);
            targetRotation.x = 0f;
            targetRotation.y = 0f;
            // Slerp clamps its factor to 1, so once unscaledTime × turn × 5 reaches 1 the rotation
            // snaps straight to the target; for example, 0.08 s × 2.5 × 5 = 1.0.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, (Time.unscaledTime) * turn * 5f);

            // Within 2 units of the spawn point the collectible moves at speed; farther out it
            // moves at three times speed, e.g. 5 becomes 15.
            if (Vector3.Distance(originalPos, transform.position) < 2f)
            {
                rigidbody.velocity = transform.up * speed;
            }
            else
            {
                rigidbody.velocity = transform.up * speed * 3f;
            }
            // The step is computed from targetScale each frame, not from the current scale, so
            // once speed / 2 × unscaledTime covers the gap the result is simply originalScale.
            transform.localScale = Vector3.MoveTowards(targetScale, originalScale, speed / 2.0f * (Time.unscaledTime));
            if (turn < 150f)
            {
                // lastTurn accumulates unscaledTime² × 100 each step and turn adds lastTurn, so
                // growth accelerates until turn reaches 150.
                lastTurn += ((Time.unscaledTime) * (Time.unscaledTime)) * 100f;
                turn += lastTurn;
            }

            #region TO UPDATE COINS AND GOLD AFTER MOVEMENT OF COLLECTIBLE
            // Vector2 conversion drops z, so arrival depends only on x/y distance being under
            // 0.75.
            if (Vector2.Distance(transform.position, targetPos) < 0.75f)
            {
                // The first collectible starts the relevant HUD animator. The in-game HUD gets the
                // coin animation. The menu HUD gets XP, in-app gold/coin per purchase flags, or
                // coin plus optional gold.
                if (isFirstCoinAdded)
                {
                    if (!GenerateCollectableCoins.instance.isMenuHUD)
                        GenerateCollectableCoins.instance.inGameHUDCoinAnimator.SetBool("CoinAnim", true);
                    else
                    {

                        if (isXP)
                            GenerateCollectableCoins.instance.inMenuHUDXPAnimator.SetBool("XPAnim", true);
                        else if (InAppPurchaseScript.instance.isInApp)
                        {
                            if (InAppPurchaseScript.instance.isGoldHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDGoldAnimator.SetBool("GoldAnim", true);
                            if (InAppPurchaseScript.instance.isCoinHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", true);
                        }

                        else
                        {
                            GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", true);
                            if (InAppPurchaseScript.instance.isGoldHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDGoldAnimator.SetBool("GoldAnim", true);
                        }
                    }
                }
                // Only the collectible flagged last stops the animators and pays out, so a batch
                // credits its rewards once, not per coin.
                if (isLastCoinAdded)
                {
                    if (!GenerateCollectableCoins.instance.isMenuHUD)
                        GenerateCollectableCoins.instance.inGameHUDCoinAnimator.SetBool("CoinAnim", false);
                    else
                    {
                        if (isXP)
                        {
                            GenerateCollectableCoins.instance.inMenuHUDXPAnimator.SetBool("XPAnim", false);

                            // Adds the achievement's XP to both the player and the lifetime total,
                            // then recalculates experience; this recalculation precedes the
                            // Global.isPlayerLevelUp check below.
                            if (achievementId > -1)
                            {
                                PlayerExperience.PX += CustomAchievementsManager.customAchievements[achievementId].xp;
                                Global.totalXPEarned += CustomAchievementsManager.customAchievements[achievementId].xp;
                                PlayerExperience.CalculatePlayerExperience();
                            }

                          
                            if (missionID > -1 && missionSetID > -1)
                            {
                                PlayerExperience.PX += NewMissionManager._newMissionLIst[Global.cityID][missionID].xp;
                                Global.totalXPEarned += NewMissionManager._newMissionLIst[Global.cityID][missionID].xp;
                                PlayerExperience.CalculatePlayerExperience();
                            }

                            // The level-up screen is skipped while onboarding is playing, even if
                            // the level-up flag is set.
                            if (Global.isPlayerLevelUp && !OnBoarding.instance.onBoardingPlaying)
                                StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
                        }
                        else if (InAppPurchaseScript.instance.isInApp)
                        {
                            if (InAppPurchaseScript.instance.isGoldHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDGoldAnimator.SetBool("GoldAnim", false);
                            if (InAppPurchaseScript.instance.isCoinHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", false);
                            // For in-app purchases, currency is applied by InAppPurchaseScript for
                            // the requested pack rather than here.
                            InAppPurchaseScript.instance.UpdateCoinsAndGoldAfterAnim(InAppPurchaseScript.instance.packRequested);
                        }
                        else
                        {
                            GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", false);

                            // The coins are added to GameManager.TC. The currency_sourced
                            // analytics fields are then filled: gold coins sourced as both string
                            // and number, zero for the other currency, the monetized running
                            // totals, a source name from the title, and "null" placeholders for
                            // offer fields. The event is sent after that, and the treasury display
                            // is refreshed last.
                            if (achievementId > -1)
                            {
                                // Achievements Reward Feeding the coins after getting PC or GC approved. [START]
                                GameManager.TC += CustomAchievementsManager.customAchievements[achievementId].coins;

                                Global.sourceType = "Achievement Reward";
                                Global.gcSourced = CustomAchievementsManager.customAchievements[achievementId].coins.ToString();
                                Global.pcSourced = "0";
                                Global.gcSourcedDouble = CustomAchievementsManager.customAchievements[achievementId].coins;
                                Global.pcSourcedDouble = 0;

                                Global.monetizedGCCollection = Global.monetizedGCCollection + CustomAchievementsManager.customAchievements[achievementId].coins;
                                Global.monetizedPCCollection = Global.monetizedPCCollection;

                                Global.sourceName = "" + CustomAchievementsManager.customAchievements[achievementId].title;
                                Global.offerID = "null";
                                Global.pitchResult = "null";
                                Global.pitchID = "null";
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

                                MainMenuState.instance.UpdateTreasury();
                                // Achievements Reward Feeding the coins after getting PC or GC approved. [END]
                            }

                            if (missionID > -1 && missionSetID > -1)
                            {
                                Debug.LogError("--------------" + Global.cityID);
                                GameManager.TC += NewMissionManager._newMissionLIst[Global.cityID][missionID].coins;
                                
                                Global.sourceType = "Mission Reward";
                                Global.sourceName = "" + NewMissionManager._newMissionLIst[Global.cityID][missionID].title;

                                Global.gcSourced = NewMissionManager._newMissionLIst[Global.cityID][missionID].coins.ToString();
                                Global.pcSourced = "0";

                                Global.gcSourcedDouble = NewMissionManager._newMissionLIst[Global.cityID][missionID].coins;
                                Global.pcSourcedDouble = 0;
                                Global.monetizedGCCollection = Global.monetizedGCCollection + NewMissionManager._newMissionLIst[Global.cityID][missionID].coins;
                                Global.monetizedPCCollection = Global.monetizedPCCollection;

                                Global.offerID = "null";
                                Global.pitchResult = "null";
                                Global.pitchID = "null";

                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);
                                MainMenuState.instance.UpdateTreasury();

                            }


                            if (questId > -1)
                            {
                                // questId is 1-based, so the upper bound is inclusive: with 5
                                // quests, ids 1–5 map to indices 0–4.
                                if (questId <= DailyQuestManager.list_DailyQuest.Count)
                                {
                                    // An already-claimed quest is skipped entirely, so gems and
                                    // coins are not added twice.
                                    if (!DailyQuestManager.list_DailyQuest[questId - 1].m_bIsClaimed)
                                    {

                                        if (DailyQuestManager.list_DailyQuest[questId - 1].m_iGemRewards > 0)
                                        {
                                            GameManager.TG += DailyQuestManager.list_DailyQuest[questId - 1].m_iGemRewards;
                                        }

                                        if (DailyQuestManager.list_DailyQuest[questId - 1].m_iCoinRewards > 0)
                                        {
                                            GameManager.TC += DailyQuestManager.list_DailyQuest[questId - 1].m_iCoinRewards;
                                        }

                                        // Claim handling on the quest's UI object runs after the
                                        // currency has been added.
                                        DailyQuestUIHandler.Instance.questUIObjects[questId - 1].GetComponent<UIForDailyQuest>().OnClaimAfterAddingCoins();
                                        MainMenuState.instance.UpdateTreasury();
                                    }
                                }


                            }
                            // A pending daily reward is marked received and its popup closed once
                            // the last coin lands.
                            if (DailyRewardSystem.instance.rewardRecieved)
                            {
                                DailyRewardSystem.instance.UpdateDailyRewardRecieved();
                                DailyRewardSystem.instance.DisablePopup();
                            }
                        }

                        // XP collectibles refresh the treasury display after XP and level-up
                        // handling.
                        if (isXP)
                            MainMenuState.instance.UpdateTreasury();
                    }
                }
                // Destroy is deferred to the end of the frame; clearing the flag stops any further
                // FixedUpdate from repeating the payout before then.
                enableFixedUpdate = false;
                Destroy(gameObject);
            }
            #endregion
        }
    }

    #region COROUTINE
    /*
     *   TO UPDATE COINS AND GOLD AFTER MOVEMENT OF COLLECTIBLE
    */
    IEnumerator CoinMovement()
    {
        // Coroutine-mode driver. It only runs when Awake enabled it, steps the transform each
        // rendered frame until arrival, then runs the same style of arrival logic.
        if (enableCoroutine)
        {
            while (Vector2.Distance(transform.position, targetPos) >= 0.75f)
            {
                // The first frame moves nothing because lerpTime starts at 0. With speed 5, the
                // step is 0.01 on frame 2 and 0.09 on frame 10, growing by 0.01 per frame.
                transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * (lerpTime));
                lerpTime += 0.002f;
                yield return null;

            }
            // This always holds after the loop exits, since the loop ends only when the distance
            // drops below 0.75.
            if (Vector2.Distance(transform.position, targetPos) < 0.75f)
            {
                // Destroy takes effect at the end of the frame, so the HUD and reward code below
                // still runs in this frame.
                Destroy(gameObject);

                #region TO START HUD ANIMATION ON FIRST COIN
                if (isFirstCoinAdded)
                {
                    if (!GenerateCollectableCoins.instance.isMenuHUD)
                        GenerateCollectableCoins.instance.inGameHUDCoinAnimator.SetBool("CoinAnim", true);
                    else
                    {
                        if (isXP)
                            GenerateCollectableCoins.instance.inMenuHUDXPAnimator.SetBool("XPAnim", true);

                        else if (InAppPurchaseScript.instance.isInApp)
                        {
                            if (InAppPurchaseScript.instance.isGoldHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDGoldAnimator.SetBool("GoldAnim", true);
                            if (InAppPurchaseScript.instance.isCoinHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", true);
               
                      
                        }
                        else
                        {
                            GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", true);
                        }


                    }
                }
                #endregion

                #region TO UPDATE COINS AND GOLD AFTER COLLECTION AND ADD TO INVENTORY FUNCTIONALITY
                // Only the last collectible stops the animators and applies rewards. Unlike the
                // physics path, this branch has no daily quest handling and stops the coin
                // animator after the reward blocks.
                if (isLastCoinAdded)
                {
                    if (!GenerateCollectableCoins.instance.isMenuHUD)
                        GenerateCollectableCoins.instance.inGameHUDCoinAnimator.SetBool("CoinAnim", false);
                    else
                    {

                        #region IMPLEMENTS EVERY TIME WHEN PLAYER COMPLETES AN ACHIEVEMENT, MISSION AND LEVELS UP WITH XP.
                        if (isXP)
                        {
                            #region CUSTOM ACHIEVEMENTS SYSTEM

                            GenerateCollectableCoins.instance.inMenuHUDXPAnimator.SetBool("XPAnim", false);


                            if (achievementId > -1)
                            {
                                //REWARDS AN EXP FOR COMPLETING EVENT
                                PlayerExperience.PX += CustomAchievementsManager.customAchievements[achievementId].xp;
                                Global.totalXPEarned += CustomAchievementsManager.customAchievements[achievementId].xp;
                                PlayerExperience.CalculatePlayerExperience();
                            }

                            if (missionID > -1 && missionSetID > -1)
                            {
                                //REWARDING FOR MISSIONS
                                PlayerExperience.PX += NewMissionManager._newMissionLIst[Global.cityID][missionID].xp;
                                Global.totalXPEarned += NewMissionManager._newMissionLIst[Global.cityID][missionID].xp;
                                PlayerExperience.CalculatePlayerExperience();
                            }

                            if (Global.isPlayerLevelUp && !OnBoarding.instance.onBoardingPlaying)
                            {
                                StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
                            }
                            #endregion
                        }
                        #endregion

                        #region GC COLLECTION IMPLEMENTATION
                        else if (InAppPurchaseScript.instance.isInApp)
                        {

                            if (InAppPurchaseScript.instance.isGoldHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDGoldAnimator.SetBool("GoldAnim", false);
                            if (InAppPurchaseScript.instance.isCoinHUDAnim)
                                GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", false);
                            InAppPurchaseScript.instance.UpdateCoinsAndGoldAfterAnim(InAppPurchaseScript.instance.packRequested);
                        }
                        #endregion
                        else
                        {

                            #region IMPLEMENTS EVERY TIME WHEN PLAYER COMPLETES AN ACHIEVEMENT OR MISSION.
                            if (achievementId > -1)
                            {
                                GameManager.TC += CustomAchievementsManager.customAchievements[achievementId].coins;
                                Global.sourceType = "Achievement Reward";
                                Global.gcSourced = CustomAchievementsManager.customAchievements[achievementId].coins.ToString();
                                Global.pcSourced = "0";
                                Global.gcSourcedDouble = CustomAchievementsManager.customAchievements[achievementId].coins;
                                Global.pcSourcedDouble = 0;

                                Global.monetizedGCCollection = Global.monetizedGCCollection + CustomAchievementsManager.customAchievements[achievementId].coins;
                                Global.monetizedPCCollection = Global.monetizedPCCollection;

                                Global.sourceName = "" + CustomAchievementsManager.customAchievements[achievementId].title;
                                Global.offerID = "null";
                                Global.pitchResult = "null";
                                Global.pitchID = "null";

                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);

                                MainMenuState.instance.UpdateTreasury();
                            }

                            // Mission coins are looked up by Global.cityID and missionID; the
                            // treasury here is refreshed before the analytics fields are filled.
                            if (missionID > -1 && missionSetID > -1)
                            {
                                GameManager.TC += NewMissionManager._newMissionLIst[Global.cityID][missionID].coins;
                                MainMenuState.instance.UpdateTreasury();
                                Global.sourceType = "Mission Reward";
                                Global.sourceName = "" + NewMissionManager._newMissionLIst[Global.cityID][missionID].title;

                                Global.gcSourced = NewMissionManager._newMissionLIst[Global.cityID][missionID].coins.ToString();
                                Global.pcSourced = "0";

                                Global.gcSourcedDouble = NewMissionManager._newMissionLIst[Global.cityID][missionID].coins;
                                Global.pcSourcedDouble = 0;
                                Global.monetizedGCCollection = Global.monetizedGCCollection + NewMissionManager._newMissionLIst[Global.cityID][missionID].coins;
                                Global.monetizedPCCollection = Global.monetizedPCCollection;

                                Global.offerID = "null";
                                Global.pitchResult = "null";
                                Global.pitchID = "null";

                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sourced);


                            }
                            #endregion

                            GenerateCollectableCoins.instance.inMenuHUDCoinAnimator.SetBool("CoinAnim", false);

                            #region DAILY REWARD UPDATING AFTER COIN ADDED
                            // Same daily reward completion as the physics path: mark it received,
                            // then close its popup.
                            if (DailyRewardSystem.instance.rewardRecieved)
                            {
                                DailyRewardSystem.instance.UpdateDailyRewardRecieved();
                                DailyRewardSystem.instance.DisablePopup();
                            }
                            #endregion

                        }
                    }

                    if (isXP)
                        MainMenuState.instance.UpdateTreasury();
                }
                #endregion
            }
        }
    }
    #endregion

}
