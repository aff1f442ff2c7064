using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Inspector holders of the menu screens (city map, level selection, career, upgrade menu): plain
// groups of UI references, with the members the screens use.

/// <summary>
/// One city on the city map.
/// </summary>
[System.Serializable]
public class Cities
{
	public string name;
	public Text nameText;
	public Text lockedNameText;
	public Text totalLevelsText;
	public Text allStarsAchievedText;
	public Text TimeText;
	public UiLocalize lockedCityName;
	public UiLocalize lockedStreetName;
	public UiLocalize unlockedCityName;
	public UiLocalize unlockedStreetName;
	public Image lockImage;
	public Image lockedCityBG;
	public GameObject forsaleText;
	public Text truckForSaleText;
	public GameObject cityHighlight;
	public GameObject greyShadow;
	public GameObject glowButton;
	public Animator glowButtonAnimator;
	public GameObject itemLocked;
	public GameObject itemUnlocked;
	public GameObject challangeButton;
	public GameObject challangeImage;
	public GameObject challangeModepopup;
	public GameObject challangeModepopupProducts;
	public GameObject challangeModeParticipateButtonEnabled;
	public GameObject challangeModeParticipateButtonDisabled;
	public Text challangeModeParticipateButtonDisabledText;
	public Text challengeText;
	public Text carnivalText;
	public Text carnivalChallangeText1;
	public Text carnivalChallangeText2;
	public Text carnivalChallengeButtonText;
	public Text complete15LevelText;
	public Text coincost;
	public Text gemcost;
	public Text coinreward;
	public Text gemreward;
}

/// <summary>
/// The city stats screen and its challenge, carnival and daily bonus parts.
/// </summary>
[System.Serializable]
public class Stat
{
	public GameObject statScreen;
	public GameObject challangestatScreen;
	public GameObject levelRewardPopUp;
	public GameObject dailyBonusClaimButton;
	public GameObject exteriorUpgradeIndicator;
	public GameObject foodUpgradeIndicator;
	public Animator exteriorUpgradeButtonAnimator;
	public Animator foodUpgradeButtonAnimator;
	public Text statsScreenHeading;
	public Text infoText;
	public Text chalangeText;
	public Text carnivalText;
	public Text CarnivalHeadingText;
	public Image CarnivalHeaderImage;
	public Sprite CarnivalSprite;
	public string SeasonalEventSpriteName;
	public Text challangeTimer;
	public Image challangeTimerProgressBar;
	public Image[] challangeStatRoadImg;
	public Sprite challangeStarImg;
	public Sprite challangeStarImgGrey;
	public Sprite seasonalEventStarImg;
	public Sprite seasonalEventStarImgGrey;
	public string seasonalEventStarImgName;
	public string seasonalEventStarImgGreyName;
	public Text completeLevelstext;
	public Text coinReward;
	public Text gemReward;
	public Text dailyBonusAmountText;
	public Text dailyBonusTimer;
	public Image dailyBonusTimerProgressBar;
	public Image dailyBonusTimerProgressBarBG;
	public Text levelCompletedText;
	public Image levelWithoutAnyStarBar;
	public Text levelWithoutAnyStarText;
	public Image levelCompletedWith1StarBar;
	public Text levelCompletedWith1StarText;
	public Image levelCompletedWith2StarsBar;
	public Text levelCompletedWith2StarsText;
	public Image levelCompletedWith3StarsBar;
	public Text levelCompletedWith3StarsText;
	public Image achievementProgressBar;
	public Text achievementProgressText;
	public Image missionProgressBar;
	public Text missionProgressText;
	public Image exteriorUpgradeBar;
	public Text exteriorUpgradeText;
	public Image foodUpgradeBar;
	public Text foodUpgradeText;
	public Image extraCustomerProgressBar;
	public Text extraCustomerProgressText;
	public Image priceIncreasedBar;
	public Text priceIncreasedText;
	public Image timeDecreasedBar;
	public Text timeDecreasedText;
	public Image tipAmountProgressBar;
	public Text tipAmountProgressText;
	public Image tipTimeProgressBar;
	public Text tipTimeProgressText;
	public Image waitTimeProgressBar;
	public Text waitTimeProgressText;
	public Image statScreenFoodPriceIncreaseIngredientImage;
	public Image statsScreenIngredientImage1;
	public Image statsScreenIngredientImage2;
}

/// <summary>
/// The popup of a locked city.
/// </summary>
[System.Serializable]
public class CityUnlockInfoObjects
{
	public GameObject cityLockedPopUp;
	public Text cityName;
	public Text cityInfo1;
	public Text unlockInfoText;
	public Text coinsForUnlock;
	public Text gemsForUnlock;
	public GameObject unlockGreen;
	public GameObject unlockGray;
	public Text downloadingText;
	public string[] downloadingTextString;
	public GameObject[] bGIngredientImages;
	public GameObject[] dishImages;
}

/// <summary>
/// Cities newly added to the challenge rotation.
/// </summary>
[System.Serializable]
public class NewChallengeCities
{
	public List<int> newChallengeCityList;
}

/// <summary>
/// One city card of the career screen.
/// </summary>
[System.Serializable]
public class CareerCityUI
{
	public Transform cityCardParent;
	public Text cityName;
	public Text cityLockName;
	public Text lockImageCityName;
	public GameObject lockImage;
	public Text numberOfStarsEarned;
	public Text xpRequiredToUnlock;
}

/// <summary>
/// One level button of level selection.
/// </summary>
[System.Serializable]
public class LevelDetails
{
	public GameObject truckObj;
	public Sprite truckImage;
	public GameObject disabledStars;
	public GameObject[] starsAchieved;
}

/// <summary>
/// The items a level unlocks, shown on level selection.
/// </summary>
[System.Serializable]
public class ItemUnlockDetails
{
	public Transform[] itemUnlockParent;
	public Image[] itemUnlockImage;
	public Sprite[] itemSprites;
	public string[] itemSpritesName;
	public Vector2[] itemUnlockImageXYPos;
	public Vector2[] itemUnlockImageHeightWidth;
}

/// <summary>
/// Sprite names of the level buttons during a seasonal event.
/// </summary>
[System.Serializable]
public class LevelButtonSpriteForEvent
{
	public string enableButtonName;
	public string disableButtonName;
	public string unlockButtonName;
}

/// <summary>
/// An image of level selection recoloured during a seasonal event.
/// </summary>
[System.Serializable]
public class LevelImageForChangeColorForEvent
{
	public Image images;
	public Color color;
}

/// <summary>
/// The category buttons of the upgrade menu.
/// </summary>
[System.Serializable]
public class UiButtonsUpgradeMenu
{
	public GameObject[] buttons;
}

/// <summary>
/// The "something to buy" marks of the upgrade menu.
/// </summary>
[System.Serializable]
public class AvailabilityIndicators
{
	public GameObject[] indicators;
}

/// <summary>
/// One row of the upgrade menu: an appliance, an ingredient or a product.
/// </summary>
[System.Serializable]
public class UpgradeDetailsForKitchen
{
	public int id;
	public string name;
	public int priority;
	public Transform itemTransform;
	public Image itemImage;
	public Sprite[] itemSprite;
	public string[] itemSpriteName;
	public Text itemLable;
	public string[] itemDescription;
	public Text itemDescriptionText;
	public GameObject itemInfo;
	public string[] itemInfoString;
	public Text itemInfoText;
	public Text unlockLevelText;
	public Text coinForUpgrade;
	public Text goldForUpgrade;
	public Text gemForRefill;
	public Text gemForUnlock;
	public Text xpText;
	public Transform xpObject;
	public GameObject highLight;
	public GameObject lockImgObj;
	public GameObject upgradeMaxedOut;
	public GameObject[] upgradeLevelIndicator;
	public Animator itemAnimator;
	public ParticleSystem upgradeEffect;
}

[System.Serializable]
public class KitchenUpgradeDetails
{
	public UpgradeDetailsForKitchen[] upgradeDetailsForKitchen;
}

[System.Serializable]
public class IngredientUpgradeDetails
{
	public UpgradeDetailsForKitchen[] upgradeDetailsForIngredients;
}

[System.Serializable]
public class ProductUpgradeDetails
{
	public UpgradeDetailsForKitchen[] upgradeDetailsForProduct;
}

/// <summary>
/// The BBQ auto oven panel of the upgrade menu.
/// </summary>
[System.Serializable]
public class AutoOvenBBQ
{
	public GameObject autoOvenPanel;
	public GameObject macNCheeseOvenPanel;
	public GameObject autoOvenUnlockButtonBBQ;
	public GameObject autoOvenToggleButtonBBQ;
	public GameObject autoOvenOnButtonBBQ;
	public GameObject autoOvenOffButtonBBQ;
	public GameObject autoOvenGemCostBBQ;
	public GameObject timerObjectBBQ;
	public Text autoOvenTimerLableBBQ;
	public Transform autoOvenXPObjBBQ;
	public GameObject autoOvenUnlockInfoPopupBBQ;
	public GameObject timerObjectUnlockInfoPopupBBQ;
	public Text autoOvenUnlockInfoPopupTimerLableBBQ;
	public Transform autoOvenUnlockInfoPopupXPObjBBQ;
}

/// <summary>
/// The two ingredient pictures of a city's stats screen.
/// </summary>
[System.Serializable]
public class StatScreenIngredientImage
{
	public Sprite ingredient1;
	public Sprite ingredient2;
}
