/*
 * Drives one row of the daily quest list. SetDailyQuestDatas stores a DailyQuest in _questAssigned
 * and rebuilds the row from it: the action button, the type icon, the progress bar and count, the
 * reward icon and amount, and the localized title and description with their placeholders filled
 * in. The click handlers read _questAssigned, so SetDailyQuestDatas has to run first. Claiming
 * starts coin or gem animations through GenerateCollectableCoins, and OnClaimAfterAddingCoins
 * marks the quest claimed and refreshes this row and the list. While onboarding is playing, both
 * click handlers end it and forward the click to the grid's first row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class UIForDailyQuest : MonoBehaviour
{
    /// <summary>
    /// Exactly one of these four buttons is shown after SetDailyQuestDatas runs.
    /// </summary>
    public GameObject claimButton, claimedButton, gotoButton, gotoButton_gray;
    public Text questTitle, questDescription, questRewardAmount, questProgressValue;
    /// <summary>
    /// Indexed by quest type: 0 Cook, 1 Serve, 2 CustomerMood, 3 Activity, so it needs at least
    /// four entries.
    /// </summary>
    public GameObject[] questImageType;
    /// <summary>
    /// Index 0 is the gem icon and index 1 the coin icon.
    /// </summary>
    public Sprite[] questRewardImage;
    public Image questRewardImageType,questProgressBar;
    /// <summary>
    /// Quest shown by this row, replaced on every SetDailyQuestDatas call.
    /// </summary>
    public DailyQuest _questAssigned;
    /// <summary>
    /// Written by SetLocationName and substituted for [CN3]; a city ID with no case keeps the
    /// previous value.
    /// </summary>
    string locationName = string.Empty;
    public void OnClaimQuestButtonClick()
    {
        // During onboarding this row's click only ends the onboarding step.
        if(OnBoarding.instance.onBoardingPlaying == true)
        {
            OnBoarding.instance.onBoardingPlaying = false;
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestClaim);
            DailyQuestUIHandler.Instance.OnBoardingClick();
            Global.isDailyQuestClaimOnBoardingDone = true;
            Global.showOnBoardingForDailyQuest = false;
            // onBoardingPlaying was cleared above, so this call on the grid's first row takes the
            // else branch and claims that row's quest, whichever row was clicked.
            DailyQuestUIHandler.Instance.go_DailyQuestGrid.transform.GetChild(0).GetComponent<UIForDailyQuest>().OnClaimQuestButtonClick();
        }
        else
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            // A quest with both reward kinds starts both animations; each gets the quest ID.
            if (_questAssigned.m_iCoinRewards > 0)
            {
                GenerateCollectableCoins.instance.GenerateCoinsForQuest(10,questRewardImageType.transform.position,DailyQuestUIHandler.Instance.trans_coinPos.position,_questAssigned.m_iQuestID);
            }
            if (_questAssigned.m_iGemRewards > 0)
            {
                GenerateCollectableCoins.instance.GenerateGoldForQuest(10, questRewardImageType.transform.position, DailyQuestUIHandler.Instance.trans_germPos.position,_questAssigned.m_iQuestID);
            }
        }
    }
    /// <summary>
    /// Finishes a claim: the flag is set before ClaimQuest gets the quest, and SetDailyQuestDatas
    /// then shows the claimed button.
    /// </summary>
    public void OnClaimAfterAddingCoins()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        _questAssigned.m_bIsClaimed = true;
        DailyQuestManager.Instance.ClaimQuest(_questAssigned);
        SetDailyQuestDatas(_questAssigned); 
        DailyQuestUIHandler.Instance.ResetTopProgressBar();
        // The row index passed is the quest ID minus one, so quest 1 maps to row 0.
        DailyQuestUIHandler.Instance.SetAsLastSiblingsForQuest(_questAssigned.m_iQuestID - 1);
    }
    public void OnGoToButtonClick()
    {
        if(OnBoarding.instance.onBoardingPlaying == true)
        {
            OnBoarding.instance.onBoardingPlaying = false;
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dailyQuestGoto);
            Global.isDailyQuestGeneralOnBoardingDone = true;
            Global.showOnBoardingForDailyQuest = false;
            // Same forwarding as the claim path: the grid's first row runs the navigation with
            // onboarding already off.
            DailyQuestUIHandler.Instance.go_DailyQuestGrid.transform.GetChild(0).GetComponent<UIForDailyQuest>().OnGoToButtonClick();
        }
        else
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            // The city is recorded even if no CitySelectionState exists; only then is the stat
            // screen for that city opened.
            Global.cityID = _questAssigned.m_cityID;
            if (CitySelectionState.instance)
            {
                bool PlayButtonClicked = true;
                CitySelectionState.instance.SetIsPlayButtonClicked(PlayButtonClicked);
                CitySelectionState.instance.SetStatScreen(_questAssigned.m_cityID);
            }
        }
    }

    public void SetDailyQuestDatas(DailyQuest _quest)
    {
        _questAssigned = _quest;
        // All four buttons are hidden first so that only the one chosen below stays active.
        claimButton.SetActive(false); claimedButton.SetActive(false); gotoButton.SetActive(false);
        gotoButton_gray.SetActive(false);
        
        // Order sets priority: claimed, then completed, then a gray go-to button in any scene
        // whose name contains "City", otherwise the normal go-to button.
        if (_quest.m_bIsClaimed)
        {
            claimedButton.SetActive(true);
        }
        else if (_quest.m_bIsCompleted)
        {
            claimButton.SetActive(true);
        }
        else if(SceneManager.GetActiveScene().name.Contains("City"))
        {
            gotoButton_gray.SetActive(true);
        }
        else
        {
            gotoButton.SetActive(true);
        }
        for (int iCounter = 0; iCounter < questImageType.Length; iCounter++)
        {
            questImageType[iCounter].SetActive(false);
        }

        // Types with no case leave every icon hidden.
        switch (_quest.mQuestType)
        {
            case e_Quest_Type.Cook:
                questImageType[0].SetActive(true);
                break;
            case e_Quest_Type.Serve:
                questImageType[1].SetActive(true);
                break;
            case e_Quest_Type.CustomerMood:
                questImageType[2].SetActive(true);
                break;
            case e_Quest_Type.Activity:
                questImageType[3].SetActive(true);
                break;          
        }
        float calculatedProgression = 0;

        if (_quest.mQuestType != e_Quest_Type.Activity)
        {
            // Float division, so 3 of 5 gives 0.6 and the text "3/5"; a target of 0 gives infinity
            // or NaN instead of an exception.
            calculatedProgression =(_quest.m_iProgression*1f) / (_quest.m_iTarget*1f);
            questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
        }
        else
        {
            switch (_quest.mActivityType)
            {
                case e_Quest_Activity_Type.SpecificLevelComplete:
                    // Shown as all or nothing: 0 and "0/1" until completed, then 1 and "1/1".
                    calculatedProgression = 0;
                    if (_quest.m_bIsCompleted) calculatedProgression = 1;
                    questProgressValue.text = string.Empty + (int)calculatedProgression + "/1";
                    break;
                case e_Quest_Activity_Type.Serve:
                    calculatedProgression = (_quest.m_iProgression * 1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.CoinsCollect:
                    calculatedProgression = (_quest.m_iProgression * 1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.BurnItems:
                    calculatedProgression = (_quest.m_iProgression * 1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.CompleteLevelGlobal:
                    calculatedProgression =(_quest.m_iProgression*1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.TipsCollect:
                    calculatedProgression =(_quest.m_iProgression*1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.ContinuousLevelComplete:
                    // Progress is the number of level entries stored in the list, not
                    // m_iProgression; 2 entries with a target of 3 give about 0.67 and "2/3".
                    calculatedProgression = (_quest.m_iLevelNumberForContinuousLevelCount.Count * 1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iLevelNumberForContinuousLevelCount.Count + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.TipsFromCustomers:
                    calculatedProgression = (_quest.m_iProgression * 1f) / (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iProgression + "/" + _quest.m_iTarget;
                    break;
                case e_Quest_Activity_Type.LevelCompleteWithoutLosingCustomers:
                    calculatedProgression = (_quest.m_iLevelNumberForContinuousLevelCount.Count * 1f )/ (_quest.m_iTarget * 1f);
                    questProgressValue.text = string.Empty + _quest.m_iLevelNumberForContinuousLevelCount.Count + "/" + _quest.m_iTarget;
                    break;
            }

        }
        // Image.fillAmount clamps to 0–1, so progress above the target shows a full bar. Activity
        // types with no case above leave the fill at 0 and do not touch the progress text.
        questProgressBar.fillAmount = calculatedProgression;

        // The coin amount is shown whenever it is non-zero; the gem amount is shown only when
        // coins are 0.
        if (_quest.m_iCoinRewards != 0)
        {
            questRewardAmount.text = "x " + _quest.m_iCoinRewards;
            questRewardImageType.sprite = questRewardImage[1];
        }
        else
        {
            questRewardAmount.text = "x " + _quest.m_iGemRewards;
            questRewardImageType.sprite = questRewardImage[0];
        }

        SetLocationName(_quest.m_cityID);
        string descriptionTemp = string.Empty;

        string itemName = string.Empty;
        // The ingredient name takes priority over the product name; with both empty, the item name
        // stays empty.
        if (_quest.m_sIngredientName != string.Empty)
        {
            itemName = _quest.m_sIngredientName;
        }
        else if(_quest.m_sProductName != string.Empty)
        {
            itemName = _quest.m_sProductName;
        }

        bool isROsti = false;
        // A "rosti" item gets its components appended to the [MD5] text below.
        if(itemName == "rosti")
        {
            isROsti = true;
        }

        string textTitle = Localization.Get(_quest.m_strTitleKey);
        descriptionTemp = Localization.Get(_quest.m_strDescriptionKey);
        // City 9 uses a different description key for this one quest description.
        if (_quest.m_strDescriptionKey == "questType4Desc4" && _quest.m_cityID == 9)
        {
            descriptionTemp = Localization.Get("questType4Desc5");
        }

		descriptionTemp = descriptionTemp.Replace("[N1]",_quest.m_iTarget.ToString());
		descriptionTemp = descriptionTemp.Replace("[CN3]",locationName);

		string itemListString = string.Empty;
		// Localized side names are joined with no separator of their own.
		foreach (string itemValue in _quest.m_ListSidesName)
		{
			itemListString = itemListString + string.Empty + GetLocalisedItemName(itemValue);
		}

		if (Global.oldLanguageSelected == "Arabic")
		{
			// The whole joined list is reshaped by ArabicFixer.Fix once, before it fills both
			// [SD8] and [AS4].
			itemListString = ArabicSupport.ArabicFixer.Fix(itemListString, false, false);
		}
		descriptionTemp = descriptionTemp.Replace("[SD8]",itemListString);
		descriptionTemp = descriptionTemp.Replace("[AS4]",itemListString);
		if (Global.oldLanguageSelected == "Arabic")
		{
			if (isROsti == false)
			{
				descriptionTemp = descriptionTemp.Replace("[MD5]", ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName(itemName), false, false));
			}
			else
			{
				// Each localized piece is reshaped on its own, and the " and " between them stays
				// in English.
				string itemNameForStringReplace = ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName(itemName), false, false) + "(" + ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName("gratedPotato"), false, false) + " and " + ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName("cheese"), false, false) + ")";
				descriptionTemp = descriptionTemp.Replace("[MD5]", itemNameForStringReplace);
			}
			// [A2], [B6], [M7] and [Special_Item] all receive the same reshaped item name.
			descriptionTemp = descriptionTemp.Replace("[A2]",ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName(itemName), false, false));
			descriptionTemp = descriptionTemp.Replace("[B6]",ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName(itemName), false, false));
			descriptionTemp = descriptionTemp.Replace("[M7]",ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName(itemName), false, false));
			descriptionTemp = descriptionTemp.Replace("[Special_Item]",ArabicSupport.ArabicFixer.Fix(GetLocalisedItemName(itemName), false, false));
		}
		else
		{
			if (isROsti == false)
			{
				descriptionTemp = descriptionTemp.Replace("[MD5]",GetLocalisedItemName(itemName));
			}
			else
			{
				string itemNameForStringReplace = GetLocalisedItemName(itemName) + "(" + GetLocalisedItemName("gratedPotato") + " and " + GetLocalisedItemName("cheese") + ")";
				descriptionTemp = descriptionTemp.Replace("[MD5]",itemNameForStringReplace);
			}
			// Outside Arabic the same tokens get the plain localized item name.
			descriptionTemp = descriptionTemp.Replace("[A2]",GetLocalisedItemName(itemName));
			descriptionTemp = descriptionTemp.Replace("[B6]",GetLocalisedItemName(itemName));
			descriptionTemp = descriptionTemp.Replace("[M7]",GetLocalisedItemName(itemName));
			descriptionTemp = descriptionTemp.Replace("[Special_Item]",GetLocalisedItemName(itemName));
		}
        questDescription.text = string.Empty + descriptionTemp;
        questTitle.text = string.Empty + textTitle;
    }
    /// <summary>
    /// A key containing '/' is split and each part is localized with a trailing space, so "a/b"
    /// becomes "A B "; a key with no '/' is localized as it is, with no space.
    /// </summary>
    string GetLocalisedItemName(string key)
    {
        string tempString = string.Empty;
        if (key.Contains("/"))
        {
            string[] itemList = key.Split('/');
            foreach (string itemValue in itemList)
            {
                tempString = tempString + Localization.Get(itemValue) + " ";
            }
        }
        else
        {
            tempString =  tempString + Localization.Get(key);
        }
        return tempString;
    }
    void SetLocationName(int cityID)
    {
        // Maps city IDs 0 to 14 to a localized "<name> street"; any other ID leaves locationName
        // unchanged.
        switch (cityID)
        {
            case 0:
                locationName = string.Empty + Localization.Get("pasta") + " " + Localization.Get("street");
                break;
            case 1:
                locationName = string.Empty + Localization.Get("pizza") + " " + Localization.Get("street");
                break;
            case 2:
                locationName = string.Empty + Localization.Get("texMex") + " " + Localization.Get("street");
                break;
            case 3:
                locationName = string.Empty + Localization.Get("bakers") + " " + Localization.Get("street");
                break;
            case 4:
                locationName = string.Empty + Localization.Get("sandwich") + " " + Localization.Get("street");
                break;
            case 5:
                locationName = string.Empty + Localization.Get("oriental") + " " + Localization.Get("street");
                break;
            case 6:
                locationName = string.Empty + Localization.Get("bbq") + " " + Localization.Get("street");
                break;
            case 7:
                locationName = string.Empty + Localization.Get("breakfast") + " " + Localization.Get("street");
                break;
            case 8:
                locationName = string.Empty + Localization.Get("waffle") + " " + Localization.Get("street");
                break;
            case 9:
                locationName = string.Empty + Localization.Get("icecream") + " " + Localization.Get("street");
                break;
            case 10:
                locationName = string.Empty + Localization.Get("bubbletea") + " " + Localization.Get("street");
                break;
            case 11:
                locationName = string.Empty + Localization.Get("fishAndChips") + " " + Localization.Get("street");
                break;
            case 12:
                locationName = string.Empty + Localization.Get("bratwurst") + " " + Localization.Get("street");
                break;
            case 13:
                locationName = string.Empty + Localization.Get("tapas") + " " + Localization.Get("street");
                break;
            case 14:
                locationName = string.Empty + Localization.Get("Space") + " " + Localization.Get("street");
                break;
        }
    }
}
