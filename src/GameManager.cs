using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the interface references for one exterior upgrade item, filled in through the Unity
/// inspector.
/// </summary>
[System.Serializable]
public class ExteriorUpgradeItemsUI
{
    public string name;
    /// <summary>
    /// itemSprite and itemSpriteName are parallel arrays.
    /// </summary>
    public Sprite[] itemSprite;
    public string[] itemSpriteName;
    public Image itemImage;
    public Image shadowImage;
    /// <summary>
    /// updatedShadowImage and updatedShadowImageName are parallel arrays.
    /// </summary>
    public Sprite[] updatedShadowImage;
    public string[] updatedShadowImageName;
    public UnityEngine.UI.Image timeProgressBar;
    public Text nameText;
    public Text coinForUpgrade;
    public Text goldForUpgrade;
    public Text instantInstallCost;
    public Text installTimer;
    public ParticleSystem poofEffect;
    public GameObject itemInfoButtonObj;
    public GameObject upgradeMaxedOut;
    public GameObject timerObject;
    public GameObject upgradeButtonObj;
    public GameObject instantInstallButtonObj;
    public GameObject freeTextObj;
    public GameObject[] upgradeLevelIndicator;
    public GameObject notifyIcon;

}

/// <summary>
/// Shadow images on the exterior, with the sprites to swap in after an upgrade.
/// </summary>
[System.Serializable]
public class ExteriorShadowUI
{
    public Image[] shadowImage;
    public Sprite[] updatedShadowSprite;
}

[System.Serializable]
public class ExteriorUpgradeDetails
{  
    public ExteriorUpgradeItemsUI[] exteriorUpgradeItems;
}

/// <summary>
/// Interface references for the upgrade item info popup, filled in through the Unity inspector.
/// </summary>
[System.Serializable]
public class ExteriorUpgradeItemInfo
{
    public Image[] extraCustomerBar;
    public Image[] extraWaitTimeBar;
    public Image[] extraTipTimeBar;
    public Image[] extraTipAmountBar;
    public Image itemImageInPopUp;
    public Image timeProgress;
    public Text itemName;
    public Text coinCostInPopUp;
    public Text goldCostInPopUp;
    public Text xpTextInPopUp;
    public Text instantInstallCostInPopUp;
    public Text installTimer;
    public GameObject timeBarObj;
    public GameObject upgradeButtonObj;
    public GameObject upgradeMaxedOut;
    public GameObject[] upgradeLevelIndicator;
}
